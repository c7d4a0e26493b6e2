using System;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Backing fields of Employer scalar properties whose declarations are not in the other parts.
    /// </summary>
    public partial class Employer
    {
        private String _AdditionDescriptionOnPayslip;
        private int _AeLetterDateDisplay;
        private int _AeLetterPaddingLines;
        private string _AeLetterSalutation;
        private String _DailyPaymentDescriptionOnPayslip;
        private String _DeductionDescriptionOnPayslip;
        private String _HourlyPaymentDescriptionOnPayslip;
        private bool _IsAdoptionBenefitWorkingsEnabled;
        private bool _IsAscWorkingsEnabled;
        private bool _IsBenefitInKindWorkingsEnabled;
        private bool _IsCwpsWorkingsEnabled;
        private bool _IsFridayWorked;
        private bool _IsLptWorkingsEnabled;
        private bool _IsMaternityBenefitWorkingsEnabled;
        private bool _IsMondayWorked;
        private bool _IsNeciWorkingsEnabled;
        private bool _IsParentsBenefitWorkingsEnabled;
        private bool _IsPaternityBenefitWorkingsEnabled;
        private bool _IsPayeWorkingsEnabled;
        private bool _IsPensionsWorkingsEnabled;
        private bool _IsPrsiWorkingsEnabled;
        private bool _IsSavingsSchemeWorkingsEnabled;
        private bool _IsThursdayWorked;
        private bool _IsTuesdayWorked;
        private bool _IsUscWorkingsEnabled;
        private bool _IsWednesdayWorked;
        private bool _IsZeroPayTaxRefundWithheld;
        private bool _PayslipEmailIsFirstTime;
        private string _PayslipEmailTemplate;
        private string _PayslipExportFileName;
        private string _PayslipExportTemplate;
        private Boolean _PayslipIsAnnualLeaveRemainingIncluded;
        private bool _PayslipIsBrightPayLogoIncluded;
        private Boolean _PayslipIsEmployeeDepartmentIncluded;
        private Boolean _PayslipIsEmployeeDirectorshipIncluded;
        private Boolean _PayslipIsEmployeeWorksNumberIncluded;
        private Boolean _PayslipIsEmployerLogoIncluded;
        private Boolean _PayslipIsEmployerPrsiIncluded;
        private bool _PayslipIsEmployerYtdPensionIncluded;
        private Boolean _PayslipIsEmployerYtdPrsiIncluded;
        private bool _PayslipIsNetPayIncluded;
        private bool _PayslipIsNotesIncluded;
        private Boolean _PayslipIsNotionalPayIncluded;
        private bool _PayslipIsPasswordProtected;
        private bool _PayslipIsPayDateIncluded;
        private bool _PayslipIsPaymentMethodIncluded;
        private Boolean _PayslipIsPeriodEndDateIncluded;
        private string _PayslipPrintTemplate;
        private String _PeriodPaymentDescriptionOnPayslip;
        private string _PeriodSummaryColumns;
        private long _PeriodTypeId;
        private String _PiecePaymentDescriptionOnPayslip;
        private bool _UseFiftyCentCoins;
        private bool _UseFiveCentCoins;
        private bool _UseFiveEuroNotes;
        private bool _UseOneCentCoins;
        private bool _UseOneEuroCoins;
        private bool _UseTenCentCoins;
        private bool _UseTenEuroNotes;
        private bool _UseTwentyCentCoins;
        private bool _UseTwentyEuroNotes;
        private bool _UseTwoCentCoins;
        private bool _UseTwoEuroCoins;
        private int _WorksNumberGenerationMinLength;
        private int _WorksNumberGenerationMinNumber;
    }
}
