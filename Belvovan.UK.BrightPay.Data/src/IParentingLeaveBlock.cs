/*
 * One block within a parenting leave: settable start and end dates, read-only weeks, statutory pay
 * start and lock state, payslip relevance and application tests, change notification and deletion.
 */
using System;

namespace Belvovan.UK.BrightPay.Data
{
    public interface IParentingLeaveBlock : IEntity
    {
        IParentingLeave ParentingLeave { get; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        Int32 NumberOfWeeks { get; }
        DateTime StatutoryPayStartDate { get; }
        Boolean IsSettingsLocked { get; }

        Boolean IsRelevantTo(Payslip payslip);
		Boolean IsAppliedTo(Payslip payslip);

		void OnChanged();
		void Delete();
	}
}
