using System.Collections.Generic;
using Xunit;
using Talvavan.BREWMPVsPkg;
using Mode = Talvavan.BREWMPVsPkg.DependencyChecker.Mode;

namespace BREWMPVsPkg.Tests
{
    // No line here holds "$(": a macro is expanded by running cs-make.exe, which is not here.
    public class DependencyCheckerTests
    {
        static List<string> Dependencies(string sources, Mode mode, out string root)
        {
            using (TempFolder dir = new TempFolder())
            {
                root = dir.Posix;
                dir.Write("proj/sub.mak", "INCDIRS = ../shared/inc\n");
                dir.Write("proj/main.c", "");
                string makefile = dir.Write("proj/makefile",
                    "VPATH = src \\\n        ../common\nINCDIRS = inc\ninclude sub.mak\n" + sources);
                return new DependencyChecker().GetDependencyList(makefile, true, mode);
            }
        }

        // Directories come lower-cased and full: the included makefile's first, then VPATH, then INCDIRS.
        [Theory]
        [InlineData((int)Mode.DirectoriesOnly, true)]
        [InlineData((int)Mode.FilesAndDirectories, true)]
        [InlineData((int)Mode.FilesOnly, false)]
        public void ModeChoosesTheDirectories(int mode, bool directories)
        {
            string root;
            List<string> list = Dependencies("", (Mode)mode, out root);
            string[] expected = directories
                ? new[] { root + "/shared/inc", root + "/proj/src", root + "/common", root + "/proj/inc" }
                : new string[0];
            Assert.Equal(expected, list);
        }

        // The importer asks for directories only: the sources are not read (proj/main.c is there).
        [Fact]
        public void DirectoriesOnlyLeavesTheSourcesAlone()
        {
            string root;
            List<string> list = Dependencies("app_C_SRCS = main\n", Mode.DirectoriesOnly, out root);
            Assert.Equal(4, list.Count);
        }
    }
}
