// Stand-in for Visual Studio's debugger service (SVsShellDebugger, IVsDebugger2): reports its mode and
// symbol path, and records the targets LaunchDebugTargets2 is asked to debug instead of debugging them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace VsStandIn
{
    public class VsDebuggerStandIn : IVsDebugger2
    {
        /// <summary>A launch as LaunchDebugTargets2 received it</summary>
        public class Launch
        {
            public string Exe, CurDir, Options;
            public Guid Engine;
        }

        /// <summary>
        /// Stays in design mode unless a caller sets it, where Visual Studio reports the debugger's
        /// actual state.
        /// </summary>
        public DBGMODE Mode = DBGMODE.DBGMODE_Design;
        public string SymbolPath = "";
        public readonly List<Launch> Launches = new List<Launch>();

        public int GetInternalDebugMode(DBGMODE[] mode)
        {
            mode[0] = Mode;
            return 0;
        }

        public int GetSymbolPath(out string symbolPath, out string symbolCachePath)
        {
            symbolPath = SymbolPath;
            // The cache path is always empty, whereas Visual Studio reports the symbol cache
            // folder set in its options.
            symbolCachePath = "";
            return 0;
        }

        // Mono's Marshal.PtrToStructure cannot read the struct's BSTR fields: read them one by one
        public int LaunchDebugTargets2(uint count, IntPtr targets)
        {
            for (int i = 0; i < count; i++, targets += Marshal.SizeOf(typeof(VsDebugTargetInfo2)))
            {
                Launches.Add(new Launch
                {
                    Exe = Bstr(targets, "bstrExe"), CurDir = Bstr(targets, "bstrCurDir"), Options = Bstr(targets, "bstrOptions"),
                    Engine = (Guid)Marshal.PtrToStructure(targets + Offset("guidLaunchDebugEngine"), typeof(Guid))
                });
            }
            return 0;
        }

        private static int Offset(string field)
        {
            return (int)Marshal.OffsetOf(typeof(VsDebugTargetInfo2), field);
        }

        private static string Bstr(IntPtr info, string field)
        {
            IntPtr bstr = Marshal.ReadIntPtr(info, Offset(field));
            return bstr == IntPtr.Zero ? null : Marshal.PtrToStringBSTR(bstr);
        }

        // Not called by the package
        public int ConfirmStopDebugging(string message) { throw new NotImplementedException(); }
        public int EnumDebugEngines(out IVsEnumGUID engines) { throw new NotImplementedException(); }
        public int GetEngineName(ref Guid engine, out string name) { throw new NotImplementedException(); }
        public int IsEngineCompatible(ref Guid engine, uint count, Guid[] engines) { throw new NotImplementedException(); }
        public int GetConsoleHandlesForProcess(uint process, out ulong stdInput, out ulong stdOutput, out ulong stdError) { throw new NotImplementedException(); }
        public int ShowSource(object context, int maxDisplay, int makeCurrent, int setFocus, int selectionType, out IVsTextView view) { throw new NotImplementedException(); }
        public int CreateDataTip(string expression, uint flags, out IVsEnhancedDataTip dataTip) { throw new NotImplementedException(); }
        public int GetOutputHandleForProcess(uint process, out ulong output) { throw new NotImplementedException(); }
        public int InsertBreakpointByName(ref Guid language, string name, int enable) { throw new NotImplementedException(); }
        public int ToggleUseQuickConsoleOption(int use) { throw new NotImplementedException(); }
        public int GetUseQuickConsoleOptionSetting(out int use) { throw new NotImplementedException(); }
    }
}
