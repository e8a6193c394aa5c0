using System;
using System.IO;
using System.Reflection;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestFramework("BREWMPVsPkg.Tests.WindowsPathTestFramework", "BREWMPVsPkg.Tests")]

namespace BREWMPVsPkg.Tests
{
    /// <summary>
    /// Loads the package assembly by a Windows-form path, as Visual Studio hands it out,
    /// so that the package's code that cuts its own location at the last '\' works on Mono
    /// (run from working directory / with MONO_IOMAP=all).
    /// </summary>
    public class WindowsPathTestFramework : XunitTestFramework
    {
        /// <summary>
        /// Five levels up from the test assembly's folder leads to the package build output.
        /// </summary>
        public static readonly string PackageDir = Path.GetFullPath(Path.Combine(
            Path.GetDirectoryName(typeof(WindowsPathTestFramework).Assembly.Location), "../../../../../src/bin/Debug/net48"));

        /// <summary>
        /// The assembly attribute makes xunit build this framework before any test, so the handler
        /// is in place first.
        /// </summary>
        public WindowsPathTestFramework(IMessageSink messageSink) : base(messageSink)
        {
            // This runs only for assemblies the normal probing did not find. Returning null lets
            // the load fail as usual.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                // Only the simple name is used; version and culture are ignored.
                string file = Path.Combine(PackageDir, new AssemblyName(args.Name).Name + ".dll");
                // "/work\x\BREWMPVsPkg.dll": Mono keeps the '\' in Location and maps it for file access;
                // "\work\x\.." would be taken as relative to the current folder, "/\work\.." as a UNC path.
                return File.Exists(file) ? Assembly.LoadFrom("/" + file.Substring(1).Replace('/', '\\')) : null;
            };
        }
    }
}
