/*============================================================================
Name: BrewSolutionSettings.cs

Description: Run and package settings of a solution of Brew MP projects.
============================================================================*/

#region using directives
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

using EnvDTE;
#endregion

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Run and package settings of a solution, kept in
    /// "solution name".bmpProperties.xml beside the solution file
    /// </summary>
    public class BrewSolutionSettings
    {
        #region fields
        /// <summary>
        /// Defaults that stay in effect when the settings file is missing or has no RunSettings
        /// element.
        /// </summary>
        private BrewRunSlnSettings _runSettings = new BrewRunSlnSettings();
        private BrewPkgSlnSettings _packageSettings = new BrewPkgSlnSettings();
        #endregion

        #region constructors
        /// <summary>
        /// Loads both groups from the XML file. Any missing, non-numeric or unknown-enum attribute
        /// inside RunSettings throws, through int.Parse, float.Parse or Enum.Parse, so the whole
        /// object fails to construct.
        /// </summary>
        public BrewSolutionSettings(Solution solution)
        {
            string settingsPath = GetSettingsFilePath(solution);
            // With no file, the constructor returns before any parsing, and both groups keep their
            // field defaults.
            if (!File.Exists(settingsPath))
                return;

            XmlDocument xml = new XmlDocument();
            // With no resolver, loading fetches no external DTDs or entities referenced by the
            // file.
            xml.XmlResolver = null;
            xml.Load(settingsPath);

            // Looks for a RunSettings child of the root element; if it is absent, every run
            // setting keeps its default.
            XmlElement run = (XmlElement)xml.DocumentElement.SelectSingleNode("RunSettings");
            if (run != null)
            {
                // Enum.Parse matches enum names case-sensitively and also accepts numeric strings;
                // an empty or unknown value throws ArgumentException.
                _runSettings.ActiveRunSetting = (RunSetting)Enum.Parse(typeof(RunSetting), run.GetAttribute("ActiveRunSetting"));
                _runSettings.AppletID = run.GetAttribute("AppletID");
                _runSettings.CustomID = run.GetAttribute("CustomID");
                // Boolean attributes are true only for the exact text "True"; "true", "1" or a
                // missing attribute all read as false.
                _runSettings.DebugOnSimulatorAtStartup = run.GetAttribute("DebugOnSimulatorAtStartup") == "True";
                _runSettings.CloseSimulatorOnStopDebugging = run.GetAttribute("CloseSimulatorOnStopDebugging") == "True";
                _runSettings.ElfSearchPaths = run.GetAttribute("ElfSearchPaths");
                _runSettings.RunStressCPU = run.GetAttribute("RunStressCPU") == "True";
                // Invariant culture keeps the parse the same whatever the user's locale; a missing
                // attribute gives "" and int.Parse throws FormatException.
                _runSettings.CpuPercentage = int.Parse(run.GetAttribute("CpuPercentage"), CultureInfo.InvariantCulture);
                _runSettings.RunStressFile = run.GetAttribute("RunStressFile") == "True";
                _runSettings.MaximumFree = int.Parse(run.GetAttribute("MaximumFree"), CultureInfo.InvariantCulture);
                _runSettings.CleanupOnStartup = run.GetAttribute("CleanupOnStartup") == "True";
                // Also parsed with the invariant culture, so a value such as "1.5" reads as one
                // and a half in every locale.
                _runSettings.SimulatorFileSize = float.Parse(run.GetAttribute("SimulatorFileSize"), CultureInfo.InvariantCulture);
                _runSettings.RunStressHeap = run.GetAttribute("RunStressHeap") == "True";
                _runSettings.StressHeapMode = (StressHeapMode)Enum.Parse(typeof(StressHeapMode), run.GetAttribute("StressHeapMode"));
                _runSettings.LargeBlockSize = int.Parse(run.GetAttribute("LargeBlockSize"), CultureInfo.InvariantCulture);
                _runSettings.SmallBlockSize = int.Parse(run.GetAttribute("SmallBlockSize"), CultureInfo.InvariantCulture);
                _runSettings.HeapMemoryFree = int.Parse(run.GetAttribute("HeapMemoryFree"), CultureInfo.InvariantCulture);
                _runSettings.HeapFilePath = run.GetAttribute("HeapFilePath");
                _runSettings.RunMonkeyTest = run.GetAttribute("RunMonkeyTest") == "True";
                // The monkey test's target choice reuses the RunSetting enum that holds the applet
                // startup choice.
                _runSettings.ActiveMonkeySetting = (RunSetting)Enum.Parse(typeof(RunSetting), run.GetAttribute("ActiveMonkeySetting"));
                _runSettings.MonkeyAppletID = run.GetAttribute("MonkeyAppletID");
                _runSettings.MonkeyCustomID = run.GetAttribute("MonkeyCustomID");
                _runSettings.MonkeyDuration = int.Parse(run.GetAttribute("MonkeyDuration"), CultureInfo.InvariantCulture);
                // Goes through the string decoder, which never throws: any text other than
                // "seconds" or "hours" gives Minutes.
                _runSettings.MonkeyDurationUnits = BrewRunSlnSettings.GetMonkeyDurationUnitFromString(run.GetAttribute("MonkeyDurationUnits"));
            }

            XmlElement package = (XmlElement)xml.DocumentElement.SelectSingleNode("PackageSettings");
            // With no PackageSettings element, IncrementalInstallation stays false and
            // ProjectsToInstall stays empty.
            if (package != null)
            {
                _packageSettings.IncrementalInstallation = package.GetAttribute("IncrementalInstallation") == "True";
                // Each Project child's Name is appended in document order, with no duplicate
                // check.
                foreach (XmlElement project in package.SelectNodes("Project"))
                {
                    // A Project element without a Name attribute adds an empty string to the list.
                    _packageSettings.ProjectsToInstall.Add(project.GetAttribute("Name"));
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the held object itself, so changes made through it change this settings
        /// instance.
        /// </summary>
        public BrewRunSlnSettings RunSettings
        {
            get { return _runSettings; }
            set { _runSettings = value; }
        }

        public BrewPkgSlnSettings PackageSettings
        {
            get { return _packageSettings; }
            set { _packageSettings = value; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// The settings file of a solution: "solution name".bmpProperties.xml beside the solution file
        /// </summary>
        public static string GetSettingsFilePath(Solution solution)
        {
            // Path.ChangeExtension replaces only the last extension; for example, "Game.sln"
            // becomes "Game.bmpProperties.xml" in the same folder.
            return Path.ChangeExtension(solution.FullName, ".bmpProperties.xml");
        }
        #endregion
    }

    /// <summary>
    /// What runs on the target after the build: the applet, stress utilities, monkey test, debugging
    /// </summary>
    public class BrewRunSlnSettings
    {
        #region fields
        /// <summary>
        /// By default the applet runs, no stress test or monkey test is on, the CPU load is 50
        /// percent, the heap mode is user values, and the monkey test lasts 50 minutes.
        /// </summary>
        private RunSetting _activeRunSetting = RunSetting.RunApplet;
        private string _appletID = string.Empty;
        private string _customID = string.Empty;
        private bool _debugOnSimulatorAtStartup;
        private bool _closeSimulatorOnStopDebugging;
        private string _elfSearchPaths = string.Empty;
        private bool _runStressCPU;
        /// <summary>
        /// No range is enforced here or in the property setter, so any int read from the file is
        /// kept as it is.
        /// </summary>
        private int _cpuPercentage = 50;
        private bool _runStressFile;
        private int _maximumFree;
        private bool _cleanupOnStartup;
        private float _simulatorFileSize;
        private bool _runStressHeap;
        private StressHeapMode _stressHeapMode = StressHeapMode.UserValues;
        private int _largeBlockSize;
        private int _smallBlockSize;
        private int _heapMemoryFree;
        /// <summary>
        /// A bare file name with no folder, so how it resolves depends on whichever code later
        /// opens it.
        /// </summary>
        private string _heapFilePath = "bclog1.log";
        private bool _runMonkeyTest;
        private RunSetting _activeMonkeySetting = RunSetting.RunApplet;
        private string _monkeyAppletID = string.Empty;
        private string _monkeyCustomID = string.Empty;
        private int _monkeyDuration = 50;
        private MonkeyTestDurationUnits _monkeyDurationUnits = MonkeyTestDurationUnits.Minutes;
        #endregion

        #region Properties
        public RunSetting ActiveRunSetting { get { return _activeRunSetting; } set { _activeRunSetting = value; } }
        public string AppletID { get { return _appletID; } set { _appletID = value; } }
        public string CustomID { get { return _customID; } set { _customID = value; } }
        public bool DebugOnSimulatorAtStartup { get { return _debugOnSimulatorAtStartup; } set { _debugOnSimulatorAtStartup = value; } }
        public bool CloseSimulatorOnStopDebugging { get { return _closeSimulatorOnStopDebugging; } set { _closeSimulatorOnStopDebugging = value; } }
        public string ElfSearchPaths { get { return _elfSearchPaths; } set { _elfSearchPaths = value; } }
        public bool RunStressCPU { get { return _runStressCPU; } set { _runStressCPU = value; } }
        public int CpuPercentage { get { return _cpuPercentage; } set { _cpuPercentage = value; } }
        public bool RunStressFile { get { return _runStressFile; } set { _runStressFile = value; } }
        public int MaximumFree { get { return _maximumFree; } set { _maximumFree = value; } }
        public bool CleanupOnStartup { get { return _cleanupOnStartup; } set { _cleanupOnStartup = value; } }
        public float SimulatorFileSize { get { return _simulatorFileSize; } set { _simulatorFileSize = value; } }
        public bool RunStressHeap { get { return _runStressHeap; } set { _runStressHeap = value; } }
        public StressHeapMode StressHeapMode { get { return _stressHeapMode; } set { _stressHeapMode = value; } }
        public int LargeBlockSize { get { return _largeBlockSize; } set { _largeBlockSize = value; } }
        public int SmallBlockSize { get { return _smallBlockSize; } set { _smallBlockSize = value; } }
        public int HeapMemoryFree { get { return _heapMemoryFree; } set { _heapMemoryFree = value; } }
        public string HeapFilePath { get { return _heapFilePath; } set { _heapFilePath = value; } }
        public bool RunMonkeyTest { get { return _runMonkeyTest; } set { _runMonkeyTest = value; } }
        public RunSetting ActiveMonkeySetting { get { return _activeMonkeySetting; } set { _activeMonkeySetting = value; } }
        public string MonkeyAppletID { get { return _monkeyAppletID; } set { _monkeyAppletID = value; } }
        public string MonkeyCustomID { get { return _monkeyCustomID; } set { _monkeyCustomID = value; } }
        public int MonkeyDuration { get { return _monkeyDuration; } set { _monkeyDuration = value; } }
        public MonkeyTestDurationUnits MonkeyDurationUnits { get { return _monkeyDurationUnits; } set { _monkeyDurationUnits = value; } }
        #endregion

        #region Public methods
        /// <summary>
        /// Helper methods to encode & decode the duration unit, as the Run tab shows it
        /// </summary>
        public static string GetMonkeyDurationUnitToString(MonkeyTestDurationUnits unit)
        {
            // Only Seconds and Hours have their own text; Minutes, and any other value, give
            // "minutes".
            switch (unit)
            {
                case MonkeyTestDurationUnits.Seconds:
                    return "seconds";
                case MonkeyTestDurationUnits.Hours:
                    return "hours";
            }
            return "minutes";
        }

        public static MonkeyTestDurationUnits GetMonkeyDurationUnitFromString(string unit)
        {
            // The match is case-sensitive, so "Seconds" gives Minutes, and a null string matches
            // no case and also gives Minutes without throwing.
            switch (unit)
            {
                case "seconds":
                    return MonkeyTestDurationUnits.Seconds;
                case "hours":
                    return MonkeyTestDurationUnits.Hours;
            }
            // Together with the encoder above, each of the three units survives a round trip
            // through its string unchanged.
            return MonkeyTestDurationUnits.Minutes;
        }
        #endregion
    }

    /// <summary>
    /// Which projects of the solution are installed on the target, and how
    /// </summary>
    public class BrewPkgSlnSettings
    {
        #region fields
        /// <summary>
        /// Starts empty; InitializePkgListBox in the dialog checks a project only when its exact
        /// name is in this list.
        /// </summary>
        private List<string> _projectsToInstall = new List<string>();
        private bool _incrementalInstallation;
        #endregion

        #region Properties
        /// <summary>
        /// The setter can replace the list; the constructor only appends to the list created by the
        /// field initializer.
        /// </summary>
        public List<string> ProjectsToInstall
        {
            get { return _projectsToInstall; }
            set { _projectsToInstall = value; }
        }

        public bool IncrementalInstallation
        {
            get { return _incrementalInstallation; }
            set { _incrementalInstallation = value; }
        }
        #endregion
    }
}
