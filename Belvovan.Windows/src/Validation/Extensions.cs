using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belvovan.Windows.Validation
{
    public static class Extensions
    {
        /// <summary>
        /// Re-runs the validation rules of every binding on the element and its descendants and
        /// returns whether all pass. With isHiddenValidated false, elements that are not visible are
        /// skipped.
        /// </summary>
        public static bool Validate(this DependencyObject dependencyObject, bool isHiddenValidated)
        {
            bool isValid = true;
            foreach (DependencyObject element in dependencyObject.FindThisOrVisualDescendants<DependencyObject>(true).Union(dependencyObject.FindThisOrDescendants<DependencyObject>(true)))
            {
                if (!isHiddenValidated && element is UIElement uiElement && !uiElement.IsVisible)
                    continue;
                LocalValueEnumerator enumerator = element.GetLocalValueEnumerator();
                while (enumerator.MoveNext())
                {
                    BindingExpression expression = BindingOperations.GetBindingExpression(element, enumerator.Current.Property);
                    if (expression == null || expression.ParentBinding.ValidationRules.Count == 0)
                        continue;
                    if (!expression.ValidateWithoutUpdate())
                        isValid = false;
                }
                if (System.Windows.Controls.Validation.GetHasError(element))
                    isValid = false;
            }
            return isValid;
        }
    }

    /// <summary>
    /// The content of a validation error: the message and the further information shown with it.
    /// </summary>
    public class ErrorContent
    {
        public string Message { get; private set; }

        public string AdditionalInformation { get; private set; }

        public ErrorContent(string message, string additionalInformation)
        {
            Message = message;
            AdditionalInformation = additionalInformation;
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(AdditionalInformation) ? Message : Message + " " + AdditionalInformation;
        }
    }
}
