using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.VCProjectEngine;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// The selected target and what runs on it through the Target Manager's command line:
    /// the toolbar's target combos, Run (applet, stress utilities, monkey test) and Debug
    /// </summary>
    public class TargetCmdHandler : CommandHandler
    {
        // Class ids of the stress utilities, installed from their folders under the "utilities" key
        private const uint StressCpuID = 0x10757A8, StressFileID = 0x10757A9, StressHeapID = 0x10757AA;

        public TargetCmdHandler(DTE dte, IVsOutputWindowPane windowpane, ConfigurationReader configReader)
            : base(dte, windowpane, configReader)
        {
            TargetType = TargetTypes[0];
        }

        #region Selected target
        public static string[] TargetTypes
        {
            get { return new string[] { Resources.BrewMPSimTarget, Resources.BrewMPPhysTarget, Resources.BREWPhysTarget }; }
        }

        public string TargetType { get; set; }

        public string TargetName { get; set; }

        public bool IsSimulationTarget()
        {
            return TargetType == Resources.BrewMPSimTarget;
        }

        public bool IsPhysicalTarget()
        {
            return TargetType == Resources.BrewMPPhysTarget || TargetType == Resources.BREWPhysTarget;
        }

        /// <summary>comboIdBrewTargetType: sets the chosen type (not null), returns the selected one</summary>
        public string SelectTargetType(string chosen)
        {
            if (chosen != null && chosen != TargetType)
            {
                TargetType = chosen;
                TargetName = null;
            }
            return TargetType;
        }

        /// <summary>comboIdBrewTarget: sets the chosen target (not null), returns the selected one</summary>
        public string SelectTarget(string chosen)
        {
            if (chosen != null)
                TargetName = chosen;
            return TargetName;
        }

        /// <summary>cmdidTargetFilterHandler: the targets of the selected type that the Target Manager lists</summary>
        public string[] GetTargets()
        {
            string output;
            if (RunTargetManager(Command("ListTargets", TargetType), out output, false, false, true) != Result.Success)
            {
                Write(output);
                return new string[0];
            }
            return output.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
        #endregion

        #region Target Manager commands
        public Result InstallModule(string target, string path, InstallationLocation location, out string outputText, string destination = null)
        {
            return RunTargetManager(Command("InstallModule", target, path, BrewPkgProjSettings.GetInstallLocationToString(location),
                destination ?? Path.GetFileName(path)), out outputText, false, false, true);
        }

        public Result StartAppOnSim(string target, string workingDirectory, uint appletID, string arguments, bool waitForExit, out string outputText)
        {
            return RunTargetManager(Command("StartApp", target, appletID, arguments), workingDirectory, out outputText, false, false, waitForExit);
        }

        public Result StartAppOnDevice(string target, uint appletID, string arguments, out string outputText)
        {
            return RunTargetManager(Command("StartApp", target, appletID, arguments), out outputText, false, false, true);
        }

        public Result StopApp(string target, uint appletID, out string outputText)
        {
            return RunTargetManager(Command("StopApp", target, appletID), out outputText, false, false, true);
        }

        private static string Command(string command, params object[] arguments)
        {
            foreach (object argument in arguments)
                command += " \"" + Convert.ToString(argument, CultureInfo.InvariantCulture).Replace("\"", "\\\"") + "\"";
            return command;
        }
        #endregion

        #region Run and Debug
        /// <summary>
        /// cmdidRun: installs the startup project's active package on the selected target, starts the applet
        /// the Run settings name, then the stress utilities and the monkey test that are switched on
        /// </summary>
        public void Run(BrewOptionsGeneral options)
        {
            VCProject vcProject = GetProjectToRun();
            if (vcProject == null)
                return;
            string output;
            WriteToOutputWindow(Windowpane, string.Format(Resources.InstallingFilesToTarget, TargetName) + Environment.NewLine, true);
            BrewPkgProjSettings package = new BrewProjectSettings(vcProject).PackageSettings;
            foreach (BrewPackageItem item in package.ActivePackage.PackageItems)
            {
                // the modules of the other build (.mod for the simulator, .dll for a device) are not there
                string file = GetPackageSourceFilePath(vcProject, item, IsSimulationTarget(), options);
                if (!File.Exists(file))
                    continue;
                Write(string.Format(Resources.InstallingPkgFileToTarget, file));
                if (InstallModule(TargetName, file, package.InstallLocation, out output, item.DestinationPath) != Result.Success)
                {
                    Write(string.Format(Resources.E_FailedToInstallToTarget, vcProject.Name) + Environment.NewLine + output);
                    return;
                }
            }
            Write(string.Format(Resources.SuccessfullyInstalledFilesFor, TargetName));

            BrewRunSlnSettings run = new BrewSolutionSettings(DTE.Solution).RunSettings;
            uint classID = GetClassID(vcProject, run.ActiveRunSetting, run.AppletID, run.CustomID);
            if (classID != 0)
            {
                Write(string.Format(Resources.StartingApp, classID));
                Result started = IsSimulationTarget()
                    ? StartAppOnSim(TargetName, Environment.CurrentDirectory, classID, "", true, out output)
                    : StartAppOnDevice(TargetName, classID, "", out output);
                if (started != Result.Success)
                {
                    Write(Resources.E_FailedToStartApp + Environment.NewLine + output);
                    return;
                }
            }

            int processID = 0;
            if (IsSimulationTarget())
                int.TryParse(TargetName.Substring(TargetName.LastIndexOf(' ') + 1), out processID);
            List<StressHandler> handlers = new List<StressHandler>();
            if (run.RunStressCPU)
                handlers.Add(new StressHandler(this, TargetName, processID, "stresscpu", "Stress CPU", StressCpuID)
                    { Arguments = run.CpuPercentage.ToString(CultureInfo.InvariantCulture) });
            if (run.RunStressFile)
                handlers.Add(new StressHandler(this, TargetName, processID, "stressfile", "Stress Filesystem", StressFileID)
                    { Arguments = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", run.MaximumFree, run.CleanupOnStartup ? 1 : 0, run.SimulatorFileSize) });
            if (run.RunStressHeap)
                handlers.Add(new StressHandler(this, TargetName, processID, "stressheap", "Stress Heap", StressHeapID)
                    { Arguments = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4}", (int)run.StressHeapMode,
                        run.LargeBlockSize, run.SmallBlockSize, run.HeapMemoryFree, run.HeapFilePath) });
            if (run.RunMonkeyTest)
            {
                uint monkeyID = GetClassID(vcProject, run.ActiveMonkeySetting, run.MonkeyAppletID, run.MonkeyCustomID);
                int seconds = run.MonkeyDuration * new int[] { 1, 60, 3600 }[(int)run.MonkeyDurationUnits];
                handlers.Add(new MonkeyTestHandler(this, TargetName, monkeyID == 0, monkeyID.ToString(), seconds, monkeyID != 0, processID));
            }
            foreach (StressHandler handler in handlers)
            {
                if (handler.InstallUtilityIfMissing(out output) != Result.Success)
                {
                    Write(output);
                    continue;
                }
                handler.CreateUtilityConsoleProcess();
                handler.StartAndWaitForReady();
            }
        }

        /// <summary>
        /// cmdidDebug: Visual Studio's debugger with the GDB engine on the selected device, for the startup project's built .elf
        /// </summary>
        public void Debug(BrewOptionsGeneral options)
        {
            VCProject vcProject = GetProjectToRun();
            if (vcProject == null)
                return;
            BrewBuildProjSettings build = new BrewProjectSettings(vcProject).BuildSettings;
            string compiler = GetCurrentARMCompiler(options, vcProject);
            if (compiler == null && build.ActiveBuildChoice != ARMBuildChoice.CustomBuildCmd)
            {
                Write(Resources.NoARMCompilerSelected); // no ARM build folder to find the .elf in
                return;
            }
            string buildDir = build.ActiveBuildChoice == ARMBuildChoice.CustomBuildCmd ? build.CustomBuildDirectory.TrimEnd('\\')
                : GetCurrentBuildDirectory(false, compiler, GetCurrentARMProcessor(options, vcProject), vcProject);
            BrewRunSlnSettings run = new BrewSolutionSettings(DTE.Solution).RunSettings;
            Write(Resources.StartingBrewDebugger);
            GDBEngineLauncher.Launch(DTE, TargetName, buildDir + "\\" + vcProject.Name + ".elf",
                GetClassID(vcProject, run.ActiveRunSetting, run.AppletID, run.CustomID).ToString(), run.ElfSearchPaths);
        }

        /// <summary>
        /// The class id a Run setting names: the applet chosen in the Run tab (an id, or a name from the solution's files),
        /// else the project's applet (from its .cif, .bid and headers); a custom id; or none (0)
        /// </summary>
        private uint GetClassID(VCProject vcProject, RunSetting setting, string appletID, string customID)
        {
            uint classID = 0;
            if (setting == RunSetting.RunCustomID)
            {
                BrewProjectCommon.GetNumericValue(customID, out classID);
            }
            else if (setting == RunSetting.RunApplet)
            {
                if (!BrewProjectCommon.GetNumericValue(appletID, out classID) && !string.IsNullOrEmpty(appletID))
                    classID = GetAppletValue(appletID);
                if (classID != 0)
                    return classID;
                ArrayList files = new ArrayList();
                foreach (VCFile file in (IVCCollection)vcProject.Files)
                    files.Add(file.FullPath);
                classID = BrewProjectCommon.GetStartupClassID(files, vcProject.ProjectDirectory, new ArrayList());
            }
            return classID;
        }

        /// <summary>
        /// The value of an applet name of the Run tab's list (BrewProjectCommon.GetSolutionAppletIDs): defined in a .bid or .cif
        /// of the solution's Brew MP projects, or in a file a .cif includes; 0 if none defines it
        /// </summary>
        private uint GetAppletValue(string name)
        {
            uint classID;
            foreach (Project project in DTE.Solution.Projects)
            {
                if (!BrewProjectCommon.IsBrewMPProject(project))
                    continue;
                VCProject vcProject = (VCProject)project.Object;
                foreach (VCFile file in (IVCCollection)vcProject.Files)
                {
                    ArrayList sources = new ArrayList();
                    sources.Add(file.FullPath);
                    if (file.Extension.ToLower() == ".cif")
                        sources.AddRange(BrewProjectCommon.GetIncludeFiles(file.FullPath, vcProject.ProjectDirectory, new ArrayList()));
                    else if (file.Extension.ToLower() != ".bid")
                        continue;
                    foreach (string source in sources)
                    {
                        if (BrewProjectCommon.GetNumericValue(BrewProjectCommon.GetSymbolValue(source, name), out classID))
                            return classID;
                    }
                }
            }
            return 0;
        }

        /// <summary>The startup project, when there is one and a target is selected</summary>
        private VCProject GetProjectToRun()
        {
            VCProject vcProject = GetStartupProject();
            if (vcProject == null || TargetName == null)
                Write(vcProject == null ? Resources.E_NoStartupProject : Resources.UnknownTarget);
            return TargetName == null ? null : vcProject;
        }

        private void Write(string message)
        {
            WriteToOutputWindow(Windowpane, message + Environment.NewLine, false);
        }
        #endregion
    }
}
