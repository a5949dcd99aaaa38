/*
 * Shows an order's progress as a slider plus five stage labels, driven by the bindable OrderStatus
 * string. Setting the status lowercases it and looks it up in StatusValues to get a slider
 * position. AnimateStatus then moves the slider from where it is now to that position and fades in
 * the matching label. It also vibrates the device. An empty string resets the slider to 0, while
 * null and unknown strings make the setter do nothing.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace BeltaFen.Core.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatusView : ContentView
    {
        /// <summary>
        /// The binding defaults to two-way, and every change is routed through OnOrderStatusChanged
        /// into the OrderStatus setter, so bound updates animate too.
        /// </summary>
        public static readonly BindableProperty OrderStatusProperty =
            BindableProperty.Create(propertyName: nameof(OrderStatus),
                                    returnType: typeof(string),
                                    declaringType: typeof(StatusView),
                                    defaultValue: null,
                                    defaultBindingMode: BindingMode.TwoWay,
                                    propertyChanged: OnOrderStatusChanged);

        /// <summary>
        /// These slider positions double as the case labels in AnimateStatus, so each must stay
        /// distinct and match its StatusValues entry.
        /// </summary>
        const int WaitingValue = 1;
        const int AssignedValue = 38;
        const int ArrivedValue = 68;
        const int LoadedValue = 99;
        const int UnLoadedValue = 100;

        /// <summary>
        /// Keys are lowercase because the setter lowercases its input, so "WOSArrived" still maps
        /// to 68; "wosunload" and "wosdone" both map to 100.
        /// </summary>
        Dictionary<string, int> StatusValues = new Dictionary<string, int>()
        {
            {"woswaiting" , WaitingValue},
            {"wosassigned" , AssignedValue},
            {"wosarrived" , ArrivedValue},
            {"wosloaded" , LoadedValue},
            {"wosunload" , UnLoadedValue},
            {"wosdone" , UnLoadedValue},
        };


        public StatusView()
        {
            InitializeComponent();

            // In the designer the controls keep their XAML opacity, since the start-up fades are
            // skipped.
            if (Xamarin.Forms.DesignMode.IsDesignModeEnabled)
                return;

            // Start-up state: the slider and labels 1 to 4 are hidden and only label 5 is shown.
            StatusSlider.FadeTo(0, 250);
            StatusLabel1.FadeTo(0, 250);
            StatusLabel2.FadeTo(0, 250);
            StatusLabel3.FadeTo(0, 250);
            StatusLabel4.FadeTo(0, 250);
            StatusLabel5.FadeTo(1, 250);
        }

        /// <summary>
        /// Feeds the new value into the setter so a change made through the bindable property also
        /// runs the slider and label animation.
        /// </summary>
        static void OnOrderStatusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((StatusView)bindable).OrderStatus = (string)newValue;
        }

        public string OrderStatus
        {
            get
            {
                return (string)GetValue(OrderStatusProperty);
            }
            set
            {
                // The slider's current value is the animation's start point, so a change made
                // mid-animation continues from wherever the slider is.
                var oldValue = StatusSlider.Value;

                // Null and any string not in StatusValues fall through both branches, so the
                // setter neither animates nor calls SetValue.
                if (value != null && StatusValues.ContainsKey(value.ToLower()))
                {
                    int status = StatusValues[value.ToLower()];

                    AnimateStatus(oldValue, status);

                    SetValue(OrderStatusProperty, value);
                }
                else if (value == "")
                {
                    // 0 has no case in AnimateStatus, so it lands in the default branch, which
                    // hides the slider and shows label 5.
                    AnimateStatus(oldValue, 0); 
                    SetValue(OrderStatusProperty, "");
                }
            }
        }

        void AnimateStatus(double oldValue, int newValue)
        {
            // The slider only animates when its position changes, except for waiting, which always
            // replays: at 38, setting "wosassigned" again does nothing, but at 1, "woswaiting"
            // re-animates and vibrates.
            if (newValue == WaitingValue || oldValue != newValue)
            {
                // The slider value is stepped from oldValue to newValue every 16 ms for 500 ms
                // with linear easing.
                new Animation((v) => StatusSlider.Value = v,
                              oldValue, newValue).Commit(StatusSlider, "SimpleAnimation", 16, 500, Easing.Linear);

                StatusSlider.FadeTo(1, 250);

                switch (newValue)
                {
                    case WaitingValue:
                        StatusLabel1.FadeTo(1, 250);
                        StatusLabel2.FadeTo(0, 250);
                        StatusLabel3.FadeTo(0, 250);
                        StatusLabel4.FadeTo(0, 250);
                        StatusLabel5.FadeTo(0, 250);
                        break;
                    case AssignedValue:
                        StatusLabel1.FadeTo(0, 250);
                        StatusLabel2.FadeTo(1, 250);
                        StatusLabel3.FadeTo(0, 250);
                        StatusLabel4.FadeTo(0, 250);
                        StatusLabel5.FadeTo(0, 250);
                        break;
                    case ArrivedValue:
                        StatusLabel1.FadeTo(0, 250);
                        StatusLabel2.FadeTo(0, 250);
                        StatusLabel3.FadeTo(1, 250);
                        StatusLabel4.FadeTo(0, 250);
                        StatusLabel5.FadeTo(0, 250);
                        break;
                    case LoadedValue:
                        StatusLabel1.FadeTo(0, 250);
                        StatusLabel2.FadeTo(0, 250);
                        StatusLabel3.FadeTo(0, 250);
                        StatusLabel4.FadeTo(1, 250);
                        StatusLabel5.FadeTo(0, 250);
                        break;
                    // Reached for both "wosunload" and "wosdone"; the final stage shows label 5
                    // and fades the slider back out.
                    case UnLoadedValue:
                        StatusLabel1.FadeTo(0, 250);
                        StatusLabel2.FadeTo(0, 250);
                        StatusLabel3.FadeTo(0, 250);
                        StatusLabel4.FadeTo(0, 250);
                        StatusLabel5.FadeTo(1, 250);

                        StatusSlider.FadeTo(0, 250);
                        break;
                    // Only the empty-string reset reaches this branch, because the dictionary
                    // yields only the five named values.
                    default:
                        StatusSlider.FadeTo(0, 250);

                        StatusLabel1.FadeTo(0, 250);
                        StatusLabel2.FadeTo(0, 250);
                        StatusLabel3.FadeTo(0, 250);
                        StatusLabel4.FadeTo(0, 250);
                        StatusLabel5.FadeTo(1, 250);
                        break;

                }
                // Vibration
                Vibration.Vibrate();
            }
        }
    }
}
