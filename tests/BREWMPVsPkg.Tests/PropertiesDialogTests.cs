using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.VCProjectEngine;
using Talvavan.BREWMPVsPkg;
using VsStandIn;
using Xunit;

namespace BREWMPVsPkg.Tests
{
    /// <summary>
    /// Jobs J6 (Build tab) and J8 (Run tab): the Brew MP Properties dialog opened by its command
    /// in the Visual Studio stand-in host on a copy of the sample solution (projects hello, world),
    /// driven as a user would, its settings read back from the files it saved.
    /// </summary>
    public sealed class PropertiesDialogTests : IDisposable
    {
        private readonly TempFolder _dir = new TempFolder();
        private readonly VisualStudioHost _host = new VisualStudioHost();

        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own temp copy of the
        /// sample (its .sln at the folder's root), a started host, and hello as the selected
        /// project.
        /// </summary>
        public PropertiesDialogTests()
        {
            string solution = _dir.CopySample();
            _host.Start();
            _host.Vs.OpenSolution(solution);
            _host.Vs.SelectProjects("hello");
        }

        public void Dispose()
        {
            // The host is shut down before the folder holding its solution is deleted.
            _host.Dispose();
            _dir.Dispose();
        }

        #region Driving the dialog
        /// <summary>Brew MP > Properties; drive changes the dialog's controls, then OK is clicked</summary>
        private void OpenAndOk(Action<Form> drive)
        {
            Exception error = null;
            // The callback is set before Exec so that it is already in place when the command
            // opens the dialog.
            _host.OnDialog = form =>
            {
                try
                {
                    drive(form);
                    Click(form, "buttonOK");
                }
                catch (Exception e)
                {
                    // The failure is kept, and the form is closed so that the dialog ends and Exec
                    // can return; the failure is rethrown below, with the original exception as
                    // the inner one.
                    error = e;
                    form.Close();
                }
            };
            _host.Exec("cmdidBMPProperties");
            if (error != null)
                throw new Exception("Driving the dialog failed", error);
        }

        /// <summary>Brew MP > Properties; read looks at the dialog's controls, then Cancel is clicked</summary>
        private T OpenAndLook<T>(Func<Form, T> read)
        {
            T value = default(T);
            // Setting DialogResult to Cancel closes a modal form, and Click then sees a
            // DialogResult other than None and skips OK, so looking never saves anything.
            OpenAndOk(form => { value = read(form); form.DialogResult = DialogResult.Cancel; });
            return value;
        }

        private static T Get<T>(Form form, string name) where T : Control
        {
            // Find with true also searches nested containers such as tab pages; Single throws if
            // no control or more than one control has the name, so a renamed control fails the
            // test here.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void Click(Form form, string button)
        {
            Button b = Get<Button>(form, button);
            b.Focus();  // the control left raises its Leave, as a mouse click does
            // When the test's actions have already decided the result (Cancel in OpenAndLook), OK
            // is not pressed.
            if (form.DialogResult == DialogResult.None)
                b.PerformClick();
        }

        /// <summary>What a user's pick in a combo's list raises (a program's pick does not)</summary>
        private static void Pick(Form form, string combo, string item)
        {
            ComboBox box = Get<ComboBox>(form, combo);
            box.SelectedItem = item;
            // Setting SelectedItem to a value that is not in the list leaves the selection
            // unchanged, so this check stops the test at a wrong item name.
            Assert.Equal(item, box.SelectedItem);
            // Setting SelectedItem from code raises SelectedIndexChanged but not
            // SelectionChangeCommitted, so the protected raiser is invoked through reflection to
            // make the dialog react as it would to a mouse pick.
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
        }

        /// <summary>Types into a field: focus, text, and the field is left for the next one</summary>
        private static void Type(Form form, string field, string text)
        {
            Control box = Get<Control>(form, field);
            // The field is focused but not left; its Leave is raised only when the next Type or
            // Click moves the focus away.
            box.Focus();
            box.Text = text;
        }

        private static void ShowTab(Form form, string tabControl, string tab)
        {
            Get<TabControl>(form, tabControl).SelectedTab = Get<TabPage>(form, tab);
        }

        private static void ShowStressPage(Form form, string node)
        {
            TreeView tree = Get<TreeView>(form, "treeViewStressApps");
            // Only the tree's top-level nodes are searched, and the node is matched by its exact
            // text.
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == node);
        }
        #endregion

        #region Saved settings
        private VCProject Project(string name)
        {
            // The project is found by its name in the DTE solution, and its automation object is
            // cast to the VC project model.
            return (VCProject)((Solution)_host.Vs.Dte.Solution).Projects.Cast<Project>().Single(p => p.Name == name).Object;
        }

