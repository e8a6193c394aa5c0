// Stand-in for Visual Studio's managed package framework (Microsoft.VisualStudio.Shell),
// which cannot run on Mono. Only the members the package calls.
using System;
using System.ComponentModel.Design;

namespace Microsoft.VisualStudio.Shell
{
    /// <summary>A command whose handler gets the command's in and out values (OleMenuCmdEventArgs)</summary>
    public class OleMenuCommand : MenuCommand
    {
        private readonly EventHandler _invokeHandler;

        public OleMenuCommand(EventHandler invokeHandler, CommandID id)
            : base(invokeHandler, id)
        {
            _invokeHandler = invokeHandler;
        }

        public override void Invoke(object inArg)
        {
            Invoke(inArg, IntPtr.Zero);
        }

        public virtual void Invoke(object inArg, IntPtr outArg)
        {
            if (_invokeHandler != null)
                _invokeHandler(this, new OleMenuCmdEventArgs(inArg, outArg));
        }
    }

    public class OleMenuCmdEventArgs : EventArgs
    {
        private readonly object _inValue;
        private readonly IntPtr _outValue;

        public OleMenuCmdEventArgs(object inParam, IntPtr outParam)
        {
            _inValue = inParam;
            _outValue = outParam;
        }

        /// <summary>The command's in value (a combo's new text or index), null when there is none</summary>
        public object InValue
        {
            get { return _inValue; }
        }

        /// <summary>Where a combo writes its current value as a VARIANT (Marshal.GetNativeVariantForObject)</summary>
        public IntPtr OutValue
        {
            get { return _outValue; }
        }
    }
}
