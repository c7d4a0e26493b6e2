/*
 * Defines an exception type that carries a message and an optional cause.
 */
namespace Belvovan.BrightPay.Cloud.Client.BrightId
{
    public class BrightIdAuthException : System.Exception
    {
        public BrightIdAuthException(string message) : base(message) { }
        /// <summary>
        /// Keeps the underlying exception as InnerException.
        /// </summary>
        public BrightIdAuthException(string message, System.Exception ex) : base(message, ex) { }
    }
}
