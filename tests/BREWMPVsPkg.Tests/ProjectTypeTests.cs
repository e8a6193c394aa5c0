/*
 * Checks how BrewProjectCommon classifies projects. Each test writes a small VS2010 or VS2005
 * project file into a fresh temporary folder, with empty files for the items it lists, and opens
 * it through StandInDte. Vcxproj and Vcproj build the XML from a configuration type, Globals
 * content, configuration properties and items, so each test varies only the part it is about.
 */
using System;
using System.IO;
using EnvDTE;
using Microsoft.VisualStudio.VCProjectEngine;
using Talvavan.BREWMPVsPkg;
using VsStandIn;
using Xunit;

namespace BREWMPVsPkg.Tests
{
    /// <summary>The project kinds BrewProjectCommon tells apart, on VC projects read by the Visual Studio stand-in.</summary>
    public class ProjectTypeTests
    {
        private static Project Open(string fileName, string content, params string[] files)
        {
            // A unique folder for each call, so no two projects share files.
            string dir = Path.Combine(Path.GetTempPath(), "ptt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string file in files)
                File.WriteAllText(Path.Combine(dir, file), "");
            File.WriteAllText(Path.Combine(dir, fileName), content);
            return StandInDte.Create().OpenProject(Path.Combine(dir, fileName));
        }

        /// <summary>A VS2010 project: configuration type, Globals properties and items.</summary>
        private static VCProject Vcxproj(string type, string globals, string properties, params string[] files)
        {
            string items = "";
            foreach (string file in files)
                items += "<" + (file.EndsWith(".c") ? "ClCompile" : "None") + " Include=\"" + file + "\" />";
            return (VCProject)Open("mod.vcxproj", "<Project ToolsVersion=\"4.0\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">"
                + "<ItemGroup Label=\"ProjectConfigurations\"><ProjectConfiguration Include=\"Debug|Win32\" /></ItemGroup>"
                + "<PropertyGroup Label=\"Globals\">" + globals + "</PropertyGroup>"
                + "<PropertyGroup Condition=\"'$(Configuration)|$(Platform)'=='Debug|Win32'\"><ConfigurationType>" + type + "</ConfigurationType>" + properties + "</PropertyGroup>"
                + "<ItemGroup>" + items + "</ItemGroup></Project>", files).Object;
        }

        /// <summary>A VS2005 project of a configuration type with a .cif file.</summary>
        private static VCProject Vcproj(int type, string tool)
        {
            return (VCProject)Open("mod.vcproj", "<?xml version=\"1.0\" encoding=\"Windows-1252\"?><VisualStudioProject ProjectType=\"Visual C++\" Version=\"8.00\" Name=\"mod\">"
                + "<Configurations><Configuration Name=\"Debug|Win32\" ConfigurationType=\"" + type + "\"><Tool Name=\"" + tool + "\" /></Configuration></Configurations>"
                + "<Files><Filter Name=\"Resource Files\"><File RelativePath=\".\\mod.cif\"></File></Filter></Files></VisualStudioProject>", "mod.cif").Object;
        }

        [Fact]
        public void AProjectWithACifFileIsBrewMP()
        {
            // With no configurations and no keyword, the .cif item alone marks the project as Brew
            // MP.
            Project project = Open("mod.vcxproj", "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><ItemGroup><ClCompile Include=\"mod.c\" /><None Include=\"mod.cif\" /></ItemGroup></Project>", "mod.c", "mod.cif");
            Assert.True(BrewProjectCommon.IsBrewMPProject(project));
        }

        [Fact]
        public void AProjectWithGeneratedModuleSourceIsBrewMP()
        {
            // AEEModGen.c among the sources marks the project as Brew MP.
            Assert.True(BrewProjectCommon.IsBrewMPProject(Vcxproj("Application", "", "", "AEEModGen.c", "mod.c")));
        }

        [Fact]
        public void AProjectWithTheBrewMPKeywordIsBrewMP()
        {
            Assert.True(BrewProjectCommon.IsBrewMPProject(Vcxproj("Application", "<Keyword>Brew MP 1.0 App</Keyword>", "", "mod.c")));
        }

        [Fact]
        public void APlainCProjectIsNotBrewMP()
        {
            // A makefile configuration with the MakeFileProj keyword and no Brew MP mark is
            // neither Brew MP nor a makefile project to BrewProjectCommon.
            VCProject project = Vcxproj("Makefile", "<Keyword>MakeFileProj</Keyword>", "", "main.c");
            Assert.False(BrewProjectCommon.IsBrewMPProject(project));
            Assert.False(BrewProjectCommon.IsMakefileProject(project));
        }

        [Fact]
        public void TheMod1KeywordMakesAMod1Project()
        {
            Assert.True(BrewProjectCommon.IsMod1Project(Vcxproj("Makefile", "<Keyword>Brew MP 1.0 MOD1 App</Keyword>", "", "mod.c")));
            Assert.False(BrewProjectCommon.IsMod1Project(Vcxproj("Makefile", "<Keyword>Brew MP 1.0 App</Keyword>", "", "mod.c")));
        }

        [Fact]
        public void WithoutKeywordAMod1PrimaryOutputMakesAMod1Project()
        {
            // Only the NMakeOutput extension differs: .mod1 gives true, .mod gives false.
            Assert.True(BrewProjectCommon.IsMod1Project(Vcxproj("Makefile", "", "<NMakeOutput>$(ProjectDir)$(ProjectName).mod1</NMakeOutput>", "mod.cif")));
            Assert.False(BrewProjectCommon.IsMod1Project(Vcxproj("Makefile", "", "<NMakeOutput>$(ProjectName).mod</NMakeOutput>", "mod.cif")));
        }

        [Fact]
        public void AMakefileVcprojIsAMakefileProject()
        {
            // ConfigurationType 0 with VCNMakeTool counts as a makefile project; 2 with a linker
            // tool does not.
            Assert.True(BrewProjectCommon.IsMakefileProject(Vcproj(0, "VCNMakeTool")));
            Assert.False(BrewProjectCommon.IsMakefileProject(Vcproj(2, "VCLinkerTool")));
        }
    }
}
