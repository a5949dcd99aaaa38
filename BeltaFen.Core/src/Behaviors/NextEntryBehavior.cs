/*
 * Moves focus along a chain of inputs. The behavior subscribes to the entry's Completed event on
 * attach and unsubscribes on detach, so a detached entry no longer moves focus.
 */
using System;
using Xamarin.Forms;

namespace BeltaFen.Core.Behaviors
{
    /// <summary>
    /// Moves the focus to NextEntry when the user completes this entry.
    /// </summary>
    public class NextEntryBehavior : Behavior<Entry>
    {
        public static readonly BindableProperty NextEntryProperty =
            BindableProperty.Create(nameof(NextEntry), typeof(View), typeof(NextEntryBehavior));

        public View NextEntry
        {
            get { return (View)GetValue(NextEntryProperty); }
            set { SetValue(NextEntryProperty, value); }
        }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.Completed += OnCompleted;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.Completed -= OnCompleted;
            base.OnDetachingFrom(bindable);
        }

        private void OnCompleted(object sender, EventArgs e)
        {
            // Does nothing when NextEntry is unset. NextEntry is typed View, so any focusable view
            // can be the target, and the result of Focus is ignored.
            NextEntry?.Focus();
        }
    }
}
