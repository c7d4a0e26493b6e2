// The payroll year's tables the data classes read as Constants (StartOfPayrollCalendar, Tax, Nic,
// ParentingLeave, AnnualLeave, AutoEnrolment, ...) are those of the calculator,
// Belvovan.UK.Workings.Constants.
global using Constants = Belvovan.UK.Workings.Constants;
