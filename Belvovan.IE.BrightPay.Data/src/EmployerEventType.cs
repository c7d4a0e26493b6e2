/*
 * Kinds of employer calendar event, with display texts on the fixed kinds.
 */
using System.ComponentModel;
namespace Belvovan.IE.BrightPay.Data
{
    public enum EmployerEventType
    {
        [Description("Reminder")]
        Reminder = 0,
        [Description("Birthday")]
        Birthday = 1,
        [Description("Annual leave")]
        AnnualLeave = 2,
        [Description("Unpaid leave")]
        UnpaidLeave = 3,
        [Description("Absence")]
        Absence = 4,
        [Description("On strike")]
        OnStrike = 5,
        [Description("Sick leave")]
        SickLeave = 6,
        [Description("Parenting leave")]
        ParentingLeave = 7,
        /// <summary>
        /// The nine user-defined leave kinds, 8 to 16, have no Description, and Other follows at
        /// 17. These values are 3 above the matching LeaveType members (UserDefinedLeave1 is 8 here
        /// and 5 there), so a plain cast between the two enums picks the wrong member.
        /// </summary>
        UserDefinedLeave1 = 8,
        UserDefinedLeave2 = 9,
        UserDefinedLeave3 = 10,
        UserDefinedLeave4 = 11,
        UserDefinedLeave5 = 12,
        UserDefinedLeave6 = 13,
        UserDefinedLeave7 = 14,
        UserDefinedLeave8 = 15,
        UserDefinedLeave9 = 16,
        [Description("Other")]
        Other = 17
    }
}
