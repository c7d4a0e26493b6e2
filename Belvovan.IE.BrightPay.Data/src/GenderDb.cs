using System;
using System.Collections.Generic;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Guesses a gender from a first name, for employees imported without one. Only common first
    /// names are known; any other name gives null and the caller's default applies.
    /// </summary>
    public static class GenderDb
    {
        private static readonly HashSet<string> MaleNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Aidan", "Brian", "Cian", "Colm", "Conor", "Darragh", "David", "Declan", "Eoin", "Jack", "James", "John",
            "Kevin", "Liam", "Mark", "Michael", "Niall", "Patrick", "Paul", "Peter", "Ronan", "Sean", "Thomas"
        };

        private static readonly HashSet<string> FemaleNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Aisling", "Aoife", "Anne", "Caoimhe", "Ciara", "Emma", "Grainne", "Kate", "Laura", "Mary", "Niamh",
            "Orla", "Roisin", "Sarah", "Siobhan", "Sinead", "Sophie"
        };

        /// <summary>
        /// True for a known male name, false for a known female name, null otherwise. Only the first
        /// word of the name counts.
        /// </summary>
        public static bool? IsMale(string name)
        {
            var firstName = (name ?? string.Empty).Trim().Split(' ')[0];
            if (MaleNames.Contains(firstName))
            {
                return true;
            }

            if (FemaleNames.Contains(firstName))
            {
                return false;
            }

            return null;
        }
    }
}
