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
        public readonly string Posix = Path.Combine(Path.GetTempPath(), "brewtest_" + Guid.NewGuid().ToString("N"));

        public TempFolder() { Directory.CreateDirectory(Posix); }

        public string Win { get { return Windows(Posix); } }

        public static string Windows(string path) { return path.Replace('/', '\\'); }

        public string Write(string relativePath, string content)
        {
            string file = Path.Combine(Posix, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, content);
            return Windows(file);
        }

        public void Dispose() { Directory.Delete(Posix, true); }
    }
}
