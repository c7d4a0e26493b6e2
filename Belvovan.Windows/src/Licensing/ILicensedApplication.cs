using System;
using Belvovan.Utilities.Licensing;

namespace Belvovan.Windows.Licensing
{
    /// <summary>
    /// An application that keeps a licence: the stored licence string, the first run date, the
    /// current licence and the activation server it talks to.
    /// </summary>
    public interface ILicensedApplication
    {
        string LicenceString { get; set; }

        DateTime FirstRunDateTime { get; }

        Licence Licence { get; }

        string ActivationUrl { get; }

        int ProductId { get; }
    }
}
