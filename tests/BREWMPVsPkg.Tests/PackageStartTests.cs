using System;
using System.IO;
using VsStandIn;
using Xunit;

namespace BREWMPVsPkg.Tests
{
    /// <summary>Jobs J1 to J5: the package started by the Visual Studio stand-in host, its commands executed as VS does.</summary>
    public class PackageStartTests
    {
        private readonly string _log = Path.Combine(Path.GetTempPath(), "standins-" + Guid.NewGuid().ToString("N") + ".log");
        private readonly VisualStudioHost _host;

        public PackageStartTests()
        {
            Environment.SetEnvironmentVariable("BREWMP_STANDIN_LOG", _log);
            _host = new VisualStudioHost();
            _host.Start();
        }

        /// <summary>What the stand-ins recorded; the package starts the tools without waiting for them, so wait a little</summary>
        private string Started
        {
            get
            {
                for (int i = 0; i < 50 && !File.Exists(_log); i++)
                    System.Threading.Thread.Sleep(100);
                return File.Exists(_log) ? File.ReadAllText(_log) : "";
            }
        }

        [Fact]
        public void TheSdkManagerCommandStartsTheSdkManager()
        {
            _host.Exec("cmdidSDKManager");
            Assert.Contains("SDKManager.exe", Started);
        }
    }
}