        /// <summary>
        /// A new settings object is read on every access, so the assertions see what the dialog
        /// stored rather than a cached copy.
        /// </summary>
        private BrewBuildProjSettings Build { get { return new BrewProjectSettings(Project("hello")).BuildSettings; } }

        private BrewRunSlnSettings Run { get { return new BrewSolutionSettings((Solution)_host.Vs.Dte.Solution).RunSettings; } }

        /// <summary>
        /// The tests use this file's absence to show that a rejected dialog stored nothing.
        /// </summary>
        private string ProjectSettingsFile { get { return Path.Combine(_dir.Posix, "hello/hello.bmpProperties.xml"); } }
        #endregion

        #region J6: Build tab
        [Fact]
        public void ProjectSpecificCompilerIsSavedShownAgainAndDeletesTheObjectFiles()
        {
            string obj = _dir.Write("hello/Win32_Debug/hello.obj", "object");

            OpenAndOk(form =>
            {
                Get<RadioButton>(form, "radioBtnArmOverride").Checked = true;
                Get<ComboBox>(form, "comboBoxARMCompiler").SelectedItem = "RVCT 2.2";
                Get<ComboBox>(form, "comboBoxARMProcessor").SelectedItem = "ARM11";
            });

            Assert.Equal(ARMBuildChoice.ProjectSpecific, Build.ActiveBuildChoice);
            Assert.Equal(ARMCompiler.RVCT22, Build.ArmCompiler);
            Assert.Equal(ARMProcessor.ARM11, Build.ArmProcessor);
            Assert.False(File.Exists(obj.Replace('\\', '/')), "the object files of the old compiler are deleted");
            // The dialog is opened a second time to show that the saved choices come back; a
            // checked box prints as "True".
            Assert.Equal("True RVCT 2.2 ARM11", OpenAndLook(form => Get<RadioButton>(form, "radioBtnArmOverride").Checked + " "
                + Get<ComboBox>(form, "comboBoxARMCompiler").SelectedItem + " " + Get<ComboBox>(form, "comboBoxARMProcessor").SelectedItem));
        }

        [Fact]
        public void CustomBuildWithoutCleanCommandWarnsAndSavesNothing()
        {
            OpenAndOk(form =>
            {
                Get<RadioButton>(form, "radioBtnArmCustomBld").Checked = true;
                // A clean command made only of spaces still counts as empty, and filling in the
                // build directory leaves Clean as the only field the warning should name.
                Type(form, "textBoxCustomCleanCmd", "  ");
                Type(form, "textBoxCustomBuildDir", _dir.Win + "\\hello");
            });

            // Single asserts that exactly one message was shown.
            string warning = _host.Messages.Single();
            Assert.Contains("-" + Resources.Clean, warning);
            // The appended newline makes "-Build" match only as a whole line, even when it is the
            // last line of the warning.
            Assert.DoesNotContain("-" + Resources.Build + "\n", warning + "\n");
            Assert.DoesNotContain(Resources.CustomBuildDir, warning);
            Assert.False(File.Exists(ProjectSettingsFile));
        }

        [Fact]
        public void LibraryDirectoriesForOneConfigurationAndDefinesForAllConfigurationsAreSaved()
        {
            // Library directories are typed with only Debug chosen, and defines with All
            // Configurations chosen, both under the RVCT 2.2 (ARM11) variant. The Win32 variant
            // keeps its own Debug defines.
            OpenAndOk(form =>
            {
                ShowTab(form, "tabControlBuildOptions", "tabPageAdvancedBuild");
                Get<ComboBox>(form, "comboBoxCompilerConfig").SelectedItem = "RVCT 2.2 (ARM11)";
                Get<ComboBox>(form, "comboBoxConfigs").SelectedItem = "Debug";
                Type(form, "textBoxLibDirs", "..\\libs\\debug");
                Get<ComboBox>(form, "comboBoxConfigs").SelectedItem = "All Configurations";
                Type(form, "textBoxPreProcDefines", "HELLO_LOG;HELLO_ARM11");
            });

            BrewBuildProjSettings build = Build;
            Assert.Equal("..\\libs\\debug", build.GetConfigSettings("Debug", "RVCT 2.2 (ARM11)").LibraryDirectories);
            Assert.Equal("", build.GetConfigSettings("Release", "RVCT 2.2 (ARM11)").LibraryDirectories);
            Assert.Equal("HELLO_LOG;HELLO_ARM11", build.GetConfigSettings("Debug", "RVCT 2.2 (ARM11)").PreProcessorDefines);
            Assert.Equal("HELLO_LOG;HELLO_ARM11", build.GetConfigSettings("Release", "RVCT 2.2 (ARM11)").PreProcessorDefines);
            Assert.Equal("_DEBUG;AEE_SIMULATOR;", build.GetConfigSettings("Debug", "Win32").PreProcessorDefines);
        }

