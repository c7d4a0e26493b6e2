/*
 * Enumerates kinds of calendar entries, mostly leave and absence types, plus a review entry.
 * Description attributes carry human-readable labels for members that have them.
 */
using System.ComponentModel;

namespace Belvovan.IE.BrightPay.Data
{
    public enum CalendarEventType
    {
        [Description("Annual leave")]
        AnnualLeave,

        [Description("Unpaid leave")]
        UnpaidLeave,

        [Description("Absent")]
        Absence,

        [Description("On strike")]
        Strike,

        [Description("Sick leave")]
        SickLeave,

        [Description("Maternity leave")]
        MaternityLeave,

        [Description("Paternity leave")]
        PaternityLeave,

        [Description("Adoption leave")]
        AdoptionLeave,

        [Description("Parent’s leave")]
        ParentsLeave,

        /// <summary>
        /// The nine user-defined slots have no Description attribute, so there is no label for them
        /// here. By implicit numbering from 0 they take values 9 to 17.
        /// </summary>
        UserDefinedLeave1,
        UserDefinedLeave2,
        UserDefinedLeave3,
        UserDefinedLeave4,
        UserDefinedLeave5,
        UserDefinedLeave6,
        UserDefinedLeave7,
        UserDefinedLeave8,
        UserDefinedLeave9,

        /// <summary>
        /// Review implicitly takes value 18, so inserting any member above it would shift its
        /// number.
        /// </summary>
        [Description("Review")]
        Review
    }
}
