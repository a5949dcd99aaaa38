/*
 * Lets a vertical drag pull the content upward. Every update is first raised through Pan; then the
 * content moves up and grows taller by the same amount, within a range.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;

namespace BeltaFen.Core.Controls
{
    public class PanContainer : ContentView
    {
        public event EventHandler<PanUpdatedEventArgs> Pan;
        /// <summary>
        /// Translation kept from the last completed drag, so the next drag resumes from it.
        /// </summary>
        private double y;
        private double height;

        public PanContainer()
        {
            var panGesture = new PanGestureRecognizer();
            panGesture.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(panGesture);
        }

        void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            Pan?.Invoke(this, e);

            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    // The height before any drag, so each update grows it from the same base.
                    height = Content.Height + y;
                    break;
                case GestureStatus.Running:
                    // Example: with base height 300, page height 800 and y 0, TotalY -100 gives
                    // newY -100 and a height of 400, while TotalY 50 is clamped to 0.
                    double newY = Math.Max(Math.Min(0, y + e.TotalY), -System.Math.Abs(height - Application.Current.MainPage.Height));

                    Console.WriteLine($"Total Y: {e.TotalY}");

                    double newHeight = System.Math.Abs(height + (-1 * newY));
                    

                    Content.TranslationY = newY;
                    Content.HeightRequest = newHeight;
                    break;
                case GestureStatus.Completed:
                    y = Content.TranslationY;
                    break;
            }
        }
    }
}
