/*
 	# public access, anyone can access
	+ protected access, class members and inheritors can access
	~ internal access, only the assembly can access
	- private access, only members of the class can access
	/ protected internal access, either inheritors or within the assembly can access
	** readOnly
	*/
using System;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.OSX.Support
{
    /// <summary>
    /// Builds an employee display string from six raw text values. A switch on the numeric style
    /// picks the name layout, then an optional title prefix and bracketed works number and National
    /// Insurance suffixes are added.
    /// </summary>
    public static class EmployeeToStringTransformer
    {
        /// <summary>
        /// Returns the character at index as a one-character string, or an empty string when index
        /// is outside 0..Length-1. An empty name therefore yields an empty initial instead of
        /// throwing, but s itself must not be null.
        /// </summary>
        static string StringCharAtIndexOrDefault(string s, int index)
        {
            if (index >= 0 && index < s.Length)
            {
                return s[index].ToString();
            }

            return "";
        }

        /// <summary>
        /// Expects exactly six values in the order first name, middle name, surname, title, payroll
        /// id, NI number. Any other length throws before anything is read. The style is compared
        /// against EmployeeNameDisplayStyle members cast to int.
        /// </summary>
        public static string TransformValues(string[] stringValues, int employeeNameDisplayStyle, bool isEmployeeNameDisplayTitle, bool isEmployeeNameDisplayWorksNumber, bool isEmployeeNameDisplayNationalInsuranceNumber)
        {
            if (stringValues.Length != 6)
            {
                throw new Exception("Invalid input array length");
            }

            // e.g:
            // input array is: ["First Name", "Middle Name", "Surname", "Title", "PayrollId", "NI No123"]
            // employeeNameDisplayStyle is '1'
            // isEmployeeNameDisplayTitle == true
            // isEmployeeNameDisplayWorksNumber == true
            // isEmployeeNameDisplayNationalInsuranceNumber == true
            // gives: "Mr First Name Surname (PayrollId) (NI No123)"

            string retVal;

            var firstName = stringValues[0];
            var middleName = stringValues[1];
            var surname = stringValues[2];
            var title = stringValues[3];
            var payrollId = stringValues[4];
            var nino = stringValues[5];

            // Initials are empty for empty names, and the middle-initial cases below rely on that
            // to drop the separating space.
            var firstNameInitial = StringCharAtIndexOrDefault(firstName, 0);
            var middleNameInitial = StringCharAtIndexOrDefault(middleName, 0);

            // An int that matches no listed member falls through to default, which gives first
            // name, a space and surname.
            switch (employeeNameDisplayStyle)
            {
                case (int)EmployeeNameDisplayStyle.FirstLast:
                    retVal = $"{firstName} {surname}";
                    break;

                case (int)EmployeeNameDisplayStyle.FirstInitialLast:
                    retVal = $"{firstNameInitial} {surname}";
                    break;

                case (int)EmployeeNameDisplayStyle.FirstMiddleLast:
                    // The space before the middle name is added only when the name is non-empty.
                    // So "Ann", "", "Lee" gives "Ann Lee" rather than a double space, while "Ann",
                    // "May", "Lee" gives "Ann May Lee".
                    retVal = $"{firstName}{(!string.IsNullOrEmpty(middleName)  ? " " + middleName : null)} {surname}";
                    break;

                case (int)EmployeeNameDisplayStyle.FirstMiddleInitialLast:
                    retVal = $"{firstName}{(!string.IsNullOrEmpty(middleNameInitial) ? " " + middleNameInitial : null)} {surname}";
                    break;

                case (int)EmployeeNameDisplayStyle.FirstInitialMiddleInitialLast:
                    // For "John", "Paul", "Smith" this gives "J P Smith"; with no middle name it
                    // gives "J Smith".
                    retVal = $"{firstNameInitial}{(!string.IsNullOrEmpty(middleNameInitial) ? " " + middleNameInitial : null)} {surname}";
                    break;

                case (int)EmployeeNameDisplayStyle.LastFirst:
                    retVal = $"{surname}, {firstName}";
                    break;

                case (int)EmployeeNameDisplayStyle.LastFirstInitial:
                    retVal = $"{surname}, {firstNameInitial}";
                    break;

                case (int)EmployeeNameDisplayStyle.LastFirstMiddle:
                    retVal = $"{surname}, {firstName}{(!string.IsNullOrEmpty(middleName) ? " " + middleName : null)}";
                    break;

                case (int)EmployeeNameDisplayStyle.LastFirstMiddleInitial:
                    retVal = $"{surname}, {firstName}{(!string.IsNullOrEmpty(middleNameInitial) ? " " + middleNameInitial : null)}";
                    break;

                case (int)EmployeeNameDisplayStyle.LastFirstInitialMiddleInitial:
                    retVal = $"{surname}, {firstNameInitial}{(!string.IsNullOrEmpty(middleNameInitial) ? " " + middleNameInitial : null)}";
                    break;

                case (int)EmployeeNameDisplayStyle.First:
                    retVal = firstName;
                    break;

                case (int)EmployeeNameDisplayStyle.Last:
                    retVal = surname;
                    break;

                case (int)EmployeeNameDisplayStyle.WorksNumber:
                    // Falls back to first name and surname when the payroll id is null or empty.
                    // The NI style below does the same with its number.
                    retVal = string.IsNullOrEmpty(payrollId) ? firstName + " " + surname : payrollId;
                    break;

                case (int)EmployeeNameDisplayStyle.NationalInsuranceNumber:
                    retVal = string.IsNullOrEmpty(nino) ? firstName + " " + surname : nino;
                    break;

                default:
                    retVal = firstName + " " + surname;
                    break;
            }

            // Here & binds tighter than &&, so the test reads (style < 100 & flag) && title not
            // empty. Styles of 100 or more never get a title or either bracketed suffix.
            if (employeeNameDisplayStyle < 100 & isEmployeeNameDisplayTitle && !string.IsNullOrEmpty(title))
            {
                retVal = title + " " + retVal;
            }

            if (employeeNameDisplayStyle < 100 & isEmployeeNameDisplayWorksNumber && !string.IsNullOrEmpty(payrollId))
            {
                // Suffixes go on after the title is prefixed, in the fixed order works number then
                // NI number.
                retVal = retVal + " (" + payrollId + ")";
            }

            if (employeeNameDisplayStyle < 100 & isEmployeeNameDisplayNationalInsuranceNumber && !string.IsNullOrEmpty(nino))
            {
                retVal = retVal + " (" + nino + ")";
            }

            return retVal;
        }
    }
}
