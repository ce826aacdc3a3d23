// Stand-in for WAF's System.Waf.Foundation.ValidatableModel: only the members this project calls.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;

namespace System.Waf.Foundation
{
    /// <summary>
    ///     Model that validates its properties with the DataAnnotations attributes.
    /// </summary>
    public abstract class ValidatableModel : Model, INotifyDataErrorInfo
    {
        private readonly Dictionary<string, List<ValidationResult>> _errors = new Dictionary<string, List<ValidationResult>>();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        ///     Gets whether any property has validation errors.
        /// </summary>
        public bool HasErrors
        {
            get { return _errors.Count > 0; }
        }

        /// <inheritdoc />
        public IEnumerable GetErrors(string propertyName)
        {
            List<ValidationResult> errors;
            return _errors.TryGetValue(propertyName ?? string.Empty, out errors) ? errors : Enumerable.Empty<ValidationResult>();
        }

        /// <summary>
        ///     Sets the field and validates the property.
        /// </summary>
        /// <returns>True when the value changed.</returns>
        protected bool SetPropertyAndValidate<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            bool changed = SetProperty(ref field, value, propertyName);

            bool hadErrors = HasErrors;
            var results = new List<ValidationResult>();
            if (Validator.TryValidateProperty(value, new ValidationContext(this) { MemberName = propertyName }, results))
                _errors.Remove(propertyName);
            else
                _errors[propertyName] = results;

            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            if (hadErrors != HasErrors)
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HasErrors)));
            return changed;
        }
    }
}
