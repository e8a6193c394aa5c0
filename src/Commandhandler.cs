/*
 * Provides the shared plumbing for Visual Studio package command handlers: output-pane writing,
 * solution and project queries, build-directory and build-variant naming, and launching the
 * external program configured under the "targetMgr" key. Every solution query goes through the
 * EnvDTE automation object held in _DTE, so each method that touches it throws once Cleanup has
 * cleared that field. Package file lookup calls GetCurrentBuildDirectory, which calls
 * GetBuildDirectory with the name from GetActiveConfig. GetTargetDirectory runs the target manager
 * through RunTargetManager and returns its trimmed standard output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EnvDTE;
using System.IO;
using System.Diagnostics;
using Process = System.Diagnostics.Process;
using Microsoft.VisualStudio.Shell;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.VCProjectEngine;
namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Abstract base for the command handlers; subclasses pass the automation object, the output
    /// pane and the configuration reader through the protected constructor and use the helpers
    /// below.
    /// </summary>
    public abstract class CommandHandler
    {
        #region Member Variables
        /// <summary>
        /// Automation root for every solution, project, property and command call in this class; it
        /// is null after Cleanup.
        /// </summary>
        private EnvDTE.DTE  _DTE    = null;
        /// <summary>
        /// Pane that RunTargetManager writes its echoed command lines to.
        /// </summary>
        private IVsOutputWindowPane _windowpane = null;
        /// <summary>
        /// Source of the "targetMgr" path used to launch the target manager.
        /// </summary>
        private ConfigurationReader _configReader = null;
        /// <summary>
        /// Used only by the trailing-backslash test in GetPackageSourceFilePath.
        /// </summary>
        private StringComparison _stringComparison  = StringComparison.InvariantCulture;
        private CultureInfo _cultureInfo            = CultureInfo.InvariantCulture;
        #endregion


        #region Properties
        public ConfigurationReader ConfigReader
        {
            get { return _configReader; }
            set { _configReader = value; }
        }

        public EnvDTE.DTE DTE
        {
            get { return _DTE; }
            set { _DTE = value; }
        }

        public Microsoft.VisualStudio.Shell.Interop.IVsOutputWindowPane Windowpane
        {
            get { return this._windowpane; }
            set { this._windowpane = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Stores the three references as given with no null checks, so a null argument only fails
        /// later, in the first method that dereferences it.
        /// </summary>
        protected CommandHandler(DTE dte, IVsOutputWindowPane windowpane, ConfigurationReader reader)
        {
            _DTE        = dte;
            _windowpane = windowpane;
            _configReader = reader;
        }
        #endregion

        /// <summary>
        /// Drops the automation object and the pane but keeps the configuration reader; afterwards
        /// output writes through Windowpane do nothing and DTE-based methods throw
        /// NullReferenceException.
        /// </summary>
        public void Cleanup()
        {
            _windowpane = null;
            _DTE        = null;
        }


        #region Output Window Methods
        /// <summary>
        /// A null pane makes this a no-op. The &amp;&amp; chain treats each pane call's return as
        /// an HRESULT where 0 means success, so OutputString runs only if Activate succeeded,
        /// FlushToTaskList only if OutputString did, and DoEvents pumps pending UI messages only
        /// when all three succeeded, so the text is painted even while a long command holds the UI
        /// thread.
        /// </summary>
        public void WriteToOutputWindow(IVsOutputWindowPane windowpane, string msg, bool clearFirst)
        {
            if (windowpane != null)
            {
                if (clearFirst)
                {
                    windowpane.Clear();
                    windowpane.FlushToTaskList();
                }
                if (((windowpane.Activate() == 0) && (windowpane.OutputString(msg) == 0)) && (windowpane.FlushToTaskList() == 0))
                {
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Same as the three-argument overload, except that dontActivate = true skips Activate, so
        /// the text is written without bringing the pane to the front.
        /// </summary>
        public void WriteToOutputWindow(IVsOutputWindowPane windowpane, string msg, bool clearFirst, bool dontActivate)
        {
            if (windowpane != null)
            {
                if (clearFirst)
                {
                    windowpane.Clear();
                    windowpane.FlushToTaskList();
                }

                if (dontActivate)
                {
                    if ((windowpane.OutputString(msg) == 0) && (windowpane.FlushToTaskList() == 0))
                    {
                        Application.DoEvents();
                    }
                }
                else
                {
                    if (((windowpane.Activate() == 0) && (windowpane.OutputString(msg) == 0)) && (windowpane.FlushToTaskList() == 0))
                    {
                        Application.DoEvents();
                    }
                }                
            }
        }

        /// <summary>
        /// Runs the IDE command named by Resources.ViewOutput with no arguments to show the Output
        /// window.
        /// </summary>
        public void ShowOutputWindow()
        {
            _DTE.ExecuteCommand(Resources.ViewOutput, "");
        }

        #endregion

        #region Solution/Project Methods
        /// <summary>
        /// Returns the projects in the order they should be built. For a startup-only build, the
        /// list starts with the startup project and GetDependencies inserts its required projects
        /// ahead of it. Otherwise, the list starts in solution order and is reordered by moving
        /// each project just after any dependency that sits at or after it. An exception thrown
        /// while reordering stops the reordering and returns the list as it stands.
        /// </summary>
        public ArrayList GetProjectBuildOrder(bool buildOnlyStartupDependencies)
        {
            ArrayList projects = new System.Collections.ArrayList();

            //Special Case for Single Project solutions
            if (_DTE.Solution.Projects.Count == 1)
            {
                // Solution.Projects is 1-based, so Item(1) is the only project.
                projects.Add(_DTE.Solution.Projects.Item(1));

                return projects;
            }


            if(buildOnlyStartupDependencies == true)
            {
                //  If we are only building start up dependencies, get the start up project and store it first
                VCProject startupVCProject      = GetStartupProject();
                // GetStartupProject returns null either after telling the user no startup project
                // is set or when no project matches, and either way the result is an empty list.
                if (startupVCProject == null)
                    return projects;    //  no startup project: nothing to build
                // Reaches the EnvDTE.Project behind the VC project so it can be compared with
                // BuildDependency.Project entries.
                EnvDTE.Project startupProject   = (Project) startupVCProject.Object;
                Project currentProject          = startupProject;
                projects.Add(currentProject);

                //  Get all dependencies
                projects = GetDependencies(currentProject, projects);
            }
            else
            {
                //  Store all projects in the project list
                foreach (EnvDTE.Project project in _DTE.Solution.Projects)
                {
                    projects.Add(project);
                }

                try
                {
                    //  Loop through and reorder projects for building
                    SolutionBuild sb = _DTE.Solution.SolutionBuild;
                    BuildDependencies bds = sb.BuildDependencies;
                    foreach (EnvDTE.BuildDependency bd in bds)
                    {
                        // RequiredProjects is typed as object; an entry that cannot be cast to
                        // IEnumerable throws InvalidCastException, which the inner catch absorbs
                        // so only that entry is skipped.
                        object   dependencies = bd.RequiredProjects;
                        try{
                                IEnumerable dependenciesEnumerable = (IEnumerable)dependencies;
                                IEnumerator dependenciesEnumerator = dependenciesEnumerable.GetEnumerator();
                                while (dependenciesEnumerator.MoveNext())
                                {
                                    Project projDependency = (Project) dependenciesEnumerator.Current;
                                    // Worked case: with [A, B] and A requiring B, IndexOf(B)=1 is
                                    // not less than IndexOf(A)=0, so A is removed and reinserted
                                    // at IndexOf(B)+1 = 1, giving [B, A]. A dependency missing
                                    // from the list has index -1, which counts as preceding, so
                                    // nothing moves.
                                    if (DependencyPrecedes(bd.Project, projDependency, projects) == false)
                                    {
                                        //  We will only need to reorder projects if the dependency is out of order (behind the project). 
                                        //      1.  Remove Project
                                        //      2.  Insert Project after current loc of dependency
                                        projects.Remove(bd.Project);
                                        // The index is taken after the Remove, so if the project
                                        // sat before its dependency, the dependency's index has
                                        // already shifted down by one. A project that was not in
                                        // the list is simply inserted after its dependency.
                                        projects.Insert(projects.IndexOf(projDependency) + 1, bd.Project);

                                    }
                                }
                            }catch(InvalidCastException){
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return projects;
        }

        /// <summary>
        /// Reads the environment option under Resources.ProjectsAndSolution; bool.Parse needs the
        /// value's text to be "True" or "False" in any casing and throws FormatException otherwise.
        /// </summary>
        public bool GetBuildOnlyStartupDependenciesOnRun()
        {
            Properties p = _DTE.get_Properties(Resources.Environment, Resources.ProjectsAndSolution);
            Property prop = p.Item(Resources.OnlySaveStartupProjectsAndDependencies);

            return bool.Parse(prop.Value.ToString());
        }

        /// <summary>
        /// Writes the same environment option that GetBuildOnlyStartupDependenciesOnRun reads.
        /// </summary>
        public void SetBuildOnlyStartupDependenciesOnRun(bool onlyStartup)
        {
            Properties p = _DTE.get_Properties(Resources.Environment, Resources.ProjectsAndSolution);
            Property prop = p.Item(Resources.OnlySaveStartupProjectsAndDependencies);
            prop.Value = onlyStartup;
        }

        /// <summary>
        /// A configuration other than debug or release, in any casing, is mapped to "Debug"; a
        /// matching name keeps its casing. Win32 projects that IsMod1Project accepts use
        /// ProjectDirectory + "Win32_" + config. Other Win32 projects evaluate the output directory
        /// of the configuration named by GetActiveConfig, not by currentConfig. ARM builds append a
        /// variant folder to ProjectDirectory, for example compiler "AB 1.2", processor "XY7" and
        /// "Debug" give "AB12xy7_Debug", while "armgcc" or "codesourcery" give "armgcc_Debug".
        /// </summary>
        public string GetBuildDirectory(bool isWin32Build, string armCompiler, string armProcessor, VCProject vcProject, string currentConfig)
        {
            string buildDir = "";

            if (currentConfig.ToLower() != "debug" && currentConfig.ToLower() != "release")
                currentConfig = "Debug";
                
            if (isWin32Build)
            {
                if(BrewProjectCommon.IsMod1Project(vcProject) == true)
                {
                    buildDir = vcProject.ProjectDirectory + "Win32_" + currentConfig;
                }
                else
                {
                    IVCCollection vcConfigs = (IVCCollection)vcProject.Configurations;
                    VCConfiguration vcConfig = (VCConfiguration)vcConfigs.Item(GetActiveConfig());

                    // Evaluate expands macros in the configured OutputDirectory; a result starting
                    // with .\ is then made absolute by swapping that prefix for the project
                    // directory.
                    buildDir = vcConfig.Evaluate(vcConfig.OutputDirectory);
                    if (buildDir.StartsWith(".\\"))
                        buildDir = vcProject.ProjectDirectory + buildDir.Substring(2);
                }
                
            }
            else
            {
                // Strips spaces and dots from the compiler name; the gcc-style branch below
                // discards this value, and the other branch builds on it.
                string variantDir = armCompiler.Replace(" ", "").Replace(".", "");

                if (armCompiler.ToLower() == "armgcc" || armCompiler.ToLower() == "codesourcery")
                    variantDir = "armgcc_" + currentConfig;
                else
                    variantDir = variantDir + armProcessor.ToLower() + "_" + currentConfig;

                buildDir = vcProject.ProjectDirectory + variantDir;
            }

            return buildDir;
        }

        /// <summary>
        /// Turns a package item's SourcePath into a file path by one of three routes. A
        /// "$(BuildDir)" prefix is replaced with the build directory for the active build choice. A
        /// rooted path is normalised as is. Any other path is joined to the project directory, and
        /// for ARM builds it falls back to the build directory when that file is missing. Any
        /// exception is swallowed, and the path computed so far is returned.
        /// </summary>
        public string GetPackageSourceFilePath(VCProject vcProject, BrewPackageItem pkgItem, bool isWin32Build, BrewOptionsGeneral armOptions)
        {
            string path = "";
            string projPath = vcProject.ProjectDirectory;
            BrewProjectSettings projSettings = new BrewProjectSettings(vcProject);
            
            //  Attempt to find the source
            //      1.  Local to the project directory
            if (projPath.EndsWith("\\", this._stringComparison) == true)
            {
                // Removes one trailing backslash so the join below does not produce a doubled
                // separator.
                projPath = projPath.Substring(0, projPath.Length - 1);
            }

            try
            {
                // Default result, which is what is returned if a later step throws before path is
                // reassigned.
                path = projPath + "\\" + pkgItem.SourcePath;

                // Worked case: SourcePath "$(BuildDir)\app.mod" with build directory
                // C:\p\AB12xy7_Debug resolves to C:\p\AB12xy7_Debug\app.mod through Replace and
                // GetFullPath.
                if(pkgItem.SourcePath.StartsWith("$(BuildDir)") == true){
                    
                    string buildDir = "";

                    BrewBuildProjSettings buildSettings = projSettings.BuildSettings;
                    if (isWin32Build == true)
                    {
                        // Win32 directory naming ignores compiler and processor, so null is passed
                        // for both.
                        buildDir = GetCurrentBuildDirectory(true, null, null, vcProject);
                    }
                    else if (projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.Global)
                    {
                        buildDir = GetCurrentBuildDirectory(false, armOptions.ARMCompiler, armOptions.ARMProcessor, vcProject);
                    }
                    else if (projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.ProjectSpecific)
                    {
                        // Project-specific settings store compiler and processor as values that
                        // must be converted to the same strings the global options use before
                        // directory naming.
                        buildDir = GetCurrentBuildDirectory(false, BrewBuildProjSettings.GetARMCompilerToString(buildSettings.ArmCompiler),
                                                                   BrewBuildProjSettings.GetARMProcessorToString(buildSettings.ArmProcessor), vcProject);
                    }
                    else if (projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.CustomBuildCmd)
                    {
                        // The custom directory's trailing backslash is trimmed because the text
                        // after $(BuildDir) is expected to supply its own separator.
                        buildDir = projSettings.BuildSettings.CustomBuildDirectory;
                        if (buildDir.EndsWith("\\") == true)
                            buildDir = buildDir.Substring(0, buildDir.Length - 1);
                    }
                    // If no build choice matched, buildDir stays empty and the replaced path is
                    // resolved by GetFullPath against the process's current directory.
                    if (buildDir.StartsWith(".\\"))
                        buildDir = vcProject.ProjectDirectory + buildDir.Substring(2);
                    path = Path.GetFullPath(pkgItem.SourcePath.Replace("$(BuildDir)", buildDir));

                }
                
                //      2.  Relative path
                else if (Path.IsPathRooted(pkgItem.SourcePath) == true)
                {
                    path = Path.GetFullPath(pkgItem.SourcePath);
                }
                else
                {
                    path = vcProject.ProjectDirectory + pkgItem.SourcePath;

                    //  since project dir should exist, if the path isn't valid, it may be in the build directory.
                    if (File.Exists(path) == false && isWin32Build == false)
                    {
                        //  path is invalid check build directory
                        //  for arm builds only for now

                        string buildDir = "";

                        if (projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.Global)
                        {
                            buildDir = GetCurrentBuildDirectory(false, armOptions.ARMCompiler, armOptions.ARMProcessor, vcProject);
                        }
                        else if (projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.ProjectSpecific)
                        {
                            buildDir = GetCurrentBuildDirectory(false, BrewBuildProjSettings.GetARMCompilerToString(projSettings.BuildSettings.ArmCompiler),
                                                                       BrewBuildProjSettings.GetARMProcessorToString(projSettings.BuildSettings.ArmProcessor), vcProject);
                        }
                        else if (projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.CustomBuildCmd)
                        {
                            buildDir = projSettings.BuildSettings.CustomBuildDirectory;
                            if (buildDir.EndsWith("\\") == true)
                                buildDir = buildDir.Substring(0, buildDir.Length - 1);
                        }

                        // Default candidate keeps the item's relative path under the build
                        // directory.
                        string fullpath = buildDir + "\\" + pkgItem.SourcePath;

                        //MIFs get built into build dir root, bins under their relative paths
                        if (pkgItem.SourcePath.ToLower().EndsWith(".mif") == true)
                            fullpath = buildDir + "\\" + Path.GetFileName(pkgItem.SourcePath);
                        else if (pkgItem.SourcePath.ToLower().EndsWith(".bar") == true)
                            fullpath = buildDir + "\\" + pkgItem.SourcePath;

                        // The candidate replaces path only if it exists; otherwise the missing
                        // project-relative path is returned.
                        if (File.Exists(fullpath) == true)
                        {
                            path = fullpath;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return path;
        }

        /// <summary>
        /// Same as GetBuildDirectory, using the active solution configuration name as the
        /// configuration.
        /// </summary>
        public string GetCurrentBuildDirectory(bool isWin32Build, string armCompiler, string armProcessor, VCProject vcProject)
        {
            return GetBuildDirectory(isWin32Build, armCompiler, armProcessor, vcProject, GetActiveConfig());
        }


        /// <summary>
        /// Recursively inserts each required project immediately before the project that needs it,
        /// skipping ones already listed but still recursing into them. Example: starting from [S],
        /// with S requiring A and A requiring B, A is inserted before S to give [A, S], then
        /// recursing on A inserts B before A to give [B, A, S]. The list passed in is changed in
        /// place and also returned.
        /// </summary>
        public ArrayList GetDependencies(Project project, ArrayList dependencyList)
        {
            BuildDependencies dependencies = _DTE.Solution.SolutionBuild.BuildDependencies;
            foreach (BuildDependency bd in dependencies)
            {
                if (bd.Project == project)
                {
                    Array requiredProjects = (Array)bd.RequiredProjects;
                    foreach (object requiredProject in requiredProjects)
                    {
                        if (dependencyList.Contains(requiredProject) == false)
                        {
                            dependencyList.Insert(dependencyList.IndexOf(project), requiredProject);
                        }
                        dependencyList = GetDependencies((EnvDTE.Project)requiredProject, dependencyList);
                    }
                }
            }

            return dependencyList;
        }

        /// <summary>
        /// Name of the active solution configuration, such as Debug, which every directory and
        /// variant name here is built from.
        /// </summary>
        public string GetActiveConfig()
        {
            return _DTE.Solution.SolutionBuild.ActiveConfiguration.Name;
        }

        /// <summary>
        /// Builds the build-variant folder name without a directory. Win32 gives "Win32_" + config.
        /// The global and project-specific choices join the stripped compiler, the lowercased
        /// processor and the config. Any other choice gives "arm_" + config. Unlike the
        /// project-specific branch, the global branch maps only "codesourcery", not "armgcc", to
        /// the "armgcc_" prefix.
        /// </summary>
        public string GetCurrentBuildVariantName(bool isWin32Build, BrewOptionsGeneral globalOptions, VCProject vcProject)
        {
            BrewProjectSettings projSettings = new BrewProjectSettings(vcProject);

            string buildVariant = "";

            string currentConfig = GetActiveConfig();

            if (currentConfig.ToLower() != "debug" && currentConfig.ToLower() != "release")
                currentConfig = "Debug";

            if (isWin32Build == true)
            {
                buildVariant = "Win32_" + currentConfig;
            }
            else if (projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.Global)
            {
                //  Build the current project setting
                if (globalOptions.ARMCompiler.ToLower() == "codesourcery")
                    buildVariant = "armgcc_" + currentConfig;
                else
                {
                    buildVariant = globalOptions.ARMCompiler.Replace(" ", "");
                    buildVariant = buildVariant.Replace(".", "");
                    buildVariant = buildVariant + globalOptions.ARMProcessor.ToLower();
                    buildVariant = buildVariant + "_" + currentConfig;
                }
            }
            else if (projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.ProjectSpecific)
            {
                BrewBuildProjSettings buildSettings = projSettings.BuildSettings;
                string armComp = BrewBuildProjSettings.GetARMCompilerToString(buildSettings.ArmCompiler);
                string armProc = BrewBuildProjSettings.GetARMProcessorToString(buildSettings.ArmProcessor);

                if (armComp.ToLower() == "codesourcery" || armComp.ToLower() == "armgcc")
                    buildVariant = "armgcc_" + currentConfig;
                else
                {
                    buildVariant = armComp.Replace(" ", "");
                    buildVariant = buildVariant.Replace(".", "");
                    buildVariant = buildVariant + armProc.ToLower();
                    buildVariant = buildVariant + "_" + currentConfig;
                }
               
            }
            else
            {
                buildVariant = "arm_" + currentConfig;
            }

            return buildVariant;
        }

        /// <summary>
        /// Returns the compiler name from global options or from the project settings, depending on
        /// the project's build choice, and null for any other choice, such as a custom build
        /// command.
        /// </summary>
        public string GetCurrentARMCompiler(BrewOptionsGeneral globalOptions, VCProject vcproject)
        {
            BrewProjectSettings projSettings = new BrewProjectSettings(vcproject);
            
            if(projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.Global)
            {
                return globalOptions.ARMCompiler;
            }
            else if(projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.ProjectSpecific)
            {
                return BrewBuildProjSettings.GetARMCompilerToString(projSettings.BuildSettings.ArmCompiler);
            }

            return null;
        }

        /// <summary>
        /// Processor counterpart of GetCurrentARMCompiler, with the same null result for build
        /// choices other than global or project-specific.
        /// </summary>
        public string GetCurrentARMProcessor(BrewOptionsGeneral globalOptions, VCProject vcproject)
        {
            BrewProjectSettings projSettings = new BrewProjectSettings(vcproject);
            
            if (projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.Global)
            {
                return globalOptions.ARMProcessor;
            }
            else if (projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.ProjectSpecific)
            {
                return BrewBuildProjSettings.GetARMProcessorToString(projSettings.BuildSettings.ArmProcessor);
            }

            return null;
        }

        /// <summary>
        /// True only when the dependency's index is strictly below the project's; a dependency
        /// absent from the list has IndexOf -1 and so counts as preceding, while an absent project
        /// (-1) makes any listed dependency count as not preceding.
        /// </summary>
        private bool DependencyPrecedes(Project proj, Project dependency, ArrayList projects)
        {
            bool val = false;
            try
            {
                if (projects.IndexOf(dependency) < projects.IndexOf(proj))
                    val = true;
                else
                    val = false;
            }
            catch (ArgumentOutOfRangeException)
            {
            }

            return val;
        }

        /// <summary>
        /// Scans top-level solution projects, keeping only those whose Kind equals
        /// Resources.VCPROJECTGUID before testing them with IsBrewMPProject, and stops at the first
        /// match; no solution gives false.
        /// </summary>
        public bool SolutionContainsBrewProject()
        {
            bool retval = false;
            if (this._DTE.Solution != null)
            {
                Projects projs = _DTE.Solution.Projects;
                foreach (Project proj in projs)
                {
                    if (proj.Kind == Resources.VCPROJECTGUID)
                    {
                        VCProject vcProj = (VCProject)proj.Object;
                        if (BrewProjectCommon.IsBrewMPProject(vcProj) == true)
                        {
                            retval = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// Picks the project commands should act on, returning null when none qualifies. With one
        /// selected item, it uses that item's project or the project containing the selected item.
        /// With several selected items, it uses their shared project, or returns null if they span
        /// projects. With nothing selected, it uses the first BREW MP VC project in the solution.
        /// Each candidate must be a VC project that IsBrewMPProject accepts.
        /// </summary>
        public EnvDTE.Project GetCurrentProject()
        {
            EnvDTE.Project proj = null;
            if (this._DTE.Solution == null)
            {
                return proj;
            }
            else if (this._DTE.Solution.Projects.Count < 1)
            {
                return proj;
            }
            
            if ((this._DTE.SelectedItems.Count == 1))
            {

                // A selected item that is not itself a project resolves through its ProjectItem;
                // if that or its containing project is null, the NullReferenceException is caught
                // and null is returned.
                if (this._DTE.SelectedItems.Item(1).Project == null)
                {
                    try
                    {

                        EnvDTE.Project p = this._DTE.SelectedItems.Item(1).ProjectItem.ContainingProject;
                        if (p.Kind == Resources.VCPROJECTGUID)
                        {
                            VCProject vcproj = (VCProject)p.Object;
                            if (!BrewProjectCommon.IsBrewMPProject(vcproj))
                            {
                                p = proj;
                            }
                        }
                        else
                        {
                            p = proj;
                        }

                        return p;
                    }
                    catch (NullReferenceException)
                    {                        
                        return proj;
                    }
                    
                }
                else
                {
                    EnvDTE.Project p = this._DTE.SelectedItems.Item(1).Project;
                    if (p.Kind == Resources.VCPROJECTGUID)
                    {
                        VCProject vcproj = (VCProject)p.Object;
                        if (!BrewProjectCommon.IsBrewMPProject(vcproj))
                        {
                            p = proj;
                        }
                    }
                    else
                    {
                        p = proj;
                    }

                    return p;
                }

            }
            else if (this._DTE.SelectedItems.Count > 1)
            {
                Project tempProj = null;

                // The first selected item's project becomes the reference that every other
                // selected item must match.
                if (_DTE.SelectedItems.Item(1).Project != null)
                    tempProj = _DTE.SelectedItems.Item(1).Project;
                else
                {
                    try
                    {
                        tempProj = _DTE.SelectedItems.Item(1).ProjectItem.ContainingProject;
                    }
                    catch (Exception)
                    {
                        return proj;
                    }
                }

                foreach (SelectedItem selItem in _DTE.SelectedItems)
                {
                    if (selItem.Project != null)
                    {
                        // Any selected item belonging to a different project makes the selection
                        // ambiguous, so null is returned.
                        if (tempProj != selItem.Project)
                            return proj;
                    }
                    else
                    {
                        try
                        {
                            Project tempProj2 = selItem.ProjectItem.ContainingProject;
                            if (tempProj != tempProj2)
                                return proj;
                        }
                        catch (Exception)
                        {
                            return proj;
                        }

                    }

                }
                

                // Only after all items agree is the shared project checked for being a BREW MP VC
                // project.
                if (tempProj.Kind == Resources.VCPROJECTGUID)
                {
                    VCProject vcproj = (VCProject)tempProj.Object;
                    if (!BrewProjectCommon.IsBrewMPProject(vcproj))
                    {
                        tempProj = proj;
                    }
                }
                else
                {
                    tempProj = proj;
                }

                return tempProj;
            }

            // Reached only when nothing is selected; falls back to the first qualifying project in
            // solution order.
            foreach (EnvDTE.Project p in this._DTE.Solution.Projects)
            {
                if (p.Kind == Resources.VCPROJECTGUID)
                {
                    VCProject vcproj = (VCProject)p.Object;
                    if (BrewProjectCommon.IsBrewMPProject(vcproj))
                    {
                        return p;
                    }
                }
            }

            return proj;
        }

        /// <summary>
        /// StartupProjects holds unique project names; only the first is matched against top-level
        /// projects' UniqueName. A null array shows a message box telling the user to set a startup
        /// project. An empty array or a name with no match returns null silently.
        /// </summary>
        public VCProject GetStartupProject()
        {
            VCProject vcproj = null;
            object startupProjects = _DTE.Solution.SolutionBuild.StartupProjects;
            if (startupProjects != null)
            {
                Array strs = (Array)startupProjects;

                if (strs.Length >= 1)
                {
                    string startupProjPath = strs.GetValue(0).ToString();

                    foreach (EnvDTE.Project p in _DTE.Solution.Projects)
                    {
                        if (p.UniqueName == startupProjPath)
                        {
                            vcproj = (VCProject)p.Object;
                            break;
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE), Resources.ChooseStartupProject + Environment.NewLine + Resources.HowToSetStartupProject, Resources.E_NoStartupProject);
                return null;
            }

            return vcproj;
        }
#endregion

        #region Helpers
        /// <summary>
        /// Runs the target manager from the folder that contains its executable. An exception here,
        /// including one from reading the configured path, is caught, its message is appended to
        /// outputText, and Failure is returned.
        /// </summary>
        public Result RunTargetManager(string arguments, out string outputText, bool printCommandToOutput, bool ignoreOutput, bool waitForExit)
        {
            Result retval = Result.Success;
            outputText = "";

            try
            {
                string cwd = Path.GetDirectoryName(ConfigReader.GetValue("targetMgr"));

                return RunTargetManager(arguments, cwd, out outputText, printCommandToOutput, ignoreOutput, waitForExit);
            }
            catch (Exception e)
            {
                outputText += e.Message;
                retval = Result.Failure;
            }

            return retval;
        }

        /// <summary>
        /// Starts the executable configured under "targetMgr" hidden and without a shell, which
        /// redirection requires. Standard error is always redirected, and standard output only when
        /// ignoreOutput is false. When waiting, a non-zero exit code returns Failure with the error
        /// text, and exit code 0 appends standard output if kept. Without waiting, Success is
        /// returned right after Start with empty outputText.
        /// </summary>
        public Result RunTargetManager(string arguments, string workingDirectory, out string outputText, bool printCommandToOutput, bool ignoreOutput, bool waitForExit)
        {
            Result retval   = Result.Success;
            string fileName = Resources.EmptyPath;
            outputText      = "";
            Process process = null;

            try
            {
                fileName = ConfigReader.GetValue("targetMgr");
                process                    = new Process();
                process.StartInfo.FileName = fileName;
                process.StartInfo.Arguments= arguments;
                process.StartInfo.WorkingDirectory = workingDirectory;

                process.StartInfo.CreateNoWindow = true;

                if (printCommandToOutput == true)
                {
                    // The echo uses the activating overload, so it also brings the output pane to
                    // the front.
                    WriteToOutputWindow(this.Windowpane, process.StartInfo.FileName + " " + process.StartInfo.Arguments + "\n", false);
                }

                if (ignoreOutput == false)
                {
                    process.StartInfo.RedirectStandardOutput = true;
                }

                process.StartInfo.RedirectStandardError = true;

                process.StartInfo.UseShellExecute = false;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;                

                process.Start();
                
                if (waitForExit == true)
                {
                    //  read both pipes while it runs: a full pipe would keep it from exiting
                    System.Threading.Tasks.Task<string> errorText = process.StandardError.ReadToEndAsync();
                    string standardOutput = (ignoreOutput == false) ? process.StandardOutput.ReadToEnd() : "";
                    process.WaitForExit();

                    if (process.ExitCode != 0)
                    {
                        outputText += errorText.Result;
                        retval = Result.Failure;
                    }
                    else if (ignoreOutput == false)
                    {
                        outputText += standardOutput;
                    }
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // This handler shows a message box naming the configured path, then also puts that
                // message into outputText.
                string msg = Resources.E_UnableToFindTargetMgr + fileName;
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    msg,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);

                outputText += msg;
                retval = Result.Failure;
            }
            catch (Exception e)
            {
                outputText += e.Message;
                retval = Result.Failure;
            }
            finally
            {
                if (process != null && waitForExit == true)    //  one not waited for keeps its pipes open
                    process.Dispose();
            }

            return retval;
        }

        /// <summary>
        /// Escapes embedded double quotes with a backslash and wraps the target in quotes, so a
        /// target written a"b becomes the argument TargetDirectory "a\"b"; a null target sends an
        /// empty quoted string. Failure returns null, and success returns standard output with
        /// surrounding whitespace, such as the trailing newline, trimmed.
        /// </summary>
        public string GetTargetDirectory(string target)
        {
            string path = "";
            string quotedTarget = (target ?? "").Replace("\"", "\\\"");
            if (RunTargetManager("TargetDirectory \"" + quotedTarget + "\"", out path, false, false, true) != Result.Success)
                return null;

            path = path.Trim();
            return path;
        }
        #endregion
    }
}
