namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>What the create documents dialog does with the documents.</summary>
    public enum CreateDocumentsDialogMode
    {
        Print,
        Export,
        Email
    }

    /// <summary>Whose documents the create documents dialog makes.</summary>
    public enum CreateDocumentsDialogTarget
    {
        Employee,
        Subcontractor
    }

    /// <summary>
    /// The document the create documents dialog makes; for subcontractors Payslip is the payment
    /// and deduction statement and P60 the year end statement.
    /// </summary>
    public enum CreateDocumentsDialogDocument
    {
        Payslip,
        P45,
        P60,
        P11D
    }
}
