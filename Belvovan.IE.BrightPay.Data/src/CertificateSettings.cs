/*
 * Holds a certificate file path, its password and a Tain value, all set together by the
 * constructor.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public class CertificateSettings
    {
        public string FilePath { get; set; }
        public string Password { get; set; }
        public string Tain { get; set; }

        public CertificateSettings(string filePath, string password, string tain)
        {
            FilePath = filePath;
            Password = password;
            Tain = tain;
        }
    }
}
