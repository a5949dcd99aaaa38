/*
 * Connects a view's event, found by name through reflection when the behavior is attached, to an
 * ICommand. OnAttachedTo copies the view's BindingContext, builds a delegate of the event's own
 * handler type around OnEvent and subscribes it. OnBindingContextChanged keeps the copied context
 * in step with the view. OnDetachingFrom removes the stored delegate and the context handler.
 * EventName must be set before attachment, because it is read only there.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace BeltaFen.Core.Behaviors
{
    /// <summary>
    /// Runs Command when the view raises the event named EventName. The command gets
    /// CommandParameter when one is set, otherwise the event's arguments. The behaviour takes the
    /// view's BindingContext so its bindings resolve against the page's view model.
    /// </summary>
    public class EventToCommandBehavior : Behavior<View>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

        private View _associatedObject;
        private EventInfo _eventInfo;
        /// <summary>
        /// Stored so that detaching can hand the added delegate to RemoveEventHandler.
        /// </summary>
        private Delegate _handler;

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            _associatedObject = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;

            _eventInfo = bindable.GetType().GetRuntimeEvent(EventName);
            if (_eventInfo == null)
            {
                // Fails at attach time on a wrong or misspelled name, so the command is not left
                // silently unconnected.
                throw new ArgumentException($"EventToCommandBehavior: no event named '{EventName}' on {bindable.GetType().Name}");
            }

            var method = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));
            // CreateDelegate binds OnEvent to this instance under the event's own handler type.
            // Its two object parameters accept any reference-type sender and arguments, so one
            // method serves EventHandler and EventHandler<T> alike.
            _handler = method.CreateDelegate(_eventInfo.EventHandlerType, this);
            _eventInfo.AddEventHandler(bindable, _handler);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // Null-conditional because _eventInfo stays null when attaching threw on an unknown
            // event name.
            _eventInfo?.RemoveEventHandler(bindable, _handler);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            _associatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = _associatedObject.BindingContext;
        }

        private void OnEvent(object sender, object eventArgs)
        {
            if (Command == null)
            {
                return;
            }

            // A null CommandParameter, whether set or bound, falls back to the event arguments.
            // For example, a ListView's ItemTapped passes its ItemTappedEventArgs unless a
            // parameter is given.
            var parameter = CommandParameter ?? eventArgs;
            if (Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }
    }
}
