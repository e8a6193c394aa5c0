// Stand-in for Visual Studio's managed package framework (Microsoft.VisualStudio.Shell),
// which cannot run on Mono. Only the members the package calls.
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;

namespace Microsoft.VisualStudio.Shell
{
    /// <summary>
    /// The package's commands, executed by Visual Studio through IOleCommandTarget. An
    /// OleMenuCommand gets the VARIANT pvaIn as OleMenuCmdEventArgs.InValue and pvaOut as OutValue.
    /// </summary>
    public class OleMenuCommandService : MenuCommandService, IOleCommandTarget
    {
        private const int OLECMDERR_E_NOTSUPPORTED = unchecked((int)0x80040100);

        public OleMenuCommandService(System.IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            MenuCommand command = FindCommand(pguidCmdGroup, (int)nCmdID);
            if (command == null || !command.Supported || !command.Enabled)
                return OLECMDERR_E_NOTSUPPORTED;
            OleMenuCommand oleCommand = command as OleMenuCommand;
            if (oleCommand != null)
                oleCommand.Invoke(pvaIn == IntPtr.Zero ? null : Marshal.GetObjectForNativeVariant(pvaIn), pvaOut);
            else
                command.Invoke();
            return VSConstants.S_OK;
        }

        int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            for (int i = 0; i < cCmds; i++)
            {
                MenuCommand command = FindCommand(pguidCmdGroup, (int)prgCmds[i].cmdID);
                if (command == null)
                    return OLECMDERR_E_NOTSUPPORTED;
                prgCmds[i].cmdf = (uint)command.OleStatus;
            }
            return VSConstants.S_OK;
        }
    }
}
