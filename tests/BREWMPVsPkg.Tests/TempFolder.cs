using System;
using System.IO;

namespace BREWMPVsPkg.Tests
{
    /// <summary>
    /// A fresh lower-case temp folder; Write returns the file's path in Windows form, as
    /// Visual Studio would hand it to the package (MONO_IOMAP=all maps it back).
    /// </summary>
    public sealed class TempFolder : IDisposable
    {
        /// <summary>
        /// The "N" form of a Guid is 32 hex digits with no hyphens or braces, so every run gets its
        /// own folder.
        /// </summary>
        public readonly string Posix = Path.Combine(Path.GetTempPath(), "brewtest_" + Guid.NewGuid().ToString("N"));

        public TempFolder() { Directory.CreateDirectory(Posix); }

        public string Win { get { return Windows(Posix); } }

        /// <summary>
        /// Only separators are swapped; no drive letter is added.
        /// </summary>
        public static string Windows(string path) { return path.Replace('/', '\\'); }

        public string Write(string relativePath, string content)
        {
            string file = Path.Combine(Posix, relativePath);
            // Parent folders are created so that nested relative paths work.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, content);
            return Windows(file);
        }

        /// <summary>Copies the sample solution (data/sample) into a subfolder; returns its .sln in Windows form</summary>
        public string CopySample(string subfolder = "")
        {
            string sample = Path.Combine(VsStandIn.VisualStudioHost.Root, "tests/BREWMPVsPkg.Tests/data/sample");
            foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
                Write(Path.Combine(subfolder, file.Substring(sample.Length + 1)), File.ReadAllText(file));
            return Windows(Path.Combine(Posix, subfolder, "sample.sln"));
        }

        /// <summary>
        /// This deletes recursively, including everything the tests wrote.
        /// </summary>
        public void Dispose() { Directory.Delete(Posix, true); }
    }
}
