using System;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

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
        private DTE _dte = null;
        private IVsOutputWindowPane _windowPane = null;
        private ConfigurationReader _configReader = null;
        private StandardCmdHandler _standardHandler = null;
        #endregion

        #region Package Members
        protected override void Initialize()
        {
            base.Initialize();

            _dte = (DTE)GetService(typeof(DTE));

            IVsOutputWindow outputWindow = (IVsOutputWindow)GetService(typeof(SVsOutputWindow));
            Guid paneGuid = GuidList.guidBREWMPVsPkgPkg;
            outputWindow.CreatePane(ref paneGuid, "Brew MP", 1, 1);
            outputWindow.GetPane(ref paneGuid, out _windowPane);

            // vsplugin.config lies beside the assembly (cut at the last '\' as ConfigurationReader does)
            string location = Assembly.GetExecutingAssembly().Location;
            _configReader = new ConfigurationReader(location.Substring(0, location.LastIndexOf("\\", StringComparison.InvariantCulture)) + "\\vsplugin.config");

            _standardHandler = new StandardCmdHandler(_dte, _windowPane, _configReader);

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
            }
        }
        #endregion

        #region Helpers
        private static void AddCommand(OleMenuCommandService mcs, int commandId, EventHandler handler)
        {
            mcs.AddCommand(new OleMenuCommand(handler, new CommandID(GuidList.guidBREWMPVsPkgCmdSet, commandId)));
        }
        #endregion
    }
}
