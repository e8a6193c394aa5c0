using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Talvavan.BREWMPVsPkg;
using Talvavan.BREWMPVsPkg.ImportWizard;
using VsStandIn;
using Xunit;

namespace BREWMPVsPkg.Tests
{
    /// <summary>Job J9: the import wizard opened by cmdidImportBREW from the package the stand-in host started, driven as a user does;
    /// job J10: the command-line import on the stand-in host's Visual Studio.</summary>
    public class ImportWizardTests : IDisposable
    {
        /// <summary>
        /// A minimal Visual C++ project with one Debug|Win32 configuration whose include path uses
        /// $(BREWDIR). It lists one C source and one .mfx resource, and the import tests expect it
        /// to become a Brew MP .vcxproj.
        /// </summary>
        const string Vcproj = "<?xml version=\"1.0\" encoding=\"Windows-1252\"?>\r\n"
            + "<VisualStudioProject ProjectType=\"Visual C++\" Version=\"8.00\" Name=\"hello\" ProjectGUID=\"{6A1F5D2E-0C1B-4E39-9D7A-3B2C1D0E9F11}\" Keyword=\"Win32Proj\">\r\n"
            + " <Platforms><Platform Name=\"Win32\"/></Platforms>\r\n <Configurations>\r\n"
            + "  <Configuration Name=\"Debug|Win32\" OutputDirectory=\"Debug\" IntermediateDirectory=\"Debug\" ConfigurationType=\"2\">\r\n"
            + "   <Tool Name=\"VCCLCompilerTool\" AdditionalIncludeDirectories=\"$(BREWDIR)\\inc;.\\inc\" PreprocessorDefinitions=\"AEE_SIMULATOR\"/>\r\n"
            + "  </Configuration>\r\n </Configurations>\r\n <Files>\r\n"
            + "  <Filter Name=\"Source Files\" Filter=\"c\"><File RelativePath=\".\\hello.c\"/></Filter>\r\n"
            + "  <Filter Name=\"Resource Files\" Filter=\"mfx\"><File RelativePath=\".\\hello.mfx\"/></Filter>\r\n"
            + " </Files>\r\n <Globals/>\r\n</VisualStudioProject>\r\n";

        /// <summary>
        /// One Applet element; the tests look for the same appletid in the .cif the import writes
        /// from it.
        /// </summary>
        const string Mfx = "<?xml version=\"1.0\"?>\n<MIF>\n  <Applet appletid=\"0x0102A0B1\" name=\"hello\"/>\n</MIF>\n";

        readonly TempFolder _dir = new TempFolder();
        /// <summary>
        /// Started in the constructor, so every test begins with the package already loaded.
        /// </summary>
        readonly VisualStudioHost _host;
        /// <summary>The importer's own message dialogs: "caption: text"</summary>
        readonly List<string> _shown = new List<string>();
        /// <summary>
        /// Filled from the finish screen's list; it stays null when no finish screen appears.
        /// </summary>
        string[] _backedUp;

        public ImportWizardTests()
        {
            Environment.CurrentDirectory = "/"; // the importer strips a rooted path's leading '\' (see README)
            Environment.SetEnvironmentVariable("BREWMP_STANDIN_LOG", Path.Combine(_dir.Posix, "standins.log"));
            _host = new VisualStudioHost();
            _host.Start();
        }

        public void Dispose() { _dir.Dispose(); }

        /// <summary>
        /// Joins a relative path under the temporary folder in the form the test's own file calls
        /// use.
        /// </summary>
        string Posix(string relative) { return Path.Combine(_dir.Posix, relative); }
        /// <summary>A path as typed into the wizard: in Windows form, as the package expects (MONO_IOMAP=all maps it)</summary>
        string Win(string relative) { return TempFolder.Windows(Posix(relative)); }
        /// <summary>
        /// Reads a file the import wrote, given its path relative to the temporary folder.
        /// </summary>
        string Read(string relative) { return File.ReadAllText(Posix(relative)); }

