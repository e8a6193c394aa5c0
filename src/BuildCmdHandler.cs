using System;
using System.IO;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.VCProjectEngine;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Build steps and build folders of Brew MP projects
    /// </summary>
    public class BuildCmdHandler : CommandHandler
    {
        #region Constructors
        public BuildCmdHandler(DTE dte, IVsOutputWindowPane windowpane, ConfigurationReader configReader)
            : base(dte, windowpane, configReader)
        {
        }
        #endregion

        #region Build folders
        /// <summary>
        /// The output directory of a configuration, evaluated and rooted at the project directory
        /// </summary>
        public static string GetProjectOutputDir(VCProject vcProject, string config)
        {
            VCConfiguration vcConfig = (VCConfiguration)((IVCCollection)vcProject.Configurations).Item(config);
            return GetRootedPath(vcProject, vcConfig.Evaluate(vcConfig.OutputDirectory)).TrimEnd('\\');
        }

        /// <summary>
        /// The evaluated output of a file's custom build step in a configuration, such as the .bar of a .car
        /// </summary>
        public static string GetFileOutputPath(VCFile file, VCProject vcProject, string config)
        {
            foreach (VCFileConfiguration fileConfig in (IVCCollection)file.FileConfigurations)
            {
                if (fileConfig.Name.StartsWith(config + "|", StringComparison.OrdinalIgnoreCase))
                {
                    VCCustomBuildTool tool = (VCCustomBuildTool)fileConfig.Tool;
                    string output = fileConfig.Evaluate(tool.Outputs).Split(';')[0].Trim();
                    return GetRootedPath(vcProject, output);
                }
            }
            return string.Empty;
        }

        private static string GetRootedPath(VCProject vcProject, string path)
        {
            path = path.Replace("/", "\\");
            if (path.StartsWith(".\\"))
                path = path.Substring(2);
            if (!Path.IsPathRooted(path))
                path = vcProject.ProjectDirectory + path;
            return path;
        }
        #endregion

        #region Build steps
        /// <summary>
        /// Deletes the object files under a project directory, so that the next build compiles everything
        /// </summary>
        public void DeleteObjectFiles(string projectDir)
        {
            foreach (string pattern in new string[] { "*.o", "*.obj" })
            {
                foreach (string file in Directory.GetFiles(projectDir, pattern, SearchOption.AllDirectories))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// The custom build step that compiles a .cif of the project into its .mif
        /// </summary>
        public void CreateCustomBuildStep(VCFile file, VCProject vcProject)
        {
            foreach (VCFileConfiguration fileConfig in (IVCCollection)file.FileConfigurations)
            {
                VCCustomBuildTool tool = (VCCustomBuildTool)fileConfig.Tool;
                tool.Description = "Compiling " + file.Name;
                tool.CommandLine = "cifc.exe \"$(InputPath)\" -o \"$(OutDir)$(InputName).mif\"";
                tool.Outputs = "$(OutDir)$(InputName).mif";
            }
            vcProject.Save();
        }

        /// <summary>
        /// A makefile project's Win32 build, rebuild and clean commands for a platform
        /// </summary>
        public void UpdateWin32BuildCommands(VCProject vcProject, string platform)
        {
            foreach (VCConfiguration vcConfig in (IVCCollection)vcProject.Configurations)
            {
                if (!vcConfig.Name.EndsWith("|Win32"))
                    continue;

                VCNMakeTool nmake = (VCNMakeTool)((IVCCollection)vcConfig.Tools).Item("VCNMakeTool");
                string make = "cs-make.exe V=Win32_" + vcConfig.ConfigurationName + " PLATFORM=\"" + platform + "\"";
                nmake.BuildCommandLine = make;
                nmake.ReBuildCommandLine = make + " clean all";
                nmake.CleanCommandLine = make + " clean";
            }
            vcProject.Save();
        }
        #endregion
    }
}
