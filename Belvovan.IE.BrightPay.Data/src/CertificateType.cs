/*
 * Classifies a certificate as Employer or Agent kind, with explicit values 0 and 1.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public enum CertificateType
    {
        Employer = 0,
        Agent = 1,
    }
}