        /// <summary>
        /// Searches nested controls too and takes the first match, so a control name missing from
        /// the form throws IndexOutOfRangeException rather than returning null.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control { return (T)form.Controls.Find(name, true)[0]; }

        /// <summary>Import BREW project from the menu: fills the wizard, presses Import if enabled (else Cancel), answers the importer's questions with their first button, closes the finish screen. Returns whether Import was enabled.</summary>
        bool ImportFromWizard(string source, string target, bool newSolution = true)
        {
            // Written by the dialog handler and returned once Exec comes back, so the caller
            // learns whether Import was clickable.
            bool enabled = false;
            // Every form the package shows goes through this one handler, which tells them apart
            // by type.
            _host.OnDialog = form =>
            {
                if (form is ImportWizardDialog)
                {
                    Find<TextBox>(form, "textBoxSrcDir").Text = source;
                    // A null target stands for "use source directory as target", so the checkbox
                    // is ticked instead of a folder being typed.
                    if (target == null)
                        Find<CheckBox>(form, "checkBoxTrgtSrcSame").Checked = true;
                    else
                        Find<TextBox>(form, "textBoxTargetDir").Text = target;
                    Find<CheckBox>(form, "checkBoxNewSolution").Checked = newSolution;
                    Button import = Find<Button>(form, "buttonImport");
                    // Read before anything is clicked: with the state the fields leave, a missing
                    // source folder keeps the button disabled.
                    enabled = import.Enabled;
                    // pressed after this handler returns, so that the host sees the dialogs the import shows
                    form.BeginInvoke((Action)delegate
                    {
                        // The finally runs whether Import was pressed, was skipped or threw, so
                        // the wizard is never left open.
                        try
                        {
                            if (enabled)
                                import.PerformClick();
                        }
                        finally
                        {
                            if (form.Visible) // not imported: the user gives up
                                Find<Button>(form, "buttonCancel").PerformClick();
                        }
                    });
                }
                else if (form is ImportWizardFinishScreen)
                {
                    // Copied before Finish is clicked, because clicking closes the screen and its
                    // list.
                    _backedUp = Find<ListBox>(form, "listBoxBackedUpFiles").Items.Cast<string>().ToArray();
                    Find<Button>(form, "buttonFinish").PerformClick();
                }
                else
                {
                    // Any other form is one of the importer's message dialogs; its caption and
                    // labels are recorded before the first button closes it.
                    _shown.Add(form.Text + ": " + string.Join(" ", form.Controls.OfType<Label>().Select(l => l.Text)));
                    form.Controls.OfType<Button>().First().PerformClick();
                }
            };
            // Opens the wizard through the same command the menu uses; the handler above drives
            // everything that follows.
            _host.Exec("cmdidImportBREW");
            return enabled;
        }

        [Fact]
        public void TheImportCommandImportsAnApplicationProjectIntoANewSolution()
        {
            _dir.Write("brew/hello/hello.vcproj", Vcproj);
            _dir.Write("brew/hello/hello.c", "#include \"AEEAppGen.h\"\n");
            _dir.Write("brew/hello/hello.mfx", Mfx);
            // Build output under Debug that the import must leave behind.
            _dir.Write("brew/hello/Debug/hello.obj", "");
            _dir.Write("brew/hello/hello.brx", "<Resources>\n  <String id=\"1001\" text=\"Hello\"/>\n</Resources>\n");

            Assert.True(ImportFromWizard(Win("brew/hello"), Win("work")));
            // The host's message list is the failure text, so an unexpected error shows up in the
            // test output.
            Assert.True(_host.Messages.Count == 0, string.Join("\n", _host.Messages));

            string project = Read("work/hello/hello.vcxproj");
            Assert.Contains("\"hello\", \"hello\\hello.vcxproj\"", Read("work/hello.sln"));
            Assert.Contains("<Keyword>Brew MP 1.0 App</Keyword>", project);
            Assert.Contains("\"$(BREWMP_PLATFORM)\\inc\";", project);
            // Exactly one reference to the .cif, so the .mfx entry was replaced rather than left
            // beside a new one.
            Assert.Single(Regex.Matches(project, @"hello\.cif"));
            Assert.Single(Regex.Matches(project, @"hello\.car"));
            Assert.Contains("appletid = 0x0102A0B1", Read("work/hello/hello.cif"));
            Assert.False(Directory.Exists(Posix("work/hello/Debug")), "build output is not copied");
            // The .mfx and .brx files are moved into Backup under the target, and the finish
            // screen lists them in this order.
            Assert.True(File.Exists(Posix("work/hello/Backup/hello.mfx")) && File.Exists(Posix("work/hello/Backup/hello.brx")));
            Assert.False(File.Exists(Posix("work/hello/hello.mfx")));
            Assert.Equal(new[] { "hello.mfx", "hello.brx" }, _backedUp);
            Assert.True(File.Exists(Posix("brew/hello/hello.mfx")), "the source folder is left as it was");
            Assert.Contains("hello.mfx", Read("work/hello/import.log"));
            // The import raised no question or warning dialog of its own.
            Assert.Empty(_shown);
        }