        [Fact]
        public void AnotherPlatformAddsTheCifBuildStepToTheProjectFile()
        {
            // Picking platform 1.0.2 also has to write a custom build step for hello.cif that runs
            // cifc.exe into hello.vcxproj.
            OpenAndOk(form => Get<ComboBox>(form, "comboBoxPlatforms").SelectedItem = "1.0.2");

            Assert.Equal("1.0.2", Build.CurrentPlatform);
            string project = File.ReadAllText(Path.Combine(_dir.Posix, "hello/hello.vcxproj"));
            Assert.Contains("<CustomBuild Include=\"hello.cif\">", project);
            Assert.Contains("cifc.exe", project);
        }
        #endregion

        #region J8: Run tab
        [Fact]
        public void ChosenAppletCpuStressAndMonkeyTestAreSavedAndShownAgain()
        {
            OpenAndOk(form =>
            {
                ShowTab(form, "BrewMPTabCtrl", "RunTab");
                Get<RadioButton>(form, "radioButtonRunApplet").Checked = true;
                // The applet lists are driven through Pick because only a user's pick raises
                // SelectionChangeCommitted.
                Pick(form, "comboBoxApplets", "0x0102A0B2");
                ShowStressPage(form, "Stress CPU");
                Get<CheckBox>(form, "checkBoxStressCPU").Checked = true;
                Get<TrackBar>(form, "trackBarCPUPercent").Value = 70;
                ShowStressPage(form, "Monkey Test");
                Get<CheckBox>(form, "checkBoxMonkeyTest").Checked = true;
                Get<RadioButton>(form, "radioButtonMonkeyRunApp").Checked = true;
                Pick(form, "comboBoxMonkeyAppID", "0x0102A0B1");
                Pick(form, "comboBoxMonkeyDurationUnit", "hours");
                // 100 hours is more than the 48-hour limit, so 48 is expected in the saved
                // settings and again in the reopened dialog.
                Type(form, "textBoxMonkeyDurationTime", "100");
            });

            BrewRunSlnSettings run = Run;
            Assert.Equal(RunSetting.RunApplet, run.ActiveRunSetting);
            Assert.Equal("0x0102A0B2", run.AppletID);
            Assert.True(run.RunStressCPU);
            Assert.Equal(70, run.CpuPercentage);
            Assert.True(run.RunMonkeyTest);
            Assert.Equal("0x0102A0B1", run.MonkeyAppletID);
            Assert.Equal(48, run.MonkeyDuration);
            Assert.Equal(MonkeyTestDurationUnits.Hours, run.MonkeyDurationUnits);
            // The track bar was set to 70, and the reopened dialog shows that value in its
            // percentage text box.
            Assert.Equal("0x0102A0B2 70 48 hours", OpenAndLook(form => Get<ComboBox>(form, "comboBoxApplets").SelectedItem + " "
                + Get<TextBox>(form, "textBoxCPUPercent").Text + " " + Get<TextBox>(form, "textBoxMonkeyDurationTime").Text
                + " " + Get<ComboBox>(form, "comboBoxMonkeyDurationUnit").SelectedItem));
        }

        [Fact]
        public void CustomClassIdTypedAsHexIsSavedAndShownAgain()
        {
            OpenAndOk(form =>
            {
                ShowTab(form, "BrewMPTabCtrl", "RunTab");
                Get<RadioButton>(form, "radioButtonCustomID").Checked = true;
                // The id is typed in lower case and is expected back upper-cased as 0x0102C0DE.
                Type(form, "maskedTextBoxCustomClassID", "0x0102c0de");
            });

            Assert.Equal(RunSetting.RunCustomID, Run.ActiveRunSetting);
            Assert.Equal("0x0102C0DE", Run.CustomID);
            Assert.Equal("True 0x0102C0DE", OpenAndLook(form => Get<RadioButton>(form, "radioButtonCustomID").Checked + " "
                + Get<MaskedTextBox>(form, "maskedTextBoxCustomClassID").Text));
        }
        #endregion

        #region Rules of the tabs
        [Fact]
        public void CustomBuildWarningListsEachEmptyField()
        {
            OpenAndOk(form =>
            {
                Get<RadioButton>(form, "radioBtnArmCustomBld").Checked = true;
                // Only the build command is cleared here. The assertions expect the warning to
                // list the build command and the build directory but not Clean, and expect nothing
                // to be saved.
                Type(form, "textBoxCustomBuildCmd", "");
            });

            string warning = _host.Messages.Single();
            Assert.Contains("-" + Resources.Build + "\n", warning + "\n");
            Assert.Contains("-" + Resources.CustomBuildDir, warning);
            Assert.DoesNotContain("-" + Resources.Clean, warning);
            Assert.False(File.Exists(ProjectSettingsFile));
        }

