/*
 * Tests the package's helpers for BREW applet sources. These strip comments by file kind, read
 * symbols and applet ids from .cif files, parse decimal or hex numbers, build relative paths, and
 * resolve the startup class id through cif, header and bid files. The file-based cases write into
 * a TempFolder that the using block disposes, and hand paths to the package in the backslash form
 * taken from dir.Win.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;
using Talvavan.BREWMPVsPkg;

namespace BREWMPVsPkg.Tests
{
    public class BrewProjectCommonTests
    {
        [Theory]
        [InlineData(".cif", "a --[ x ]b", "a b")]
        [InlineData(".cif", "a -- x\nb -- y", "a \nb ")]
        [InlineData(".c", "a /* x */b // y\nc // z", "a b \nc ")]
        [InlineData(".txt", "a // x -- y", "a // x -- y")]
        public void RemovesTheCommentsOfTheFileKind(string ext, string content, string expected)
        {
            Assert.Equal(expected, BrewProjectCommon.GetStringWithoutComments(content, ext));
        }

        /// <summary>
        /// Both "#define NAME value" and "NAME = value;" are read. An empty value gives "" and a
        /// definition behind "--" gives "". When content is null no file is written, and the
        /// missing file gives "" rather than an exception.
        /// </summary>
        [Theory]
        [InlineData("#define AEECLSID_X 0x01020304\n", "0x01020304")]
        [InlineData("AEECLSID_X = 0x01020304;\n", "0x01020304")]
        [InlineData("AEECLSID_X = ;\n", "")]
        [InlineData("-- AEECLSID_X = 1;\n", "")]
        [InlineData(null, "")]
        public void ReadsASymbolFromACif(string content, string expected)
        {
            using (TempFolder dir = new TempFolder())
            {
                string cif = dir.Win + "\\app.cif";
                if (content != null)
                    dir.Write("app.cif", content);
                Assert.Equal(expected, BrewProjectCommon.GetSymbolValue(cif, "AEECLSID_X"));
            }
        }

        /// <summary>
        /// Decimal is tried first and then 0x hex, so "0x1A" gives 26. A symbol name fails, and so
        /// does 0x100000000, which is one past the uint range. Every failing case expects id to be
        /// 0.
        /// </summary>
        [Theory]
        [InlineData(null, false, 0u)]
        [InlineData("10", true, 10u)]
        [InlineData("0x1A", true, 26u)]
        [InlineData("AEECLSID_X", false, 0u)]
        [InlineData("0x100000000", false, 0u)]
        public void ReadsDecimalThenHex(string value, bool ok, uint expected)
        {
            uint id;
            Assert.Equal(ok, BrewProjectCommon.GetNumericValue(value, out id));
            Assert.Equal(expected, id);
        }

        [Fact]
        public void ListsTheAppletIdsOfACif()
        {
            using (TempFolder dir = new TempFolder())
            {
                // The second applet is behind "--" and must be skipped. Symbol ids such as
                // AEECLSID_Y come back unresolved, in file order.
                string cif = dir.Write("app.cif", "Applet {\n  appletid = 0x01020304,\n}\n" +
                    "-- Applet { appletid = AEECLSID_OLD, }\nApplet { appletid = AEECLSID_Y, }\n");
                Assert.Equal(new[] { "0x01020304", "AEECLSID_Y" }, BrewProjectCommon.GetAppletIDsInCif(cif));
                // A cif that does not exist gives an empty list, not an exception.
                Assert.Empty(BrewProjectCommon.GetAppletIDsInCif(dir.Win + "\\none.cif"));
            }
        }

        // The package splits on Path.DirectorySeparatorChar: '/' on Mono, '\' on Windows.
        [Theory]
        [InlineData("/a/b/c/", "/A/b/d/e.c", "../d/e.c")]
        [InlineData("/a/b", "/a/b/c/e.c", "./c/e.c")]
        [InlineData("/a/b", "/x/e.c", "/x/e.c")]
        public void MakesAPathRelative(string from, string to, string expected)
        {
            // Expected paths are written with '/' and converted to the platform's separator.
            // Matching ignores case: "/a/b/c/" against "/A/b/d/e.c" gives "../d/e.c". A target
            // below the base starts with "./". With only the root in common, the target comes back
            // unchanged.
            char s = Path.DirectorySeparatorChar;
            Assert.Equal(expected.Replace('/', s), BrewProjectCommon.GetRelativePath(from.Replace('/', s), to.Replace('/', s)));
        }

        // The cif gives the applet id, or names a symbol defined in the cif or in an included header
        // (found through a project-relative or a $(VAR) include folder); bid files are read only without a cif.
        // A cif without an applet id gives none.
        [Theory]
        [InlineData("Applet { appletid = 0x01020304, }", 0x01020304u)]
        [InlineData("#define AEECLSID_C 0x01020305\nApplet { appletid = AEECLSID_C, }", 0x01020305u)]
        [InlineData("#include \"app.h\"\nApplet { appletid = AEECLSID_H, }", 0x01020306u)]
        [InlineData("#include \"sdk.h\"\nApplet { appletid = AEECLSID_S, }", 0x01020307u)]
        [InlineData(null, 0x01020308u)]
        [InlineData("Applet { appletid = AEECLSID_B, }", 0u)]
        [InlineData("Class {\n  classid = 0x01020309,\n}\n", 0u)]
        public void FindsTheStartupClassId(string cifContent, uint expected)
        {
            using (TempFolder dir = new TempFolder())
            {
                // The file list holds the cif first, when there is one, and then the bid file. A
                // cif naming AEECLSID_B, which only the bid defines, therefore expects 0.
                ArrayList files = new ArrayList();
                if (cifContent != null)
                    files.Add(dir.Write("app.cif", cifContent));
                // These headers are found only through the include folders passed below: "app.h"
                // through the relative "inc", "sdk.h" through the variable-based entry.
                dir.Write("inc/app.h", "#define AEECLSID_H 0x01020306\n");
                dir.Write("sdk/inc/sdk.h", "#define AEECLSID_S 0x01020307\n");
                files.Add(dir.Write("app.bid", "/* ids */\n#define AEECLSID_B 0x01020308 // applet\n"));
                // This sets a process-wide variable, so "$(BREWMPTEST_SDK)\inc\" expands to this
                // case's sdk folder. The variable stays set after the test.
                Environment.SetEnvironmentVariable("BREWMPTEST_SDK", dir.Win + "\\sdk");
                ArrayList includeDirs = new ArrayList { "inc", "$(BREWMPTEST_SDK)\\inc\\" };
                // The project folder is passed with a trailing backslash, and the relative include
                // folder "inc" is resolved against it.
                Assert.Equal(expected, BrewProjectCommon.GetStartupClassID(files, dir.Win + "\\", includeDirs));
            }
        }
    }
}
