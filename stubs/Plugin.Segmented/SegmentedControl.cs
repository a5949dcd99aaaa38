// Stand-in for Plugin.Segmented: a row of segments of which one is selected. Nothing draws it; the
// selected segment is a bindable index that a driver or a test sets as a tap would.
using System.Collections.Generic;
using Xamarin.Forms;

namespace Plugin.Segmented.Control
{
	public class SegmentedControlOption
	{
		public string Text { get; set; }
	}

	public class SegmentedControl : View
	{
		public static readonly BindableProperty SelectedSegmentProperty =
			BindableProperty.Create(nameof(SelectedSegment), typeof(int), typeof(SegmentedControl), 0, BindingMode.TwoWay);

		public IList<SegmentedControlOption> Children { get; } = new List<SegmentedControlOption>();

		/// <summary>The index of the selected segment in Children.</summary>
		public int SelectedSegment
		{
			get => (int)GetValue(SelectedSegmentProperty);
			set => SetValue(SelectedSegmentProperty, value);
		}

		public Color TintColor { get; set; }

		public Color TextColor { get; set; }

		public Color SelectedTextColor { get; set; }

		public Color DisabledColor { get; set; }
	}
}
