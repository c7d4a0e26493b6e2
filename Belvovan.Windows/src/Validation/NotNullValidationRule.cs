/*
 * Fails validation when the value is null. When given a BindingExpression, it instead finds the
 * bound property on the expression's data item by reflection and tests that property's value.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;

namespace Belvovan.Windows.Validation
{
    public class NotNullValidationRule : ValidationRule
    {
        public NotNullValidationRule()
        {
            this.Message = "A value must be selected.";
        }

        public override bool Process(Object value, CultureInfo cultureInfo)
        {
            if (value is BindingExpression bindingExpression)
            {
                Object item = bindingExpression.DataItem;
                if (item == null)
                {
                    // A missing data item, binding or path can't be checked, so each of these
                    // cases passes.
                    return true;
                }

                Binding binding = bindingExpression.ParentBinding;
                if (binding == null)
                {
                    return true;
                }

                PropertyPath propertyPath = binding.Path;
                if ((propertyPath == null) || (propertyPath.Path == null))
                {
                    return true;
                }

                // Only a public instance property named by the whole path is found. For a nested
                // path like "A.B" none is, so the non-null expression itself passes at the final
                // check.
                PropertyInfo info = item.GetType()
                                        .GetProperty(propertyPath.Path, BindingFlags.Instance | BindingFlags.Public);
                if (info != null)
                {
                    return info.GetValue(item) != null;
                }
            }

            return (value != null);
        }
    }
}
