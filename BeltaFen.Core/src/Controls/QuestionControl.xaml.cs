/*
 * Shows a yes/no prompt made of a title label, a question label and two buttons, each filled from
 * a string bindable property. Each text property's change callback copies the new value into its
 * named element, so values from XAML and bindings reach the screen without the CLR setters. The
 * two click handlers run the matching bound command, if one is set, with a boolean argument, and
 * then raise the matching public event. InitializeComponent runs in the constructor before
 * anything writes to these elements.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace BeltaFen.Core.Controls
{
    public partial class QuestionControl : ContentView
    {
        public QuestionControl()
        {
            // Creates and assigns the named elements (QuestionTitleText, QuestionText, YesButton,
            // NoButton) that every callback and setter below writes into.
            InitializeComponent();
        }

        /// <summary>
        /// The default is string.Empty and the callback fires only when the value changes, so the
        /// title label is not written until a value other than the empty default arrives.
        /// </summary>
        public static readonly BindableProperty QuestionTitleProperty =
            BindableProperty.Create(nameof(QuestionTitle),
                                    typeof(string),
                                    typeof(QuestionControl),
                                    string.Empty,
                                    BindingMode.OneWay,
                                    propertyChanged: (bindable, oldValue, newValue) => ((QuestionControl)bindable).QuestionTitleText.Text = (string)newValue);

        public string QuestionTitle
        {
            // Returns null instead of throwing if the stored value is not a string; an unset title
            // reads as "" because of the default.
            get => GetValue(QuestionTitleProperty) as string;
            // Values set from XAML or a binding go through SetValue, not this setter; the
            // property's change callback shows them, as for Question, YesText and NoText.
            set
            {
                SetValue(QuestionTitleProperty, value);
                QuestionTitleText.Text = value;
            }
        }

        public static readonly BindableProperty QuestionProperty =
            BindableProperty.Create(nameof(Question),
                                    typeof(string),
                                    typeof(QuestionControl),
                                    string.Empty,
                                    BindingMode.OneWay,
                                    propertyChanged: OnQuestionChanged);

        /// <summary>
        /// Runs for every change, bound ones included, so the label follows bindings here. It
        /// sets the label only: a SetValue from code would drop the one-way binding.
        /// </summary>
        static void OnQuestionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The static callback gets only the BindableObject, so it casts back to reach this
            // instance's label.
            var control = (QuestionControl)bindable;

            control.QuestionText.Text = (string)newValue;
        }

        public string Question
        {
            get => GetValue(QuestionProperty) as string;
            set
            {
                SetValue(QuestionProperty, value);
                QuestionText.Text = value;
            }
        }

        /// <summary>
        /// There is no default command, so until one is bound the Yes click skips the command and
        /// only raises YesClicked.
        /// </summary>
        public static readonly BindableProperty YesCommandProperty =
            BindableProperty.Create("DoneCommand",
                                    typeof(ICommand),
                                    typeof(QuestionControl),
                                    default(ICommand),
                                    BindingMode.TwoWay);

        public ICommand YesCommand
        {
            get => (ICommand)GetValue(YesCommandProperty);
            set => SetValue(YesCommandProperty, value);
        }

        public static readonly BindableProperty NoCommandProperty =
            BindableProperty.Create("CancelCommand",
                                    typeof(ICommand),
                                    typeof(QuestionControl),
                                    default(ICommand),
                                    BindingMode.TwoWay);

        public ICommand NoCommand
        {
            get => (ICommand)GetValue(NoCommandProperty);
            set => SetValue(NoCommandProperty, value);
        }

        /// <summary>
        /// Unlike the question properties, the button texts bind two-way, and the callback keeps
        /// YesButton in step with each change.
        /// </summary>
        public static readonly BindableProperty YesTextProperty =
            BindableProperty.Create(nameof(YesText),
                                    typeof(string),
                                    typeof(QuestionControl),
                                    string.Empty,
                                    BindingMode.TwoWay,
                                    propertyChanged: (bindable, oldValue, newValue) => ((QuestionControl)bindable).YesButton.Text = (string)newValue);

        public string YesText
        {
            get => GetValue(YesTextProperty) as string;
            set
            {
                SetValue(YesTextProperty, value);
                YesButton.Text = value;
            }
        }

        public static readonly BindableProperty NoTextProperty =
            BindableProperty.Create(nameof(NoText),
                                    typeof(string),
                                    typeof(QuestionControl),
                                    string.Empty,
                                    BindingMode.TwoWay,
                                    propertyChanged: (bindable, oldValue, newValue) => ((QuestionControl)bindable).NoButton.Text = (string)newValue);

        public string NoText
        {
            get => GetValue(NoTextProperty) as string;
            set
            {
                SetValue(NoTextProperty, value);
                NoButton.Text = value;
            }
        }

        /// <summary>
        /// Raised by No_Clicked after NoCommand has run, with this control as the sender rather
        /// than the button.
        /// </summary>
        public event EventHandler<EventArgs> NoClicked;

        void No_Clicked(object sender, EventArgs e)
        {
            // Passing false lets one command bound to both buttons tell the answers apart, since
            // the Yes handler passes true. If Execute throws, NoClicked is not raised.
            NoCommand?.Execute(false);
            NoClicked?.Invoke(this, e);
        }

        public event EventHandler<EventArgs> YesClicked;

        void Yes_Clicked(object sender, EventArgs e)
        {
            // This follows the same order as the No handler: first the command with true, then the
            // event, which receives the button's original event args.
            YesCommand?.Execute(true);
            YesClicked?.Invoke(this, e);
        }
    }
}
