/*
 * Extends the Xamarin.Forms Map with a bindable pin collection and events that relay touch, pinch
 * and pin updates. CustomPins and Pins read and write one bindable property, so either name
 * reaches the same collection. Each change to that property raises PropertyChanged for Pins and
 * then VehiclePostionUpdated. The public OnTouchBegin, OnTouchEnded and OnMapPinched methods let
 * outside code feed gestures in, and each one raises its event.
 */
using Xamarin.Forms.Maps;
using System;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Controls
{
    public class CustomMap : Map
    {
        private double startScale, currentScale;
        double xOffset = 0;
        double yOffset = 0;

        public CustomMap()
        {
        }

        /// <summary>
        /// Each map that never assigns CustomPins gets a default collection of its own.
        /// </summary>
        public static readonly BindableProperty CustomPinsProperty = BindableProperty.Create(nameof(CustomPins), typeof(ObservableCollection<MapPin>), typeof(ObservableCollection<MapPin>), defaultValueCreator: bindable => new ObservableCollection<MapPin>(), defaultBindingMode: BindingMode.OneWay, propertyChanged: OnCustomPinsChanged);

        /// <summary>
        /// Runs for every change, from either accessor or from a binding.
        /// </summary>
        static void OnCustomPinsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var map = (CustomMap)bindable;

            // Pins shares the backing property, so listeners bound to that name are told too.
            map.OnPropertyChanged(nameof(Pins));

            // A new EventArgs is raised on every change to the property, not only on changes to
            // one vehicle's pin.
            map.VehiclePostionUpdated?.Invoke(map, new EventArgs());
        }

        public ObservableCollection<MapPin> CustomPins
        {
            get => GetValue(CustomPinsProperty) as ObservableCollection<MapPin>;
            set => SetValue(CustomPinsProperty, value);
        }

        /// <summary>
        /// Second name for CustomPinsProperty; being declared here, it hides the base Map's Pins
        /// for code that uses a CustomMap reference.
        /// </summary>
        public ObservableCollection<MapPin> Pins
        {
            get => GetValue(CustomPinsProperty) as ObservableCollection<MapPin>;
            set => SetValue(CustomPinsProperty, value);
        }

        public event EventHandler<MapEventArgs> TouchBegin;

        /// <summary>
        /// Wraps the touch count in MapEventArgs; Position stays at its default.
        /// </summary>
        public void OnTouchBegin(int count)
        {
            OnTouchBegin(new MapEventArgs() { TouchCount = count });
        }
        protected virtual void OnTouchBegin(MapEventArgs e)
        {
            TouchBegin?.Invoke(this, e);
        }

        public event EventHandler<MapEventArgs> TouchEnded;
        public event EventHandler<EventArgs> VehiclePostionUpdated;

        /// <summary>
        /// Same wrapping as OnTouchBegin, raising TouchEnded.
        /// </summary>
        public void OnTouchEnded(int count)
        {
            OnTouchEnded(new MapEventArgs() { TouchCount = count });
        }
        protected virtual void OnTouchEnded(MapEventArgs e)
        {
            TouchEnded?.Invoke(this, e);
        }

        public event EventHandler<PinchEventArgs> MapPinched;

        /// <summary>
        /// Passes the caller's sender and arguments through unchanged, so handlers do not get the
        /// map as sender unless the caller passes it.
        /// </summary>
        public void OnMapPinched(object sender, PinchEventArgs args)
        {
            MapPinched?.Invoke(sender, args);
        }
    }

    /// <summary>
    /// Pinch state and scale factor as passed to OnMapPinched.
    /// </summary>
    public class PinchEventArgs : EventArgs
    {
        public PinchEventArgs()
        { }

        public GestureStatus Status { get; set; }
        public double Scale { get; set; }
    }

    /// <summary>
    /// Number of touches and a map position; the touch helpers fill in only TouchCount.
    /// </summary>
    public class MapEventArgs : EventArgs
    {
        public MapEventArgs()
        { }

        public int TouchCount { get; set; }
        public Position Position { get; set; }
    }
}
