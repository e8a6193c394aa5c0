/*
 * Exercises the Importer's private steps one at a time through reflection, on an Importer whose
 * constructors never ran. The constructor fills the fields those steps read, and a test sets any
 * further field it needs (_configReader, _sTargetDirectory) before calling. Each test writes its
 * files under its own folder in the temp directory and passes paths in Windows form, the form the
 * importer takes. Call unwraps reflection's TargetInvocationException so that assertions see the
 * importer's own exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using Talvavan.BREWMPVsPkg;
using Xunit;

namespace BREWMPVsPkg.Tests
{
    /// <summary>
    /// The rules the import rests on that need no Visual Studio
    /// </summary>
    public class ImporterTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance, deleted with everything under it in Dispose.
        /// </summary>
        readonly string _root = Path.Combine(Path.GetTempPath(), "importer-" + Guid.NewGuid().ToString("N"));
        readonly Importer _importer;

        public ImporterTests()
        {
            Environment.CurrentDirectory = "/"; // where rooted Windows-form paths resolve under MONO_IOMAP (xunit moves it)
            Directory.CreateDirectory(_root);
            /* the importer as its constructors leave it, without the Visual Studio they ask for its version */
            _importer = (Importer)FormatterServices.GetUninitializedObject(typeof(Importer));
            Set("_IDEVersion", IDEVersion.VS2010);
            Set("_importerUI", new ImporterCommandLineUI(false));
            // The importer adds to these lists while it works, so each one starts empty.
            foreach (string list in new[] { "_ImportErrorsList", "_ConvertedFilesList", "_BackedUpFilesList" })
                Set(list, new List<string>());
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        [Theory]
        [InlineData("app.vcproj,makefile,app.c", "VCProject", "app.vcproj")]
        [InlineData("app.mak,app.c", "MakefileProject", "hello.vcxproj")]
        [InlineData("app.c,app.h", "MakefileProject", "hello.vcxproj")]
        public void DetectsTheImportTypeAndProjectFile(string files, string importType, string projectFile)
        {
            foreach (string file in files.Split(','))
                Write("src/hello/" + file, "");
            Directory.CreateDirectory(Path.Combine(_root, "work/hello"));
            // Reflection writes the ref or out results back into this array, which is why the
            // project path is read from args[3] afterwards.
            object[] args = { Win("src/hello/"), Win("work/hello/"), Win("import.log"), "", "", "" };

            // A .vcproj makes a VCProject and keeps its own name; with only a makefile or sources,
            // the project is named after the source folder, hello.vcxproj.
            Assert.Equal(importType, Call("GetImportTypeAndProject", args).ToString());
            Assert.Equal(Win("work/hello/") + projectFile, args[3]);
        }

        [Fact]
        public void ASourceWithoutProjectMakefileOrSourcesIsRefused()
        {
            Write("src/hello/readme.txt", "");
            // The message is checked with Contains, so extra text around the resource string does
            // not matter.
            Exception ex = Assert.ThrowsAny<Exception>(() => Call("GetImportTypeAndProject", Win("src/hello/"), Win("work/"), Win("import.log"), "", "", ""));
            Assert.Contains(Resources.E_NoProjMakeFileOrSrcFileFound, ex.Message);
        }

        [Fact]
        public void TheTargetFolderIsNamedAfterTheSourceFolder()
        {
            Directory.CreateDirectory(Path.Combine(_root, "src/hello"));
            // The source folder's last name is appended to the target: work gives work\hello\, and
            // a target that already ends in hello\ stays as it is.
            Assert.Equal(Win("work/hello/"), Call("GetCurrentTargetDir", Win("src/hello/"), Win("work")));
            Assert.Equal(Win("work/hello/"), Call("GetCurrentTargetDir", Win("src/hello/"), Win("work/hello/")));
        }

        [Fact]
        public void APVSTestModuleKeepsItsSubFamilyAndTestFolders()
        {
            // With OATModule.xml in the source, the target keeps the path after platform,
            // media\audiotest\src\audiomod, instead of only the last folder.
            Write("sdk/pvs/platform/media/audiotest/src/audiomod/OATModule.xml", "");
            Assert.Equal(Win("work/media/audiotest/src/audiomod/"),
                Call("GetCurrentTargetDir", Win("sdk/pvs/platform/media/audiotest/src/audiomod/"), Win("work/")));
        }

        /// <summary>
        /// Each module marker file gives its own type; for a .cif the first block decides, Applet
        /// giving Application and Class giving Extension.
        /// </summary>
        [Theory]
        [InlineData("OATModule.xml", "", "OAT")]
        [InlineData("CTFModule.xml", "", "CTF")]
        [InlineData("CTFAppletModule.xml", "", "CTFA")]
        [InlineData("UTModule.xml", "", "UITF")]
        [InlineData("hello.cif", "Applet {\n   appletid = 0x0102A0B1,\n}\n", "Application")]
        [InlineData("hello.cif", "Class {\n   classid = 0x0102A0B2,\n}\n", "Extension")]
        public void DetectsTheModuleType(string file, string content, string moduleType)
        {
            Write("work/hello/" + file, content);
            Assert.Equal(moduleType, Call("GetModuleType", Win("work/hello/"), Win("import.log")).ToString());
        }

        [Fact]
        public void ConvertsMfxAndBrxFilesAndBacksThemUp()
        {
            Write("work/hello/hello.mfx", "<?xml version=\"1.0\"?>\n<MIF>\n  <Applet appletid=\"0x0102A0B1\" name=\"hello\"/>\n</MIF>\n");
            Write("work/hello/res/hello.brx", "<Resources>\n  <String id=\"1001\" text=\"Hello\"/>\n</Resources>\n");
            Write("work/hello/hello.vcproj", "<File RelativePath=\".\\hello.mfx\"/><File RelativePath=\".\\res\\hello.brx\"/>");
            // The Brewrmc key points the conversion at the stub tool through $(BREWMPSDK), which
            // is set on the next line.
            Write("config", "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"Brewrmc\" value=\"$(BREWMPSDK)\\tools\\brewrmc.exe\"/></appSettings></configuration>");
            Environment.SetEnvironmentVariable("BREWMPSDK", Path.GetFullPath(Path.Combine(WindowsPathTestFramework.PackageDir, "../../../../stubs/BrewMPSDK")));
            // Set by hand because the constructor that would create the reader never ran.
            Set("_configReader", new ConfigurationReader(Win("config")));

            // ConvertFiles writes the .cif and .car files; MoveBackupFiles runs after it to move
            // the originals into Backup.
            Call("ConvertFiles", true, Win("work/hello/hello.vcproj"), Win("import.log"), Win("work/hello/"));
            Call("MoveBackupFiles", Win("work/hello/"));

            Assert.Contains("appletid = 0x0102A0B1", File.ReadAllText(Path.Combine(_root, "work/hello/hello.cif")));
            Assert.True(File.Exists(Path.Combine(_root, "work/hello/res/hello.car")));
            Assert.False(File.Exists(Path.Combine(_root, "work/hello/hello.mfx")));
            Assert.True(File.Exists(Path.Combine(_root, "work/hello/Backup/hello.mfx")));
            Assert.True(File.Exists(Path.Combine(_root, "work/hello/Backup/hello.brx")));
            // The working folder used during conversion is gone afterwards.
            Assert.False(Directory.Exists(Path.Combine(_root, "work/hello/BrewMPTemp")));
            Assert.Equal(new[] { "hello.mfx", "hello.brx" }, _importer.BackedUpFiles);
            // The references are rewritten in place, .mfx to .cif and .brx to .car, each keeping
            // its folder.
            Assert.Equal("<File RelativePath=\".\\hello.cif\"/><File RelativePath=\".\\res\\hello.car\"/>", File.ReadAllText(Path.Combine(_root, "work/hello/hello.vcproj")));
        }

        // A file the project reaches through a parent folder is copied beside the project, where the rewritten reference points.
        [Theory]
        [InlineData("hello.vcproj", "<VisualStudioProject><Files><File RelativePath=\"..\\shared\\util.c\"/></Files></VisualStudioProject>", "RelativePath=\".\\util.c\"")]
        [InlineData("hello.vcxproj", "<Project><ItemGroup><ClCompile Include=\"..\\shared\\util.c\"/></ItemGroup></Project>", "Include=\"util.c\"")]
        public void AFileOutsideTheProjectFolderIsCopiedBesideTheProject(string project, string content, string reference)
        {
            Write("work/shared/util.c", "int util(void) { return 0; }\n");
            Write("work/hello/" + project, "<?xml version=\"1.0\"?>\n" + content);
            // The copy step resolves paths from this field, which no constructor filled.
            Set("_sTargetDirectory", Win("work/"));

            Call("CopyFilesOutsideDirectory", Win("work/hello/" + project), Win("import.log"));

            Assert.Contains(reference, File.ReadAllText(Path.Combine(_root, "work/hello/" + project)));
            Assert.True(File.Exists(Path.Combine(_root, "work/hello/util.c")));
        }

        string Win(string relative)
        {
            // Gives the Windows form of a path under the test folder, as the importer's methods
            // take it.
            return Path.Combine(_root, relative).Replace('/', '\\');
        }

        void Write(string relative, string content)
        {
            string path = Path.Combine(_root, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
        }

        void Set(string field, object value)
        {
            // Only private instance fields are searched, so a misspelt name makes GetField return
            // null and this line throw.
            typeof(Importer).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_importer, value);
        }

        object Call(string method, params object[] args)
        {
            try
            {
                // Only private instance methods are looked up, the same way Set looks up fields.
                return typeof(Importer).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_importer, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the importer's own exception with its original stack, so Assert.Throws
                // and Assert.ThrowsAny see the real type and message.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
