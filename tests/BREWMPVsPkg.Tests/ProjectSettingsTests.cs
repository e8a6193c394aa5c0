/*
 * Checks the Brew MP settings classes and BuildCmdHandler on a copy of the sample solution opened
 * in StandInDte, without showing any dialog. Most tests build values straight from the hello
 * project, or from a settings XML that WriteBuildSettings writes beside it, and compare them with
 * paths under the copied folder. The round-trip test fills the dialog's private settings objects
 * by reflection, invokes its save method, and reads fresh settings objects back. _handler shares
 * the Dte and Pane of the opened solution, so its path helpers resolve against that copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EnvDTE;
using Microsoft.VisualStudio.VCProjectEngine;
using Talvavan.BREWMPVsPkg;
using VsStandIn;
using Xunit;

namespace BREWMPVsPkg.Tests
{
    /// <summary>Issue 3: project and solution settings, build folders and build steps, on the sample solution in the stand-in.</summary>
    public class ProjectSettingsTests : IDisposable
    {
        private readonly TempFolder _dir = new TempFolder();
        private readonly StandInDte _vs = StandInDte.Create();
        private readonly VCProject _hello;
        private readonly BuildCmdHandler _handler;

        public ProjectSettingsTests()
        {
            _vs.OpenSolution(_dir.CopySample());
            // DTE collections are 1-based; the first project is hello, as the expected paths below
            // show.
            _hello = (VCProject)_vs.Dte.Solution.Projects.Item(1).Object;
            _handler = new BuildCmdHandler(_vs.Dte, _vs.Pane, null);
        }

        public void Dispose() { _dir.Dispose(); }

        /// <summary>
        /// The Windows-form project folder with a trailing backslash, the prefix of the expected
        /// build paths.
        /// </summary>
        private string ProjectDir { get { return _dir.Win + "\\hello\\"; } }

        /// <summary>
        /// Overwrites hello.bmpProperties.xml with a single BuildSettings element; values are
        /// inserted without escaping, so they must not contain quotes.
        /// </summary>
        private void WriteBuildSettings(string choice, string compiler, string processor, string customDir)
        {
            _dir.Write("hello/hello.bmpProperties.xml", "<BrewMPProjectSettings><BuildSettings BuildChoice=\"" + choice + "\" ArmCompiler=\"" + compiler
                + "\" ArmProcessor=\"" + processor + "\" CustomBuildDirectory=\"" + customDir + "\" /></BrewMPProjectSettings>");
        }

        /// <summary>
        /// Settings built on a project with no settings files fall back to defaults, and the single
        /// Default package is the same object as ActivePackage.
        /// </summary>
        [Fact]
        public void WithoutSettingsFilesTheDefaultsApply()
        {
            BrewProjectSettings settings = new BrewProjectSettings(_hello);
            Assert.Equal(ARMBuildChoice.Default, settings.BuildSettings.ActiveBuildChoice);
            Assert.Equal(14, settings.BuildSettings.ConfigurationSettings.Count);
            Assert.Equal("Default", Assert.Single(settings.PackageSettings.Packages).PackageName);
            Assert.Same(settings.PackageSettings.Packages[0], settings.PackageSettings.ActivePackage);
            Assert.Equal(InstallationLocation.UserMods, settings.PackageSettings.InstallLocation);
            BrewSolutionSettings solution = new BrewSolutionSettings(_vs.Dte.Solution);
            Assert.Equal(RunSetting.RunApplet, solution.RunSettings.ActiveRunSetting);
            Assert.Empty(solution.PackageSettings.ProjectsToInstall);
        }

        [Fact]
        public void SettingsWrittenByThePropertiesDialogReadBackTheSame()
        {
            // The dialog is constructed and disposed without being shown; only its save method is
            // used.
            using (BrewProjectSettingsDialog dialog = new BrewProjectSettingsDialog(_hello, _handler, "RVCT 2.2", "ARM9", "", TargetCmdHandler.TargetTypes[0]))
            {
                BindingFlags own = BindingFlags.Instance | BindingFlags.NonPublic;
                // The dialog saves these private settings objects, so changes made to them here
                // are what SaveProjectSettingsToXml writes.
                BrewProjectSettings project = (BrewProjectSettings)typeof(BrewProjectSettingsDialog).GetField("_bmpProjSettings", own).GetValue(dialog);
                BrewSolutionSettings solution = (BrewSolutionSettings)typeof(BrewProjectSettingsDialog).GetField("_bmpSlnSettings", own).GetValue(dialog);
                project.BuildSettings.ActiveBuildChoice = ARMBuildChoice.ProjectSpecific;
                project.BuildSettings.ArmCompiler = ARMCompiler.RVCT22;
                project.BuildSettings.ArmProcessor = ARMProcessor.ARM11;
                // Configuration settings are looked up by configuration and variant name, here
                // Debug with RVCT22arm11, which matches the compiler and processor set just above.
                project.BuildSettings.GetConfigSettings("Debug", "RVCT22arm11").LibraryDirectories = "lib;..\\common\\lib";
                BrewPackage second = new BrewPackage("Second", false, new List<BrewPackageItem> { new BrewPackageItem("a.txt", "data\\a.txt", "hello\\data\\a.txt") });
                project.PackageSettings.Packages.Add(second);
                project.PackageSettings.ActivePackage = second;
                project.PackageSettings.InstallLocation = InstallationLocation.SysMods;
                solution.RunSettings.ActiveRunSetting = RunSetting.RunCustomID;
                solution.RunSettings.CustomID = "0x0102A0B1";
                solution.RunSettings.SimulatorFileSize = 1.5f;
                solution.RunSettings.MonkeyDurationUnits = MonkeyTestDurationUnits.Hours;
                solution.PackageSettings.ProjectsToInstall.Add("hello");
                typeof(BrewProjectSettingsDialog).GetMethod("SaveProjectSettingsToXml", own).Invoke(dialog, null);
            }

            // New objects read from what was saved, so nothing is shared with the dialog's
            // instances.
            BrewProjectSettings read = new BrewProjectSettings(_hello);
            Assert.Equal(ARMBuildChoice.ProjectSpecific, read.BuildSettings.ActiveBuildChoice);
            Assert.Equal(ARMCompiler.RVCT22, read.BuildSettings.ArmCompiler);
            Assert.Equal(ARMProcessor.ARM11, read.BuildSettings.ArmProcessor);
            Assert.Equal("lib;..\\common\\lib", read.BuildSettings.GetConfigSettings("Debug", "RVCT22arm11").LibraryDirectories);
            Assert.Equal(new[] { "Default", "Second" }, read.PackageSettings.Packages.ConvertAll(p => p.PackageName));
            Assert.Equal("Second", read.PackageSettings.ActivePackage.PackageName);
            Assert.Equal("hello\\data\\a.txt", read.PackageSettings.ActivePackage.PackageItems[0].DestinationPath);
            Assert.Equal(InstallationLocation.SysMods, read.PackageSettings.InstallLocation);
            BrewSolutionSettings readSolution = new BrewSolutionSettings(_vs.Dte.Solution);
            Assert.Equal(RunSetting.RunCustomID, readSolution.RunSettings.ActiveRunSetting);
            Assert.Equal("0x0102A0B1", readSolution.RunSettings.CustomID);
            Assert.Equal(1.5f, readSolution.RunSettings.SimulatorFileSize);
            Assert.Equal(MonkeyTestDurationUnits.Hours, readSolution.RunSettings.MonkeyDurationUnits);
            Assert.Equal(new[] { "hello" }, readSolution.PackageSettings.ProjectsToInstall);
        }

        [Fact]
        public void TheDefaultPackageHoldsTheMifModulesAndBarOfAModProject()
        {
            // The order is mod, dll, mif, bar; only the dll sits in the fixed Win32_Debug folder,
            // the others under $(BuildDir). Item 2, the mif, is packaged under a folder named
            // after the project.
            Assert.Equal(new[] { "$(BuildDir)\\hello.mod", "Win32_Debug\\hello.dll", "$(BuildDir)\\hello.mif", "$(BuildDir)\\hello.bar" },
                BrewPackage.GetBrewmpBuildArtifacts(_hello));
            Assert.Equal("hello\\hello.mif", new BrewPackage(_hello).PackageItems[2].DestinationPath);
        }

        [Fact]
        public void AMod1ProjectPackagesMod1AndDll1Modules()
        {
            // Changing the keyword in memory is enough to switch the artifact extensions to mod1
            // and dll1.
            _hello.keyword = "Brew MP 1.0 MOD1 App";
            List<string> artifacts = BrewPackage.GetBrewmpBuildArtifacts(_hello);
            Assert.Contains("$(BuildDir)\\hello.mod1", artifacts);
            Assert.Contains("Win32_Debug\\hello.dll1", artifacts);
        }

        [Fact]
        public void TheBuildDirectoryFollowsTheBuildAndCompiler()
        {
            // Win32 gives Win32_Debug with a trailing backslash. An ARM build joins compiler and
            // processor, so RVCT 2.2 with ARM11 gives RVCT22arm11_Release; CodeSourcery maps to
            // armgcc, and configuration Other still ends in _Debug. A MOD1 project's Win32 folder
            // has no trailing backslash.
            Assert.Equal(ProjectDir + "Win32_Debug\\", _handler.GetBuildDirectory(true, null, null, _hello, "Debug"));
            Assert.Equal(ProjectDir + "RVCT22arm11_Release", _handler.GetBuildDirectory(false, "RVCT 2.2", "ARM11", _hello, "Release"));
            Assert.Equal(ProjectDir + "armgcc_Debug", _handler.GetBuildDirectory(false, "CodeSourcery", "ARM9", _hello, "Other"));
            _hello.keyword = "Brew MP 1.0 MOD1 App";
            Assert.Equal(ProjectDir + "Win32_Debug", _handler.GetBuildDirectory(true, null, null, _hello, "Debug"));
        }

        /// <summary>
        /// Win32 ignores the choice; Default takes compiler and processor from the options (RVCT
        /// 2.2, ARM9), ProjectSpecific takes them from the XML (ADS 1.2, ARM11), and CustomBuild
        /// gives arm_Debug.
        /// </summary>
        [Theory]
        [InlineData(true, "Default", "Win32_Debug")]
        [InlineData(false, "Default", "RVCT22arm9_Debug")]
        [InlineData(false, "ProjectSpecific", "ADS12arm11_Debug")]
        [InlineData(false, "CustomBuild", "arm_Debug")]
        public void TheBuildVariantFollowsTheBuildChoice(bool win32, string choice, string variant)
        {
            WriteBuildSettings(choice, "ADS 1.2", "ARM11", "");
            BrewOptionsGeneral options = new BrewOptionsGeneral { ARMCompiler = "RVCT 2.2", ARMProcessor = "ARM9" };
            Assert.Equal(variant, _handler.GetCurrentBuildVariantName(win32, options, _hello));
        }

        [Theory]
        [InlineData(true, "Default", "Win32_Debug\\hello.mif")]
        [InlineData(false, "Default", "RVCT22arm9_Debug\\hello.mif")]
        [InlineData(false, "ProjectSpecific", "ADS12arm11_Debug\\hello.mif")]
        [InlineData(false, "CustomBuild", "out\\hello.mif")]
        public void PackageSourcesInTheBuildDirectoryFollowTheBuildChoice(bool win32, string choice, string path)
        {
            // CustomBuild resolves $(BuildDir) to the custom directory .\out\ under the project;
            // the other choices use the variant folder.
            WriteBuildSettings(choice, "ADS 1.2", "ARM11", ".\\out\\");
            BrewOptionsGeneral options = new BrewOptionsGeneral { ARMCompiler = "RVCT 2.2", ARMProcessor = "ARM9" };
            string source = _handler.GetPackageSourceFilePath(_hello, new BrewPackageItem("hello.mif", "$(BuildDir)\\hello.mif", "hello\\hello.mif"), win32, options);
            // Both sides are compared in slash form after normalising, so the check holds
            // whichever separator the handler returns.
            Assert.Equal(Path.GetFullPath(Path.Combine(_dir.Posix, "hello", path.Replace('\\', '/'))), source.Replace('\\', '/'));
        }

        [Fact]
        public void OutputsOfConfigurationsAndCustomBuildStepsAreRootedInTheProject()
        {
            Assert.Equal(ProjectDir + "Win32_Debug", BuildCmdHandler.GetProjectOutputDir(_hello, "Debug"));
            // The custom build output of hello.car is hello.bar in the Debug output folder.
            VCFile car = (VCFile)((IVCCollection)_hello.Files).Item("hello.car");
            Assert.Equal(ProjectDir + "Win32_Debug\\hello.bar", BuildCmdHandler.GetFileOutputPath(car, _hello, "Debug"));
        }

        [Fact]
        public void DeletingObjectFilesKeepsTheOtherFiles()
        {
            _dir.Write("hello/Win32_Debug/hello.obj", "");
            _dir.Write("hello/RVCT22arm9_Debug/hello.o", "");
            // The .obj in the Win32 folder and the .o in the ARM folder are deleted, while other
            // files such as hello.dll stay.
            _handler.DeleteObjectFiles(ProjectDir);
            Assert.False(File.Exists(Path.Combine(_dir.Posix, "hello/Win32_Debug/hello.obj")));
            Assert.False(File.Exists(Path.Combine(_dir.Posix, "hello/RVCT22arm9_Debug/hello.o")));
            Assert.True(File.Exists(Path.Combine(_dir.Posix, "hello/Win32_Debug/hello.dll")));
        }

        [Fact]
        public void TheCifBuildStepCompilesTheMifIntoTheOutputDirectory()
        {
            VCFile cif = (VCFile)((IVCCollection)_hello.Files).Item("hello.cif");
            // The step is written into the project file, which is read back to find the cifc.exe
            // command.
            _handler.CreateCustomBuildStep(cif, _hello);
            Assert.Equal(ProjectDir + "Win32_Debug\\hello.mif", BuildCmdHandler.GetFileOutputPath(cif, _hello, "Debug"));
            Assert.Contains("cifc.exe", File.ReadAllText(Path.Combine(_dir.Posix, "hello/hello.vcxproj")));
        }

        [Fact]
        public void AMakefileProjectBuildsWin32ForThePlatform()
        {
            // A VS2005 makefile project, ConfigurationType 0 with an NMake tool, written and
            // opened apart from the sample solution.
            _dir.Write("make/make.vcproj", "<?xml version=\"1.0\"?><VisualStudioProject ProjectType=\"Visual C++\" Version=\"8.00\" Name=\"make\" Keyword=\"Brew MP 1.0 App\"><Configurations>"
                + "<Configuration Name=\"Debug|Win32\" ConfigurationType=\"0\"><Tool Name=\"VCNMakeTool\" /></Configuration></Configurations><Files /></VisualStudioProject>");
            VCProject make = (VCProject)_vs.OpenProject(_dir.Win + "\\make\\make.vcproj").Object;
            _handler.UpdateWin32BuildCommands(make, "1.0.4");
            string saved = File.ReadAllText(Path.Combine(_dir.Posix, "make/make.vcproj"));
            // The quotes around the platform are escaped as &quot; in the saved attribute.
            Assert.Contains("BuildCommandLine=\"cs-make.exe V=Win32_Debug PLATFORM=&quot;1.0.4&quot;\"", saved);
            Assert.Contains("CleanCommandLine=\"cs-make.exe V=Win32_Debug PLATFORM=&quot;1.0.4&quot; clean\"", saved);
        }
    }
}
