/*
 * Imports one or more source folders into a Visual Studio solution through the IDE automation
 * object. A constructor normalises the folder paths, picks the solution file and a graphical or
 * command-line front end, and loads `vsplugin.config`. `Import` then creates or opens the solution
 * and handles each source folder in turn: it validates the folder and works out a workspace
 * target, starts an import log, and decides whether it holds an existing VC project or only
 * makefiles and sources. It copies files, converts legacy resources, and works out binary format
 * and module type. It then upgrades or generates a project and rewrites its properties. Per-folder
 * state (log path, converted files, backups) passes through instance fields and `ref` arguments.
 * `Cleanup` runs last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.VCProjectEngine;
using System.Diagnostics;


namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Holds the state of one import run. The constructors fill the path, IDE and UI fields.
    /// `Import` sets `_solution`, which the project helpers later read, so those helpers only work
    /// after `Import` has reached them.
    /// </summary>
    class Importer : ImportMessageFilter
    {


        #region Constructors

       /* Constructor for Plugin usage */
        public Importer(List<string> sourceProjectDirectories, string workspaceDirectory,
            string platformVersion, EnvDTE.DTE dte, bool createNewSolution /* if false uses DTE.Solution */,
            Object progressDisplayControl, Object parentWindow, bool okToOverwrite)
        {

            // strip off trailing slashes
            for (int i=0; i< sourceProjectDirectories.Count; i++)
            {
                // Normalises each entry so later string concatenation can rely on exactly one
                // trailing backslash. For example, "C:/proj/app//" becomes "C:\proj\app\\", is
                // trimmed to "C:\proj\app", then becomes "C:\proj\app\". The caller's list is
                // modified in place, and the same list object is stored below.
                string dir = sourceProjectDirectories[i];
                sourceProjectDirectories[i] = dir.Replace('/', '\\').TrimEnd(new char[] {'\\'})+"\\";
            }
           
            _sSourceDirectories = sourceProjectDirectories;
            // The workspace root gets the same treatment. Helpers append folder and file names
            // directly to it, for example "common\\", without adding a separator.
            _sTargetDirectory = workspaceDirectory.Replace('/','\\').TrimEnd(new char[]{'\\'})+"\\";
            _sPlatformVersion = platformVersion;
            // The `as` cast gives null for an object that does not implement `DTE2`. The version
            // lookup a few lines down reads `_dte.Version`, so callers must pass a `DTE2`.
            _dte = dte as DTE2;
            _parentWindow = parentWindow;
            _bCreateNewSolution = createNewSolution;
            _ImportErrorsList = new List<string>();
            _ConvertedFilesList = new List<string>();
            _BackedUpFilesList = new List<string>();
            // The plugin path always uses the graphical front end, parented to the supplied
            // window. Every message box and status line in the import goes through `_importerUI`.
            _importerUI = new ImporterGraphicalUI(_parentWindow);
            _progressDisplayControl = progressDisplayControl;
            // The IDE version decides project template flavour, project extension (.vcproj or
            // .vcxproj) and the devenv registry key, so it must be known before any import work.
            _IDEVersion = GetIDEVersionFromString();
           
            _bTargetDirMatchesSource = false;

            _okToOverwriteFiles = okToOverwrite;

            // In-place import is only possible with a single source folder. Both sides are
            // lower-cased and stripped of leading and trailing slashes, so "C:\Work\App\" and
            // "c:/work/app" both become "c:\work\app" and count as the same folder.
            if (sourceProjectDirectories.Count == 1)
            {
                string src = sourceProjectDirectories[0].ToLower().Trim(new char[] { '\\', '/' });
                string trgt = workspaceDirectory.ToLower().Trim(new char[] { '\\', '/' });

                if (src == trgt)
                {
                    //target directory = source directory
                    _bTargetDirMatchesSource = true;
                }
            } 

            _sTargetName = null;
            _sTargetType = null;

            // When the caller does not ask for a new solution and one is already open, that
            // solution's name and path are reused. Otherwise a default is built in the workspace
            // root.
            if (!_bCreateNewSolution && _dte.Solution.IsOpen)
            {
                _sSolutionFileName = Path.GetFileNameWithoutExtension(_dte.Solution.FullName);
                _sSolutionFilePath = _dte.Solution.FullName;
            }
            else
            {
                /* have the default solution name to be equal to the package name
                 * check if we are converting and if so then name the solution to the project name
                 * else go thru the set of source files and come up with a name 
                 * */

                _sSolutionFileName = GetDefaultSlnName(_sSourceDirectories);
                // The default solution goes into the workspace root. With target "C:\ws\" and a
                // derived name "app", the path becomes "C:\ws\app.sln".
                _sSolutionFilePath = _sTargetDirectory;

                if (!_sSolutionFilePath.EndsWith("\\"))
                {
                    _sSolutionFilePath += "\\";
                }

                _sSolutionFilePath += _sSolutionFileName + ".sln";
            }

            try
            {
                // The config file is looked up next to the running assembly. An assembly at
                // "C:\ext\pkg.dll" gives "C:\ext", then "C:\ext\vsplugin.config". The converter
                // path used by `ConvertFiles` comes from this file.
                string sExecFile = System.Reflection.Assembly.GetExecutingAssembly().Location;
                sExecFile = sExecFile.Substring(0, sExecFile.LastIndexOf("\\"));

                string cfgFile =  sExecFile + "\\vsplugin.config";
                _configReader = new ConfigurationReader(cfgFile);
            }
            catch (FileNotFoundException)
            {
                // Only a missing file is caught. The user sees an error and the constructor ends
                // without a configuration reader. Any other exception from the reader reaches the
                // caller.
                List<ImporterUI.UserChoice> choice = new List<ImporterUI.UserChoice>();
                choice.Add(ImporterUI.UserChoice.OK);
                _importerUI.DisplayMessage("Unable to find the config file: vsplugin.config", "Error", choice, ImporterUI.MessageType.Error);

                return;
            }

        }

        #endregion

        

        #region MainClassFunctions

        /* Constructor for CommandLine Usage */
        public Importer(List<string> sourceProjectDirectories, EnvDTE80.DTE2 dte, bool launchOnFinish,
            string platformVersion, string workspaceDirectory, bool createNewSolution,
            string newSolutionName, string solutionPath, string targetName, string targetType,
            IDEVersion ideVersion, bool interactiveMode, bool okToOverwrite)
        {
            // strip off trailing slashes
            for (int i = 0; i < sourceProjectDirectories.Count; i++)
            {
                // Same trailing-backslash normalisation as the plugin constructor. The caller's
                // list is changed in place.
                string dir = sourceProjectDirectories[i];
                sourceProjectDirectories[i] = dir.Replace('/', '\\').TrimEnd(new char[] { '\\' }) + "\\";
            }
            
            _sSourceDirectories = sourceProjectDirectories;
            _sTargetDirectory = workspaceDirectory.Replace('/', '\\').TrimEnd(new char[] { '\\' }) + "\\";
            _sPlatformVersion = platformVersion;
            // Read by `Cleanup`: when true, a new IDE instance is started on the solution instead
            // of quitting the automation object.
            _bLaunchIDEonFinish = launchOnFinish;
            // Target name and type are written into project globals by `UpdateProjectInfo`, but
            // only for test modules and only when both are non-null.
            _sTargetName = targetName;
            _sTargetType = targetType;
            _IDEVersion = ideVersion;
                            
            /* have the default solution name to be equal to the package name
            * check if we are converting and if so then name the sloution to the project name
            * else go thru the set of source files and come up with a name 
            * */
            _dte = dte;
            _bCreateNewSolution = createNewSolution;
            // The command-line caller supplies the solution path and name directly. No default is
            // derived here, so `Import` creates or opens exactly this path.
            _sSolutionFilePath = solutionPath;
            _sSolutionFileName = newSolutionName;
            _ImportErrorsList = new List<string>();
            _ConvertedFilesList = new List<string>();
            _BackedUpFilesList = new List<string>();
            // The command-line front end replaces message boxes. `interactiveMode` is passed
            // through to it.
            _importerUI = new ImporterCommandLineUI(interactiveMode);
            _bTargetDirMatchesSource = false;

            // The effective IDE version comes from the running DTE's `Version` string, so it takes
            // precedence over the `ideVersion` argument stored earlier.
            _IDEVersion = GetIDEVersionFromString();

            _okToOverwriteFiles = okToOverwrite;

            // Here both strings already end in a single backslash, so a plain case-insensitive
            // comparison is enough. For example, "C:\App\" and "c:\app\" match.
            if (sourceProjectDirectories.Count == 1 && sourceProjectDirectories[0].ToLower() == _sTargetDirectory.ToLower())
            {
                //target directory = source directory
                _bTargetDirMatchesSource = true;
            }

            // With no progress control, status text is passed to the command-line front end with a
            // null target.
            _progressDisplayControl = null;

            try
            {
                string sExecFile = System.Reflection.Assembly.GetExecutingAssembly().Location;
                sExecFile = sExecFile.Substring(0, sExecFile.LastIndexOf("\\"));

                string cfgFile =  sExecFile + "\\vsplugin.config";
                _configReader = new ConfigurationReader(cfgFile);
            }
            catch (FileNotFoundException)
            {
                List<ImporterUI.UserChoice> choice = new List<ImporterUI.UserChoice>();
                choice.Add(ImporterUI.UserChoice.OK);
                _importerUI.DisplayMessage("Unable to find the config file: vsplugin.config", "Error", choice, ImporterUI.MessageType.Error);

                return;
            }
        }
        #endregion

        /// <summary>
        /// After an import, either opens the finished solution in a fresh devenv process or shuts
        /// down the automation IDE. Passing `tearDown` true always takes the shutdown path, even
        /// when launch-on-finish was requested.
        /// </summary>
        public void Cleanup(bool tearDown)
        {
            if (_bLaunchIDEonFinish && !tearDown)
            {
                // The devenv path is read from the registry key of the detected IDE version. See
                // `GetDevenvPath`.
                string devenvPath = GetDevenvPath();

                System.Diagnostics.Process vsProc = new System.Diagnostics.Process();
                vsProc.StartInfo.FileName = devenvPath;
                // The solution path is quoted so that paths containing spaces reach devenv as one
                // argument.
                vsProc.StartInfo.Arguments = "\"" + _sSolutionFilePath + "\"" ;
                vsProc.Start();
            }
            else
            {
                if(_dte != null)
                {
                    // `Quit` closes the automation IDE instance. The field is then nulled so a
                    // second call does nothing.
                    _dte.Quit();
                    _dte = null;
                }

            }
        }

        #region Import functionsToIntegrate

        /*******************************************************
         * see http://msdn.microsoft.com/en-us/library/envdte.aspx
         * for details on the COM interface into the VS IDE
         * ******************************************************/
        public void Import()
        {
            /* If source directories are invalid, return right away */
            if(!SourceDirsAreValid())
            {
                    // Every source folder is validated before the solution is touched, so a bad
                    // folder in the list aborts the import with no solution created or opened.
                    throw new Exception("One or more source directories specified were invalid." +
                        "\nA valid source directory contains at least one project, makefile, or source file.");
            }

            // Stored in a field because `CreateProject`, `UpdateProjectInfo` and
            // `AddTestModDependeciesToProject` all look up projects through `_solution`.
            _solution = _dte.Solution;

            // A new solution is created when the caller asked for one, or when no solution is open
            // at all, even if `_bCreateNewSolution` is false.
            if(_bCreateNewSolution || !_solution.IsOpen)
            {
                // `Solution.Create` takes the folder and the bare name separately. For
                // "C:\ws\app.sln" these are "C:\ws" and the stored name "app".
                string sSlnDir = Path.GetDirectoryName(_sSolutionFilePath);
                _importerUI.DisplayStatus("Creating solution file: '"+_sSolutionFilePath+"'" + Environment.NewLine, _progressDisplayControl);
                _solution.Create(sSlnDir, _sSolutionFileName);

                bool bIsSolutionCreated = false;
                // `Create` can finish asynchronously, and reading `FullName` throws until the
                // solution exists. The loop polls every 100 ms. On the 300th failure (about 30 s)
                // the filter is false and the exception propagates out of `Import`.
                int waits = 0;
                while (!bIsSolutionCreated)
                {
                    try
                    {
                        string fullName = _solution.FullName; //Exception will be thrown here until the solution has been created
                        bIsSolutionCreated = true;
                    }
                    catch(Exception) when (++waits < 300)
                    {
                        System.Threading.Thread.Sleep(100); //wait until solution is created or can't be created (30 s)
                        bIsSolutionCreated = false;
                    }
                }

                // Writes the .sln to disk at the chosen path. The final close-and-reopen step
                // depends on this file existing.
                _solution.SaveAs(_sSolutionFilePath);
            }
            else
            {
                _importerUI.DisplayStatus("Opening existing solution file: '" + _sSolutionFilePath + "'" + Environment.NewLine, _progressDisplayControl);
                // Opens the solution at the stored path, either the current one or the path given
                // by the command-line caller.
                _solution.Open(_sSolutionFilePath);
            }

       
            /* add all the projects from the project files in the directories */
            List<string> copiedSubFamilyDirs = new List<string>();
            // Each source folder is imported independently into its own target folder and log
            // file. The shared solution gains one project per folder.
            foreach (string sourceDir in _sSourceDirectories)
            {                
                // Defaults used when detection leaves them untouched: an application module in MOD
                // format.
                ImportType importType = ImportType.UnDefined;
                ModuleType moduleType = ModuleType.Application;
                BinaryFormat binaryFormat = BinaryFormat.MOD;

                // For in-place imports the target is the source folder itself, so files are
                // converted and projects are written there.
                string sTargetDir = sourceDir;
                string sProjectFilePath = "";
                string sProjectFileName = "";
                string sLogFilePath = "";
                string sOriginalMakefilePath = "";
                // `_BackedUpFilesList` is not cleared here, so it accumulates across folders. It
                // only gates the call to `MoveBackupFiles`.
                _ConvertedFilesList.Clear(); // this project's converted files only

                /* check if project exists in either src directory or make file in that directory, or .c files
                   this will throw an exception is none of the above are found 
                 */
                CheckForErrorsInSrcDir(sourceDir);

                // A separate target folder is only computed and created when importing into a
                // different workspace.
                if (!_bTargetDirMatchesSource)
                {
                    /* setup the target directory */
                    sTargetDir = GetCurrentTargetDir(sourceDir, _sTargetDirectory);

                    if (!Directory.Exists(sTargetDir))
                    {
                        // create dir if it doesnt exist
                        Directory.CreateDirectory(sTargetDir);
                    }
                }

                // Create log file after target directory is created.
                sLogFilePath = CreateLogFile(sourceDir, sTargetDir);

                /* See if we can find a project or makefile in the source, even if a .c file otherwise
                 * see if there are any makefiles or .c files around
                 * this will throw an exception is none of the above are found 
                * */
                importType = GetImportTypeAndProject(sourceDir, sTargetDir, sLogFilePath, ref sProjectFilePath, ref sProjectFileName, ref sOriginalMakefilePath);

                                
                // Nothing is copied for in-place imports.
                if (!_bTargetDirMatchesSource)
                {
                    /* copy the source folder to the workspace */
                    if (IsTestModule(sourceDir))
                    {
                        // Test modules copy their whole sub-family tree. Take source
                        // "C:\kit\api\tests\net\sock\src\app\", with the tests root set. The
                        // sub-family source dir is "C:\kit\api\tests\net\sock", the family is
                        // "sock" and the sub-family is "net". The target becomes
                        // "C:\ws\net\sock\".
                        string sSourceSrcDir = GetSubFamilySrcDir(sourceDir);
                        string sFamily = sSourceSrcDir.Substring(sSourceSrcDir.LastIndexOf("\\") + 1);
                        string[] sParentDirParts = sSourceSrcDir.Substring(0, sSourceSrcDir.LastIndexOf("\\")).Split(new char[] { '\\' });
                        string sSubFamily = sParentDirParts[sParentDirParts.Length-1];
                        string sTargetSrcPath = _sTargetDirectory + sSubFamily + "\\" + sFamily + "\\";

                        // The same overwrite and cancel flags are passed by `ref` to both copies
                        // below. "Yes to all" or Cancel chosen during the sub-family copy
                        // therefore also applies to the common folder.
                        bool overwriteAllFiles = false, cancel = false;

                        if (!Directory.Exists(sTargetSrcPath))
                        {
                            Directory.CreateDirectory(sTargetSrcPath);
                        }

                        // Several test modules in one run can share a sub-family tree. The list
                        // ensures each tree is copied only once per `Import` call.
                        if (!copiedSubFamilyDirs.Contains(sSourceSrcDir))
                        {
                            _importerUI.DisplayStatus("Copying source sub-family directory: '" + sSourceSrcDir + "'" + Environment.NewLine + "\tto destination path: '" + sTargetSrcPath + "'", _progressDisplayControl);

                            CopyDirectory(sSourceSrcDir, sTargetSrcPath, "", ref overwriteAllFiles, ref cancel);
                            copiedSubFamilyDirs.Add(sSourceSrcDir);
                        }
                        
                        // Non-PVS test modules also need the shared "common" folder, copied to
                        // "<workspace>\common\".
                        if (!IsPVSModule(sourceDir))
                        {
                            /* We dont need to copy the common directory for PVS */
                            string sSourceCommonDir = GetCommonSrcDir(sourceDir);
                            string sTargetCommonDir = _sTargetDirectory + "common\\";
                            if (!Directory.Exists(sTargetCommonDir))
                            {
                                Directory.CreateDirectory(sTargetCommonDir);
                            }
                            _importerUI.DisplayStatus("Copying common directory: '" + sSourceCommonDir + "'" + Environment.NewLine + "\tto destination path: '" + sTargetCommonDir + "'", _progressDisplayControl);

                            CopyDirectory(sSourceCommonDir, sTargetCommonDir, "", ref overwriteAllFiles, ref cancel);
                        }
                               
                    }
                    else
                    {
                        bool overwriteAllFiles = false, cancel = false;
                        // Ordinary modules copy only their own folder tree to the computed target.
                        _importerUI.DisplayStatus("Copying source directory: '" + sourceDir + "'" + Environment.NewLine + "\tto destination path: '" + sTargetDir + "'", _progressDisplayControl);

                        // Suffixes excluded from the copy are compared case-insensitively against
                        // each file name. They cover build outputs and per-user IDE files, so
                        // stale binaries and settings are not carried into the workspace.
                        CopyDirectory(sourceDir, sTargetDir, ".mod;.mod1;.dll;.dll1;.ncb;.suo;.user;.pdb;.elf", ref overwriteAllFiles, ref cancel);
                    }
                }

                // Check for a .mif file. If it doesn't exist then warn and ask the user to stop
                // if that is desired.
                if (!MifFound(sTargetDir, sProjectFileName))
                {
                    // A warning, not an error: the user may continue without a .mif-type file.
                    List<ImporterUI.UserChoice> choices = new List<ImporterUI.UserChoice>();
                    choices.Add(ImporterUI.UserChoice.Yes);
                    choices.Add(ImporterUI.UserChoice.No);

                    // Any answer other than Yes returns from `Import` at once. The solution stays
                    // as created or opened, and folders handled earlier keep their projects. The
                    // final close and reopen is skipped.
                    ImporterUI.UserChoice choice = _importerUI.DisplayMessage(string.Format(Resources.NoMifFoundInSrcDir, sourceDir), Resources.BrewMPProjImportWizard, 
                        choices, ImporterUI.MessageType.Warning);

                    if (ImporterUI.UserChoice.Yes != choice)
                        return;
                }

                // The legacy SDK macros are rewritten to the platform macro only after all copies.
                // Otherwise the upgrade step could prompt for projects that are not yet on disk.
                if (importType == ImportType.VCProject)
                {
                    /* This needs to run after all the files have been copied, otherwise the upgrade wizard
                    *  will ask for opening projects that dont exist yet.
                    */
                    StripShortPathsFromProject(sProjectFilePath);
                }
                else if(ImportType.MakefileProject == importType && !string.IsNullOrEmpty(sOriginalMakefilePath))
                {
                    /*Show warning about import of BREW make file project*/
                    List<ImporterUI.UserChoice> choice = new List<ImporterUI.UserChoice>();
                    // Makefile imports show an informational notice only when a makefile was
                    // actually found. A folder with only .c or .cpp files gets no notice.
                    choice.Add(ImporterUI.UserChoice.OK);
                    _importerUI.DisplayMessage(Resources.MakeFileProjImportWarning, Resources.BrewProjectImportWizard, choice, ImporterUI.MessageType.Information);
                }

                // Files that an existing VC project references outside its own folder are copied
                // beside it. A generated makefile project has no such references.
                if (!_bTargetDirMatchesSource && importType == ImportType.VCProject)
                {
                    /* Only need to copy external references if the project type is VCProject*/
                    CopyFilesOutsideDirectory(sProjectFilePath, sLogFilePath);
                }

                /* Handle .brew and .mif conversion to their .bar and .cif counterparts*/
                if (!IsTestModule(sTargetDir))
                {
                    // Only an existing VC project has a project file whose text can be rewritten
                    // now. Generated makefile projects are created later and pick up the converted
                    // files directly.
                    bool updateProject = false;
                    if (importType == ImportType.VCProject)
                    {
                        /* update project file if it is VCProject*/
                        updateProject = true;
                    }
                    // Converts legacy resource files in the target, backs up the originals and,
                    // for VC projects, points the project at the new files.
                    ConvertFiles(updateProject, sProjectFilePath, sLogFilePath, sTargetDir);
                }

                /* Determine the appropriate binary format and module type for project*/
                GetProjectInfo(sTargetDir, sProjectFilePath, importType, ref binaryFormat, ref moduleType, sLogFilePath, sOriginalMakefilePath);

                // Existing VC projects are upgraded to the running IDE's format before being
                // added. Under VS2010 this changes `sProjectFilePath` to the .vcxproj file.
                if (importType == ImportType.VCProject)
                {
                    /* upgrade project to get project to its appropriate version*/
                    UpgradeProject(ref sProjectFilePath, sLogFilePath);

                    /* Add the project if we havent already*/
                    bool bFound = false;
                    // Paths are compared case-insensitively, so a project already in an opened
                    // solution is not added a second time.
                    Projects projs = _solution.Projects;
                    foreach (Project p in projs)
                    {
                        if (p.FullName.ToUpper() == sProjectFilePath.ToUpper())
                        {
                            bFound = true;
                            break;
                        }
                    }
                    if (!bFound)
                    {
                        // `AddFromFile(path, false)` adds the project to the current solution
                        // rather than opening it as a new one.
                        _solution.AddFromFile(sProjectFilePath, false);
                    }
                }
                else if (importType == ImportType.MakefileProject)
                {
                    // Makefile and source-only folders get a project generated from a template
                    // that matches module type, binary format and IDE version.
                    CreateProject(sProjectFilePath, sProjectFileName, sourceDir, sTargetDir, moduleType, binaryFormat);
                    
                }




                /* If this is a Test module then there are a couple special things to handle */
                if (IsTestModule(moduleType))
                {
                    /* set properties for test modules*/
                    bool isPVS = IsPVSModule(sourceDir);
                    // The test module's properties file sits beside the project. For
                    // "C:\ws\net\sock\src\app\app.vcproj" with name "app", the file is
                    // "...\app\app.bmpProperties.xml".
                    string sPropertyFilePath = Path.GetDirectoryName(sProjectFilePath) + "\\" + sProjectFileName + ".bmpProperties.xml";
                    string sFileData = "";
                    // Builds the default package XML from built or extracted module files. It may
                    // be empty when none are found.
                    string sDefaultPackageXML = GetTestModuleDefaultPackageXmlData(sourceDir, sTargetDir);

                    // PVS and API-test modules use different settings templates. Both have the
                    // project name substituted for "%PROJNAME%".
                    if(isPVS)
                        sFileData = Resources.PVSProjectSettings.Replace("%PROJNAME%", sProjectFileName);
                    else
                        sFileData = Resources.APITestProjectSettings.Replace("%PROJNAME%", sProjectFileName);

                    // The file is written with `AppendAllText`, so any existing copy is first made
                    // writable and deleted. Otherwise the new settings would be appended to the
                    // old ones.
                    if (File.Exists(sPropertyFilePath))
                    {
                        File.SetAttributes(sPropertyFilePath, FileAttributes.Normal);
                        File.Delete(sPropertyFilePath);
                    }

                    // Fills the remaining placeholders with the package XML and the selected
                    // platform version.
                    sFileData = sFileData.Replace("%DEFAULT_PACKAGE%", sDefaultPackageXML);
                    sFileData = sFileData.Replace("%PLATFORM_VERSION%", _sPlatformVersion);
                    File.AppendAllText(sPropertyFilePath, sFileData);

                    /* Create a default site_defines.cmd and defines.min for the project
                     *  if defines.min doesnt already exist */
                    if (!_bTargetDirMatchesSource)
                    {
                        // The defines files are generated relative to the workspace. They are
                        // skipped for in-place imports, where the source tree is expected to have
                        // its own.
                        CreateDefinesMin(sourceDir);
                    }
                    /* This will check the makefile for a dependency on a different module project
                    * and if it finds one, it will add those files into this project
                    * */
                    AddTestModDependeciesToProject(sProjectFileName, sOriginalMakefilePath);
                
                }

                // Backups are collected in a temporary folder during conversion and moved into the
                // target's "Backup" folder once per source folder.
                if (_BackedUpFilesList != null && _BackedUpFilesList.Count > 0)
                {
                    /* If we backed up files during the import, move them into the backup dir*/
                    MoveBackupFiles(sTargetDir);
                }

                /* this needs to run last as this will trigger a save dialog asking if the
                 * original makefile and project file should be resaved*/
                /* do project file specific stuff to the project*/
                UpdateProjectInfo(sProjectFilePath, sProjectFileName, binaryFormat, moduleType, sOriginalMakefilePath, sourceDir);
            }

            /* Now close the solution and reopen it to get the new newly converted makefile projects*/
            _solution.Close(true);
            /* Solution must be explicitly opened for it to work in VS2010, in VS2005 it opens automatically on close*/
            _solution.Open(_sSolutionFilePath); 
        }


        #endregion

        #region Helper Functions

        /* Determines the default solution name from the first source directory */
        private string GetDefaultSlnName(List<string> sourceDirs)
        {
            // Only the first source folder decides the name, so the list must hold at least one
            // entry.
            string sourceDir = sourceDirs[0];
            // The name used when the folder is missing or contains no project, makefile or source
            // file.
            string slnName = "default";

            if (Directory.Exists(sourceDir))
            {
                // Separators are normalised so the backslash suffix tests below work on
                // mixed-slash paths.
                string[] files = Array.ConvertAll(Directory.GetFiles(sourceDir), f => f.Replace("\\/", "\\").Replace('/', '\\'));
                foreach (string file in files)
                {
                    // The first project file found wins at once and names the solution after
                    // itself. Scan order is whatever `Directory.GetFiles` returns.
                    if (file.ToLower().EndsWith(".vcproj") || file.ToLower().EndsWith(".vcxproj"))
                    {
                        /* a project file names the solution */
                        return Path.GetFileNameWithoutExtension(file);
                    }

                    // A makefile or source file only proposes the folder name, and the scan
                    // continues so a later project file can still win. For example,
                    // "C:\src\app\main.c" gives "C:\src\app" and then "app".
                    if (file.ToLower().EndsWith(".mak") || file.ToLower().EndsWith("\\makefile") ||
                        file.ToLower().EndsWith(".c") || file.ToLower().EndsWith(".cpp"))
                    {
                        /* otherwise use the folder name */
                        slnName = file.Substring(0, file.LastIndexOf("\\"));
                        slnName = slnName.Substring(slnName.LastIndexOf("\\") + 1);
                    }
                }
            }

            return slnName;
        }

        /// <summary>
        /// Returns false at the first folder whose check throws. The exception text is not kept
        /// here; `Import` rebuilds a generic message instead.
        /// </summary>
        private bool SourceDirsAreValid()
        {
            bool allValid = true;
            for (int i = 0; i < _sSourceDirectories.Count; i++)
            {
                try
                {
                    CheckForErrorsInSrcDir(_sSourceDirectories[i]);
                }
                catch(Exception)
                {
                    return false;
                }
            }

            return allValid;
        }

        /****************** API KIT 2.X specific **********************/
        string GetCommonSrcDir(string sourceDir)
        {
            // PVS modules have no common folder, so they get an empty string.
            string srcDir = "";

            // Takes the part before the last "\api\tests\" and appends "\api\tests\common\". For
            // example, "C:\kit\api\tests\net\sock\src\app\" gives "C:\kit\api\tests\common\". A
            // path without that segment makes `Substring` throw.
            if (!IsPVSModule(sourceDir))
            {
                /* determine module name and sub family*/
                srcDir = sourceDir.Substring(0, sourceDir.LastIndexOf("\\api\\tests\\")) + "\\api\\tests\\common\\";
            }
            
            return srcDir;
        }

        /// <summary>
        /// Returns the folder above "\src\&lt;module&gt;" for a test-module source path. Paths it
        /// cannot place under the tests root either throw or, when the root matches but the shape
        /// does not, return an empty string.
        /// </summary>
        string GetSubFamilySrcDir(string sourceDir)
        {
            // Isolates the last folder name. For example, "...\src\app\" gives "...\src\app" and
            // then "app".
            string srcDir = sourceDir;
            string subFamilySrcDir = "";

            //search for last dir
            if (srcDir.EndsWith("\\"))
                srcDir = srcDir.Substring(0, srcDir.Length - 1);
            srcDir = srcDir.Substring(srcDir.LastIndexOf("\\") + 1);

            // The PVS layout is recognised by the case-sensitive segment "\pvs\platform\" and
            // needs the path to end in "\src\<module>".
            if (sourceDir.Contains("\\pvs\\platform\\")) //is this PVS
            {
                if (sourceDir.EndsWith("\\src\\" + srcDir) || sourceDir.EndsWith("\\src\\" + srcDir + "\\"))
                {   
                    /* trim off the last dir if we already have an SDK*/
                    subFamilySrcDir = sourceDir.Substring(0, sourceDir.LastIndexOf("\\src\\" + srcDir));
                    subFamilySrcDir.Substring(0, subFamilySrcDir.LastIndexOf("\\"));

                    return subFamilySrcDir;
                }
            }

            /* this is API 2.x */
            string test_root = Environment.GetEnvironmentVariable("BREWMP_TESTSETS_ALL");

            // The API 2.x layout requires the `BREWMP_TESTSETS_ALL` environment variable. Without
            // it every non-PVS path is rejected with `E_SrcPathNotRecognizedAsTestModule`.
            if (!string.IsNullOrEmpty(test_root))
            {
                // The case-insensitive prefix check ties the source folder to the configured tests
                // root before the "\src\<module>" ending is checked.
                if (sourceDir.ToLower().StartsWith(test_root.ToLower()))
                    if ( sourceDir.EndsWith("\\src\\" + srcDir) || sourceDir.EndsWith("\\src\\" + srcDir + "\\"))
                    {
                        // Only paths under a "\tests\" segment are test modules. A matching path
                        // elsewhere is rejected.
                        if (sourceDir.ToLower().Contains("\\tests\\"))
                        {
                            /* trim off the last dir if we already have an SDK*/
                            subFamilySrcDir = sourceDir.Substring(0, sourceDir.LastIndexOf("\\src\\" + srcDir));
                            subFamilySrcDir.Substring(0, subFamilySrcDir.LastIndexOf("\\"));

                            return subFamilySrcDir;
                        }
                        else
                        {
                            throw new Exception(Resources.E_SrcPathNotRecognizedAsTestModule + Environment.NewLine + "\t" + sourceDir);
                        }
                    }
            }
            else
            {
                throw new Exception(Resources.E_SrcPathNotRecognizedAsTestModule + Environment.NewLine + "\t" + sourceDir);
            }
            return subFamilySrcDir;
        }

        /// <summary>
        /// Runs the external converter on every .brx and .mfx file under the target, producing .car
        /// and .cif files beside them. Each successful original is moved to a temporary folder for
        /// backup, and the project and filters files can be pointed at the new names. Failed
        /// conversions are only logged and leave the original in place.
        /// </summary>
        private void ConvertFiles(bool updateProjectFile, string sProjectFilePath,string sLogFilePath, string sTargetDir)
        {
            ArrayList fileList = new ArrayList();

            // Callers may pass the target with or without a trailing backslash, and the "Backup"
            // and "BrewMPTemp" paths below need exactly one.
            if (!sTargetDir.EndsWith("\\"))
                sTargetDir += "\\";

            // Collects all files except those inside the "Backup" and "BrewMPTemp" subfolders, so
            // earlier backups are never converted again. The list is built before the temporary
            // folder is deleted.
            fileList = GetAllFiles(sTargetDir, fileList, sTargetDir + "Backup" +";" + sTargetDir+"BrewMPTemp");
            // A leftover temporary folder from an interrupted run is removed so only this run's
            // originals end up in it.
            if (Directory.Exists(sTargetDir + "BrewMPTemp"))
            {
                /* Cleanup after any previous failures, so that we get a clean start*/
                Directory.Delete(sTargetDir + "BrewMPTemp",true);
            }
           
            foreach (object obj in fileList)
            {
                string sFilePath = obj.ToString();

                // Only legacy resource files (.brx and .mfx) are converted.
                if (sFilePath.ToLower().EndsWith(".brx") || sFilePath.ToLower().EndsWith(".mfx"))
                {
                    /* this is to prevent converting any files in the Backup directory*/
                    if (!sFilePath.ToLower().StartsWith(sTargetDir.ToLower()+"backup"))
                    {
                        // Takes the directory part by removing the file name from the path. For
                        // example, "C:\ws\app\res.brx" gives "C:\ws\app\", and the converted name
                        // becomes "C:\ws\app\res.car".
                        string convertedName = sFilePath.Replace(Path.GetFileName(sFilePath),"");

                        if(sFilePath.ToLower().EndsWith(".brx"))
                        {
                            convertedName += Path.GetFileNameWithoutExtension(sFilePath) + ".car";
                        }
                        else if(sFilePath.ToLower().EndsWith(".mfx"))
                        {
                            convertedName += Path.GetFileNameWithoutExtension(sFilePath) + ".cif";
                        }
                        // Each conversion attempt is logged before the tool runs, so a crash still
                        // leaves a trace of which file was being processed.
                        File.AppendAllText(sLogFilePath, Resources.ConvertingFile + sFilePath + Environment.NewLine);
                        System.Diagnostics.Process brewRmc = new System.Diagnostics.Process();
                        // The converter executable comes from the "Brewrmc" key in
                        // `vsplugin.config`. It is run in the file's own folder with "-convert
                        // -in" and the quoted path.
                        brewRmc.StartInfo.FileName = _configReader.GetValue("Brewrmc");
                        brewRmc.StartInfo.Arguments = "-convert -in \"" +sFilePath+"\"";
                        brewRmc.StartInfo.WorkingDirectory = Path.GetDirectoryName(sFilePath);
                        brewRmc.StartInfo.CreateNoWindow = true;
                        brewRmc.StartInfo.RedirectStandardOutput = true;
                        brewRmc.StartInfo.RedirectStandardError = true;
                        // Shell execution is turned off because output redirection requires it,
                        // and the tool runs without a visible window.
                        brewRmc.StartInfo.UseShellExecute = false;
                        brewRmc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

                        brewRmc.Start();
                        // Standard error is drained asynchronously while standard output is read
                        // to the end synchronously. This keeps the child from blocking on a full
                        // error pipe before it exits.
                        brewRmc.BeginErrorReadLine();
                        string output = brewRmc.StandardOutput.ReadToEnd();
                        // Waiting after `ReadToEnd` ensures `ExitCode` is available.
                        brewRmc.WaitForExit();

                        // A non-zero exit only adds an error to the log. The file is not listed as
                        // converted or backed up, and the loop continues with the next file.
                        if (brewRmc.ExitCode != 0)
                        {
                            File.AppendAllText(sLogFilePath, Resources.E_UnableToConvertFile + Environment.NewLine + "\t" + sFilePath + Environment.NewLine + Environment.NewLine);
                        }
                        else
                        {
                            /* write out the log of the brewmprmc, presumably all good */
                            File.AppendAllText(sLogFilePath, output);

                            /* Add to converted files list*/
                            _ConvertedFilesList.Add(convertedName);

                            /* create temp dir if it doesnt already exist*/
                            if (!Directory.Exists(sTargetDir + "BrewMPTemp"))
                            {
                                // The temporary folder is created lazily, only once the first
                                // conversion succeeds.
                                Directory.CreateDirectory(sTargetDir + "BrewMPTemp");
                            }
                            /* set attributes of original file so that it can be overwritten*/
                            File.SetAttributes(sFilePath, FileAttributes.Normal);

                            /* create destination full path for backup file*/
                            string backupFullName = sTargetDir+"Backup\\"+Path.GetFileName(sFilePath);
                            // Originals are first moved to "BrewMPTemp". `MoveBackupFiles` later
                            // copies them into "Backup", overwriting existing copies.
                            string tempFullName = sTargetDir + "BrewMPTemp\\" + Path.GetFileName(sFilePath);

                            // If "Backup" already holds a file of this name, the user chooses. Yes
                            // replaces that backup with the new original. No deletes the original
                            // and keeps the older backup.
                            if (File.Exists(backupFullName))
                            {
                                /* ask user if the file should be overwritten if a backup file already exists
                                 * if yes overwrite otherwise remove original file, we dont need it since we already 
                                 * have a backup*/
                                List<ImporterUI.UserChoice> choices = new List<ImporterUI.UserChoice>();
                                choices.Add(ImporterUI.UserChoice.Yes);
                                choices.Add(ImporterUI.UserChoice.No);
                                ImporterUI.UserChoice choice = _importerUI.DisplayMessage(Resources.BackupFileAlreadyExists + "\n\t" + backupFullName + ".\n" + Resources.WouldYouLikeToOverwrite, Resources.BackupFileExists, choices, ImporterUI.MessageType.Warning);

                                if (ImporterUI.UserChoice.Yes == choice)
                                {
                                    // A stale temporary copy is removed first because `File.Move`
                                    // fails when the destination exists.
                                    if (File.Exists(tempFullName))
                                    {
                                        File.SetAttributes(tempFullName, FileAttributes.Normal);
                                        File.Delete(tempFullName);
                                    }

                                    File.Move(sFilePath, tempFullName);
                                }
                                else
                                {
                                     System.IO.File.Delete(sFilePath);
                                }
                            }
                            else
                            {
                                // Same as the Yes branch: clear any stale temporary copy, then
                                // move the original out of the target.
                                if (File.Exists(tempFullName))
                                {
                                    File.SetAttributes(tempFullName, FileAttributes.Normal);
                                    File.Delete(tempFullName);
                                }

                                File.Move(sFilePath, tempFullName);
                            }

                            /* finally add to backup files list so we can move it over to the backup dir later*/
                            _BackedUpFilesList.Add(Path.GetFileName(sFilePath));
                            
                            // For existing VC projects the project text is edited directly,
                            // replacing the old file name with the converted one.
                            if (updateProjectFile)
                            {
                                string strFile = File.ReadAllText(sProjectFilePath);
                                string converted_File_ext = ".car";
                                if (Path.GetExtension(sFilePath).ToLower() == ".brx")
                                {
                                    converted_File_ext = ".car";
                                }
                                else if (Path.GetExtension(sFilePath).ToLower() == ".mfx")
                                {
                                    converted_File_ext = ".cif";
                                }
                                else
                                {
                                    continue;
                                }
                                /* Point to the new file that was converted*/
                                strFile = strFile.Replace(Path.GetFileName(sFilePath), Path.GetFileNameWithoutExtension(sFilePath) + converted_File_ext);
                                // A second replacement handles references written in lower case.
                                // For "App.brx", the first pass rewrites "App.brx" to "App.car",
                                // and this one rewrites "app.brx" to "app.car".
                                strFile = strFile.Replace(Path.GetFileName(sFilePath).ToLower(), Path.GetFileNameWithoutExtension(sFilePath).ToLower() + converted_File_ext);
                                File.WriteAllText(sProjectFilePath, strFile);

                                /* VS2010 Filter file for .vcxproj*/
                                if (Path.GetExtension(sProjectFilePath).ToLower() == ".vcxproj")
                                {
                                   // VS2010 projects keep filter membership in a sibling file. For
                                   // "C:\ws\app\app.vcxproj" that file is
                                   // "C:\ws\app\app.vcxproj.filters".
                                   string filtersFilePath = Path.Combine(Path.GetDirectoryName(sProjectFilePath), Path.GetFileNameWithoutExtension(sProjectFilePath) + ".vcxproj.filters");
                                   
                                    if(File.Exists(filtersFilePath))
                                    {
                                        string filtersFileContents = File.ReadAllText(filtersFilePath);
                                        // The filters file gets the same two replacements so
                                        // filter entries keep matching the renamed files.
                                        filtersFileContents = filtersFileContents.Replace(Path.GetFileName(sFilePath), Path.GetFileNameWithoutExtension(sFilePath) + converted_File_ext);
                                        filtersFileContents = filtersFileContents.Replace(Path.GetFileName(sFilePath).ToLower(), Path.GetFileNameWithoutExtension(sFilePath).ToLower() + converted_File_ext);
                                        File.WriteAllText(filtersFilePath, filtersFileContents);
                                    }
                                }
                            }

                            // A blank line separates the log entries of successive files.
                            File.AppendAllText(sLogFilePath, Environment.NewLine);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Maps a source folder to its folder inside the workspace, always ending in a backslash.
        /// Ordinary modules go to "&lt;workspace&gt;\&lt;folder&gt;\". Test modules keep
        /// "&lt;subfamily&gt;\&lt;family&gt;\src\&lt;module&gt;\". A test-module path that matches
        /// neither recognised layout leaves the workspace root unchanged.
        /// </summary>
        private string GetCurrentTargetDir(string sourceDir, string targetDir)
        {
            string sTargetDir = targetDir.Replace("/", "\\");

            // Extracts the last folder name, for example "C:\src\app\" gives "app".
            string srcDir = sourceDir;
            if (srcDir.EndsWith("\\") )
                srcDir = srcDir.Substring(0, srcDir.Length-1);
            srcDir = srcDir.Substring(srcDir.LastIndexOf("\\")+1);

            if (!sTargetDir.EndsWith("\\"))
                sTargetDir += "\\";

            if (IsTestModule(sourceDir))
            {
                if (sourceDir.Contains("\\pvs\\platform\\")) //is this PVS?
                {
                    if (sourceDir.EndsWith("\\src\\" + srcDir) || sourceDir.EndsWith("\\src\\" + srcDir + "\\"))
                    {
                        /* trim off the last dir for PVS*/
                        string subFamilySrcDir = sourceDir.Substring(sourceDir.IndexOf("\\pvs\\platform\\") + 14);
                        string test = subFamilySrcDir.Substring(subFamilySrcDir.IndexOf("\\") + 1);
                        subFamilySrcDir = subFamilySrcDir.Substring(0, subFamilySrcDir.IndexOf("\\"));
                        test = test.Substring(0, test.IndexOf("\\"));

                        if (!sTargetDir.EndsWith("\\"))
                            sTargetDir += "\\";

                        sTargetDir = sTargetDir + subFamilySrcDir + "\\" + test + "\\src\\" + srcDir + "\\";

                        return sTargetDir;
                    }
                }

                /* Apikit 2.x Specific */
                
                string test_root = Environment.GetEnvironmentVariable("BREWMP_TESTSETS_ALL");

                // Without the tests-root environment variable, a non-PVS test module is rejected
                // outright.
                if (!string.IsNullOrEmpty(test_root))
                {
                    if (sourceDir.ToLower().StartsWith(test_root.ToLower()))
                        if (sourceDir.EndsWith("\\src\\" + srcDir) || sourceDir.EndsWith("\\src\\" + srcDir + "\\"))
                        {
                            // Removes the tests root. With root "C:\kit" and source
                            // "C:\kit\api\tests\net\sock\src\app\", the sub-path is
                            // "\api\tests\net\sock\src\app\".
                            string testSubPath = sourceDir.Substring(test_root.Length);

                            if (testSubPath.ToLower().Contains("\\tests\\"))
                            {
                                // 7 is the length of "\tests\". The rest, "net\sock\src\app\",
                                // splits into sub-family "net" and test "sock", giving
                                // "C:\ws\net\sock\src\app\".
                                string subFamilySrcDir = testSubPath.Substring(testSubPath.IndexOf("\\tests\\") + 7);
                                string test = subFamilySrcDir.Substring(subFamilySrcDir.IndexOf("\\") + 1);
                                subFamilySrcDir = subFamilySrcDir.Substring(0, subFamilySrcDir.IndexOf("\\"));
                                test = test.Substring(0, test.IndexOf("\\"));

                                if (!sTargetDir.EndsWith("\\"))
                                    sTargetDir += "\\";

                                sTargetDir = sTargetDir + subFamilySrcDir + "\\" + test + "\\src\\" + srcDir + "\\";
                            }
                            else
                            {
                                throw new Exception(Resources.E_SrcPathNotRecognizedAsTestModule + Environment.NewLine + "\t" + sourceDir);
                            }
                        }
                  
                }
                else
                {
                    throw new Exception(Resources.E_SrcPathNotRecognizedAsTestModule + Environment.NewLine + "\t" + sourceDir);
                }
            }
            else
            {
                // The folder name is appended unless the workspace already ends with it. Target
                // "C:\ws\" with source "C:\src\app\" gives "C:\ws\app\", while target "C:\ws\app\"
                // is kept as is.
                if (!sTargetDir.ToUpper().EndsWith(srcDir.ToUpper() + "\\"))
                    sTargetDir = sTargetDir + srcDir + "\\";
            }

            return sTargetDir;
        }

        /// <summary>
        /// For test modules whose makefile refers to a dependency file, adds source, header and
        /// resource files from the dependency folders to the project. Only files under the
        /// solution's folder are added.
        /// </summary>
        private void AddTestModDependeciesToProject(string sProjectFileName, string makefilePath)
        {
            // The project is matched by display name, which equals the project file name without
            // extension for the projects this class creates.
            Projects projs = _solution.Projects;

            VCProject vcProject = null;

            foreach (Project p in projs)
            {
                if(p.Name == sProjectFileName)
                {
                    vcProject = (VCProject) p.Object;
                    break;
                }
            }

            if (vcProject != null)
            {
                // The makefile path must exist: it is read unconditionally once the project is
                // found.
                string makeFileContent = File.ReadAllText(makefilePath);

                // The solution's folder is the boundary: dependency files outside it are never
                // added.
                string thisModPath = Path.GetDirectoryName(_solution.FullName);
                // Dependencies are only resolved when the makefile mentions a dependency file by
                // either spelling.
                if (makeFileContent.Contains("make.dfile") ||
                    makeFileContent.Contains("MAKE_DFILE"))
                {
                    DependencyChecker dependencyChecker = new DependencyChecker();
                    // Only dependency directories are requested. The files are then collected from
                    // each directory recursively.
                    List<string> depList = dependencyChecker.GetDependencyList(makefilePath, true, DependencyChecker.Mode.DirectoriesOnly);

                    foreach (string dep in depList)
                    {
                        string sDepDirPath = dep;

                        // Relative dependency folders are resolved against the makefile's folder.
                        // "../common" next to "C:\ws\app\app.mak" becomes "C:\ws\app\..\common".
                        if(!Path.IsPathRooted(sDepDirPath))
                        {
                            /* The directory is relative we need to make it absolute single dots will result from
                             * True relative paths
                             * double dots will result if our dependencies have a ".." as is common
                             *  */
                            sDepDirPath = Path.GetDirectoryName(makefilePath) + "\\" + sDepDirPath.Replace("/","\\");
                        }

                        // Dependency folders that do not exist are skipped silently.
                        if (Directory.Exists(sDepDirPath))
                        {
                            ArrayList allFiles = new ArrayList();
                            allFiles = BrewProjectCommon.GetAllFiles(sDepDirPath, allFiles);

                            /* recursively run through these files */
                            foreach (object file in allFiles)
                            {
                                string filename = file.ToString();
                                if (File.Exists(filename))
                                {
                                    /* only add sources that are in a mod/module dir*/
                                    if (filename.ToLower().StartsWith(thisModPath.ToLower()))
                                    {
                                       // Only the same source, header and resource extensions that
                                       // `CreateProject` adds are taken from dependency folders.
                                       if (filename.ToLower().EndsWith(".c") ||
                                            filename.ToLower().EndsWith(".cpp") ||
                                            filename.ToLower().EndsWith(".h") ||
                                            filename.ToLower().EndsWith(".idl") ||
                                            filename.ToLower().EndsWith(".car") ||
                                            filename.ToLower().EndsWith(".cif") ||
                                            filename.ToLower().EndsWith(".ico") ||
                                            filename.ToLower().EndsWith(".png") ||
                                            filename.ToLower().EndsWith(".bmp") ||
                                            filename.ToLower().EndsWith(".jpg") ||
                                            filename.ToLower().EndsWith(".jpeg") ||
                                            filename.ToLower().EndsWith(".gif") ||
                                            filename.ToLower().EndsWith(".brh") ||
                                            filename.ToLower().EndsWith(".bid"))
                                        {
                                        /* if this raises an exception that means we couldnt add the file, probably
                                        * because it already exists
                                        * */
                                            try
                                            {
                                                // A `COMException` from `AddFile` is swallowed, so
                                                // one failed file does not stop the rest.
                                                vcProject.AddFile(filename);
                                            }
                                            catch (COMException)
                                            {   
                                            }
                                        }
                                     }
                                }
                            }
                        }
                    }

                    /* Save the project after all dependencies are added.*/
                    vcProject.Save();
                }
            }
        }

        /// <summary>
        /// A folder counts as importable when its top level (not subfolders) holds a project file,
        /// a makefile or a .c or .cpp file. Otherwise it throws, with different messages for a
        /// missing folder and an empty one.
        /// </summary>
        private static void CheckForErrorsInSrcDir(string srcLocation)
        {
            /* check if project exists in either src directory or make file in that directory, or .c files
           * this will throw an exception is none of the above are found 
            */
            if (Directory.Exists(srcLocation))
            {
                // Separators are normalised so "\makefile" matches files listed with forward
                // slashes.
                string[] files = Array.ConvertAll(Directory.GetFiles(srcLocation), f => f.Replace("\\/", "\\").Replace('/', '\\'));
                foreach (string file in files)
                {
                    string lowerCase = file.ToLower();
                    if (lowerCase.EndsWith(".vcproj") ||
                        lowerCase.EndsWith(".vcxproj") ||
                        lowerCase.EndsWith(".mak") ||
                        lowerCase.EndsWith("\\makefile") ||
                        lowerCase.EndsWith(".c") ||
                        lowerCase.EndsWith(".cpp")
                        )
                    {
                        // The first qualifying file ends the check; nothing further is inspected.
                        return;
                    }
                }
                
                throw new Exception(Resources.E_NoProjMakeFileOrSrcFileFound + Environment.NewLine + "\t" + srcLocation);
            }
            else
            {
                throw new Exception(Resources.E_SourcePathDoesntExist + " " + srcLocation);
            }
        }

        /*Moves any backedup files to the Backup directory found in the itarget directory*/
        private void MoveBackupFiles(string sTargetDir)
        {
            // The backup folder is created even when the temporary folder is missing.
            if (!Directory.Exists(sTargetDir+"Backup"))
            {
                //Destination directory doesn't exist create it
                Directory.CreateDirectory(sTargetDir + "Backup");
            }
           
            // Every file in "BrewMPTemp" is copied with overwrite into "Backup", then the whole
            // temporary folder is deleted. The names in `_BackedUpFilesList` are not consulted.
            if (Directory.Exists(sTargetDir + "BrewMPTemp"))
            {
                /* copy files to backup*/
                string[] tempFiles = Directory.GetFiles(sTargetDir + "BrewMPTemp");
               
                foreach (string file in tempFiles)
                {
                    File.Copy(file, sTargetDir + "Backup\\" + Path.GetFileName(file),true);
                }

                /* delete the temp folder, all the files will be deleted */
                Directory.Delete(sTargetDir + "BrewMPTemp",true);
            }
        }

        /* Updates the project file*/
        private void UpdateProjectInfo(string sProjectFilePath, string sProjectFileName, BinaryFormat binaryFormat, 
            ModuleType moduleType, string sMakefilePath, string sourcePath)
        {
            // Finds the project by name and then confirms that its file path matches, so another
            // project with the same name elsewhere is left alone. Non-VC projects are skipped by
            // the `as` cast.
            Projects projs = _solution.Projects;
            foreach (Project p in projs)
            {
                if (p.Name == sProjectFileName)
                {
                    VCProject vcProj = p.Object as VCProject;
                    if(vcProj != null)
                    { 
                        if (sProjectFilePath.ToLower() == vcProj.ProjectFile.ToLower())
                        {
                            /* variables that need to be changed include:
                            * VCCLCompilerTool::AdditionalIncludeDirectories to point to correct SDK etc
                            * Add all files to project, ie files that were converted and not in the project
                            * ProjectType string change to MOD1 ("Brew MP 1.0 MOD1 App") if needed
                            * set Project Properties
                            * */

                            /* Set AdditionalIncludeDirectories*/
                            foreach (VCConfiguration vcConfig in vcProj.Configurations as IVCCollection)
                            {
                                // Each configuration is handled separately. A configuration
                                // without a C compiler tool is treated as an NMake project.
                                IVCCollection Tools = vcConfig.Tools as IVCCollection;
                                VCCLCompilerTool CompilerTool = Tools.Item("VCCLCompilerTool") as VCCLCompilerTool;
                                string sIncDir = "", customInclude = "";
                                
                                if (CompilerTool != null)
                                {
                                    sIncDir = CompilerTool.AdditionalIncludeDirectories;
                                    // Commas are turned into semicolons so both separators split
                                    // the same way.
                                    sIncDir = sIncDir.Replace(',', ';');

                                    string[] includeDirs = sIncDir.Split(new char[] { ';' });
                                    // Entries that start with any of the three SDK macros are
                                    // dropped and the rest are kept in order. For example,
                                    // "$(BREWDIR)\inc,..\common" keeps only "..\common;".
                                    foreach (string incDir in includeDirs )
                                    {
                                        /* strip off anything that starts with BREWDIR or BREWMPSDK*/
                                        if (!incDir.ToUpper().StartsWith("$(BREWDIR)") &&
                                            !incDir.ToUpper().StartsWith("$(BREWMPSDK)")&&
                                             !incDir.ToUpper().StartsWith("$(BREWMP_PLATFORM)"))
                                        {
                                            customInclude += incDir + ";";
                                        }
                                    }
                                    // A fixed list of platform include folders goes in front of
                                    // the kept entries, so the platform headers are searched
                                    // first.
                                    customInclude = "\"$(BREWMP_PLATFORM)\\inc\";\"$(BREWMP_PLATFORM)\\..\\inc\";\"$(BREWMP_PLATFORM)\\connectivity\\inc\";\"$(BREWMP_PLATFORM)\\databases\\inc\";\"$(BREWMP_PLATFORM)\\deprecated\\inc\";\"$(BREWMP_PLATFORM)\\hardware\\inc\";\"$(BREWMP_PLATFORM)\\languages\\inc\";\"$(BREWMP_PLATFORM)\\media\\inc\";\"$(BREWMP_PLATFORM)\\networking\\inc\";\"$(BREWMP_PLATFORM)\\security\\inc\";\"$(BREWMP_PLATFORM)\\system\\inc\";\"$(BREWMP_PLATFORM)\\telephony\\inc\";\"$(BREWMP_PLATFORM)\\ui\\inc\";" + customInclude;

                                    /* If PVS projects point also toward test framework include directories. */
                                    if (moduleType == ModuleType.OAT)
                                    {
                                        // Test-framework modules get their framework's include
                                        // folder in front of everything else. Application and
                                        // extension modules add none.
                                        customInclude = "\"$(BREWMP_PLATFORM)\\..\\pvs\\platform\\testframeworks\\oat\\inc\";" + customInclude;
                                    }
                                    else if (moduleType == ModuleType.CTF)
                                    {
                                        customInclude = "\"$(BREWMP_PLATFORM)\\..\\pvs\\platform\\testframeworks\\ctf\\inc\";" + customInclude;
                                    }
                                    else if (moduleType == ModuleType.CTFA)
                                    {
                                        customInclude = "\"$(BREWMP_PLATFORM)\\..\\pvs\\platform\\testframeworks\\ctfapplet\\inc\";" + customInclude;
                                    }
                                    else if (moduleType == ModuleType.UITF)
                                    {
                                        customInclude = "\"$(BREWMP_PLATFORM)\\..\\pvs\\platform\\testframeworks\\uitf\\inc\";" + customInclude;
                                    }
                                    CompilerTool.AdditionalIncludeDirectories = customInclude;
                                }
                                else
                                {
                                    // if VCCLCompilerTool tool isnt found we assume this is an NMake Project File
                                    VCNMakeTool NMakeTool = (VCNMakeTool)Tools.Item("VCNMakeTool");
                                    sIncDir = NMakeTool.IncludeSearchPath;
                                    // The NMake search path is built from the same fixed platform
                                    // list. `customInclude` is still empty here, so only these
                                    // entries and any framework entry are set.
                                    customInclude = "\"$(BREWMP_PLATFORM)\\inc\";\"$(BREWMP_PLATFORM)\\..\\inc\";\"$(BREWMP_PLATFORM)\\connectivity\\inc\";\"$(BREWMP_PLATFORM)\\databases\\inc\";\"$(BREWMP_PLATFORM)\\deprecated\\inc\";\"$(BREWMP_PLATFORM)\\hardware\\inc\";\"$(BREWMP_PLATFORM)\\languages\\inc\";\"$(BREWMP_PLATFORM)\\media\\inc\";\"$(BREWMP_PLATFORM)\\networking\\inc\";\"$(BREWMP_PLATFORM)\\security\\inc\";\"$(BREWMP_PLATFORM)\\system\\inc\";\"$(BREWMP_PLATFORM)\\telephony\\inc\";\"$(BREWMP_PLATFORM)\\ui\\inc\";" + customInclude;
                                    /* If PVS projects point also toward test framework include directories. */
                                    if (moduleType == ModuleType.OAT)
                                    {
                                        customInclude = "\"$(BREWMP_PLATFORM)\\..\\pvs\\platform\\testframeworks\\oat\\inc\";" + customInclude;
                                    }
                                    else if (moduleType == ModuleType.CTF)
                                    {
                                        customInclude = "\"$(BREWMP_PLATFORM)\\..\\pvs\\platform\\testframeworks\\ctf\\inc\";" + customInclude;
                                    }
                                    else if (moduleType == ModuleType.CTFA)
                                    {
                                        customInclude = "\"$(BREWMP_PLATFORM)\\..\\pvs\\platform\\testframeworks\\ctfapplet\\inc\";" + customInclude;
                                    }
                                    else if (moduleType == ModuleType.UITF)
                                    {
                                        customInclude = "\"$(BREWMP_PLATFORM)\\..\\pvs\\platform\\testframeworks\\uitf\\inc\";" + customInclude;
                                    }

                                    NMakeTool.IncludeSearchPath = customInclude;
                                }
                            }


                            /* add resource files (.cif .car .ico .bmp .png .jpg .gif)
                            * WARNING: if a file is copied, but not referenced in project it wont get added, so please dont do this!
                            * as of now there isnt a way to automatically determine this a=from a source file*/
                            VCFilter resFilter = ((IVCCollection)vcProj.Filters).Item("Resource Files") as VCFilter;
                            // Only files converted for this project are added, and only when they
                            // exist on disk. A missing "Resource Files" filter is created with the
                            // resource extension list.
                            if (_ConvertedFilesList != null && _ConvertedFilesList.Count > 0)
                            {
                                if (resFilter == null)
                                {
                                    resFilter = (VCFilter)vcProj.AddFilter("Resource Files");
                                    resFilter.Filter = "cif;car;ico;png;bmp;gif;jpg;jpeg";
                                }
                                
                                foreach (string file in _ConvertedFilesList)
                                {
                                    if (File.Exists(file))
                                    {
                                        // An add that fails with a `COMException` is ignored, so
                                        // the loop goes on with the remaining files.
                                        try { resFilter.AddFile(file); } catch (COMException) { /* already in the project */ }
                                    }
                                }
                            }

                            /* set correct project type */
                            string projType = "Brew MP 1.0";
                            // The project keyword is composed from format and module type. For
                            // example, MOD1 with an extension appends " MOD1" and then " Ext" to
                            // the base text.
                            if (binaryFormat == BinaryFormat.MOD1)
                                projType += " MOD1";
                            if (moduleType == ModuleType.Application)
                                projType += " App";
                            else if (moduleType == ModuleType.Extension)
                                projType += " Ext";
                            else if (moduleType == ModuleType.OAT)
                                projType += " OAT Module";
                            else if (moduleType == ModuleType.CTF)
                                projType += " CTF Module";
                            else if (moduleType == ModuleType.CTFA)
                                projType += " CTFA Module";
                            else if (moduleType == ModuleType.UITF)
                                projType += " UITF Module";

                            vcProj.keyword = projType;
                            Globals projGlobals = p.Globals;
                            // `VariablePersists` makes the global be stored in the project file,
                            // so the platform version survives reloads.
                            projGlobals["PlatformVersion"] = PlatformVersion;
                            projGlobals.VariablePersists["PlatformVersion"] = true;

                            /* set target name and type if it is present this is for test modules */
                            if (IsTestModule(moduleType) && _sTargetType != null && _sTargetName != null)
                            {
                                // Target name and type are persisted only for test modules, and
                                // only when the command-line caller supplied both.
                                projGlobals["TargetType"] = _sTargetType;
                                projGlobals.VariablePersists["TargetType"] = true;
                                projGlobals["TargetName"] = _sTargetName;
                                projGlobals.VariablePersists["TargetName"] = true;
                            }

                            // When the makefile is not already "<project>.mak" beside the project,
                            // its contents are copied there. For example, "C:\ws\app\Makefile" is
                            // copied to "C:\ws\app\app.mak".
                            if (sMakefilePath.ToLower() != Path.ChangeExtension(sProjectFilePath, ".mak").ToLower())
                            {
                                string mf = File.ReadAllText(sMakefilePath);
                                File.WriteAllText(Path.GetDirectoryName(sProjectFilePath) + "\\" + sProjectFileName + ".mak", mf);                                
                            }

                            /* NOTE: this needs to be last probably otherwise things dont save properly 
                             * perhaps because save dialog popup */
                            vcProj.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes "make.d\defines.min" under the workspace root for test modules, keeping any
        /// existing copy. API-kit modules also get their site defines generated first, and that
        /// step can throw.
        /// </summary>
        private void CreateDefinesMin(string sourcePath)
        {
            if (!string.IsNullOrEmpty(_sTargetDirectory))
            { 
                string fileContent = "";
                string definesPath = _sTargetDirectory + "\\make.d\\defines.min";
                // PVS and API-kit modules use different templates and different path
                // substitutions.
                bool isPVS = IsPVSModule(sourcePath);

                if (!Directory.Exists(_sTargetDirectory + "\\make.d"))
                {
                    // The "make.d" folder is created first because `WriteAllText` does not create
                    // directories.
                    Directory.CreateDirectory(_sTargetDirectory + "\\make.d");
                }
                /* Create the API KIT 2.x defines */
                if(!isPVS)
                {
                    CreateApiKitSiteDefines(sourcePath);
                }
                
                /* If the defines already exists, dont override it. */
                if (!File.Exists(definesPath))
                {
                    if (isPVS) /* PVS Specific */
                    {
                        // For PVS sources the platform macro is replaced by a forward-slash path.
                        // "C:\kit\pvs\platform\net\..." gives "C:\kit\platform" and then
                        // "C:/kit/platform".
                        fileContent = Resources.defines_PVS;
                        if (sourcePath.Contains("\\pvs\\platform\\"))
                        {
                            string platform_path = sourcePath.Substring(0, sourcePath.LastIndexOf("\\pvs\\platform\\")) + "\\platform";
                            fileContent = fileContent.Replace("$(BREWMP_PLATFORM)", platform_path.Replace("\\", "/"));
                        }
                    }
                    else /* API KIT 2.x Specific */
                    {
                        // For API-kit sources the test-set macro becomes the part before
                        // "\api\tests\". For example, "C:\kit\api\tests\net\..." gives "C:/kit".
                        fileContent = Resources.defines_TestKit;
                        if (sourcePath.Contains("\\api\\tests\\"))
                        {
                            string testset_path = sourcePath.Substring(0, sourcePath.LastIndexOf("\\api\\tests\\"));
                            fileContent = fileContent.Replace("$(BREWMP_TESTSET)", testset_path.Replace("\\", "/"));
                        }
                    }
                    File.WriteAllText(definesPath, fileContent);
                }
            }
        }

        /* We need to create the site_defines.min file
     * the minimum build environment requires us to have this file
     * so we would create it.
     * */
        private void CreateApiKitSiteDefines(string sourcePath)
        {
            // Generates "site_defines.min" five folders above the module source by running the
            // kit's "make.d\site_defines.cmd" from there. It throws when the script fails or does
            // not produce the file.
            string srcDir = sourcePath;

            if(srcDir.EndsWith("\\"))
                srcDir = srcDir.TrimEnd(new char[] { '\\' });

            String site_defines_cmd_path = "\\make.d\\site_defines.cmd";
            string site_defines_min_path = "\\site_defines.min";

            // Climbs five levels. "C:\kit\api\tests\net\sock\src\app" loses app, src, sock, net
            // and tests, leaving "C:\kit\api". A path with fewer than five separators makes
            // `Substring` throw.
            srcDir = srcDir.Substring(0, srcDir.LastIndexOf("\\"));
            srcDir = srcDir.Substring(0, srcDir.LastIndexOf("\\"));
            srcDir = srcDir.Substring(0, srcDir.LastIndexOf("\\"));
            srcDir = srcDir.Substring(0, srcDir.LastIndexOf("\\"));
            srcDir = srcDir.Substring(0, srcDir.LastIndexOf("\\"));

            // With the example above, the file is "C:\kit\api\site_defines.min" and the script is
            // "C:\kit\api\make.d\site_defines.cmd".
            site_defines_min_path = srcDir + site_defines_min_path;
            site_defines_cmd_path = srcDir + site_defines_cmd_path;

            // The script runs only when the file is absent, so an existing site defines file is
            // never regenerated.
            if (!File.Exists(site_defines_min_path))
            {
                _importerUI.DisplayStatus("Creating site_defines.min file." + Environment.NewLine, _progressDisplayControl);

                System.Diagnostics.Process siteDefinesProcess = new System.Diagnostics.Process();
                siteDefinesProcess.StartInfo.CreateNoWindow = true;
                siteDefinesProcess.StartInfo.FileName = site_defines_cmd_path;
                siteDefinesProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                siteDefinesProcess.StartInfo.WorkingDirectory = srcDir;
                siteDefinesProcess.StartInfo.RedirectStandardError = true;
                // Shell execution is off so that standard error can be redirected and drained
                // while the script runs.
                siteDefinesProcess.StartInfo.UseShellExecute = false;

                siteDefinesProcess.Start();
                siteDefinesProcess.BeginErrorReadLine();
                siteDefinesProcess.WaitForExit();

                // Success requires both a zero exit code and the file on disk afterwards.
                if (siteDefinesProcess.ExitCode != 0 || !File.Exists(site_defines_min_path))
                {
                    string errMsg = "Error creating file \"" + site_defines_min_path +"\"."+ Environment.NewLine +
                    "If the SDK is installed under a protected directory such as \"Program Files\", you will need to run as administrator.";
                    throw new Exception(errMsg);                    
                }
            }
        }

        /* Replaces the legacy SDK path variables in the project file with the platform variable */
        void StripShortPathsFromProject(string sProjectFilePath)
        {
            // Rewrites the project file text so both legacy SDK macros point at the platform
            // macro. A missing file is ignored.
            if (File.Exists(sProjectFilePath))
            {
                string projFileContent = File.ReadAllText(sProjectFilePath);
                projFileContent = projFileContent.Replace("$(BREWDIR)", "$(BREWMP_PLATFORM)");
                projFileContent = projFileContent.Replace("$(BREWMPSDK)", "$(BREWMP_PLATFORM)");

                /* This is necessary to since some projects aren't readable*/
                if (File.GetAttributes(sProjectFilePath) != FileAttributes.Normal)
                {
                    // Clears attributes such as read-only before the delete and rewrite below.
                    File.SetAttributes(sProjectFilePath, FileAttributes.Normal);
                }

                // The file is deleted and written again rather than overwritten in place.
                File.Delete(sProjectFilePath);
                File.WriteAllText(sProjectFilePath, projFileContent);
            }
        }

        /*Enumeration to String Conversion*/
        private string GetIDEVersionToString(IDEVersion ideVersion)
        {
            // Maps the IDE enum to the registry version key, for example VS2008 to "9.0". Other
            // values give null.
            switch (ideVersion)
            {
                case IDEVersion.VS2005: return "8.0";
                case IDEVersion.VS2008: return "9.0";
                case IDEVersion.VS2010: return "10.0";
            }

            return null;
        }
        
        /*String Conversion to Enumeration*/
        private IDEVersion GetIDEVersionFromString() 
        {
            // The DTE reports versions such as "9.0" for VS2008. Any string not listed falls back
            // to VS2005.
            string ideVersion = _dte.Version;

            switch (ideVersion)
            { 
                case "8.0": return IDEVersion.VS2005;
                case "9.0": return IDEVersion.VS2008;
                case "10.0": return IDEVersion.VS2010;
            }

            return IDEVersion.VS2005;
        }

        /*Retrieves the path to devenv.exe for use by UpgradeProject and Cleanup*/
        private string GetDevenvPath()
        {
            // The 32-bit registry view under Wow6432Node is tried first, then the native view. For
            // VS2008 the first key is "SOFTWARE\Wow6432Node\Microsoft\VisualStudio\9.0".
            string keyPathWow6432 = "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\";
            string keyPath = "SOFTWARE\\Microsoft\\VisualStudio\\";
            string versionString = GetIDEVersionToString(_IDEVersion);

            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPathWow6432 + versionString);

            if (key == null) //this key was not found in the Wow6432Node so look outside
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath + versionString);
            }

            // The IDE's `InstallDir` value gives the folder, and "devenv.exe" is appended after
            // making sure a backslash ends it.
            string InstallDir = key.GetValue("InstallDir").ToString();

            string devenvPath = "";
            if (!InstallDir.EndsWith("\\"))
                InstallDir += "\\";

            devenvPath = InstallDir + "devenv.exe";

            return devenvPath;
        }

        /*Upgrades the project file to the version of the running IDE*/
        private void UpgradeProject( ref string sProjectFilePath, string sLogFilePath)
        {
            // Runs devenv with "/upgrade" on the project and waits for it. A non-zero exit is
            // logged and thrown, which ends `Import`.
            string sDevenvPath = GetDevenvPath();

            System.Diagnostics.Process devenvProcess = new System.Diagnostics.Process();
            devenvProcess.StartInfo.FileName = sDevenvPath;
            devenvProcess.StartInfo.Arguments = "\"" + sProjectFilePath + "\"" + " /upgrade";
            devenvProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName(sProjectFilePath);
            devenvProcess.Start();
            devenvProcess.WaitForExit();

            if (devenvProcess.ExitCode != 0)
            {
                string errMsg = "";
                errMsg = Resources.E_UnableToUpgradeProject + "\"" + sProjectFilePath + "\"" + Environment.NewLine;
                File.AppendAllText(sLogFilePath, errMsg);

                throw new Exception(errMsg);
            }


            // Under VS2010 the upgrade writes a .vcxproj beside the old file. The `ref` path is
            // switched, so "app.vcproj" becomes "app.vcxproj" for the steps that follow.
            if (_IDEVersion == IDEVersion.VS2010)
            {
                sProjectFilePath = Path.ChangeExtension(sProjectFilePath, ".vcxproj");
            }
        }

        #endregion

        #region Import Helper Functions

        /*Returns a list of a projects file references*/
        private ArrayList GetProjectFileReferences(string sProjectFilePath)
        {
            // Returns the file paths a project references, as written in the project:
            // `RelativePath` values for the older XML format and every `Include` attribute for the
            // MSBuild format.
            ArrayList referencedFiles = new ArrayList();

            StreamReader projFileReader = new StreamReader(sProjectFilePath);

            XmlDocument projFile = new XmlDocument();
            // With no resolver, no external DTDs or entities are fetched while loading.
            projFile.XmlResolver = null;
            // The reader is closed in `finally` so the project file is not left locked if loading
            // fails.
            try { projFile.Load(projFileReader); } finally { projFileReader.Close(); }
            // Index 1 assumes the XML declaration comes first and the root element second.
            XmlNode rootNode = projFile.ChildNodes[1]; //ignore the XML declaration
            
            // The pre-2010 project format uses a "VisualStudioProject" root with `File` elements.
            if (rootNode.NodeType == XmlNodeType.Element && rootNode.Name == "VisualStudioProject")
            {
                XmlNodeList fileNodes = projFile.GetElementsByTagName("File");
            
                /* add all the files referenced in the .vcproj file */
                /* VS2005 Specific*/
                foreach (XmlNode node in fileNodes)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        try
                        {
                            string file = node.Attributes["RelativePath"].Value;

                            if (file != "")
                                referencedFiles.Add(file);
                        }
                        catch (XmlException)
                        { }
                    }
                }
            }
            else if (rootNode.NodeType == XmlNodeType.Element && rootNode.Name == "Project")
            {
                // The MSBuild format is handled by collecting every `Include` attribute anywhere
                // in the document, whatever element it sits on.
                XmlNodeList fileAttributes = projFile.SelectNodes("//@Include");

                /* VS2010 Specific*/
                foreach (XmlNode node in fileAttributes)
                {
                    if (node.NodeType == XmlNodeType.Attribute)
                    {
                        try
                        {
                            string filename = node.Value;

                            if (filename != "")
                            {
                                referencedFiles.Add(filename);
                            }
                        }
                        catch (XmlException)
                        {
                 
                        }
                    }
                }
            }

            projFileReader.Close();

            return referencedFiles;
        }

        /*Retrieve infomation about the project such as module type and binary type*/
        private void GetProjectInfo(string targetDir, string sProjectFilePath, ImportType importType,
            ref BinaryFormat binaryFormat, ref ModuleType moduleType, string sLogFilePath, string sMakefilePath)
        {
            // Sets binary format and module type through `ref`. For VC projects a referenced app
            // or module generator source decides first; otherwise files under the target are
            // inspected. Makefile imports go straight to inspecting files.
            if (importType == ImportType.VCProject)
            {
                if (Directory.Exists(targetDir))
                {
                    ArrayList referencedFiles = GetProjectFileReferences(sProjectFilePath);

                    /* Handle AEEMODGEN.C case first we dont need to check import type or name, it will always be .mod  */
                    bool modulGenFound = false, appGenFound = false;

                    /* Determine binary Format by analyzing content of source in .vcproj file*/
                    foreach (object o in referencedFiles)
                    {
                        string filePath = o.ToString();
                        // A referenced app generator source settles it as an application in MOD
                        // format, and the method returns at once.
                        if (filePath.ToUpper().EndsWith("AEEAPPGEN.C"))
                        {
                            binaryFormat = BinaryFormat.MOD;
                            moduleType = ModuleType.Application;
                            return;
                        }
                        else if (filePath.ToUpper().EndsWith("AEEMODGEN.C"))
                        {
                            // A module generator source marks an extension in MOD format, but
                            // scanning goes on in case an app generator appears later.
                            modulGenFound = true;
                            if (!appGenFound) { binaryFormat = BinaryFormat.MOD; moduleType = ModuleType.Extension; }
                        }
                    }

                    // Only when neither generator source is referenced are the marker XML files
                    // and the .cif contents examined.
                    if (!appGenFound && !modulGenFound)
                    {
                        /* Determine binary type by analyzing source in workspace */
                        moduleType = GetModuleType(targetDir, sLogFilePath);
                        binaryFormat = GetBinaryTypeFromCifFile(targetDir, sLogFilePath);
                    }
                }
                else
                {
                    // A missing target folder for a VC project is recorded, logged and thrown.
                    string errMsg = Resources.E_TargetDirDoesntExist;
                    _ImportErrorsList.Add(errMsg);
                    File.AppendAllText(sLogFilePath, errMsg + Environment.NewLine);
                   throw new Exception(errMsg);
                }
                
            }
            else if (importType == ImportType.MakefileProject)
            {
                if (File.Exists(sMakefilePath))
                {
                    moduleType = GetModuleType(targetDir, sLogFilePath);
                    binaryFormat = GetBinaryTypeFromCifFile(targetDir, sLogFilePath);
                }
                else
                {
                    /* If we didnt find a makefile or a project file, assume it is M.O.D */
                    string errStr = Resources.W_NoMakefileOrProjFound;
                    // Without a makefile on disk, the warning is recorded and logged, and the
                    // defaults of MOD application are set explicitly.
                    _ImportErrorsList.Add(errStr);
                    File.AppendAllText(sLogFilePath, errStr + Environment.NewLine);
                    binaryFormat = BinaryFormat.MOD;
                    moduleType = ModuleType.Application;
                }
            }

         }

        private ModuleType GetModuleType(string sourceFolder, string sLogFilePath)
        {
            // Marker files decide test module types, in a fixed order: OAT, CTF, CTF applet, UT.
            // If several exist, the first one in that order wins.
            if (Directory.Exists(sourceFolder))
            {
                if (!sourceFolder.EndsWith("\\"))
                    sourceFolder = sourceFolder.Replace("/", "\\") + "\\";

                if (File.Exists(sourceFolder + "OATModule.xml"))
                {
                    return ModuleType.OAT;
                }
                else if (File.Exists(sourceFolder + "CTFModule.xml"))
                {
                    return ModuleType.CTF;
                }
                else if (File.Exists(sourceFolder + "CTFAppletModule.xml"))
                {
                    return ModuleType.CTFA;
                }
                else if (File.Exists(sourceFolder + "UTModule.xml"))
                {
                    return ModuleType.UITF;
                }
            }

            // With no marker file, the type is taken from the first .cif file found.
            return GetModuleTypeFromCifFile(sourceFolder, sLogFilePath);
        }
        /*helper function to determine binary type*/
        private BinaryFormat GetBinaryTypeFromCifFile(string sourcePath, string sLogFilePath)
        {
            ArrayList fileList = new ArrayList();
            // The exclusions only match when `sourcePath` ends in a backslash, since "Backup" is
            // appended directly. The target folders passed here do.
            fileList = GetAllFiles(sourcePath, fileList, sourcePath + "Backup" + ";" + sourcePath + "BrewMPTemp");

            foreach (object obj in fileList)
            {
                string filePath = obj.ToString();

                /* This needs to be first since .mfx is legacy for .mf1.
                 * If there are any .mfx files then it is not mod1*/
                if (filePath.ToLower().EndsWith(".mfx"))
                {
                    // Any .mfx file seen before a .cif file forces MOD format.
                    return BinaryFormat.MOD;
                }
                else if (filePath.ToLower().EndsWith(".cif"))
                {
                    // The first .cif file decides: a non-empty "serviceid" or "newfunc" symbol
                    // means MOD1, otherwise MOD.
                    if (BrewProjectCommon.GetSymbolValue(filePath, "serviceid") != "")
                        return BinaryFormat.MOD1;
                    else if (BrewProjectCommon.GetSymbolValue(filePath, "newfunc") != "")
                        return BinaryFormat.MOD1;

                    /* If we didnt find a service id or a new func we must be mod*/
                    return BinaryFormat.MOD;
                }
            }

            // With no .mfx or .cif file at all, a warning is recorded and logged and MOD is
            // assumed.
            string errMsg = Resources.W_UnableToDetermineBinaryType;
            _ImportErrorsList.Add(errMsg);
            File.AppendAllText(sLogFilePath, errMsg + Environment.NewLine);

            /* If we cant find any cif/mfx files assume it is M.O.D*/
            return BinaryFormat.MOD;
        }

        private ModuleType GetModuleTypeFromCifFile(string sourcePath, string sLogFilePath)
        {
            // Uses the same exclusions as the binary format scan.
            ArrayList fileList = new ArrayList();
            fileList = GetAllFiles(sourcePath, fileList, sourcePath + "Backup" + ";" + sourcePath + "BrewMPTemp");

            foreach (object obj in fileList)
            {
                string filePath = obj.ToString();

                // The first .cif file decides: a non-empty "appletid" means an application,
                // anything else an extension.
                if (filePath.ToLower().EndsWith(".cif"))
                {
                    /* Supporting App and Ext projects only*/
                    if (BrewProjectCommon.GetSymbolValue(filePath, "appletid") != "")
                        return ModuleType.Application;

                    return ModuleType.Extension;
                }
            }

            // With no .cif file, a warning is recorded and logged and the method falls back to an
            // application.
            string errMsg = Resources.W_UnableToDetermineProjType;
            _ImportErrorsList.Add(errMsg);
            File.AppendAllText(sLogFilePath, errMsg + Environment.NewLine);

            /* If there are no cif files, we cant determine afterall*/
            return ModuleType.Application;
        }

        /* Determines if the source is a .vcproj, a makefile, or .c sources, and sets up the projFile string to appropriately as well
         * as the the importType */
        private ImportType GetImportTypeAndProject(string sourceDir, string targetDir, string logFilePath,
            ref string projectFilePath, ref string projectFileName, ref string makeFilePath)
        {
             // Scans the top level of the source folder. A project file makes it a VC-project
             // import; otherwise a makefile or .c or .cpp file makes it a makefile import. It
             // fills in target project path, name and makefile path through `ref`, logs what was
             // found, and throws when nothing usable exists.
             ImportType importType = ImportType.UnDefined;

            bool bFoundProject = false, bFoundMake = false;
            string srcProject = null, srcMakefile = null;

            if (Directory.Exists(sourceDir))
            {
                string[] fileNames = Array.ConvertAll(Directory.GetFiles(sourceDir), f => f.Replace("\\/", "\\").Replace('/', '\\'));

                foreach (string file in fileNames)
                {
                    /* found vcproj assume that the makefile also exists (although not necessarily true).
                     * there is a makefile generated when building BREW projects from VS.
                     */
                    if (file.ToLower().EndsWith(".vcproj") || file.ToLower().EndsWith(".vcxproj"))
                    {
                        // The project path points into the target folder, where the copy will be.
                        // Importing "C:\src\app\app.vcproj" into "C:\ws\app\" gives
                        // "C:\ws\app\app.vcproj".
                        srcProject = file;
                        bFoundProject = true;
                        projectFileName = Path.GetFileNameWithoutExtension(file);
                        projectFilePath = targetDir + Path.GetFileName(file);
                        importType = ImportType.VCProject;
                        /* continue to look through other files anyway to find info about other
                         * target types currently unused.
                         */
                        if (bFoundMake)
                            break;
                    }
                    else if (file.ToLower().EndsWith(".mak") || file.ToLower().EndsWith("\\makefile") ||
                        file.ToLower().EndsWith(".c") || file.ToLower().EndsWith(".cpp"))
                    {
                        // A project file found earlier keeps its name. Otherwise the project is
                        // named after the folder, so "C:\src\app\main.c" gives "app", and the path
                        // becomes "<target>app.vcproj", or ".vcxproj" for VS2010.
                        if (importType != ImportType.VCProject)
                        {
                            // get project name from FOLDER name not file name! so multiple
                            // BREW .c files can be imported as a folder.
                            string sLastDir = file.Substring(0, file.LastIndexOf("\\"));
                            sLastDir = sLastDir.Substring(sLastDir.LastIndexOf("\\") + 1);
                            projectFileName = sLastDir;
                            if (_IDEVersion == IDEVersion.VS2005 || _IDEVersion == IDEVersion.VS2008)
                            {
                                projectFilePath = targetDir + projectFileName + ".vcproj";
                            }
                            else
                            {
                                projectFilePath = targetDir + projectFileName + ".vcxproj";
                            }
                            importType = ImportType.MakefileProject;
                        }

                        // The makefile path keeps the file's own name inside the target.
                        // "C:\src\app\Makefile" gives "C:\ws\app\Makefile".
                        if (file.ToLower().EndsWith(".mak") || file.ToLower().EndsWith("\\makefile"))
                        {
                            srcMakefile = file;
                            bFoundMake = true;
                            /* Consider this a makefile project and create .vcproj file from makefile*/
                            makeFilePath = targetDir + Path.GetFileName(file);
                        }

                        // The loop ends as soon as both a project file and a makefile have been
                        // seen, in either order.
                        if (bFoundProject)
                        {
                            /* a project file was found in this directory so break from the loop */
                            break;
                        }
                    }
                }

                // The log records which project file and makefile were used.
                if (!String.IsNullOrEmpty(srcProject))
                {
                    File.AppendAllText(logFilePath, Resources.ProjectFileWasFound + srcProject + Environment.NewLine);
                }
                if (!String.IsNullOrEmpty(srcMakefile))
                {
                    File.AppendAllText(logFilePath, Resources.MakefileWasFound + srcMakefile + Environment.NewLine);
                    // copy makefile to target directory if it exists in this 'project'
                    // this is required so that their dependencies file can be found! (controversial).
                    string sTargetMakefile = targetDir.TrimEnd(new char[] { '\\' }) + "\\" + projectFileName + ".mak";
                    if (!File.Exists(sTargetMakefile))
                    {
                        File.Copy(srcMakefile, sTargetMakefile);
                    }
                }
                
                File.AppendAllText(logFilePath, Environment.NewLine);

                // With no makefile found, the default is "<name>.mak" beside the project.
                // "C:\ws\app\app.vcproj" gives "C:\ws\app\app.mak".
                if (importType == ImportType.VCProject || importType == ImportType.MakefileProject )
                {
                    if (string.IsNullOrEmpty(makeFilePath))
                    {
                        makeFilePath = targetDir + Path.GetFileNameWithoutExtension(projectFilePath) + ".mak";
                    }
                }
                else
                {
                    /* If we dont find any project, makefile, or c source file get out. */
                    string errMsg = Resources.E_NoProjMakeFileOrSrcFileFound + Environment.NewLine + "\t" + sourceDir;

                    // An undefined import type is logged and recorded before throwing, so the
                    // per-folder log explains the failure.
                    File.AppendAllText(logFilePath, errMsg + Environment.NewLine);
                    _ImportErrorsList.Add(errMsg);

                    importType = ImportType.UnDefined;
                    throw new Exception(errMsg);
                }
            }
            else
            {
                /* The source location specified does not exist */
                string errMsg = Resources.E_SrcDirDoesntExist;

                // A missing source folder is logged to the log created for this target, then
                // thrown.
                File.AppendAllText(logFilePath, errMsg + Environment.NewLine);
                _ImportErrorsList.Add(errMsg);
                importType = ImportType.UnDefined;

                throw new Exception(errMsg);
            }

            return importType;
        }

        /// <summary>
        /// Recursively copies a folder tree into the target. Suffixes in `excludeList` are skipped,
        /// and "Debug" and "Release" subfolders are skipped along with the workspace root itself.
        /// Existing files are only replaced after "Yes to all", or after a prompt when
        /// `_okToOverwriteFiles` allows one. The `ref` flags keep those answers across the whole
        /// recursion.
        /// </summary>
        private void CopyDirectory(string sSourceDir, string sTargetDir, string excludeList, ref bool overwriteAllFiles, ref bool cancel)
        {
            String[] fileNames = Directory.GetFiles(sSourceDir);
            // Separators are normalised so subfolder names can be compared and split on
            // backslashes.
            String[] subDirs = Array.ConvertAll(Directory.GetDirectories(sSourceDir), d => d.Replace("\\/", "\\").Replace('/', '\\'));
            string[] excludeFileTypes = excludeList.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            /* The directory that we check for .mif files */
            string mifSearchDir = sSourceDir;
            // The folder name is only extracted when the path ends with a backslash. For example,
            // "C:\src\app\" gives "app".
            string sourceDirName = sSourceDir;

            if (sourceDirName.EndsWith("\\"))
            {
                sourceDirName = sourceDirName.Substring(0, sourceDirName.Length - 1);
                sourceDirName = sourceDirName.Substring(sourceDirName.LastIndexOf("\\") + 1);
            }

            if (!Directory.Exists(sTargetDir))
            {
                Directory.CreateDirectory(sTargetDir);
            }

            /* We only copy .mif files that reside within an inc folder. */
            if(mifSearchDir.EndsWith("\\"))
            {
                mifSearchDir = mifSearchDir.Substring(0, mifSearchDir.Length - 1);
            }

            if (mifSearchDir.Contains("\\"))
            {
                // The .mif file is searched in the parent folder. "C:\src\app\" is searched as
                // "C:\src", looking for "app.mif".
                mifSearchDir = mifSearchDir.Substring(0, mifSearchDir.LastIndexOf("\\"));
                string[] mifFileNames = Directory.GetFiles(mifSearchDir);

                foreach (string mifFile in mifFileNames)
                {
                    string sourceFileName = mifFile;

                    /* Only copy the mif file if it is an inc folder. */
                    if(sourceFileName.ToLower().EndsWith(".mif"))
                    {
                        // Only the .mif named after the folder being copied is taken, and only the
                        // first match.
                        if(Path.GetFileName(sourceFileName).ToLower() == sourceDirName.ToLower()+".mif")
                        {

                            /* If the file already exists in target we give the user the option to overwrite. */
                            if (File.Exists(sTargetDir + Path.GetFileName(sourceFileName)))
                            {
                                // After "Yes to all", existing .mif files are replaced without
                                // asking.
                                if (overwriteAllFiles)
                                {
                                    File.SetAttributes(sTargetDir + Path.GetFileName(sourceFileName), FileAttributes.Normal);
                                    File.Copy(mifFile, sTargetDir + Path.GetFileName(sourceFileName), true);
                                }
                                else
                                {
                                    List<ImporterUI.UserChoice> messageChoices = new List<ImporterUI.UserChoice>();

                                    messageChoices.Add(ImporterUI.UserChoice.YesAll);
                                    messageChoices.Add(ImporterUI.UserChoice.Yes);
                                    messageChoices.Add(ImporterUI.UserChoice.No);
                                    messageChoices.Add(ImporterUI.UserChoice.Cancel);

                                    // When overwriting is not allowed, the existing .mif is kept
                                    // without a prompt.
                                    if(_okToOverwriteFiles)
                                    {
                                        ImporterUI.UserChoice userResponse = _importerUI.DisplayMessage(Path.GetFileName(sourceFileName) + " already exists in the target directory." +
                                        Environment.NewLine + "Would you like to overwrite using the file in the source directory?", "Overwrite File", messageChoices, ImporterUI.MessageType.Warning);

                                        if (ImporterUI.UserChoice.YesAll == userResponse)
                                        {            
                                            File.SetAttributes(sTargetDir + Path.GetFileName(sourceFileName), FileAttributes.Normal);
                                            File.Copy(sourceFileName, sTargetDir + Path.GetFileName(sourceFileName), true);
                                            overwriteAllFiles = true;
                                        }
                                        else if (ImporterUI.UserChoice.Yes == userResponse)
                                        {
                                            File.SetAttributes(sTargetDir + Path.GetFileName(sourceFileName), FileAttributes.Normal);
                                            File.Copy(sourceFileName, sTargetDir + Path.GetFileName(sourceFileName), true);
                                        }
                                        else if (ImporterUI.UserChoice.Cancel == userResponse)
                                        {
                                            // Cancel stops further prompts. Files not yet in the
                                            // target are still copied.
                                            cancel = true;
                                        }
                                    } /* End of "if(_okToOverwriteFiles)" */
                                } /* End of "if(overwriteAllFiles)" */
                            } /* End of "if (File.Exists(sTargetDir + fileName))" */
                            else
                            {
                                /* We only need the .mif file in the source. */
                                File.Copy(sourceFileName, sTargetDir + Path.GetFileName(sourceFileName), true);
                            }

                            // Copied files are made writable so that later steps can rewrite or
                            // delete them.
                            File.SetAttributes(sTargetDir + Path.GetFileName(sourceFileName), FileAttributes.Normal);
                            break;
                        }
                    }
                }
            }

            foreach (string fileName in fileNames)
            {
                bool bExcluded = false;
                /* skip over any files that should be excluded,
                 * shorter path may have a vcproj.user file that can screw up vs.net
                 */
                foreach (string type in excludeFileTypes)
                {
                    // An exclusion is a case-insensitive suffix match, so ".user" also matches
                    // "app.vcproj.user".
                    if (fileName.ToUpper().EndsWith(type.ToUpper()))
                    {
                        bExcluded = true;
                        break;
                    }
                }

                if (!bExcluded)
                {
                    /* check if the file exists but dont overwrite it*/
                    if (File.Exists(sTargetDir + Path.GetFileName(fileName)))
                    {
                        if (overwriteAllFiles)
                        {
                            // A failure to reset attributes is ignored here; the forced copy below
                            // still runs.
                            try
                            {
                                //actually there could have been multiple imports into
                                //the same src tree , all the small makefiles
                                File.SetAttributes(sTargetDir + Path.GetFileName(fileName), FileAttributes.Normal);
                                
                            }
                            catch (Exception exception)
                            {
                                string exceptionText = exception.Message;
                            }
                            File.Copy(fileName, sTargetDir + Path.GetFileName(fileName), true);
                        }
                         else if (!cancel && _okToOverwriteFiles)
                        {
                            /* ask user if the file can be overwritten */
                            List<ImporterUI.UserChoice> messageChoices = new List<ImporterUI.UserChoice>();
                            
                            messageChoices.Add(ImporterUI.UserChoice.YesAll);
                            messageChoices.Add(ImporterUI.UserChoice.Yes);
                            messageChoices.Add(ImporterUI.UserChoice.No);
                            messageChoices.Add(ImporterUI.UserChoice.Cancel);

                            // The user can overwrite this file, overwrite all following files,
                            // skip it, or cancel further prompts.
                            ImporterUI.UserChoice userResponse = _importerUI.DisplayMessage(Path.GetFileName(fileName) + " already exists in the target directory." +
                                Environment.NewLine + "Would you like to overwrite using the file in the source directory?", "Overwrite File", messageChoices, ImporterUI.MessageType.Warning);


                            if (ImporterUI.UserChoice.YesAll == userResponse)
                            {
                                File.SetAttributes(sTargetDir + Path.GetFileName(fileName), FileAttributes.Normal);
                                File.Copy(fileName, sTargetDir + Path.GetFileName(fileName), true);
                                overwriteAllFiles = true;
                            }
                            else if (ImporterUI.UserChoice.Yes == userResponse)
                            {
                                File.SetAttributes(sTargetDir + Path.GetFileName(fileName), FileAttributes.Normal);
                                File.Copy(fileName, sTargetDir + Path.GetFileName(fileName), true);
                            }
                            else if (ImporterUI.UserChoice.Cancel == userResponse)
                            {
                                cancel = true;
                            }
                        }
                    }
                    else
                    {
                        /* the file didnt exist*/
                        File.Copy(fileName, sTargetDir + Path.GetFileName(fileName), true);
                    }

                    // Every copied or skipped existing file is made writable at the end.
                    File.SetAttributes(sTargetDir + Path.GetFileName(fileName), FileAttributes.Normal);
                }
            }

            foreach (string subDir in subDirs)
            {
                string upperSubDir = subDir.ToUpper();
                // A subfolder equal to the workspace root is skipped, which stops the copy from
                // recursing into its own output. Copying "C:\src\" into "C:\src\ws\" skips the
                // folder "C:\src\ws".
                string upperTargetDir = _sTargetDirectory.ToUpper();

                if (!upperSubDir.EndsWith("\\"))
                    upperSubDir += "\\";

                if (!upperTargetDir.EndsWith("\\"))
                    upperTargetDir += "\\";

                /* Don't do subdirectory copies for the .mak Debug or Release directories */
                if (upperSubDir != upperTargetDir)
                {
                    string sSubDir = subDir;
                    string sLast = "";

                    if (sSubDir.EndsWith("\\"))
                        sSubDir = sSubDir.Substring(0, sSubDir.Length - 1);

                    sLast = sSubDir.Substring(sSubDir.LastIndexOf("\\") + 1);

                    // "Debug" and "Release" subfolders are skipped case-insensitively. Every other
                    // subfolder is copied into "<target><name>\" with the same flags.
                    if (sLast.ToUpper() != "DEBUG" && sLast.ToUpper() != "RELEASE")
                        CopyDirectory(subDir, sTargetDir + sLast + "\\", excludeList, ref overwriteAllFiles, ref cancel);
                }
            }
        }

        /* finds external file references in project and copies over it
        * and sets the project to point to the local file */
        private void CopyFilesOutsideDirectory(string sProjectFilePath, string sLogFilePath)
        {
            // Copies files that a project references outside its folder into the project folder,
            // and rewrites each reference to the local copy. References through the two SDK
            // variables and "..\" paths are handled. Files that cannot be found are logged as
            // warnings.
            bool madeChange = false;
            // The project's own folder, with a trailing backslash. For example,
            // "C:\ws\app\app.vcproj" gives "C:\ws\app\".
            string solutionRootDir = sProjectFilePath.Substring(0, sProjectFilePath.LastIndexOf("\\") + 1);

            XmlDocument projFile = new XmlDocument();
            projFile.XmlResolver = null;
            StreamReader projFileReader = new StreamReader(sProjectFilePath);
            
            try { projFile.Load(projFileReader); } finally { projFileReader.Close(); }
            XmlNode rootNode = projFile.ChildNodes[1]; //ignore the XML declaration

            // In the older project format, `RelativePath` on `File` elements is examined and
            // rewritten as ".\<name>".
            if (rootNode.NodeType == XmlNodeType.Element && rootNode.Name == "VisualStudioProject")
            {
                XmlNodeList fileNodes = projFile.GetElementsByTagName("File");

                /* add all the files referenced in the .vcproj file */
                /* VS2005 specific*/
                foreach (XmlNode node in fileNodes)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        foreach (XmlAttribute attrib in node.Attributes)
                        {
                            /* manipulate the RelativePath Attribute, since we only care about this one.*/
                            if (attrib.Name == "RelativePath")
                            {
                                string path = attrib.Value;
                                /* Is the reference relative to the BREWDIR(there shouldnt be a $(BREWROOT) variable any more but just in case)*/
                                if (path.ToUpper().StartsWith("$(BREWMPSDK)"))
                                {
                                    string brew_mp_sdk = Environment.GetEnvironmentVariable("BREWMPSDK");
                                    if (brew_mp_sdk != null)
                                    {
                                        // 12 is the length of "$(BREWMPSDK)". With `BREWMPSDK` set
                                        // to "C:\sdk", "$(BREWMPSDK)\src\a.c" resolves to
                                        // "C:\sdk\src\a.c".
                                        int strippingSDKLabelLength = 12;
                                        string actualBrewFilePath = brew_mp_sdk + path.Substring(strippingSDKLabelLength);

                                        if (File.Exists(actualBrewFilePath))
                                        {
                                            // The file is copied with overwrite beside the project
                                            // and the attribute becomes ".\a.c". This marks the
                                            // document for saving.
                                            File.Copy(actualBrewFilePath, solutionRootDir + Path.GetFileName(actualBrewFilePath), true);
                                            attrib.Value = ".\\" + Path.GetFileName(actualBrewFilePath);
                                            madeChange = true;
                                        }
                                        else
                                        {
                                            string errStr = Resources.W_FileDoesntExist + path;
                                            _ImportErrorsList.Add(errStr);
                                            File.AppendAllText(sLogFilePath, errStr + Environment.NewLine);
                                        }
                                    }
                                    else
                                    {
                                        // When the variable is undefined, nothing is copied and a
                                        // warning names both the variable and the reference.
                                        string errStr = Resources.W_EnvVarDoesntExist + "$(BREWMPSDK)." + Environment.NewLine + "    " + Resources.UnableToFindFile + " " + path;
                                        _ImportErrorsList.Add(errStr);
                                        File.AppendAllText(sLogFilePath, errStr + Environment.NewLine);
                                    }
                                }
                                else if (path.ToUpper().StartsWith("$(BREWDIR)"))
                                {
                                    string brew_dir = Environment.GetEnvironmentVariable("BREWDIR");
                                    if (brew_dir != null)
                                    {
                                        // 10 is the length of "$(BREWDIR)", so the rest of the
                                        // reference is appended to the variable's value.
                                        int strippingSDKLabelLength = 10;
                                        string actualBrewFilePath = brew_dir + path.Substring(strippingSDKLabelLength);

                                        if (File.Exists(actualBrewFilePath))
                                        {
                                            File.Copy(actualBrewFilePath, solutionRootDir + Path.GetFileName(actualBrewFilePath), true);
                                            attrib.Value = ".\\" + Path.GetFileName(actualBrewFilePath);
                                            madeChange = true;
                                        }
                                        else
                                        {
                                            string errStr = Resources.W_FileDoesntExist + path;
                                            _ImportErrorsList.Add(errStr);
                                            File.AppendAllText(sLogFilePath, errStr + Environment.NewLine);
                                        }
                                    }
                                    else
                                    {
                                        string errStr = Resources.W_EnvVarDoesntExist + "$(BREWDIR)." + Environment.NewLine + "    " + Resources.UnableToFindFile + " " + path;
                                        _ImportErrorsList.Add(errStr);
                                        File.AppendAllText(sLogFilePath, errStr + Environment.NewLine);
                                    }
                                }
                                /* Is the reference relative to the SOLUTION DIR*/
                                else if (path.StartsWith("..\\"))
                                {
                                    if (File.Exists(solutionRootDir + path))
                                    {
                                        File.Copy(solutionRootDir + path, solutionRootDir + path.Substring(path.LastIndexOf("\\") + 1), true);
                                        attrib.Value = ".\\" + Path.GetFileName(solutionRootDir + path);
                                        madeChange = true;
                                    }
                                    else
                                    {
                                        string errStr = Resources.W_FileDoesntExist + solutionRootDir + path;
                                        _ImportErrorsList.Add(errStr);
                                        File.AppendAllText(sLogFilePath, errStr + Environment.NewLine);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /* VS2010*/
            else if (rootNode.NodeType == XmlNodeType.Element && rootNode.Name == "Project")
            {
                // In the MSBuild format, every `Include` attribute is examined. Rewritten values
                // are bare file names, without the ".\" prefix.
                XmlNodeList fileAttributes = projFile.SelectNodes("//@Include");

                /* VS2010 specific*/
                foreach (XmlNode node in fileAttributes)
                {
                    if (node.NodeType == XmlNodeType.Attribute)
                    {

                        string path = node.Value;
                        /* Is the reference relative to the BREWDIR(there shouldnt be a $(BREWROOT) variable any more but just in case)*/
                        if (path.ToUpper().StartsWith("$(BREWMPSDK)"))
                        {
                            string brew_mp_sdk = Environment.GetEnvironmentVariable("BREWMPSDK");
                            if (brew_mp_sdk != null)
                            {
                                int strippingSDKLabelLength = 12;
                                string actualBrewFilePath = brew_mp_sdk + path.Substring(strippingSDKLabelLength);

                                if (File.Exists(actualBrewFilePath))
                                {
                                    File.Copy(actualBrewFilePath, solutionRootDir + Path.GetFileName(actualBrewFilePath), true);
                                    node.Value = Path.GetFileName(actualBrewFilePath);
                                    madeChange = true;
                                }
                                else
                                {
                                    string errStr = Resources.W_FileDoesntExist + path;
                                    _ImportErrorsList.Add(errStr);
                                    File.AppendAllText(sLogFilePath, errStr + Environment.NewLine);
                                }
                            }
                            else
                            {
                                string errStr = Resources.W_EnvVarDoesntExist + "$(BREWMPSDK)." + Environment.NewLine + "    " + Resources.UnableToFindFile + " " + path;
                                _ImportErrorsList.Add(errStr);
                                File.AppendAllText(sLogFilePath, errStr + Environment.NewLine);
                            }
                        }
                        else if (path.ToUpper().StartsWith("$(BREWDIR)"))
                        {
                            string brew_dir = Environment.GetEnvironmentVariable("BREWDIR");
                            if (brew_dir != null)
                            {
                                int strippingSDKLabelLength = 10;
                                string actualBrewFilePath = brew_dir + path.Substring(strippingSDKLabelLength);

                                if (File.Exists(actualBrewFilePath))
                                {
                                    File.Copy(actualBrewFilePath, solutionRootDir + Path.GetFileName(actualBrewFilePath), true);
                                    node.Value = Path.GetFileName(actualBrewFilePath);
                                    madeChange = true;
                                }
                                else
                                {
                                    string errStr = Resources.W_FileDoesntExist + path;
                                    _ImportErrorsList.Add(errStr);
                                    File.AppendAllText(sLogFilePath, errStr + Environment.NewLine);
                                }
                            }
                            else
                            {
                                string errStr = Resources.W_EnvVarDoesntExist + "$(BREWDIR)." + Environment.NewLine + "    " + Resources.UnableToFindFile + " " + path;
                                _ImportErrorsList.Add(errStr);
                                File.AppendAllText(sLogFilePath, errStr + Environment.NewLine);
                            }
                        }
                        /* Is the reference relative to the SOLUTION DIR*/
                        else if (path.StartsWith("..\\"))
                        {
                            if (File.Exists(solutionRootDir + path))
                            {
                                File.Copy(solutionRootDir + path, solutionRootDir + path.Substring(path.LastIndexOf("\\") + 1), true);
                                node.Value = Path.GetFileName(solutionRootDir + path);
                                madeChange = true;
                            }
                            else
                            {
                                string errStr = Resources.W_FileDoesntExist + solutionRootDir + path;
                                _ImportErrorsList.Add(errStr);
                                File.AppendAllText(sLogFilePath, errStr + Environment.NewLine);
                            }
                        }
                    }
                }
            }

            projFileReader.Close();

            /* Only resave the project file if we made a change  to it.*/
            if (madeChange)
            {
                // The project file is rewritten only when at least one reference changed, so
                // unchanged files keep their timestamps and formatting.
                projFile.Save(sProjectFilePath);
            }
        }

        private string CreateLogFile(string sourceDir, string targetDir)
        {
            // Each target folder gets its own "import.log". The file is replaced on every import.
            string sLogFilePath = targetDir + "import.log";

            _importerUI.DisplayStatus("Creating log file at:" + Environment.NewLine + "\t'" + sLogFilePath + "'", _progressDisplayControl);

            // An existing log is made writable and deleted so the header below starts a fresh
            // file.
            if (File.Exists(sLogFilePath))
            {
                File.SetAttributes(sLogFilePath, FileAttributes.Normal);
                File.Delete(sLogFilePath);
            }

            string logHeader = Resources.ImportWizardLogHeader + Environment.NewLine +
            "--------------------------" + Environment.NewLine +
            Environment.NewLine +
            Resources.SrcLocation + sourceDir + Environment.NewLine;

            // The target line is written only when the workspace root is set, but it shows the
            // per-folder target.
            if (!string.IsNullOrEmpty(TargetLocation))
            {
                logHeader += Resources.TrgtLocation + targetDir + Environment.NewLine;
            }

            logHeader += Resources.SelectedPlatformVersion + PlatformVersion + Environment.NewLine;

            File.WriteAllText(sLogFilePath, logHeader);

            return sLogFilePath;
        }

        /// <summary>
        /// Writes a project file from a resource template chosen by module type, binary format and
        /// IDE version, and adds it to the solution. It then adds every source, header and resource
        /// file under the target, skipping the backup folders, into the standard filters.
        /// </summary>
        private void CreateProject(string sProjectFilePath, string sProjectFileName, string sourceDir, string sTargetDir, ModuleType moduleType, BinaryFormat binaryFormat)
        {
            Project p = null;
            String fileContent = "";

            _importerUI.DisplayStatus("Creating project file:" + Environment.NewLine + "\t'" + sProjectFilePath + "'", _progressDisplayControl);

            // Any existing project file is deleted first, because the template is written with
            // `AppendAllText`.
            if (File.Exists(sProjectFilePath))
            {
                File.SetAttributes(sProjectFilePath, FileAttributes.Normal);
                File.Delete(sProjectFilePath);
            }

            // Application and extension modules pick a MOD or MOD1 template. All other module
            // types use the test-module template.
            if (moduleType == ModuleType.Application || moduleType == ModuleType.Extension)
            {
                if (binaryFormat == BinaryFormat.MOD)
                {
                    /* there are from from the VS2005 plugin.*/
                    if (_IDEVersion == IDEVersion.VS2005){
                        fileContent = Resources.MOD_TEMPLATE.Replace("%PROJNAME%", sProjectFileName);
                    }
                    else if (_IDEVersion == IDEVersion.VS2008){
                        fileContent = Resources.MOD_TEMPLATE_VS2008.Replace("%PROJNAME%", sProjectFileName);
                    }
                    else if (_IDEVersion == IDEVersion.VS2010){
                        fileContent = Resources.MOD_TEMPLATE_VS2010.Replace("%PROJNAME%", sProjectFileName);
                    }
                }
                else
                {
                    if (_IDEVersion == IDEVersion.VS2005){
                        fileContent = Resources.MOD1_TEMPLATE.Replace("%PROJNAME%", sProjectFileName);
                    }
                    else if (_IDEVersion == IDEVersion.VS2008){
                        fileContent = Resources.MOD1_TEMPLATE_VS2008.Replace("%PROJNAME%", sProjectFileName);
                    }
                    else if (_IDEVersion == IDEVersion.VS2010){
                        fileContent = Resources.MOD1_TEMPLATE_VS2010.Replace("%PROJNAME%", sProjectFileName);
                    }
                }
            }
            else
            {   
                /* OAT and Other test module contain test specific definition in their project file*/
                /* The project file is for visual studio version 8 (2005)*/
                if (_IDEVersion == IDEVersion.VS2005)
                {
                    fileContent = Resources.TESTMOD_TEMPLATE.Replace("%PROJNAME%", sProjectFileName);
                }
                else if (_IDEVersion == IDEVersion.VS2008) /* This is for VS2008 */
                {
                    fileContent = Resources.TESTMOD_TEMPLATE_VS2008.Replace("%PROJNAME%", sProjectFileName);
                }
                else if (_IDEVersion == IDEVersion.VS2010)
                {
                    fileContent = Resources.TESTMOD_TEMPLATE_VS2010.Replace("%PROJNAME%", sProjectFileName);
                }

                /* Setup the test module type in the project file. */
                fileContent = fileContent.Replace("%MODTYPE%", moduleType.ToString());
            }
            // Each generated project gets a new GUID in the hyphenated "D" format, so projects
            // made from the same template do not collide in one solution.
            fileContent = fileContent.Replace("%RANDOM_GUID%", System.Guid.NewGuid().ToString("D"));

            File.AppendAllText(sProjectFilePath, fileContent);

            // If the solution already contains a project at this path, the method returns after
            // rewriting the file. No files are added and nothing is saved.
            Projects projs = _solution.Projects;
            foreach (Project proj in projs)
            {
                if (proj.FullName.ToUpper() == sProjectFilePath.ToUpper())
                {
                    return;
                }
            }
            VCProject newVcProj = null;

            // Adds the project to the open solution without closing it.
            p = _solution.AddFromFile(sProjectFilePath, false);

            newVcProj = p.Object as VCProject;
            ArrayList fileList = new ArrayList();

            /* add all the files in target to the project */
            fileList = GetAllFiles(sTargetDir, fileList, sTargetDir + "Backup" + ";" + sTargetDir + "BrewMPTemp");

            /* Get file references for each type. */
            IVCCollection vcFilters = (IVCCollection)newVcProj.Filters;
            // Existing filters are found by case-insensitive name. Any that are missing are
            // created with their extension lists.
            VCFilter sourceFilter = null, headerFilter = null, resourceFilter = null;

            /* find appropriate resource filters */
            foreach (object filterObj in vcFilters)
            {
                VCFilter filter = (VCFilter)filterObj;
                if (filter.Name.ToUpper() == "SOURCE FILES")
                {
                    sourceFilter = filter;
                }
                else if (filter.Name.ToUpper() == "HEADER FILES")
                {
                    headerFilter = filter;
                }
                else if (filter.Name.ToUpper() == "RESOURCE FILES")
                {
                    resourceFilter = filter;
                }
            }

            if (sourceFilter == null)
            {
                sourceFilter = (VCFilter)newVcProj.AddFilter("Source Files");
                sourceFilter.Filter = "c;cpp;idl";
            }

            if (headerFilter == null)
            {
                headerFilter = (VCFilter)newVcProj.AddFilter("Header Files");
                headerFilter.Filter = "h;bid;brh";
            }

            if (resourceFilter == null)
            {
                resourceFilter = (VCFilter)newVcProj.AddFilter("Resource Files");
                resourceFilter.Filter = "cif;car;ico;png;bmp;gif;jpg;jpeg";
            }

            foreach (object file in fileList)
            {
                string filename = file.ToString();

                // Files are added only for these source, header and resource extensions. Anything
                // else under the target stays out of the project.
                if (filename.ToLower().EndsWith(".c") || filename.ToLower().EndsWith(".cpp") || filename.ToLower().EndsWith(".h") 
                || filename.ToLower().EndsWith(".idl") || filename.ToLower().EndsWith(".car") || filename.ToLower().EndsWith(".cif") 
                || filename.ToLower().EndsWith(".ico") || filename.ToLower().EndsWith(".png") || filename.ToLower().EndsWith(".bmp") 
                || filename.ToLower().EndsWith(".jpg") || filename.ToLower().EndsWith(".jpeg") || filename.ToLower().EndsWith(".gif")
                || filename.ToLower().EndsWith(".brh") || filename.ToLower().EndsWith(".bid"))
                {
                    newVcProj.AddFile(filename);
                }
            }

            // Saves once after all files are added.
            newVcProj.Save();
        }

        /* Only PVS Has order dependent packages so we need a default package for testing.*/
        private string GetTestModuleDefaultPackageXmlData(string sourceDir, string targetDir)
        {
            // Builds a default package XML for a test module from the files in
            // "<bin>\Win32_Debug\mod\<module>". Any file the lookup cannot find leaves it
            // returning an empty string.
            string defaultPackageXMLData = "";
            char[] trimChars = { '\\' };
            // The bin folder is expected two levels above the module source. "...\src\app\" gives
            // "...\src\app\..\..\bin".
            string binDir = sourceDir.Trim(trimChars) + "\\..\\..\\bin";

            ArrayList allFiles = new ArrayList();

            /* Start out trying to find all the source files so we can differentiate between ones not in this dir */
            allFiles = GetAllFiles(sourceDir, allFiles, "");

            /* at this point bin folder should exist, but if hasn't been built system will deadlock, so
             * we need to check if dir doesnt exist,
             * then create it by running the .brewmp file(if it exists) in the directory
            */
            if (!Directory.Exists(binDir))
            {
                string modPath = sourceDir.Trim(trimChars) + "\\..\\..\\mod";

                // When neither bin nor mod exists, the code tries to extract the first
                // "*_Win32_Debug.brewmp" package from the target's "package" folder.
                if (!Directory.Exists(modPath))
                {
                    /* <Bin> and <Mod> directories doesn't exist try running package file extractor to extract the them.*/
                    string packageDir = targetDir.Trim(trimChars) + "\\package";

                    if (Directory.Exists(packageDir))
                    {
                        string[] testPackagePaths = Directory.GetFiles(packageDir, "*_Win32_Debug.brewmp");

                        string destination = targetDir.Trim(trimChars) + "\\..\\..\\bin\\Win32_Debug\\mod";

                        if (testPackagePaths.Length > 0)
                        {
                            /* Destination directory doesn't exist create it */
                            if (!Directory.Exists(destination))
                            {
                                Directory.CreateDirectory(destination);
                            }

                            // A zero result means extraction succeeded, and bin is then looked for
                            // relative to the target. Any other result returns an empty package.
                            int result = RunPackageExtractor(testPackagePaths[0], destination);

                            /* If we generated mod then the bin directory will exist, otherwise it wont, which
                             * means we fail to generate or the BREWMP_PACKAGE_EXTRACTOR was not present for this build
                             */
                            if (result == 0)
                            {
                                binDir = targetDir.Trim(trimChars) + "\\..\\..\\bin";
                            }
                            else
                            {
                                // When the package folder exists but no package matches, bin stays
                                // the missing path. The mod folder below then does not exist, and
                                // an empty string is returned.
                                return defaultPackageXMLData;
                            }
                        }
                    }
                    else
                    {
                        /* Source location doesnt have any packages so return an empty default package */
                        return defaultPackageXMLData;
                    }
                }
                else
                {
                    /*bin doesnt exist, however the mod folder does, use this instead */
                    binDir = modPath;
                }
            }

            // For bin "C:\kit\bin" and module folder "app", the files come from
            // "C:\kit\bin\Win32_Debug\mod\app".
            string modDir = binDir.Trim(trimChars).Replace("/", "\\") + "\\Win32_Debug\\mod";
            string dirName = sourceDir.Trim(trimChars).Replace("/", "\\");
            dirName = dirName.Substring(dirName.LastIndexOf("\\") + 1);

            modDir += "\\" + dirName;

            if (Directory.Exists(modDir))
            {
                /* Start outputing a default package using all the files found in the "mod" directory */
                ArrayList testModFiles = new ArrayList();
                testModFiles = GetAllFiles(modDir, testModFiles, "");

                defaultPackageXMLData = "<Package Name=\"Default\" AddNewBrewFiles=\"True\"><IncludedFiles>";

                foreach (object fileObj in testModFiles)
                {
                    String filePath = fileObj.ToString();

                    // Each built .dll or .dll1 produces three entries: the .mif, the binary
                    // itself, and .mod or .mod1. For example, "app.dll1" gives "app.mif",
                    // "app.dll1" and "app.mod1", all under "<module>\".
                    if (filePath.ToLower().EndsWith(".dll") || filePath.ToLower().EndsWith(".dll1"))
                    {
                        string extension = ".mod";
                        string extensionLegacy = ".mif";
                        if (filePath.ToLower().EndsWith(".dll1"))
                        {
                            extension += "1";
                        }
                        defaultPackageXMLData += "<File><Name>" + Path.GetFileNameWithoutExtension(filePath) + extensionLegacy + "</Name><SrcPath>$(BuildDir)\\" + Path.GetFileNameWithoutExtension(filePath) + extensionLegacy + "</SrcPath><DestPath>" + dirName + "\\" + Path.GetFileNameWithoutExtension(filePath) + extensionLegacy + "</DestPath></File>" +
                                "<File><Name>" + Path.GetFileName(filePath) + "</Name><SrcPath>$(BuildDir)\\" + Path.GetFileName(filePath) + "</SrcPath><DestPath>" + dirName + "\\" + Path.GetFileName(filePath) + "</DestPath></File>" +
                                   "<File><Name>" + Path.GetFileNameWithoutExtension(filePath) + extension + "</Name><SrcPath>$(BuildDir)\\" + Path.GetFileNameWithoutExtension(filePath) + extension + "</SrcPath><DestPath>" + dirName + "\\" + Path.GetFileNameWithoutExtension(filePath) + extension + "</DestPath></File>";

                    }
                    else if (filePath.ToLower().EndsWith(".bar"))
                    {
                        // .bar files keep their path relative to the mod folder, with any leading
                        // ".\" removed.
                        string fileRelativePath = BrewProjectCommon.GetRelativePath(modDir,filePath);
                        if (fileRelativePath.StartsWith(".\\"))
                            fileRelativePath = fileRelativePath.Substring(2);

                        defaultPackageXMLData += "<File><Name>" + Path.GetFileName(filePath) + "</Name><SrcPath>$(BuildDir)\\" + fileRelativePath + "</SrcPath><DestPath>" + dirName + "\\" + fileRelativePath + "</DestPath></File>";
                    }
                    else if(!filePath.ToLower().EndsWith(".pdb"))
                    {
                        /* Not dlls and not .bars */
                        string fileRelativePath = Path.GetFileName(filePath);
                        // Other non-.pdb files take their path relative to the source folder when
                        // a source file with the same name exists. Otherwise the bare name is
                        // used. Their source path has no build-directory prefix.
                        foreach (object fileObj2 in allFiles)
                        {
                            string srcFilePath = fileObj2.ToString();
                            if (Path.GetFileName(srcFilePath).ToLower() == Path.GetFileName(filePath).ToLower())
                            {
                                fileRelativePath = BrewProjectCommon.GetRelativePath(sourceDir, srcFilePath);
                                if(fileRelativePath.StartsWith(".\\"))
                                    fileRelativePath = fileRelativePath.Substring(2);

                                break;
                            }
                        }
                        defaultPackageXMLData += "<File><Name>" + fileRelativePath  + "</Name><SrcPath>"+ fileRelativePath + "</SrcPath><DestPath>" + dirName + "\\" + fileRelativePath + "</DestPath></File>";

                    }
                }

                defaultPackageXMLData += "</IncludedFiles></Package>";
            }
           
            return defaultPackageXMLData;
        }

        /* This function runs the PackageExtractor tool for test modules to create a package for only that test module*/
        private int RunPackageExtractor(string packageLocation, string destinationLocation)
        {
            // Runs "PackageExtractor.exe" with the package and destination as quoted arguments and
            // returns its exit code. Any exception, such as the tool not being found, becomes 1.
            int result = 0;
            try {
                System.Diagnostics.Process extractorUtil = new System.Diagnostics.Process();
                extractorUtil.StartInfo.FileName = "PackageExtractor.exe";
                extractorUtil.StartInfo.Arguments = "\"" + packageLocation + "\" \"" + destinationLocation + "\"";
                extractorUtil.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                extractorUtil.StartInfo.CreateNoWindow = true;

                extractorUtil.Start();
                extractorUtil.WaitForExit();

                result = extractorUtil.ExitCode;
            }
            catch(Exception) {
                /* We shouldnt get here, but if we do return the result as a failure. */
                result = 1;
            }

            return result;
        }

        #endregion

        #region Test Module Heuristics

        /// <summary>
        /// True for the four test-framework module types only.
        /// </summary>
        private bool IsTestModule(ModuleType moduleType)
        {
            if (moduleType == ModuleType.OAT ||
                moduleType == ModuleType.CTF ||
                moduleType == ModuleType.CTFA ||
                moduleType == ModuleType.UITF)
                return true;

            return false;
        }

        /* Determines if the source is a test or module*/
        private static bool IsTestModule(string sourceDir)
        {
            // Uses the same marker files as `GetModuleType`. A missing folder counts as not a test
            // module.
            if (Directory.Exists(sourceDir))
            {
                if (!sourceDir.EndsWith("\\"))
                    sourceDir = sourceDir.Replace("/", "\\") + "\\";

               if (File.Exists(sourceDir + "OATModule.xml"))
                {
                    return true;
                }
                else if (File.Exists(sourceDir + "CTFModule.xml"))
                {
                    return true;
                }
                else if (File.Exists(sourceDir + "CTFAppletModule.xml"))
                {
                    return true;
                }
                else if (File.Exists(sourceDir + "UTModule.xml"))
                {
                    return true;
                }
            }

            return false;
        }

        /* Determines if the source directory is a PVS Module, its based on if .\\pvs\\platform\\ is in the path*/
        private static bool IsPVSModule(string sourceDir) 
        {
            // A module is PVS only if the folder exists and its path contains "\pvs\platform\",
            // compared case-sensitively.
            if (Directory.Exists(sourceDir) && sourceDir.Contains("\\pvs\\platform\\"))
                return true;

            return false;
        }

        #endregion

        #region Static functions

        /* Is there a .mif file in the source directory?
         * If not then there may be an error during the build which is probably
         * not what the user intended.
         */
        
        internal bool MifFound(string sTargetDir, string sModuleName)
        {
            ArrayList fileList = new ArrayList();
            fileList = GetAllFiles(sTargetDir, fileList, ".c");
            
            foreach (object obj in fileList)
            {
                string filePath = obj.ToString();

                // Any .mfx, .mif or .cif file anywhere under the target counts as found.
                if (filePath.ToLower().EndsWith(".mfx") || filePath.ToLower().EndsWith(".mif") || filePath.ToLower().EndsWith(".cif"))
                {
                    return true;
                }
            }

            /* check one level up from the source path for a .mif.
             * this can be true if GetAllFiles above find a .c (or other src file)
             * but no .mif files
             */
            if (File.Exists(sTargetDir + "..\\" + sModuleName + ".mif"))
            {
                // Otherwise a "<module>.mif" one level up is accepted. For "C:\ws\app\" and module
                // "app" that is "C:\ws\app\..\app.mif".
                return true;
            }

            return false;
        }

        /* Returns all the files in a directory which are not in an excluded directory.*/
        private ArrayList GetAllFiles(string dir, ArrayList list, string excludeDirList)
        {
            // Depth-first listing of full paths, each folder's files before its subfolders. `list`
            // is both filled and returned.
            string[] fileNames = Directory.GetFiles(dir);
            foreach (string fileName in fileNames)
            {
                list.Add(fileName);
            }

            string[] dirNames = Array.ConvertAll(Directory.GetDirectories(dir), d => d.Replace("\\/", "\\").Replace('/', '\\'));

            // Exclusions are full folder paths without a trailing separator, compared
            // case-insensitively to each subfolder. "C:\ws\app\Backup" matches `sTargetDir` +
            // "Backup". An empty exclusion string never matches.
            string[] excludeDirs = excludeDirList.Split(new char[] { ';' });

            foreach (string dirName in dirNames)
            {
                bool isDirExcluded = false;
                foreach (string excludedDir in excludeDirs)
                {
                    /* If the directory is excluded then do not get its contents*/
                    if (dirName.ToUpper() == excludedDir.ToUpper())
                    {
                        isDirExcluded = true;
                        break;
                    }
                }

                if (!isDirExcluded)
                    list = GetAllFiles(dirName, list, excludeDirList);
            }

            return list;
        }
        #endregion

        #region Properties 
        
        public List<string> SourceLocations
        {
            // Returns the same list object that the constructor normalised in place.
            get { return _sSourceDirectories; }
            set { _sSourceDirectories = value; }
        }

        public string TargetLocation
        {
            get { return _sTargetDirectory; }
            // The setter stores the value as given. Code that appends names to this field expects
            // a trailing backslash.
            set { _sTargetDirectory = value; }
        }

        public string PlatformVersion
        {
            get { return _sPlatformVersion; }
            set { _sPlatformVersion = value; }
        }

        public bool TargetDirMatchesSourceDir
        {
            // Set only by the constructors; there is no setter.
            get { return _bTargetDirMatchesSource; }
        }

        public string[] BackedUpFiles
        {
            // Returns a copy, so callers cannot change the list of backed-up names.
            get { return _BackedUpFilesList.ToArray(); }
        }

        #endregion

        #region Private Data
        /// <summary>
        /// Overwritten by both constructors. When false and a solution is open, `Import` reuses
        /// that solution.
        /// </summary>
        private bool _bCreateNewSolution = true;

        private List<string> _sSourceDirectories;
        private string _sTargetDirectory;
        private string _sPlatformVersion;
        private string _sTargetName;
        private string _sTargetType;
        
        /// <summary>
        /// Full .sln path and bare solution name. `Import` creates, saves and reopens this path;
        /// `Cleanup` launches it.
        /// </summary>
        private string _sSolutionFilePath, _sSolutionFileName;

        /// <summary>
        /// Null after `Cleanup` has quit the IDE.
        /// </summary>
        private DTE2 _dte;
        /// <summary>
        /// Set by `Import`; the project helpers read it, so they must not run earlier.
        /// </summary>
        private Solution _solution;

        /* Log Files, The current IMportMessageFilter will be static now so these have been
         * moved to individual instance data. The user may want to handle errors differently per 
         * solution opened
         */
        private List<string> _ImportErrorsList;
        /// <summary>
        /// File names of converted originals. A non-empty list triggers `MoveBackupFiles`.
        /// </summary>
        private List<String> _BackedUpFilesList;
        /// <summary>
        /// Full paths of converted resources for the current source folder. It is cleared for each
        /// folder and read by `UpdateProjectInfo`.
        /// </summary>
        private List<string> _ConvertedFilesList;
        
        /* Front end interfaces */
        private ImporterUI _importerUI;
        /// <summary>
        /// Passed through to the front end with each status message. It is null in command-line
        /// use.
        /// </summary>
        private Object _progressDisplayControl;
        private Object _parentWindow;
        /// <summary>
        /// Supplies the converter path for `ConvertFiles`.
        /// </summary>
        private ConfigurationReader _configReader;

        /// <summary>
        /// True only when a single source folder is the workspace itself. Copying,
        /// external-reference copying and defines generation are then skipped.
        /// </summary>
        private bool _bTargetDirMatchesSource;

        /*Used by CommandLine Version */
        private bool _bLaunchIDEonFinish;

        /* Determines what IDE version will be used. */
        IDEVersion _IDEVersion;

        /* Defines if we can overwrite files during copies. */
        private bool _okToOverwriteFiles = true;

        #endregion
    }
    
}
