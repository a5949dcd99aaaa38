using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BeltaFen.Core.Validations
{
    /// <summary>
    /// A bindable field value with the rules it must pass and the messages of those it failed.
    /// </summary>
    public class ValidatableObject<T> : INotifyPropertyChanged, IValidity
    {
        private T _value;
        private List<string> _errors = new List<string>();
        private bool _isValid = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        public T Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The value the rules compare Value with, such as the password a confirmation must match.
        /// </summary>
        public T CompareValue { get; set; }

        public List<string> Errors
        {
            get { return _errors; }
            set
            {
                _errors = value;
                OnPropertyChanged();
            }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                _isValid = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Runs every rule on Value, against CompareValue when one is set.
        /// </summary>
        public bool Validate()
        {
            var hasCompareValue = CompareValue != null;
            return Apply(rule => hasCompareValue ? rule.Compare(Value, CompareValue) : rule.Check(Value));
        }

        /// <summary>
        /// Runs every rule comparing Value with CompareValue.
        /// </summary>
        public bool ValidateConfirmationPassword()
        {
            return Apply(rule => rule.Compare(Value, CompareValue));
        }

        private bool Apply(System.Func<IValidationRule<T>, bool> passes)
        {
            Errors = Validations.Where(rule => !passes(rule)).Select(rule => rule.ValidationMessage).ToList();
            IsValid = !Errors.Any();
            return IsValid;
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
