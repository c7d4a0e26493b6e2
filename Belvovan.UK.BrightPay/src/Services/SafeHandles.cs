using System;
using System.Security;
using System.Security.Permissions;

using Microsoft.Win32.SafeHandles;

namespace Belvovan.UK.BrightPay.Services
{
    [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
    internal sealed class SafeObjectHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// P/Invoke marshalling uses this parameterless constructor when a native call returns the
        /// handle; passing true makes the wrapper own and close it.
        /// </summary>
        private SafeObjectHandle() : base(true) { }
        internal SafeObjectHandle(IntPtr preexistingHandle, bool ownsHandle) : base(ownsHandle) => SetHandle(preexistingHandle);
        /// <summary>
        /// The runtime calls this only for an owned handle that is neither 0 nor -1.
        /// </summary>
        protected override bool ReleaseHandle() => NativeMethods.CloseHandle(handle);
    }

    [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
    internal sealed class SafeProcessHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        private SafeProcessHandle() : base(true) { }
        internal SafeProcessHandle(IntPtr preexistingHandle, bool ownsHandle) : base(ownsHandle) => SetHandle(preexistingHandle);
        protected override bool ReleaseHandle() => NativeMethods.CloseHandle(handle);
    }
}