        [Fact]
        public void TheCommandLineImportMakesANewSolutionOnTheHostsVisualStudio()
        {
            _dir.Write("brew/hello/hello.vcproj", Vcproj);
            _dir.Write("brew/hello/hello.c", "#include \"AEEAppGen.h\"\n");
            _dir.Write("brew/hello/hello.mfx", Mfx);

            // Zero is the success result of the command-line import; -platform names the SDK
            // platform version.
            Assert.Equal(0, _host.ImportCommandLine(new[] { "-source", Win("brew/hello"), "-target", Win("work"), "-platform", "1.0.4" }));

            Assert.Contains("\"hello\", \"hello\\hello.vcxproj\"", Read("work/hello.sln"));
            string project = Read("work/hello/hello.vcxproj");
            Assert.Contains("<Keyword>Brew MP 1.0 App</Keyword>", project);
            Assert.Contains("hello.cif", project);
            Assert.Contains("appletid = 0x0102A0B1", Read("work/hello/hello.cif"));
            // The host's Visual Studio recorded a single call, Quit, so the command line left
            // nothing else open or changed.
            Assert.Equal(new[] { "Quit" }, _host.Vs.Calls);
        }

        [Fact]
        public void AMakefileFolderBecomesAMakefileProjectFromTheTemplateAfterAWarning()
        {
            // A makefile and no project file, so the folder is imported as a makefile project.
            _dir.Write("brew/hello/makefile", "hello.o: hello.c\n");
            _dir.Write("brew/hello/hello.c", "int main(void) { return 0; }\n");
            _dir.Write("brew/hello/hello.mfx", Mfx);

            Assert.True(ImportFromWizard(Win("brew/hello"), null)); // also use source directory as target

            // The warning is matched by caption and the start of its text; the handler answered it
            // with its first button.
            Assert.Contains(_shown, m => m.StartsWith(Resources.BrewProjectImportWizard + ": " + Resources.MakeFileProjImportWarning));
            string project = Read("brew/hello/hello.vcxproj");
            Assert.Contains("<ConfigurationType>Makefile</ConfigurationType>", project);
            // The build command runs cs-make.exe with the configuration name passed as V.
            Assert.Contains("<NMakeBuildCommandLine>cs-make.exe V=Win32_Debug</NMakeBuildCommandLine>", project);
            Assert.Contains("<NMakeIncludeSearchPath>\"$(BREWMP_PLATFORM)\\inc\";", project);
            Assert.Contains("<ClCompile Include=\"hello.c\" />", project);
            Assert.Single(Regex.Matches(project, @"hello\.cif"));
            // The original makefile is kept unchanged under the project's name.
            Assert.Equal("hello.o: hello.c\n", Read("brew/hello/hello.mak"));
            Assert.Contains("\"hello\", \"hello.vcxproj\"", Read("brew/hello/hello.sln"));
        }

