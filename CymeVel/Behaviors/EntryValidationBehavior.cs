using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using CymeVel.Common.Validators;
using CymeVel.Renderers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.Behaviors
{
    /// <summary>
    /// Checks the entry it is attached to when the entry loses focus or Validate is called, shows
    /// the first error in ErrorLabel and marks a surrounding RoundedCornerView red. The register
    /// pages read IsValid once they have called Validate.
    /// </summary>
    public class EntryValidationBehavior : Behavior<Entry>
    {
        private Entry _entry;

        /// <summary>
        /// An empty entry is an error; when false an empty entry passes every other check.
        /// </summary>
        public bool IsRequired { get; set; } = true;

        public bool IsEmail { get; set; }

        public bool IsPassword { get; set; }

        /// <summary>
        /// The entry whose text this one must repeat (e-mail or password confirmation).
        /// </summary>
        public Entry CompareTo { get; set; }

        public Label ErrorLabel { get; set; }

        public bool IsValid { get; private set; } = true;

        public void Validate()
        {
            var text = _entry?.Text;
            var errors = new List<string>();

            if (string.IsNullOrEmpty(text))
            {
                if (IsRequired) errors.AddRange(new NotEmptyValidator().Validate(text).Errors);
            }
            else if (IsEmail && !SimpleIoc.Default.GetInstance<IValidationService>().IsValidEmail(text))
            {
                errors.Add("Invalid email address. Please enter your email address in the format: example@email.com.");
            }
            else if (IsPassword)
            {
                errors.AddRange(new PasswordValidator().Validate(text).Errors);
            }

            if (CompareTo != null && (text ?? string.Empty) != (CompareTo.Text ?? string.Empty))
            {
                errors.Add("The values do not match.");
            }

            IsValid = errors.Count == 0;

            if (ErrorLabel != null)
            {
                ErrorLabel.Text = errors.FirstOrDefault();
                ErrorLabel.IsVisible = !IsValid;
            }

            if (_entry?.Parent is RoundedCornerView rounded)
            {
                rounded.BorderColor = IsValid ? (Color)Application.Current.Resources["GreyCustom"] : Color.Red;
            }
        }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            _entry = bindable;
            bindable.Unfocused += OnUnfocused;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.Unfocused -= OnUnfocused;
            _entry = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnUnfocused(object sender, FocusEventArgs e)
        {
            Validate();
        }
    }
}
