/*
 * Leave categories, with display texts on the first four.
 */
using System.ComponentModel;
namespace Belvovan.IE.BrightPay.Data
{
    public enum LeaveType
    {
        [Description("Annual Leave")]
        AnnualLeave = 0,
        [Description("Unpaid Leave")]
        UnpaidLeave = 1,
        [Description("Absence")]
        Absence = 2,
        [Description("On Strike")]
        OnStrike = 3,
        /// <summary>
        /// Parenting and the nine user-defined kinds have no Description. The user-defined values
        /// run from 5 to 13, three below those in EmployerEventType.
        /// </summary>
        Parenting = 4,
        UserDefinedLeave1 = 5,
        UserDefinedLeave2 = 6,
        UserDefinedLeave3 = 7,
        UserDefinedLeave4 = 8,
        UserDefinedLeave5 = 9,
        UserDefinedLeave6 = 10,
        UserDefinedLeave7 = 11,
        UserDefinedLeave8 = 12,
        UserDefinedLeave9 = 13
    }
}