        [Fact]
        public void BareSourcesAreImportedIntoTheOpenSolution()
        {
            _dir.Write("ws/old/old.vcxproj", "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup Label=\"Globals\"><ProjectGuid>{0B0B0B0B-1111-2222-3333-444455556666}</ProjectGuid></PropertyGroup></Project>");
            _dir.Write("ws/ws.sln", "Microsoft Visual Studio Solution File, Format Version 11.00\r\nProject(\"{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}\") = \"old\", \"old\\old.vcxproj\", \"{0B0B0B0B-1111-2222-3333-444455556666}\"\r\nEndProject\r\n");
            _host.Vs.OpenSolution(_dir.Win + "\\ws\\ws.sln");
            _dir.Write("brew/bare/bare.c", "int bare(void) { return 0; }\n");
            _dir.Write("brew/bare/bare.h", "int bare(void);\n");
            _dir.Write("brew/bare/bare.mif", "");

            Assert.True(ImportFromWizard(Win("brew/bare"), Win("work"), newSolution: false));

            string solution = Read("ws/ws.sln");
            Assert.Contains("\"old\", \"old\\old.vcxproj\"", solution);
            // The new project is added with a path relative to the open solution's folder, next to
            // the old one.
            Assert.Contains("\"bare\", \"..\\work\\bare\\bare.vcxproj\"", solution);
            // No separate solution is written into the target.
            Assert.False(File.Exists(Posix("work/bare.sln")));
            string project = Read("work/bare/bare.vcxproj");
            Assert.Contains("<ClCompile Include=\"bare.c\" />", project);
            Assert.Contains("<ClInclude Include=\"bare.h\" />", project);
        }

        [Fact]
        public void AFolderWithNothingToImportIsRefusedAndNothingIsImported()
        {
            _dir.Write("brew/notes/readme.txt", "");

            // Import is still enabled because the folder exists; the refusal only comes when the
            // import runs.
            Assert.True(ImportFromWizard(Win("brew/notes"), Win("work")));

            Assert.Equal(new[] { "Error: One or more source directories specified were invalid.\nA valid source directory contains at least one project, makefile, or source file." }, _host.Messages);
            // Refused before anything is written: no target folder and no solution.
            Assert.False(Directory.Exists(Posix("work")));
            Assert.False(_host.Vs.Dte.Solution.IsOpen);
        }

        [Fact]
        public void WithoutAPlatformImportSaysSoAndImportsNothing()
        {
            _dir.Write("brew/hello/hello.c", "int main(void) { return 0; }\n");
            // Saved so the finally block can restore it for the tests that follow.
            string platform = Environment.GetEnvironmentVariable("BREWMP_PLATFORM");
            // The path points under the temporary folder, where no platforms exist.
            Environment.SetEnvironmentVariable("BREWMP_PLATFORM", Posix("nosdk/1.0.4/platform")); // no platforms installed
            // Catches any exception that escapes the dialog onto the Windows Forms thread, so
            // Assert.Empty(_shown) below also proves none escaped.
            ThreadExceptionEventHandler failed = (sender, e) => _shown.Add("Exception: " + e.Exception.Message); // what Visual Studio would catch
            Application.ThreadException += failed;
            try
            {
                Assert.True(ImportFromWizard(Win("brew/hello"), Win("work")));
            }
            finally
            {
                Application.ThreadException -= failed;
                Environment.SetEnvironmentVariable("BREWMP_PLATFORM", platform);
            }

            // The lack of platforms is reported as a single error message from the host.
            Assert.Equal(new[] { "Error: " + Resources.NoPlatformsFound }, _host.Messages);
            Assert.Empty(_shown);
            Assert.False(Directory.Exists(Posix("work")));
        }

        [Fact]
        public void ImportIsDisabledWhileTheSourceFolderDoesNotExist()
        {
            // False means the button was disabled, so the handler pressed only Cancel.
            Assert.False(ImportFromWizard(Win("brew/missing"), Win("work")));
            Assert.False(Directory.Exists(Posix("work")));
        }
    }
}
