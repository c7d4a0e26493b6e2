/*
 * Event arguments that pair a request identity with a plain success or failure flag.
 */
namespace Belvovan.BrightPay.Cloud.Client.Async
{
    public class IsSuccessEventArgs : CloudClientEventArgs
    {
        public bool IsSuccess { get; set; }

        public IsSuccessEventArgs(string identity, bool isSuccess)
            : base(identity)
        {
            IsSuccess = isSuccess;
        }
    }
}
