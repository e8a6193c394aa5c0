/*
 * Starts a Visual Studio debugging session for an executable through a debug engine chosen by a
 * fixed GUID. The public Launch builds an options block of KEY=value lines, gets the shell
 * debugger from the DTE object, and hands off to one of two private overloads, preferring
 * IVsDebugger2 and falling back to IVsDebugger. Each overload refuses to launch unless the
 * debugger is in design mode, appends a SOLIBPATH line, fills its target-info struct, copies it
 * into COM task memory, calls the launch method and frees that memory afterwards.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using EnvDTE;

namespace Talvavan.BREWMPVsPkg
{
    class GDBEngineLauncher
    {
        /// <summary>
        /// The dte argument is cast straight to the OLE IServiceProvider, so an object of another
        /// type throws InvalidCastException. Nothing is reported when neither debugger interface is
        /// available or when a launch is refused.
        /// </summary>
        static public void Launch(
            object dte,string targetDevice,
            string filePath,
            string appId,
            string searchPaths)
        {
            // create the options array
            StringBuilder options = new StringBuilder();
            // AppendLine ends each entry with Environment.NewLine, so targetDevice "dev1" and
            // appId "1234" give "TARGETDEVICE=dev1\r\nAPPID=1234\r\n", to which the overloads then
            // append SOLIBPATH.
            options.AppendLine("TARGETDEVICE=" + targetDevice);            
            options.AppendLine("APPID=" + appId); // AMS App Id

            // get the debugger service
            ServiceProvider sp = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)dte);
            // The same service is queried twice, first as IVsDebugger2; the as casts give null
            // instead of throwing when an interface is missing.
            IVsDebugger2 dbg = sp.GetService(typeof(SVsShellDebugger)) as IVsDebugger2;

            if (dbg != null)
            {
                Launch(dbg, filePath, options.ToString(), searchPaths);
            }
            else
            {
                IVsDebugger dbg1 = sp.GetService(typeof(SVsShellDebugger)) as IVsDebugger;
                if (dbg1 != null)
                {
                    Launch(dbg1, filePath, options.ToString(), searchPaths);
                }
            }
        }

        /// <summary>
        /// Unlike the IVsDebugger2 overload, this one puts only the caller's search paths in
        /// SOLIBPATH; no Visual Studio symbol path is added.
        /// </summary>
        static private void Launch(IVsDebugger dbg, string filePath, string options, string symbolSearchPaths)
        {
            // make sure not debugging
            DBGMODE[] dbgMode = new DBGMODE[1];
            try
            {
                // GetMode fills the one-element array; a failing HRESULT or any mode other than
                // design (running or in break) ends the method without launching.
                if (dbg.GetMode(dbgMode) != VSConstants.S_OK ||
                    dbgMode[0] != DBGMODE.DBGMODE_Design)
                {
                    // in debug mode; bail
                    return;
                }
            }
            catch (Exception)
            {
                // make sure the debug interface is available; if not, bail
                return;
            }

            VsDebugTargetInfo info = new VsDebugTargetInfo();
            info.cbSize = (uint)Marshal.SizeOf(info);
            info.dlo = DEBUG_LAUNCH_OPERATION.DLO_CreateProcess;

            // append the symbol search paths to the options
            if (symbolSearchPaths.Length > 0)
            {
                // symbolSearchPaths must not be null, since its Length is read unconditionally; an
                // empty string adds no SOLIBPATH line.
                StringBuilder options2 = new StringBuilder(options);

                options2.AppendLine("SOLIBPATH=" + symbolSearchPaths);

                options = options2.ToString();
            }

            // fill in the struct
            info.bstrExe = filePath;
            info.bstrOptions = options;
            info.bstrCurDir = Path.GetDirectoryName(info.bstrExe);
            info.bstrArg = null;
            info.bstrRemoteMachine = null;
            info.fSendStdoutToOutputWindow = 0;
            // This is the same engine GUID as in the IVsDebugger2 overload; both paths must name
            // the same debug engine.
            info.clsidCustom = new Guid("{B51B7788-89BB-4c92-A19A-83B47A1C80D0}");
            info.grfLaunch = 0;

            // allocate buffer
            IntPtr pInfo = Marshal.AllocCoTaskMem((int)info.cbSize);
            Marshal.StructureToPtr(info, pInfo, false);

            try
            {
                // The count of 1 tells the debugger that pInfo points to a single struct; the
                // finally block frees the memory even if the launch throws.
                dbg.LaunchDebugTargets(1, pInfo);
            }
            finally
            {
                if (pInfo != IntPtr.Zero)
                {
                    Marshal.DestroyStructure(pInfo, typeof(VsDebugTargetInfo));   // the strings StructureToPtr copied
                    Marshal.FreeCoTaskMem(pInfo);
                }
            }
        }

        /// <summary>
        /// This is the preferred path: it checks the mode with GetInternalDebugMode and merges the
        /// debugger's own symbol path into SOLIBPATH.
        /// </summary>
        static private void Launch(IVsDebugger2 dbg, string filePath, string options, string symbolSearchPaths)
        {
            // make sure not debugging
            DBGMODE[] dbgMode = new DBGMODE[1];
            try
            {
                if (dbg.GetInternalDebugMode(dbgMode) != VSConstants.S_OK ||
                    dbgMode[0] != DBGMODE.DBGMODE_Design)
                {
                    // in a debug mode; bail
                    return;
                }
            }
            catch (Exception)
            {
                // make sure the debug interface is available; if not, bail
                return;
            }

            // get the symbol paths from VS debugger
            string symbolBasePath;
            string symbolCachePath;
            // When Visual Studio supplies a symbol path, its base path goes last: with searchPaths
            // "C:\libs" and base "C:\sym" the line is "SOLIBPATH=C:\libs;C:\sym", and with empty
            // searchPaths it is "SOLIBPATH=C:\sym".
            if (dbg.GetSymbolPath(out symbolBasePath, out symbolCachePath) == VSConstants.S_OK)
            {
                // append the symbol search paths to the options
                StringBuilder options2 = new StringBuilder(options);
                if (symbolSearchPaths.Length > 0)
                {
                    options2.AppendLine("SOLIBPATH=" + symbolSearchPaths + ";" + symbolBasePath);
                }
                else
                {
                    options2.AppendLine("SOLIBPATH=" + symbolBasePath);
                }

                options = options2.ToString();				
            }
            else if (symbolSearchPaths.Length > 0)
            {
                // no symbol path from VS debugger: append the search paths alone
                options = new StringBuilder(options).AppendLine("SOLIBPATH=" + symbolSearchPaths).ToString();
            }

            VsDebugTargetInfo2 info = new VsDebugTargetInfo2();
            info.cbSize = (uint)Marshal.SizeOf(info);

            // The following 3 field values are defined in msdbg.idl in the MSDN Debugger SDK
            info.dlo = (uint)DEBUG_LAUNCH_OPERATION.DLO_CreateProcess;
            info.LaunchFlags = 0;
            info.guidLaunchDebugEngine = new Guid("{B51B7788-89BB-4c92-A19A-83B47A1C80D0}");

            // fill in the struct
            info.bstrExe = filePath;
            info.bstrOptions = options;
            info.bstrCurDir = Path.GetDirectoryName(info.bstrExe);
            info.bstrArg = null;
            info.bstrRemoteMachine = null;
            info.fSendToOutputWindow = false;

            // No engine list and no standard handles are passed, so those fields stay zero in the
            // marshalled struct.
            info.dwDebugEngineCount = 0;
            info.hStdError = IntPtr.Zero;
            info.hStdInput = IntPtr.Zero;
            info.hStdOutput = IntPtr.Zero;

            // allocate buffer
            IntPtr pInfo = Marshal.AllocCoTaskMem((int)info.cbSize);
            Marshal.StructureToPtr(info, pInfo, false);

            try
            {
                dbg.LaunchDebugTargets2(1, pInfo);
            }
            finally
            {
                if (pInfo != IntPtr.Zero)
                {
                    Marshal.DestroyStructure(pInfo, typeof(VsDebugTargetInfo2));   // the strings StructureToPtr copied
                    Marshal.FreeCoTaskMem(pInfo);
                }
            }
        }
    }
}
