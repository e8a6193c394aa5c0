using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.VisualStudio.Shell.Interop;
using Talvavan.BREWMPVsPkg;
using VsStandIn;
using Xunit;

namespace BREWMPVsPkg.Tests
{
    /// <summary>
    /// Jobs J11 and J12: the sample solution (startup project hello, applet 0x0102A0B1 in hello.cif) in the Visual Studio
    /// stand-in host, targets "sim 1" and "usb 1" of the Target Manager stand-in in a temp folder
    /// </summary>
    public class TargetTests : IDisposable
    {
        /// <summary>
        /// Index 0 of the target types is the simulator type and index 1 a device type; the last
        /// test shows that there are three types and that only the first is a simulation.
        /// </summary>
        private static readonly string Sim = TargetCmdHandler.TargetTypes[0], Device = TargetCmdHandler.TargetTypes[1];
        private static readonly uint HelloID = 0x0102A0B1;
        private readonly TempFolder _dir = new TempFolder();
        private readonly VisualStudioHost _host;
        private readonly string[] _environment = { "BREWMP_TARGETS", "BREWMP_STANDIN_LOG", "TARGETMGR_FAIL" }, _saved;

        public TargetTests()
        {
            string solution = _dir.CopySample("sample");
            // The previous values are read before anything is changed so that Dispose can restore
            // them; a variable that was unset is read as null, and restoring null removes it
            // again.
            _saved = _environment.Select(Environment.GetEnvironmentVariable).ToArray();
            Directory.CreateDirectory(Target(Sim, "sim 1"));
            Directory.CreateDirectory(Target(Device, "usb 1"));
            // Both variables are set before the host is created and started.
            Environment.SetEnvironmentVariable("BREWMP_TARGETS", Path.Combine(_dir.Posix, "targets"));
            Environment.SetEnvironmentVariable("BREWMP_STANDIN_LOG", Path.Combine(_dir.Posix, "standins.log"));
            _host = new VisualStudioHost();
            _host.Start();
            _host.Vs.OpenSolution(solution);
            // hello's applet in hello.cif is HelloID, which Run starts when the Run settings name
            // no applet.
            _host.Vs.StartupProject = "hello";
        }

        public void Dispose()
        {
            for (int i = 0; i < _environment.Length; i++)
                Environment.SetEnvironmentVariable(_environment[i], _saved[i]);
            _dir.Dispose();
        }

        private string Target(string type, string name) { return Path.Combine(_dir.Posix, "targets", type, name); }

