using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Talvavan.BREWMPVsPkg;
using VsStandIn;
using Xunit;

namespace BREWMPVsPkg.Tests
{
    /// <summary>Jobs J1 to J5: the package started by the Visual Studio stand-in host, its commands executed as VS does.</summary>
    public class PackageStartTests : IDisposable
    {
        /// <summary>
        /// The commands that launch an external tool or page, each tried below with its config key
        /// present, absent and pointing at a missing file.
        /// </summary>
        private static readonly string[] ToolCommands = { "cmdidSDKManager", "cmdidResManager", "cmdidSimulator", "cmdidSimulator6", "cmdidTargetManager",
            "cmdidLoader", "cmdidLogger", "cmdidPluginHelp", "cmdidResourceRef", "cmdidBMPOnline", "cmdidGetStarted", "cmdidTechGuides", "cmdidForums", "cmdidDevSupport" };
        private readonly string _log = Path.Combine(Path.GetTempPath(), "standins-" + Guid.NewGuid().ToString("N") + ".log");
        private readonly TempFolder _folder = new TempFolder();
        private readonly List<VisualStudioHost> _hosts = new List<VisualStudioHost>();

        public PackageStartTests()
        {
            Environment.SetEnvironmentVariable("BREWMP_STANDIN_LOG", _log);
        }

        public void Dispose()
        {
            _hosts.ForEach(host => host.Dispose());
            File.Delete(_log);
            _folder.Dispose();
        }

        /// <summary>What the stand-ins recorded, once one has (they run on after Process.Start returns)</summary>
        private string Started
        {
            // Waits up to 100 × 50 ms, five seconds, for the log file to appear, and gives an
            // empty string when none does.
            get
            {
                for (int i = 0; i < 100 && !File.Exists(_log); i++)
                    System.Threading.Thread.Sleep(50);
                return File.Exists(_log) ? File.ReadAllText(_log) : "";
            }
        }

        /// <summary>
        /// Each host is recorded before it starts so that Dispose also closes hosts a failed test
        /// left behind.
        /// </summary>
        private VisualStudioHost Start()
        {
            VisualStudioHost host = new VisualStudioHost();
            _hosts.Add(host);
            host.Start();
            return host;
        }

        [Fact]
        public void StartingThePackageMakesItsPaneRegistersItsCommandsAndOpensItsOptionsPage()
        {
            VisualStudioHost host = Start();
            string pane = null;
            host.Vs.Pane.GetName(ref pane);
            Assert.Equal("Brew MP", pane);
            // Except leaves only the expected commands the host lacks, so an empty result means
            // all are registered; extra commands are allowed.
            Assert.Empty(ToolCommands.Concat(new[] { "cmdidAPIRef" }).Except(host.Commands()));
            Assert.IsType<BrewOptionsGeneral>(host.ShowOptionsPage(window => Assert.IsType<BrewOptionsCtrlGeneral>(window)));
        }

        [Theory]
        [InlineData("cmdidSDKManager", "SDKMgr", "SDKManager.exe", nameof(Resources.E_UnableToFindSDKMgr))]
        [InlineData("cmdidResManager", "ResMgr", "ResourceManager.exe", nameof(Resources.E_UnableToFindResMgr))]
        [InlineData("cmdidSimulator", "Simulator", "Simulator.exe", nameof(Resources.E_UnableToFindSimulator))]
        [InlineData("cmdidSimulator6", "Simulator6", "Simulator6.exe", nameof(Resources.E_UnableToFindSimulator))]
        [InlineData("cmdidTargetManager", "targetMgrUI", "TargetManager.exe", nameof(Resources.E_UnableToFindTargetMgr))]
        [InlineData("cmdidLoader", "Loader", "AppLoader.exe", nameof(Resources.E_UnableToFindLoader))]
        [InlineData("cmdidLogger", "Logger", "Logger.exe", nameof(Resources.E_UnableToFindLogger))]
        [InlineData("cmdidPluginHelp", "VSPluginHelp", "docs/VSPluginHelp.htm", nameof(Resources.E_UnableToFindPluginHelp))]
        [InlineData("cmdidResourceRef", "ResourceRef", "docs/ResourceReference.htm", nameof(Resources.E_UnableToFindResReference))]
        [InlineData("cmdidBMPOnline", "BMPOnline", "xdg-open https://platform-sdk.example/devnet/index.jsp", nameof(Resources.E_UnableToFindHomePageLink))]
        [InlineData("cmdidGetStarted", "GettingStarted", "xdg-open https://platform-sdk.example/devnet/getting_started.jsp", nameof(Resources.E_UnableToFindGettingStartedLink))]
        [InlineData("cmdidTechGuides", "TechnologyGuide", "xdg-open https://platform-sdk.example/devnet/technology_guides.jsp", nameof(Resources.E_UnableToFindTechGuidesLink))]
        [InlineData("cmdidForums", "Forums", "xdg-open https://platform-sdk.example/devnet/forums.jsp", nameof(Resources.E_UnableToFindForumsLink))]
        [InlineData("cmdidDevSupport", "Support", "xdg-open https://platform-sdk.example/devnet/support.jsp", nameof(Resources.E_UnableToFindSupportLink))]
        public void AToolCommandStartsItsToolOrPageAndWithoutItsConfigKeyOrToolSaysSo(string command, string key, string started, string unableToFind)
        {
            // With the shipped config the command's tool, page or link is launched and shows at
            // the end of the log.
            Start().Exec(command);
            Assert.EndsWith(started, Started.Trim());

            // Cleared so that the absence checks below concern only the runs with the edited
            // config.
            File.Delete(_log);
            // The package's own config is edited in place; the finally block writes back the
            // original text.
            string config = Path.Combine(WindowsPathTestFramework.PackageDir, "vsplugin.config"), text = File.ReadAllText(config);
            try
            {
                // Dropping the key's line makes the command report its own error with EmptyPath
                // appended, and nothing is launched.
                File.WriteAllLines(config, text.Split('\n').Where(line => !line.Contains("key=\"" + key + "\"")));
                VisualStudioHost host = Start();
                host.Exec(command);
                Assert.Equal(new[] { Resources.Error + ": " + Resources.ResourceManager.GetString(unableToFind) + Resources.EmptyPath }, host.Messages);
                Assert.False(File.Exists(_log));

                // the key names a tool or page that is not there
                File.WriteAllLines(config, text.Split('\n').Select(line => line.Contains("key=\"" + key + "\"")
                    ? "    <add key=\"" + key + "\" value=\"\\nothere\\missing.exe\"/>" : line));
                // Each config variant runs in a fresh host.
                host = Start();
                host.Exec(command);
                // A key whose file does not exist gives the same error, followed by the configured
                // path.
                Assert.Equal(new[] { Resources.Error + ": " + Resources.ResourceManager.GetString(unableToFind) + "\\nothere\\missing.exe" }, host.Messages);
                Assert.False(File.Exists(_log));
            }
            finally
            {
                File.WriteAllText(config, text);
            }
        }

