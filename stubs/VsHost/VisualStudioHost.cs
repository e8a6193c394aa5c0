// Stand-in for Visual Studio as the host of the package, on the stand-in object model (StandInDte):
// it loads BREWMPVsPkg.dll, sites the package through IVsPackage.SetSite with the services the
// package asks for (DTE, output window, debugger), executes commands by their PkgCmdIDList name,
// shows the Tools > Options page, and answers the message boxes and dialogs the package shows.
// It points the package at the Brew MP SDK stand-ins (stubs/BrewMPSDK) unless BREWMPSDK is set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace VsStandIn
{
    public sealed class VisualStudioHost : IOleServiceProvider, IVsOutputWindow, IDisposable
    {
        private static readonly Guid CmdSet = new Guid("b73748a4-259d-4f0a-8547-50e916942c0e");
        public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(VisualStudioHost).Assembly.Location), "../../../../.."));

        public readonly StandInDte Vs = new StandInDte();
        public readonly VsDebuggerStandIn Debugger = new VsDebuggerStandIn();
        /// <summary>The message boxes shown: "caption: text"</summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>The buttons to press in the next message boxes (else the default one)</summary>
        public readonly Queue<string> Answers = new Queue<string>();
        /// <summary>Drives a modal dialog the package shows; none: the user does</summary>
        public Action<Form> OnDialog;
        public Package Package { get; private set; }

        private readonly Form _mainWindow = new Form();
        private readonly Timer _modalWatch = new Timer();
        private readonly HashSet<Form> _seen = new HashSet<Form>();
        private Assembly _assembly;
        private static VisualStudioHost _newest;

        public VisualStudioHost()
        {
            string sdk = Path.Combine(Root, "stubs/BrewMPSDK");
            Default("BREWMPSDK", sdk);
            Default("BREWMP_STANDIN_LOG", Path.Combine(Path.GetTempPath(), "brewmp-standins.log"));
            Default("BREWMP_TARGETS", Path.Combine(sdk, "targets"));
            Default("BREWMP_PLATFORM", Path.Combine(sdk, "1.0.4/platform"));
            // Visual Studio's own folder (devenv.exe /upgrade), as its installer registers it
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\VisualStudio\10.0"))
                key.SetValue("InstallDir", Path.Combine(Root, "stubs/DevenvStandIn/bin/Debug/net48"));
            Vs.Services = this;
            _mainWindow.Bounds = Screen.PrimaryScreen.Bounds;
            Vs.MainWindowHandle = _mainWindow.Handle;
            _modalWatch.Interval = 50;
            _modalWatch.Tick += delegate { AnswerModals(); };
            _modalWatch.Start();
            _newest = this;
        }

        /// <summary>Stops answering message boxes and dialogs (another host may answer them)</summary>
        public void Dispose()
        {
            _modalWatch.Dispose();
            _mainWindow.Dispose();
        }

        private static void Default(string variable, string value)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(variable)))
                Environment.SetEnvironmentVariable(variable, value);
        }

        /// <summary>Loads the package by the Windows-form path Visual Studio would use and sites it</summary>
        public void Start(string packageDll = null)
        {
            string dll = Path.GetFullPath(packageDll ?? Path.Combine(Root, "src/bin/Debug/net48/BREWMPVsPkg.dll"));
            string dir = Path.GetDirectoryName(dll);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string file = Path.Combine(dir, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            // "/work\x\BREWMPVsPkg.dll": Mono keeps the '\' in Location and maps it for file access
            _assembly = Assembly.LoadFrom("/" + dll.Substring(1).Replace('/', '\\'));

            // web pages: Mono starts a program named like the URL from PATH (stubs/desktop/web-links)
            string links = Path.Combine(Path.GetTempPath(), "brewmp-weblinks");
            System.Diagnostics.Process.Start("sh", "\"" + Path.Combine(Root, "stubs/desktop/web-links") + "\" \"" + links + "\" \"" + Path.Combine(dir, "vsplugin.config") + "\"").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs/desktop") + ":" + links + ":"
                + Path.Combine(Root, "stubs/BrewMPSDK/tools") + ":" + Environment.GetEnvironmentVariable("PATH"));

            Type packageType = _assembly.GetTypes().First(t => typeof(Package).IsAssignableFrom(t));
            Package = (Package)Activator.CreateInstance(packageType);
            ((IVsPackage)Package).SetSite(this);
        }

        /// <summary>Runs the command-line import (src/BREWMPImport) with these arguments on this Visual Studio, in the place of the one COM starts</summary>
        public int ImportCommandLine(string[] args)
        {
            string exe = Path.Combine(Root, "src/BREWMPImport/bin/Debug/net48/BREWMPImport.exe");
            Assembly program = Assembly.LoadFrom("/" + exe.Substring(1).Replace('/', '\\'));
            program.GetType("Talvavan.BREWMPVsPkg.Program").GetField("VisualStudio", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Vs.Dte);
            return (int)program.EntryPoint.Invoke(null, new object[] { args });
        }

        /// <summary>Executes a command by its PkgCmdIDList name, as a menu, button or combo does; returns the combo's value</summary>
        public object Exec(string command, object value = null)
        {
            FieldInfo id = _assembly.GetType("Talvavan.BREWMPVsPkg.PkgCmdIDList").GetField(command);
            if (id == null)
                throw new ArgumentException("No command " + command);
            IntPtr valueIn = IntPtr.Zero, valueOut = Marshal.AllocCoTaskMem(24);
            try
            {
                Marshal.GetNativeVariantForObject(null, valueOut);
                if (value != null)
                {
                    valueIn = Marshal.AllocCoTaskMem(24);
                    Marshal.GetNativeVariantForObject(value, valueIn);
                }
                Guid cmdSet = CmdSet;
                int hr = ((IOleCommandTarget)Package).Exec(ref cmdSet, Convert.ToUInt32(id.GetValue(null)), 0, valueIn, valueOut);
                Marshal.ThrowExceptionForHR(hr);
                return Marshal.GetObjectForNativeVariant(valueOut);
            }
            finally
            {
                Marshal.FreeCoTaskMem(valueOut);
                if (valueIn != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(valueIn);
            }
        }

        /// <summary>The PkgCmdIDList names the package supports in QueryStatus, as Visual Studio asks before showing a button</summary>
        public string[] Commands()
        {
            Guid cmdSet = CmdSet;
            return _assembly.GetType("Talvavan.BREWMPVsPkg.PkgCmdIDList").GetFields().Where(field =>
            {
                OLECMD[] command = { new OLECMD { cmdID = Convert.ToUInt32(field.GetValue(null)) } };
                return ((IOleCommandTarget)Package).QueryStatus(ref cmdSet, 1, command, IntPtr.Zero) == 0 && (command[0].cmdf & (uint)OLECMDF.OLECMDF_SUPPORTED) != 0;
            }).Select(field => field.Name).ToArray();
        }

        /// <summary>Tools > Options > Brew MP: the page's window in a dialog; edit (if given) changes it and presses OK</summary>
        public DialogPage ShowOptionsPage(Action<Control> edit = null)
        {
            ProvideOptionPageAttribute registration = (ProvideOptionPageAttribute)Package.GetType().GetCustomAttributes(typeof(ProvideOptionPageAttribute), false)[0];
            DialogPage page = Package.GetDialogPage(registration.PageType);
            Control window = Control.FromHandle(((IWin32Window)page).Handle);
            using (Form options = new Form())
            {
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                options.Text = "Options - " + registration.CategoryName + " - " + registration.PageName;
                options.ClientSize = new System.Drawing.Size(window.Width, window.Height + ok.Height);
                window.Dock = DockStyle.Fill;
                options.Controls.Add(window);
                options.Controls.Add(ok);
                options.AcceptButton = ok;
                if (edit != null)
                    options.Shown += delegate { edit(window); ok.PerformClick(); };
                if (options.ShowDialog(_mainWindow) == DialogResult.OK)
                    page.SaveSettingsToStorage();
                options.Controls.Remove(window);
            }
            return page;
        }

        /// <summary>Message boxes are answered (Answers, else the default button) and recorded; dialogs go to OnDialog (by the newest host only)</summary>
        private void AnswerModals()
        {
            if (_newest != this)
                return;
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form == _mainWindow || !form.Visible || !_seen.Add(form))
                    continue;
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    Messages.Add(form.Text + ": " + text.GetValue(form));
                    string answer = Answers.Count > 0 ? Answers.Dequeue() : null;
                    Button button = form.Controls.OfType<Button>().FirstOrDefault(b => answer == null || b.Text.Replace("&", "") == answer);
                    if (button != null)
                        button.PerformClick();
                    else
                        form.Close();
                }
                else if (OnDialog != null)
                    form.BeginInvoke(OnDialog, form);  // after this tick: message boxes it shows get answered
            }
        }

        #region Services the package asks Visual Studio for
        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            object service = null;
            if (guidService == typeof(EnvDTE.DTE).GUID || guidService == typeof(SDTE).GUID)
                service = Vs.Dte;
            else if (guidService == typeof(SVsOutputWindow).GUID)
                service = this;
            else if (guidService == typeof(SVsShellDebugger).GUID || guidService == typeof(IVsDebugger).GUID)
                service = Debugger;
            ppvObject = service == null ? IntPtr.Zero : Marshal.GetIUnknownForObject(service);
            return service == null ? unchecked((int)0x80004002) : 0;
        }

        public int CreatePane(ref Guid rguidPane, string pszPaneName, int fInitVisible, int fClearWithSolution)
        {
            Vs.Pane.SetName(pszPaneName);
            return 0;
        }

        public int GetPane(ref Guid rguidPane, out IVsOutputWindowPane ppPane)
        {
            ppPane = Vs.Pane;
            return 0;
        }

        public int DeletePane(ref Guid rguidPane) { return 0; }
        #endregion
    }
}
