/*
 * Content view that raises one Swipe event for swipes in any of the four directions, registering a
 * separate recognizer per direction.
 */
using System;
using Xamarin.Forms;

namespace BeltaFen.Core.Controls
{
    public class SwipeContainer : ContentView
    {
        public event EventHandler<SwipedEventArgs> Swipe;

        public SwipeContainer()
        {
            GestureRecognizers.Add(GetSwipeGestureRecognizer(SwipeDirection.Left));
            GestureRecognizers.Add(GetSwipeGestureRecognizer(SwipeDirection.Right));
            GestureRecognizers.Add(GetSwipeGestureRecognizer(SwipeDirection.Up));
            GestureRecognizers.Add(GetSwipeGestureRecognizer(SwipeDirection.Down));
        }

        private SwipeGestureRecognizer GetSwipeGestureRecognizer(SwipeDirection direction)
        {
            var swipeGesture = new SwipeGestureRecognizer
            {
                Direction = direction
            };

            swipeGesture.Swiped += (sender, e) =>
            {
                // Passes the container, not the recognizer, as sender; handlers read the direction
                // from the event args, and nothing happens when no handler is attached.
                Swipe?.Invoke(this, e);
            };

            return swipeGesture;
        }
    }
}
