// Stand-in for Visual Studio's managed package framework (Microsoft.VisualStudio.Shell),
// which cannot run on Mono. Only the members the package calls.
using System;
using System.Runtime.InteropServices;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.Shell
{
    public class ServiceProvider : IServiceProvider
    {
        private readonly IOleServiceProvider _provider;

        public ServiceProvider(IOleServiceProvider provider)
        {
            _provider = provider;
        }

        public object GetService(Type serviceType)
        {
            Guid service = serviceType.GUID;
            Guid unknown = new Guid("00000000-0000-0000-C000-000000000046");
            IntPtr pointer;
            if (_provider.QueryService(ref service, ref unknown, out pointer) != 0 || pointer == IntPtr.Zero)
                return null;
            // On Mono too this gives back the managed object a managed site handed out (checked)
            try { return Marshal.GetObjectForIUnknown(pointer); }
            finally { Marshal.Release(pointer); }
        }
    }
}
