using System;
using System.Windows.Forms;
using EnvDTE;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// The Visual Studio main window as an owner for dialogs and message boxes
    /// </summary>
    internal class VSWindow : IWin32Window
    {
        private IntPtr _handle;

        public VSWindow(DTE dte)
        {
            _handle = dte.MainWindow.HWnd;
        }

        public IntPtr Handle
        {
            get { return _handle; }
        }
    }
}
