/*
 * Creates the Brew MP output pane, reads the configuration file beside the assembly, and binds
 * each menu, toolbar and combo command ID to a delegate. Initialize builds the three command
 * handlers before registering any command, so every delegate can assume its handler exists. The
 * handlers share one DTE, one output pane and one configuration reader. Combo commands answer
 * Visual Studio through SetOutValue, which writes the handler's result into the native VARIANT the
 * event points to. The Options property fetches the options page on each use, so Run, Debug and
 * the properties dialog read the option values current at that moment.
 */
using System;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.VCProjectEngine;
using Talvavan.BREWMPVsPkg.ImportWizard;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// The package Visual Studio loads: the Brew MP output pane, the commands of the Brew MP
    /// menus and toolbar (BREWMPVsPkg.vsct) and the Tools > Options > Brew MP page.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideOptionPage(typeof(BrewOptionsGeneral), "Brew MP", "General", 0, 0, true)]
    [Guid(GuidList.guidBREWMPVsPkgPkgString)]
    public sealed class BREWMPVsPkgPackage : Package
    {
        #region Member Variables
        /// <summary>
        /// The automation object from GetService; the handlers, the import wizard and every
        /// owner-window lookup use it.
        /// </summary>
        private DTE _dte = null;
        /// <summary>
        /// The Brew MP pane created in Initialize and handed to each of the three handlers.
        /// </summary>
        private IVsOutputWindowPane _windowPane = null;
        private ConfigurationReader _configReader = null;
        private StandardCmdHandler _standardHandler = null;
        private BuildCmdHandler _buildHandler = null;
        private TargetCmdHandler _targetHandler = null;
        #endregion

        #region Package Members
        protected override void Initialize()
        {
            base.Initialize();

            _dte = (DTE)GetService(typeof(DTE));

            IVsOutputWindow outputWindow = (IVsOutputWindow)GetService(typeof(SVsOutputWindow));
            Guid paneGuid = GuidList.guidBREWMPVsPkgPkg;
            // The 1, 1 arguments make the pane visible on creation and clear it when the solution
            // closes; the package GUID doubles as the pane GUID, so GetPane below finds this same
            // pane.
            outputWindow.CreatePane(ref paneGuid, "Brew MP", 1, 1);
            outputWindow.GetPane(ref paneGuid, out _windowPane);

            // vsplugin.config lies beside the assembly (cut at the last '\' as ConfigurationReader does)
            string location = Assembly.GetExecutingAssembly().Location;
            // For an assembly at DIR\BREWMPVsPkg.dll the reader is given DIR\vsplugin.config.
            _configReader = new ConfigurationReader(location.Substring(0, location.LastIndexOf("\\", StringComparison.InvariantCulture)) + "\\vsplugin.config");

            // All three handlers get the same DTE, pane and reader, and exist before any command
            // that calls them is registered.
            _standardHandler = new StandardCmdHandler(_dte, _windowPane, _configReader);
            _buildHandler = new BuildCmdHandler(_dte, _windowPane, _configReader);
            _targetHandler = new TargetCmdHandler(_dte, _windowPane, _configReader);

            // Without an OleMenuCommandService the package still loads, but no command is
            // registered.
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (mcs != null)
            {
                // SDK tools
                AddCommand(mcs, PkgCmdIDList.cmdidSDKManager, delegate { _standardHandler.LaunchSDKMgr(); });
                AddCommand(mcs, PkgCmdIDList.cmdidResManager, delegate { _standardHandler.LaunchResMgr(); });
                AddCommand(mcs, PkgCmdIDList.cmdidSimulator, delegate { _standardHandler.LaunchSimulator(); });
                AddCommand(mcs, PkgCmdIDList.cmdidSimulator6, delegate { _standardHandler.LaunchSimulator6(); });
                AddCommand(mcs, PkgCmdIDList.cmdidTargetManager, delegate { _standardHandler.LaunchTargetMgr(); });
                AddCommand(mcs, PkgCmdIDList.cmdidLoader, delegate { _standardHandler.LaunchLoader(); });
                AddCommand(mcs, PkgCmdIDList.cmdidLogger, delegate { _standardHandler.LaunchLogger(); });

                // Help, references and online resources
                AddCommand(mcs, PkgCmdIDList.cmdidPluginHelp, delegate { _standardHandler.LaunchPlugInHelp(); });
                AddCommand(mcs, PkgCmdIDList.cmdidResourceRef, delegate { _standardHandler.LaunchResourceRef(); });
                AddCommand(mcs, PkgCmdIDList.cmdidAPIRef, delegate { _standardHandler.LaunchApiRef(); });
                AddCommand(mcs, PkgCmdIDList.cmdidBMPOnline, delegate { _standardHandler.LaunchBrewMPOnline(); });
                AddCommand(mcs, PkgCmdIDList.cmdidGetStarted, delegate { _standardHandler.LaunchGetStartedSite(); });
                AddCommand(mcs, PkgCmdIDList.cmdidTechGuides, delegate { _standardHandler.LaunchTechGuideSite(); });
                AddCommand(mcs, PkgCmdIDList.cmdidForums, delegate { _standardHandler.LaunchForumSite(); });
                AddCommand(mcs, PkgCmdIDList.cmdidDevSupport, delegate { _standardHandler.LaunchSupportSite(); });

                // Brew MP Properties and the import wizard
                AddCommand(mcs, PkgCmdIDList.cmdidBMPProperties, delegate { ShowPropertiesDialog(); });
                AddCommand(mcs, PkgCmdIDList.cmdidImportBREW, delegate
                {
                    // The wizard is modal and owned by the Visual Studio window; using disposes it
                    // once ShowDialog returns.
                    using (ImportWizardDialog wizard = new ImportWizardDialog(_dte))
                        wizard.ShowDialog(BrewProjectCommon.GetVSWindow(_dte));
                });

                // Targets: the type and target combos with their lists, run and debug
                AddCommand(mcs, PkgCmdIDList.cmdidTargetTypeFilterHandler, delegate(object sender, EventArgs e) { SetOutValue(e, TargetCmdHandler.TargetTypes); });
                // Visual Studio calls a combo both to set it, with the chosen text in InValue, and
                // to query it, with InValue null; the as string cast passes that null on a query,
                // and whatever SelectTargetType returns goes back through SetOutValue.
                AddCommand(mcs, PkgCmdIDList.comboIdBrewTargetType, delegate(object sender, EventArgs e) { SetOutValue(e, _targetHandler.SelectTargetType(((OleMenuCmdEventArgs)e).InValue as string)); });
                // GetTargets is called on every request for the target list.
                AddCommand(mcs, PkgCmdIDList.cmdidTargetFilterHandler, delegate(object sender, EventArgs e) { SetOutValue(e, _targetHandler.GetTargets()); });
                AddCommand(mcs, PkgCmdIDList.comboIdBrewTarget, delegate(object sender, EventArgs e) { SetOutValue(e, _targetHandler.SelectTarget(((OleMenuCmdEventArgs)e).InValue as string)); });
                // Both read the options page at the moment of the command, so a change in Tools >
                // Options applies to the next run.
                AddCommand(mcs, PkgCmdIDList.cmdidRun, delegate { _targetHandler.Run(Options); });
                AddCommand(mcs, PkgCmdIDList.cmdidDebug, delegate { _targetHandler.Debug(Options); });
            }
        }
        #endregion

        #region Helpers
        private BrewOptionsGeneral Options
        {
            // GetDialogPage hands back the page registered by ProvideOptionPage, which holds the
            // Tools > Options > Brew MP values.
            get { return (BrewOptionsGeneral)GetDialogPage(typeof(BrewOptionsGeneral)); }
        }

        /// <summary>
        /// The Brew MP Properties dialog for the current Brew MP project
        /// </summary>
        private void ShowPropertiesDialog()
        {
            Project project = _buildHandler.GetCurrentProject();
            // A null project means the selection is not a Brew MP project, so the dialog is not
            // shown.
            if (project == null)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(_dte), Resources.SelectedItemNotBrewMPProject, Resources.BrewMPProperties);
                return;
            }
            // The dialog gets the project's VC object, the default ARM compiler, processor and
            // applet directory from Options, and the current target type.
            using (BrewProjectSettingsDialog dialog = new BrewProjectSettingsDialog((VCProject)project.Object, _buildHandler,
                Options.ARMCompiler, Options.ARMProcessor, Options.AppletDir, _targetHandler.TargetType))
            {
                // CenterParent centres the dialog on the owner window passed to ShowDialog.
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.ShowDialog(BrewProjectCommon.GetVSWindow(_dte));
            }
        }

        /// <summary>
        /// The value a combo or a combo's list hands back to Visual Studio
        /// </summary>
        private static void SetOutValue(EventArgs e, object value)
        {
            OleMenuCmdEventArgs args = e as OleMenuCmdEventArgs;
            // OutValue is zero when Visual Studio expects no value back, so the value is
            // marshalled into the VARIANT only when a buffer is given.
            if (args != null && args.OutValue != IntPtr.Zero)
                Marshal.GetNativeVariantForObject(value, args.OutValue);
        }

        private static void AddCommand(OleMenuCommandService mcs, int commandId, EventHandler handler)
        {
            // Every command uses the one command-set GUID; only commandId tells the commands
            // apart.
            mcs.AddCommand(new OleMenuCommand(handler, new CommandID(GuidList.guidBREWMPVsPkgCmdSet, commandId)));
        }
        #endregion
    }
}