        /// <summary>
        /// Arguments are line, column and selection length in the one-line source below. Column 8
        /// falls inside IDISPLAY_Update, column 32 with length 15 selects ISHELL_SetTimer, and
        /// column 60 lands inside AEE_NOWAIT, which opens the index.
        /// </summary>
        [Theory]
        [InlineData(1, 8, 0, "api/IDISPLAY_Update.htm")]
        [InlineData(1, 32, 15, "api/ISHELL_SetTimer.htm")]
        [InlineData(1, 60, 0, "APIReference.htm")]
        public void TheApiReferenceOpensThePageOfTheWordAtTheCaretOrSelectedElseTheIndex(int line, int column, int length, string page)
        {
            string source = _folder.Write("app.c", "   IDISPLAY_Update(pIDisplay); ISHELL_SetTimer(pIShell, AEE_NOWAIT);\n");
            VisualStudioHost host = Start();
            host.Vs.OpenDocument(source, line, column, length);
            host.Exec("cmdidAPIRef");
            Assert.EndsWith("/docs/" + page, Started.Trim());
        }

        [Fact]
        public void OptionsChangedOnThePageAreThereAfterANewStart()
        {
            VisualStudioHost host = Start();
            BrewOptionsGeneral options = (BrewOptionsGeneral)host.Package.GetDialogPage(typeof(BrewOptionsGeneral));
            // Saved so the finally block can put the stored options back for later runs.
            string[] before = { options.ARMCompiler, options.ARMProcessor, options.AppletDir };
            try
            {
                // The page is shown and its controls are set as a user would set them.
                host.ShowOptionsPage(window =>
                {
                    ((ComboBox)window.Controls.Find("comboBoxCompiler", true)[0]).SelectedItem = "RVCT 2.2";
                    ((ComboBox)window.Controls.Find("comboBoxARMCPU", true)[0]).SelectedItem = "ARM11";
                    window.Controls.Find("textBoxAppDir", true)[0].Text = _folder.Win;
                });
                Assert.Equal(new[] { "RVCT 2.2", "ARM11", _folder.Win }, new[] { options.ARMCompiler, options.ARMProcessor, options.AppletDir });

                // A second host reads the same values, which proves they were saved and not only
                // held in memory.
                options = (BrewOptionsGeneral)Start().Package.GetDialogPage(typeof(BrewOptionsGeneral));
                Assert.Equal(new[] { "RVCT 2.2", "ARM11", _folder.Win }, new[] { options.ARMCompiler, options.ARMProcessor, options.AppletDir });
            }
            finally
            {
                options.ARMCompiler = before[0];
                options.ARMProcessor = before[1];
                options.AppletDir = before[2];
                // Saving writes the restored values back, so the next start sees the original
                // options.
                options.SaveSettingsToStorage();
            }
        }

        [Fact]
        public void EveryRegisteredCommandHasItsButtonInTheVsct()
        {
            // The .vsct is read from three folders above the package folder.
            XDocument vsct = XDocument.Load(Path.Combine(WindowsPathTestFramework.PackageDir, "../../../BREWMPVsPkg.vsct"));
            XNamespace ns = vsct.Root.Name.Namespace;
            // IDSymbol values are hexadecimal and are parsed as such so they can be compared with
            // PkgCmdIDList's integers.
            var ids = vsct.Descendants(ns + "IDSymbol").ToDictionary(s => (string)s.Attribute("name"), s => Convert.ToInt32((string)s.Attribute("value"), 16));
            // A command may be placed by a Button or a Combo, under either its id or its
            // idCommandList attribute.
            var buttons = vsct.Descendants(ns + "Button").Concat(vsct.Descendants(ns + "Combo"))
                .SelectMany(b => new[] { (string)b.Attribute("id"), (string)b.Attribute("idCommandList") }).Where(id => id != null);
            foreach (string command in Start().Commands())
            {
                Assert.Contains(command, buttons);
                // The package's numeric command ID must equal the value the .vsct gives the same
                // name.
                Assert.Equal(typeof(PkgCmdIDList).GetField(command).GetValue(null), ids[command]);
            }
        }
    }
}
