/*
 * Wraps one value for binding: setting Value raises PropertyChanged for Value, runs the optional
 * callback and, if enabled, validates again. Validation replaces the error list through SetErrors,
 * which raises change events for all four error-derived properties, so a bound error label and a
 * bound valid state refresh together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using CymeVel.Common.Validators.Base;

namespace CymeVel.Common
{
    /// <summary>
    /// A bindable value with an optional validator. Validation runs on Validate(), and on every
    /// change too when enableValidationAfterPropertyChange is set; until then the value counts as
    /// valid.
    /// </summary>
    public class ObservableProperty<T> : INotifyPropertyChanged
    {
        private readonly Func<T, ValidationInfo> _validator;
        private readonly Action<T> _onValueChanged;
        private readonly bool _enableValidationAfterPropertyChange;
        private T _value;
        /// <summary>
        /// Starts empty, so IsValid is true and ErrorMessage null until Validate finds an error.
        /// </summary>
        private IList<string> _errors = new List<string>();

        public ObservableProperty(T value = default(T), Func<T, ValidationInfo> validator = null,
            Action<T> onValueChanged = null, bool enableValidationAfterPropertyChange = false)
        {
            _value = value;
            _validator = validator;
            _onValueChanged = onValueChanged;
            _enableValidationAfterPropertyChange = enableValidationAfterPropertyChange;
        }

        /// <summary>
        /// Lets a caller pass the validator first; the value then starts as default(T), for example
        /// null for a string or 0 for an int.
        /// </summary>
        public ObservableProperty(Func<T, ValidationInfo> validator, Action<T> onValueChanged = null,
            bool enableValidationAfterPropertyChange = false)
            : this(default(T), validator, onValueChanged, enableValidationAfterPropertyChange)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public T Value
        {
            get => _value;
            set
            {
                // The value is stored before anyone is told, so the callback and the validator
                // read the new value; setting an equal value still notifies.
                _value = value;
                OnPropertyChanged();
                _onValueChanged?.Invoke(value);
                if (_enableValidationAfterPropertyChange) Validate();
            }
        }

        /// <summary>
        /// For a non-nullable value type T this is always true.
        /// </summary>
        public bool HasValue => _value != null;

        public IList<string> Errors => _errors;

        public string ErrorMessage => _errors.FirstOrDefault();

        public bool IsValid => _errors.Count == 0;

        public bool IsInvalid => !IsValid;

        public void Validate()
        {
            // Without a validator the errors stay as they are, so an empty list keeps the property
            // valid.
            if (_validator == null) return;

            SetErrors(_validator(_value).Errors);
        }

        public void ClearValidation()
        {
            SetErrors(new List<string>());
        }

        public static implicit operator T(ObservableProperty<T> property)
        {
            return property.Value;
        }

        private void SetErrors(IList<string> errors)
        {
            _errors = errors;
            OnPropertyChanged(nameof(Errors));
            OnPropertyChanged(nameof(ErrorMessage));
            OnPropertyChanged(nameof(IsValid));
            OnPropertyChanged(nameof(IsInvalid));
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