        private string Running(string type, string name)
        {
            string file = Path.Combine(Target(type, name), "running");
            // An empty string stands for a target on which nothing was started.
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        /// <summary>The solution's Run settings as the Properties dialog saves them, with these "name=value" changes</summary>
        private void WriteRunSettings(params string[] changes)
        {
            // These are the defaults of a saved Run section. Each change "name=value" is split at
            // '=', and SetAttributeValue adds the attribute or overrides its default.
            XElement run = XElement.Parse("<RunSettings ActiveRunSetting='RunApplet' AppletID='' CustomID='' DebugOnSimulatorAtStartup='False' " +
                "CloseSimulatorOnStopDebugging='False' ElfSearchPaths='' RunStressCPU='False' CpuPercentage='50' RunStressFile='False' MaximumFree='0' " +
                "CleanupOnStartup='False' SimulatorFileSize='0' RunStressHeap='False' StressHeapMode='UserValues' LargeBlockSize='0' SmallBlockSize='0' " +
                "HeapMemoryFree='0' HeapFilePath='bclog1.log' RunMonkeyTest='False' ActiveMonkeySetting='RunApplet' MonkeyAppletID='' MonkeyCustomID='' " +
                "MonkeyDuration='50' MonkeyDurationUnits='minutes'/>");
            foreach (string change in changes)
                run.SetAttributeValue(change.Split('=')[0], change.Split('=')[1]);
            // The file is saved as sample/sample.bmpProperties.xml beside the solution, with a
            // minimal Package section next to Run.
            new XElement("BrewMPSolutionSettings", run, new XElement("PackageSettings", new XAttribute("IncrementalInstallation", "False")))
                .Save(Path.Combine(_dir.Posix, "sample", "sample.bmpProperties.xml"));
        }

        /// <summary>A device: Tools > Options names the ARM compiler (or none), hello has its ARM build (armgcc_Debug)</summary>
        private void ChooseDeviceWithArmBuild(string compiler = "CodeSourcery")
        {
            ((BrewOptionsGeneral)_host.Package.GetDialogPage(typeof(BrewOptionsGeneral))).ARMCompiler = compiler;
            // These files stand in for an ARM build of hello in armgcc_Debug; the device run
            // installs hello.mod from them and the debugger launches hello.elf.
            foreach (string ext in new[] { "mod", "mif", "bar", "elf" })
                _dir.Write("sample/hello/armgcc_Debug/hello." + ext, "built for ARM");
            // The type is chosen before the target because choosing a type clears the chosen
            // target.
            _host.Exec("comboIdBrewTargetType", Device);
            _host.Exec("comboIdBrewTarget", "usb 1");
        }

        [Fact]
        public void J11_RunOnASimulatorInstallsAndStartsTheChosenAppletThenCpuStressAndMonkeyTest()
        {
            // applets of the Run tab's list: world's by its id, and one by its name, defined in world.cif
            _dir.Write("sample/world/world.cif", "Applet {\n   appletid = 0x0102A0B2,\n   name = \"world\",\n}\n" +
                "AEECLSID_WORLD2 = 0x0102A0B3;\nApplet {\n   appletid = AEECLSID_WORLD2,\n   name = \"world2\",\n}\n");
            // MonkeyAppletID names the applet by its constant, which must resolve through
            // world.cif to 0x0102A0B3.
            WriteRunSettings("AppletID=0x0102A0B2", "RunStressCPU=True", "CpuPercentage=75", "RunMonkeyTest=True", "MonkeyAppletID=AEECLSID_WORLD2", "MonkeyDuration=2");
            Assert.Contains(Sim, (string[])_host.Exec("cmdidTargetTypeFilterHandler"));
            _host.Exec("comboIdBrewTargetType", Sim);
            Assert.Equal(new[] { "sim 1" }, (string[])_host.Exec("cmdidTargetFilterHandler"));
            _host.Exec("comboIdBrewTarget", "sim 1");
            _host.Exec("cmdidRun");

            Assert.True(File.Exists(Path.Combine(Target(Sim, "sim 1"), "UserMods/hello/hello.dll")));
            // the applet; stresscpu (0x10757A8) at 75 %; monkeytest (0x10757AB): not random, world2, 2 minutes, started by it
            Assert.Equal(0x0102A0B2 + " \n" + 0x10757A8 + " 75\n" + 0x10757AB + " 0 " + 0x0102A0B3 + " 120 1\n", Running(Sim, "sim 1"));
            Assert.Contains("Stress CPU ready", _host.Vs.Pane.Text);
            Assert.Contains("Monkey Test ready", _host.Vs.Pane.Text);
        }

        [Fact]
        public void J11_RunOnADeviceInstallsTheArmBuildAndStartsTheAppletThere()
        {
            WriteRunSettings();
            ChooseDeviceWithArmBuild();
            _host.Exec("cmdidRun");
            Assert.True(File.Exists(Path.Combine(Target(Device, "usb 1"), "UserMods/hello/hello.mod")));
            // AppletID is empty in the defaults, so the startup project's applet, HelloID, is
            // expected to be started.
            Assert.Equal(HelloID + " \n", Running(Device, "usb 1"));
        }

        [Fact]
        public void J11_AFailingTargetManagerShowsItsErrorInThePane()
        {
            // Set after the constructor saved the variable, so Dispose clears it again.
            Environment.SetEnvironmentVariable("TARGETMGR_FAIL", "device not connected");
            _host.Exec("comboIdBrewTargetType", Sim);
            _host.Exec("comboIdBrewTarget", "sim 1");
            _host.Exec("cmdidRun");
            Assert.Contains("device not connected", _host.Vs.Pane.Text);
            Assert.Equal("", Running(Sim, "sim 1"));
        }

        [Theory]
        [InlineData("DontRunApplet", "", "")]
        [InlineData("RunCustomID", "0x0102A0FF", "16949503 \n")]
        public void TheRunSettingNamesTheClassIdStartedOrNone(string setting, string customID, string started)
        {
            // DontRunApplet still installs hello but starts nothing. RunCustomID starts
            // 0x0102A0FF, which is 16777216 + 172287 = 16949503 in decimal.
            WriteRunSettings("ActiveRunSetting=" + setting, "CustomID=" + customID);
            _host.Exec("comboIdBrewTargetType", Sim);
            _host.Exec("comboIdBrewTarget", "sim 1");
            _host.Exec("cmdidRun");
            Assert.True(File.Exists(Path.Combine(Target(Sim, "sim 1"), "UserMods/hello/hello.dll")));
            Assert.Equal(started, Running(Sim, "sim 1"));
        }

        [Fact]
        public void MoreOutputOrErrorThanAPipeHoldsIsReadWhileTheTargetManagerRuns()
        {
            // 3000 long names produce a large list from the Target Manager; together with "sim 1"
            // from the constructor, 3001 entries are expected.
            string[] targets = Enumerable.Range(1, 3000).Select(i => "sim " + i + " of a long list of simulation targets").ToArray();
            foreach (string target in targets)
                Directory.CreateDirectory(Target(Sim, target));
            _host.Exec("comboIdBrewTargetType", Sim);
            // The command runs on a worker task with a 60-second limit, so a read that blocks on a
            // full pipe fails the test instead of hanging it.
            Task<object> listed = Task.Run(() => _host.Exec("cmdidTargetFilterHandler"));
            Assert.True(listed.Wait(TimeSpan.FromSeconds(60)));
            Assert.Equal(targets.Length + 1, ((string[])listed.Result).Length);

            // 5000 copies of a 21-character phrase give an error text of 105000 characters.
            string error = string.Concat(Enumerable.Repeat("device not connected ", 5000));
            Environment.SetEnvironmentVariable("TARGETMGR_FAIL", error);
            listed = Task.Run(() => _host.Exec("cmdidTargetFilterHandler"));
            Assert.True(listed.Wait(TimeSpan.FromSeconds(60)));
            Assert.Empty((string[])listed.Result);
            // Trim removes the trailing space that the last repeat leaves.
            Assert.Contains(error.Trim(), _host.Vs.Pane.Text);
        }

        [Fact]
        public void AUtilityConsoleThatNeverReportsAStatusIsGivenUp()
        {
            ConfigurationReader config = new ConfigurationReader(Path.Combine(WindowsPathTestFramework.PackageDir, "vsplugin.config"));
            TargetCmdHandler target = new TargetCmdHandler(_host.Vs.Dte, _host.Vs.Pane, config) { TargetType = Sim, TargetName = "sim 1" };
            StressHandler handler = new StressHandler(target, "sim 1", 1, "stresscpu", "Stress CPU", 0x10757A8);
            handler.CreateUtilityConsoleProcess();
            // The utility console is replaced by a process that keeps running and never writes a
            // status.
            handler.UtilityConsole.StartInfo.FileName = "sleep";    // runs on, prints nothing
            handler.UtilityConsole.StartInfo.Arguments = "600";
            // The private ready timeout is lowered to 2000 through reflection so that giving up
            // happens well within the 30-second wait.
            typeof(StressHandler).GetField("_readyTimeout", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(handler, 2000);
            Task waited = Task.Run(() => handler.StartAndWaitForReady());
            try
            {
                Assert.True(waited.Wait(TimeSpan.FromSeconds(30)));
            }
            finally
            {
                // The sleeping process is killed even when the wait fails, so it does not outlive
                // the test.
                handler.UtilityConsole.Kill();
            }
            Assert.Contains("Unable to get status of Stress CPU", _host.Vs.Pane.Text);
        }

        [Fact]
        public void WithoutAStartupProjectNoProjectIsInTheStartupBuildOrder()
        {
            // The solution file has no projects, so it has no startup project either.
            _host.Vs.OpenSolution(_dir.Write("empty/empty.sln", "Microsoft Visual Studio Solution File, Format Version 11.00\n# Visual Studio 2010\nGlobal\nEndGlobal\n"));
            Assert.Empty(new TargetCmdHandler(_host.Vs.Dte, _host.Vs.Pane, null).GetProjectBuildOrder(true));
            Assert.Equal(new[] { Resources.E_NoStartupProject + ": " + Resources.ChooseStartupProject + Environment.NewLine + Resources.HowToSetStartupProject },
                _host.Messages);
        }

        [Fact]
        public void ChoosingAnotherTypeClearsTheTarget()
        {
            _host.Exec("comboIdBrewTarget", "sim 1");
            Assert.Equal(Device, _host.Exec("comboIdBrewTargetType", Device));
            Assert.Null(_host.Exec("comboIdBrewTarget"));
        }

        [Fact]
        public void TheFirstTypeIsSimulationTheOthersPhysical()
        {
            // The type checks run without a DTE, pane or configuration.
            TargetCmdHandler handler = new TargetCmdHandler(null, null, null);
            Assert.Equal(new[] { true, false, false }, TargetCmdHandler.TargetTypes.Select(t => { handler.TargetType = t; return handler.IsSimulationTarget(); }));
            Assert.Equal(new[] { false, true, true }, TargetCmdHandler.TargetTypes.Select(t => { handler.TargetType = t; return handler.IsPhysicalTarget(); }));
        }

        [Fact]
        public void AFailedStatusLineIsAFailure()
        {
            // The status XML is set directly, with no console behind it, to check only how a
            // "failed" state is read.
            StressHandler handler = new StressHandler(new TargetCmdHandler(null, null, null), "sim 1", 1, "stresscpu", "Stress CPU", 1) { StatusXml = "<status state=\"failed\"/>" };
            handler.UpdateStatus();
            Assert.False(handler.IsReady);
            Assert.True(handler.Failure);
        }

        [Fact]
        public void J12_DebugOnADeviceLaunchesTheElfWithDeviceAppletAndSearchPaths()
        {
            WriteRunSettings("ElfSearchPaths=\\libs;\\more libs");
            ChooseDeviceWithArmBuild();
            _host.Exec("cmdidDebug");
            VsDebuggerStandIn.Launch launch = _host.Debugger.Launches.Single();
            Assert.Equal(_dir.Win + "\\sample\\hello\\armgcc_Debug\\hello.elf", launch.Exe);
            // The options are split on either line ending with empty entries dropped. SOLIBPATH is
            // expected to get a ';' appended to the search paths.
            Assert.Equal(new[] { "TARGETDEVICE=usb 1", "APPID=" + HelloID, "SOLIBPATH=\\libs;\\more libs;" },
                launch.Options.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void NothingLaunchesWhileTheDebuggerIsNotInDesignMode()
        {
            WriteRunSettings();
            ChooseDeviceWithArmBuild();
            // With the debugger in Run mode rather than Design mode, Debug must not launch
            // anything.
            _host.Debugger.Mode = DBGMODE.DBGMODE_Run;
            _host.Exec("cmdidDebug");
            Assert.Empty(_host.Debugger.Launches);
        }

        [Fact]
        public void WithoutAnArmCompilerDebugSaysSoAndLaunchesNothing()
        {
            WriteRunSettings();
            // Passing null leaves no ARM compiler named in Tools > Options.
            ChooseDeviceWithArmBuild(null);
            _host.Exec("cmdidDebug");
            Assert.Contains("An ARM Compiler has not been set", _host.Vs.Pane.Text);
            Assert.Empty(_host.Debugger.Launches);
        }
    }
}
