using System;
using System.IO;
using System.Linq;
using Xunit;
using Talvavan.BREWMPVsPkg;

namespace BREWMPVsPkg.Tests
{
    /// <summary>
    /// TargetCmdHandler through the Target Manager stand-in (stubs/BrewMPSDK/tools/TargetManagerConsole.exe), targets in a temp folder
    /// </summary>
    public class TargetTests : IDisposable
    {
        private readonly string _targets = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string _config = Path.GetTempFileName();
        private readonly TargetCmdHandler _handler;

        public TargetTests()
        {
            string sdk = Path.GetFullPath(WindowsPathTestFramework.PackageDir + "/../../../../stubs/BrewMPSDK/");
            File.WriteAllText(_config, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"targetMgr\" value=\"" + sdk + "tools/TargetManagerConsole.exe\"/>" +
                "<add key=\"UtilityConsole\" value=\"" + sdk + "tools/UtilityConsole.exe\"/><add key=\"utilities\" value=\"" + _targets + "\"/></appSettings></configuration>");
            Environment.SetEnvironmentVariable("BREWMP_TARGETS", _targets);
            Directory.CreateDirectory(Path.Combine(_targets, TargetCmdHandler.TargetTypes[0], "sim 1"));
            Directory.CreateDirectory(Path.Combine(_targets, TargetCmdHandler.TargetTypes[0], "sim 2"));
            Directory.CreateDirectory(Path.Combine(_targets, TargetCmdHandler.TargetTypes[1], "usb 1"));
            _handler = new TargetCmdHandler(null, null, new ConfigurationReader(_config));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TARGETMGR_FAIL", null);
            Directory.Delete(_targets, true);
            File.Delete(_config);
        }

        [Fact]
        public void TheFirstTypeIsSimulationTheOthersPhysical()
        {
            Assert.Equal(new[] { true, false, false }, TargetCmdHandler.TargetTypes.Select(t => { _handler.TargetType = t; return _handler.IsSimulationTarget(); }));
            Assert.Equal(new[] { false, true, true }, TargetCmdHandler.TargetTypes.Select(t => { _handler.TargetType = t; return _handler.IsPhysicalTarget(); }));
        }

        [Fact]
        public void ChoosingAnotherTypeClearsTheTarget()
        {
            _handler.SelectTarget("sim 1");
            Assert.Equal(TargetCmdHandler.TargetTypes[1], _handler.SelectTargetType(TargetCmdHandler.TargetTypes[1]));
            Assert.Null(_handler.SelectTarget(null));
        }

        [Fact]
        public void ListsTheTargetsOfTheSelectedType()
        {
            Assert.Equal(new[] { "sim 1", "sim 2" }, _handler.GetTargets());
        }

        [Fact]
        public void InstallsAModuleIntoTheTargetFolder()
        {
            File.WriteAllText(Path.Combine(_targets, "app one.mod"), "module");
            string output;
            Assert.Equal(Result.Success, _handler.InstallModule("usb 1", Path.Combine(_targets, "app one.mod").Replace('/', '\\'),
                InstallationLocation.UserMods, out output, "app\\app one.mod"));
            Assert.Equal("module", File.ReadAllText(_handler.GetTargetDirectory("usb 1") + "\\UserMods\\app\\app one.mod"));
        }

        [Fact]
        public void AFailingTargetManagerIsAFailureWithItsError()
        {
            Environment.SetEnvironmentVariable("TARGETMGR_FAIL", "device not connected");
            string output;
            Assert.Equal(Result.Failure, _handler.StartAppOnDevice("usb 1", 1, "", out output));
            Assert.Equal("device not connected", output.Trim());
        }

        [Fact]
        public void AStartedUtilityIsReady()
        {
            Directory.CreateDirectory(Path.Combine(_targets, "stresscpu"));
            File.WriteAllText(Path.Combine(_targets, "stresscpu", "stresscpu_Win32_Release.brewmp"), "utility");
            StressHandler handler = new StressHandler(_handler, "sim 1", 1, "stresscpu", "Stress CPU", 17) { Arguments = "50" };
            string output;
            Assert.Equal(Result.Success, handler.InstallUtilityIfMissing(out output));
            handler.CreateUtilityConsoleProcess();
            handler.StartAndWaitForReady();
            Assert.True(handler.IsReady);
        }

        [Theory]
        [InlineData("<status state=\"ready\"/>", true, false)]
        [InlineData("<status state=\"failed\"/>", false, true)]
        public void TheStatusLineSetsReadyOrFailure(string status, bool ready, bool failure)
        {
            StressHandler handler = new StressHandler(_handler, "sim 1", 1, "stresscpu", "Stress CPU", 1) { StatusXml = status };
            handler.UpdateStatus();
            Assert.Equal(ready, handler.IsReady);
            Assert.Equal(failure, handler.Failure);
        }
    }
}