        [Fact]
        public void DiscardingThePackageChangesKeepsTheBuildTabsChanges()
        {
            OpenAndOk(form =>
            {
                Get<RadioButton>(form, "radioBtnArmOverride").Checked = true;
                Get<ComboBox>(form, "comboBoxARMCompiler").SelectedItem = "RVCT 2.2";
                ShowTab(form, "BrewMPTabCtrl", "PackageTab");
                // Discarding on the Package tab must not undo the Build tab's edits; OK afterwards
                // still saves the project-specific RVCT 2.2 choice.
                Get<Button>(form, "buttonDiscardPkg").PerformClick();
            });

            Assert.Equal(ARMBuildChoice.ProjectSpecific, Build.ActiveBuildChoice);
            Assert.Equal(ARMCompiler.RVCT22, Build.ArmCompiler);
        }

        [Fact]
        public void SimulatorFileSizeIsTypedWithAPointWhateverTheCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so "2.5" would not parse as 2.5 under
            // it; the dialog must read it as 2.5 anyway. The finally block puts back the caller's
            // culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                OpenAndOk(form =>
                {
                    ShowTab(form, "BrewMPTabCtrl", "RunTab");
                    ShowStressPage(form, "Stress Filesystem");
                    Get<CheckBox>(form, "checkBoxStressFile").Checked = true;
                    Type(form, "textBoxSimDiskSpace", "2.5");
                });
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            Assert.Equal(2.5f, Run.SimulatorFileSize);
        }

        /// <summary>
        /// Both cases are 48 hours in their unit: 48 × 3600 = 172800 seconds and 48 × 60 = 2880
        /// minutes, so 200000 and 3000 are cut down to those values.
        /// </summary>
        [Theory]
        [InlineData("seconds", "200000", "172800")]
        [InlineData("minutes", "3000", "2880")]
        public void MonkeyTestLastsAtMost48Hours(string unit, string typed, string kept)
        {
            OpenAndOk(form =>
            {
                ShowTab(form, "BrewMPTabCtrl", "RunTab");
                ShowStressPage(form, "Monkey Test");
                Get<CheckBox>(form, "checkBoxMonkeyTest").Checked = true;
                Pick(form, "comboBoxMonkeyDurationUnit", unit);
                Type(form, "textBoxMonkeyDurationTime", typed);
            });

            Assert.Equal(int.Parse(kept), Run.MonkeyDuration);
            // The unit is also expected to survive saving, compared through its string form.
            Assert.Equal(unit, BrewRunSlnSettings.GetMonkeyDurationUnitToString(Run.MonkeyDurationUnits));
        }

        [Fact]
        public void AllConfigurationsRowIsBlankWhenTheConfigurationsDifferAndSpansOneCompilerVariant()
        {
            // The sample's Win32 Debug and Release defines differ, so All Configurations first
            // shows "" there. Typing "SHARED;" under it sets both Win32 configurations, which both
            // Release and All Configurations then show. The ARM9 variant's Release keeps
            // "NDEBUG;", which proves the edit reached only the chosen compiler variant.
            string[] shown = OpenAndLook(form =>
            {
                ShowTab(form, "tabControlBuildOptions", "tabPageAdvancedBuild");
                ComboBox configs = Get<ComboBox>(form, "comboBoxConfigs");
                Get<ComboBox>(form, "comboBoxCompilerConfig").SelectedItem = "Win32";
                configs.SelectedItem = "All Configurations";
                string differing = Get<TextBox>(form, "textBoxPreProcDefines").Text;
                Type(form, "textBoxPreProcDefines", "SHARED;");
                configs.SelectedItem = "Release";
                string release = Get<TextBox>(form, "textBoxPreProcDefines").Text;
                configs.SelectedItem = "All Configurations";
                string shared = Get<TextBox>(form, "textBoxPreProcDefines").Text;
                Get<ComboBox>(form, "comboBoxCompilerConfig").SelectedItem = "RVCT 2.2 (ARM9)";
                configs.SelectedItem = "Release";
                return new[] { differing, release, shared, Get<TextBox>(form, "textBoxPreProcDefines").Text };
            });

            Assert.Equal(new[] { "", "SHARED;", "SHARED;", "NDEBUG;" }, shown);
        }
        #endregion
    }
}
