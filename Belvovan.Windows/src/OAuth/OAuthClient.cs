using System;
using System.IO;

namespace Belvovan.Windows
{
    /// <summary>
    /// A sign-in client driven by a browser dialog: the dialog opens <see cref="InitialUrl"/> and
    /// hands every URI the browser is about to load to <see cref="ProcessUri"/>, which returns true
    /// for the redirect that ends the sign-in. The client then raises ProcessingUri, and
    /// ProcessedUri or Error when it has finished with it.
    /// </summary>
    public abstract class OAuthClient
    {
        public event EventHandler ProcessingUri;
        public event EventHandler ProcessedUri;
        public event EventHandler<ErrorEventArgs> Error;

        public virtual double UIWidth => 800;

        public virtual double UIHeight => 600;

        public abstract string InitialUrl { get; }

        public abstract bool ProcessUri(Uri uri);

        protected void OnProcessingUri()
        {
            ProcessingUri?.Invoke(this, EventArgs.Empty);
        }

        protected void OnProcessedUri()
        {
            ProcessedUri?.Invoke(this, EventArgs.Empty);
        }

        protected void OnError(Exception exception)
        {
            Error?.Invoke(this, new ErrorEventArgs(exception));
        }
    }
}
