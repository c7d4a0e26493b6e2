namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// The figures of a quarterly Earnings, Hours and Employment Costs Survey return, one decimal per
    /// field code of the return (headcounts, hires, leavers, hours and pay per category, each split by
    /// full-time, part-time and apprentice and by managerial, clerical and other staff). CsoEhecs.Calculate
    /// fills them and writes each as a Data element named after the property, in this order.
    /// </summary>
    public class CsoEhecsSubmission
    {
        public decimal FstFtMg { get; set; }

        public decimal FstFtCl { get; set; }

        public decimal FstFtOt { get; set; }

        public decimal LstFtMg { get; set; }

        public decimal LstFtCl { get; set; }

        public decimal LstFtOt { get; set; }

        public decimal HireFtMg { get; set; }

        public decimal HireFtCl { get; set; }

        public decimal HireFtOt { get; set; }

        public decimal FstPtMg { get; set; }

        public decimal FstPtCl { get; set; }

        public decimal FstPtOt { get; set; }

        public decimal LstPtMg { get; set; }

        public decimal LstPtCl { get; set; }

        public decimal LstPtOt { get; set; }

        public decimal HirePtMg { get; set; }

        public decimal HirePtCl { get; set; }

        public decimal HirePtOt { get; set; }

        public decimal AppMg { get; set; }

        public decimal AppCl { get; set; }

        public decimal AppOt { get; set; }

        public decimal OtPerMg { get; set; }

        public decimal OtPerCl { get; set; }

        public decimal OtPerOt { get; set; }

        public decimal VacMg { get; set; }

        public decimal VacCl { get; set; }

        public decimal VacOt { get; set; }

        public decimal NMWMg { get; set; }

        public decimal NMWCl { get; set; }

        public decimal NMWOt { get; set; }

        public decimal RegWgFtMg { get; set; }

        public decimal RegWgFtCl { get; set; }

        public decimal RegWgFtOt { get; set; }

        public decimal OvrtFtMg { get; set; }

        public decimal OvrtFtCl { get; set; }

        public decimal OvrtFtOt { get; set; }

        public decimal IrrBFtMg { get; set; }

        public decimal IrrBFtCl { get; set; }

        public decimal IrrBFtOt { get; set; }

        public decimal RegWgPtMg { get; set; }

        public decimal RegWgPtCl { get; set; }

        public decimal RegWgPtOt { get; set; }

        public decimal OvrtPtMg { get; set; }

        public decimal OvrtPtCl { get; set; }

        public decimal OvrtPtOt { get; set; }

        public decimal IrrBPtMg { get; set; }

        public decimal IrrBPtCl { get; set; }

        public decimal IrrBPtOt { get; set; }

        public decimal AppWgMg { get; set; }

        public decimal AppWgCl { get; set; }

        public decimal AppWgOt { get; set; }

        public decimal CHrsFtMg { get; set; }

        public decimal CHrsFtCl { get; set; }

        public decimal CHrsFtOt { get; set; }

        public decimal OTHrFtMg { get; set; }

        public decimal OTHrFtCl { get; set; }

        public decimal OTHrFtOt { get; set; }

        public decimal CHrsPtMg { get; set; }

        public decimal CHrsPtCl { get; set; }

        public decimal CHrsPtOt { get; set; }

        public decimal OTHrPtMg { get; set; }

        public decimal OTHrPtCl { get; set; }

        public decimal OTHrPtOt { get; set; }

        public decimal CHrsApMg { get; set; }

        public decimal CHrsApCl { get; set; }

        public decimal CHrsApOt { get; set; }

        public decimal OTHrApMg { get; set; }

        public decimal OTHrApCl { get; set; }

        public decimal OTHrApOt { get; set; }

        public decimal ALFtMg { get; set; }

        public decimal ALFtCl { get; set; }

        public decimal ALFtOt { get; set; }

        public decimal MatFtMg { get; set; }

        public decimal MatFtCl { get; set; }

        public decimal MatFtOt { get; set; }

        public decimal SicFtMg { get; set; }

        public decimal SicFtCl { get; set; }

        public decimal SicFtOt { get; set; }

        public decimal OtLFtMg { get; set; }

        public decimal OtLFtCl { get; set; }

        public decimal OtLFtOt { get; set; }

        public decimal ALPtMg { get; set; }

        public decimal ALPtCl { get; set; }

        public decimal ALPtOt { get; set; }

        public decimal MatPtMg { get; set; }

        public decimal MatPtCl { get; set; }

        public decimal MatPtOt { get; set; }

        public decimal SicPtMg { get; set; }

        public decimal SicPtCl { get; set; }

        public decimal SicPtOt { get; set; }

        public decimal OtLPtMg { get; set; }

        public decimal OtLPtCl { get; set; }

        public decimal OtLPtOt { get; set; }

        public decimal LApMg { get; set; }

        public decimal LApCl { get; set; }

        public decimal LApOt { get; set; }

        public decimal PenMg { get; set; }

        public decimal PenCl { get; set; }

        public decimal PenOt { get; set; }

        public decimal LibIns { get; set; }

        public decimal PRSIMg { get; set; }

        public decimal PRSICl { get; set; }

        public decimal PRSIOt { get; set; }

        public decimal IncCtMg { get; set; }

        public decimal IncCtCl { get; set; }

        public decimal IncCtOt { get; set; }

        public decimal RedMg { get; set; }

        public decimal RedCl { get; set; }

        public decimal RedOt { get; set; }

        public decimal OtSocMg { get; set; }

        public decimal OtSocCl { get; set; }

        public decimal OtSocOt { get; set; }

        public decimal SSecApMg { get; set; }

        public decimal SSecApCl { get; set; }

        public decimal SSecApOt { get; set; }

        public decimal CarMg { get; set; }

        public decimal CarCl { get; set; }

        public decimal CarOt { get; set; }

        public decimal StksMg { get; set; }

        public decimal StksCl { get; set; }

        public decimal StksOt { get; set; }

        public decimal VHIMg { get; set; }

        public decimal VHICl { get; set; }

        public decimal VHIOt { get; set; }

        public decimal HseMg { get; set; }

        public decimal HseCl { get; set; }

        public decimal HseOt { get; set; }

        public decimal OtBenMg { get; set; }

        public decimal OtBenCl { get; set; }

        public decimal OtBenOt { get; set; }

        public decimal TrExp { get; set; }

        public decimal OtExp { get; set; }

        public decimal TrSub { get; set; }

        public decimal OtSub { get; set; }

        public decimal Rfund { get; set; }
    }
}
