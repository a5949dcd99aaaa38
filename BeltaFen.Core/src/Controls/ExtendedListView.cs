/*
 * Turns ListView item appearing and item tapping into bindable commands that each receive the
 * item. It also runs LoadMoreCommand with a null parameter when the last item of ItemsSource comes
 * into view.
 */
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace BeltaFen.Core.Controls
{
    public class ExtendedListView : ListView
    {
        public static readonly BindableProperty ItemAppearingCommandProperty =
        BindableProperty.Create(nameof(ItemAppearingCommand), typeof(ICommand), typeof(ExtendedListView));

        public ICommand ItemAppearingCommand
        {
            get { return (ICommand)GetValue(ItemAppearingCommandProperty); }
            set { SetValue(ItemAppearingCommandProperty, value); }
        }

        public static readonly BindableProperty LoadMoreCommandProperty =
        BindableProperty.Create(nameof(LoadMoreCommand), typeof(ICommand), typeof(ExtendedListView));

        public ICommand LoadMoreCommand
        {
            get { return (ICommand)GetValue(LoadMoreCommandProperty); }
            set { SetValue(LoadMoreCommandProperty, value); }
        }

        /// <summary>
        /// The last item that triggered a load. If that same item reappears while scrolling back
        /// and forth, no second load runs; a new last item added after a load does trigger one.
        /// </summary>
        private object lastItem;
        void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (ItemAppearingCommand != null)
                ItemAppearingCommand?.Execute(e.Item);

            // load more when the current item is the last one
            var shouldLoadMore = LoadMoreCommand != null && lastItem != e.Item && e.Item == ItemsSource.Cast<object>().Last();

            if (shouldLoadMore)
            {
                lastItem = e.Item;
                LoadMoreCommand?.Execute(null);
            }
        }

        /// <summary>
        /// Both event handlers are attached in the second constructor. The parameterless one chains
        /// to it with RecycleElement caching, so every instance gets the handlers.
        /// </summary>
        public ExtendedListView() : this(ListViewCachingStrategy.RecycleElement) { }
        public ExtendedListView(ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
        {
            ItemAppearing += OnItemAppearing;
            ItemTapped += OnItemTapped;
        }

        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // With no bound command, taps are ignored here. The command receives the tapped item,
            // not the tap arguments.
            if (TappedCommand != null)
                TappedCommand?.Execute(e.Item);
        }

        public static readonly BindableProperty TappedCommandProperty =
        BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(ExtendedListView));

        public ICommand TappedCommand
        {
            get { return (ICommand)GetValue(TappedCommandProperty); }
            set { SetValue(TappedCommandProperty, value); }
        }
    }
}
