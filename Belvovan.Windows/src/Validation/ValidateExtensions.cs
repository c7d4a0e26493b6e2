using System.Windows;

namespace Belvovan.Windows.Validation
{
    public static class ValidateExtensions
    {
        /// <summary>
        /// Re-runs the validation rules of the element and its visible descendants and returns
        /// whether all pass.
        /// </summary>
        public static bool Validate(this DependencyObject dependencyObject)
        {
            return dependencyObject.Validate(false);
        }
    }
}
