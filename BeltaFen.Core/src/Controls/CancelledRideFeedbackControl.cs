/*
 * Collects a comment about a cancelled ride and reports whether the user submits or dismisses it.
 * FeedbackComment carries the entered text, and the two buttons each run a bound command and then
 * raise a matching event. Cancel passes false to its command and Submit passes true, so one shared
 * command can tell the two apart.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace BeltaFen.Core.Controls
{
    public partial class CancelledRideFeedbackControl : ContentView
	{
		public CancelledRideFeedbackControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The text of FeedbackCommentEntry; two-way, so what the user types reaches the binding.
		/// </summary>
		public static readonly BindableProperty FeedbackCommentProperty = BindableProperty.Create(nameof(FeedbackComment), typeof(string), typeof(CancelledRideFeedbackControl), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);

		public string FeedbackComment
		{
			get { return GetValue(FeedbackCommentProperty) as string; }
			set { SetValue(FeedbackCommentProperty, value); }
		}

		public static readonly BindableProperty CancelFeedbackCommandProperty = BindableProperty.Create(nameof(CancelFeedbackCommand), typeof(ICommand), typeof(CancelledRideFeedbackControl), defaultValue: null, defaultBindingMode: BindingMode.OneWay);

		public ICommand CancelFeedbackCommand
		{
			get { return (ICommand)GetValue(CancelFeedbackCommandProperty); }
			set { SetValue(CancelFeedbackCommandProperty, value); }
		}

		public static readonly BindableProperty SubmitFeedbackCommandProperty = BindableProperty.Create(nameof(SubmitFeedbackCommand), typeof(ICommand), typeof(CancelledRideFeedbackControl), defaultValue: null, defaultBindingMode: BindingMode.OneWay);

		public ICommand SubmitFeedbackCommand
		{
			get { return (ICommand)GetValue(SubmitFeedbackCommandProperty); }
			set { SetValue(SubmitFeedbackCommandProperty, value); }
		}

		public event EventHandler<EventArgs> CancelFeedbackClicked;

		/// <summary>
		/// The command runs before the event, so handlers of CancelFeedbackClicked see whatever
		/// state the command has already changed; Execute is called without asking CanExecute.
		/// </summary>
		private void CancelFeedback_Clicked(object sender, EventArgs e)
		{
			CancelFeedbackCommand?.Execute(false);
			CancelFeedbackClicked?.Invoke(this, e);
		}

		public event EventHandler<EventArgs> SubmitFeedbackClicked;

		/// <summary>
		/// Same order as cancel: the command gets true, then SubmitFeedbackClicked is raised.
		/// </summary>
		private void SubmitFeedback_Clicked(object sender, EventArgs e)
		{
			SubmitFeedbackCommand?.Execute(true);
			SubmitFeedbackClicked?.Invoke(this, e);
		}
	}
}
