using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using Talvavan.BREWMPVsPkg;
using Mode = Talvavan.BREWMPVsPkg.DependencyChecker.Mode;

namespace BREWMPVsPkg.Tests
{
    // A macro is expanded by running cs-make.exe (stubs/BrewMPSDK/tools, through PATH) on the makefile's echo_ rule.
    public class DependencyCheckerTests
    {
        /// <summary>
        /// For the target echo_NAME make prints "NAME = 'value'". Only the test that needs a macro
        /// expanded appends this rule.
        /// </summary>
        const string EchoRule = "echo_%:\n\t@echo \"$* = '$($*)'\"\n";

        static List<string> Dependencies(string sources, Mode mode, out string root, params string[] files)
        {
            using (TempFolder dir = new TempFolder())
            {
                root = dir.Posix;
                Environment.SetEnvironmentVariable("BREWMP_STANDIN_LOG", Path.Combine(root, "standins.log"));
                string tools = Path.Combine(VsStandIn.VisualStudioHost.Root, "stubs/BrewMPSDK/tools");
                // PATH is process-wide and this helper runs for each test, so the tools folder is
                // prepended only once, with the POSIX ':' separator.
                if (!Environment.GetEnvironmentVariable("PATH").StartsWith(tools))
                    Environment.SetEnvironmentVariable("PATH", tools + ":" + Environment.GetEnvironmentVariable("PATH"));
                dir.Write("proj/sub.mak", "INCDIRS = ../shared/inc\n");
                dir.Write("proj/main.c", "");
                foreach (string file in files)
                    dir.Write(file, "");
                // VPATH is continued with a backslash, so both of its folders have to be picked
                // up.
                string makefile = dir.Write("proj/makefile",
                    "VPATH = src \\\n        ../common\nINCDIRS = inc\ninclude sub.mak\n" + sources);
                // The list is built while the folder still exists; only its strings are used after
                // the folder is deleted.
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
            // Four is the directories alone; main is not added.
            Assert.Equal(4, list.Count);
        }

        // Sources: each entry of a C or C++ source variable (continued lines too), with or without a folder, gets the
        // variable's extension and is found beside the makefile.
        [Fact]
        public void SourcesTakeTheExtensionOfTheirVariable()
        {
            string root;
            List<string> list = Dependencies("app_C_SRCS = main\napp_CPP_SRCS = src/widget \\\n    src/gadget\n", Mode.FilesOnly, out root,
                "proj/src/widget.cpp", "proj/src/gadget.cpp");
            // Order follows the makefile: the C variable first, then the C++ entries in their
            // continued order.
            Assert.Equal(new[] { root + "/proj/main.c", root + "/proj/src/widget.cpp", root + "/proj/src/gadget.cpp" }, list);
        }

        // Each macro on a line is expanded by make, not only the first.
        [Fact]
        public void EveryMacroOnALineIsExpanded()
        {
            string root;
            List<string> list = Dependencies("A = a/inc\nB = b/inc\nINCDIRS += $(A) $(B)\n" + EchoRule, Mode.DirectoriesOnly, out root);
            // $(A) and $(B) resolve beside the makefile and come after the four fixed folders.
            Assert.Equal(new[] { root + "/shared/inc", root + "/proj/src", root + "/common", root + "/proj/inc", root + "/proj/a/inc", root + "/proj/b/inc" }, list);
        }
    }
}
