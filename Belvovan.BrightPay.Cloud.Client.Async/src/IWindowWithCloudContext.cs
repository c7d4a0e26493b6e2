using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    /// <summary>
    /// Implemented by a window showing an employer that can be linked to the cloud
    /// </summary>
    public interface IWindowWithCloudContext
    {
        IContext Context { get; }

        void OnValidatedConnectEmployer();
    }
}
