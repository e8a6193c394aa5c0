// Stand-in for Visual Studio 2010's devenv.exe, as the import starts it: found through the registry
// (HKLM\SOFTWARE\Microsoft\VisualStudio\10.0, value InstallDir = this folder; Mono keeps its registry under
// $MONO_REGISTRY_PATH). Records how it was started; "devenv X.vcproj /upgrade" converts the project as
// VS 2010 does into X.vcxproj and X.vcxproj.filters (configurations, makefile and compiler settings, files, filters).
// "devenv X.sln" (open a solution) is only recorded.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// Logs every start, and for a .vcproj with /upgrade writes the .vcxproj and its .filters file from
/// the .vcproj's configurations, NMake and compiler settings, filters and files. Unlike Visual
/// Studio's conversion, it carries over only these settings and drops linker and other tool
/// settings. With any other arguments it does nothing beyond the log and exits with 0.
/// </summary>
static class Devenv
{
    static readonly XNamespace ns = "http://schemas.microsoft.com/developer/msbuild/2003";

    static int Main(string[] args)
    {
        string log = Environment.GetEnvironmentVariable("BREWMP_STANDIN_LOG"), line = "devenv.exe " + string.Join(" ", args) + "\n";
        if (string.IsNullOrEmpty(log)) Console.Error.Write(line); else File.AppendAllText(log, line);
        if (args.Length == 2 && args[1].ToLower() == "/upgrade" && args[0].ToLower().EndsWith(".vcproj"))
        {
            try { Upgrade(args[0].Replace('\\', Path.DirectorySeparatorChar)); }
            catch (Exception ex) { Console.Error.WriteLine(ex.Message); return 1; }
        }
        return 0;
    }

    static void Upgrade(string vcproj)
    {
        XElement root = XDocument.Load(vcproj).Root;
        XElement configs = new XElement(ns + "ItemGroup", new XAttribute("Label", "ProjectConfigurations"));
        XElement project = new XElement(ns + "Project", new XAttribute("DefaultTargets", "Build"), new XAttribute("ToolsVersion", "4.0"), configs,
            new XElement(ns + "PropertyGroup", new XAttribute("Label", "Globals"), Setting("ProjectGuid", root, "ProjectGUID"),
                Setting("RootNamespace", root, "Name"), Setting("Keyword", root, "Keyword")));
        foreach (XElement config in root.Descendants("Configuration"))
        {
            string name = (string)config.Attribute("Name"), condition = "'$(Configuration)|$(Platform)'=='" + name + "'";
            configs.Add(new XElement(ns + "ProjectConfiguration", new XAttribute("Include", name),
                new XElement(ns + "Configuration", name.Split('|')[0]), new XElement(ns + "Platform", name.Split('|')[1])));
            string type = (string)config.Attribute("ConfigurationType");
            XElement settings = new XElement(ns + "PropertyGroup", new XAttribute("Condition", condition),
                new XElement(ns + "ConfigurationType", type == "0" ? "Makefile" : type == "2" ? "DynamicLibrary" : type == "4" ? "StaticLibrary" : "Application"),
                Setting("OutDir", config, "OutputDirectory"), Setting("IntDir", config, "IntermediateDirectory"));
            XElement nmake = Tool(config, "VCNMakeTool"), compiler = Tool(config, "VCCLCompilerTool");
            foreach (string setting in new[] { "BuildCommandLine", "ReBuildCommandLine", "CleanCommandLine", "Output", "PreprocessorDefinitions", "IncludeSearchPath" })
                settings.Add(Setting("NMake" + setting, nmake, setting));
            project.Add(settings);
            if (compiler != null)
                project.Add(new XElement(ns + "ItemDefinitionGroup", new XAttribute("Condition", condition), new XElement(ns + "ClCompile",
                    Setting("AdditionalIncludeDirectories", compiler, "AdditionalIncludeDirectories"), Setting("PreprocessorDefinitions", compiler, "PreprocessorDefinitions"))));
        }

        XElement files = new XElement(ns + "ItemGroup"), filterNames = new XElement(ns + "ItemGroup"), filterFiles = new XElement(ns + "ItemGroup");
        foreach (XElement filter in root.Descendants("Filter"))
            filterNames.Add(new XElement(ns + "Filter", new XAttribute("Include", FilterPath(filter)), Setting("Extensions", filter, "Filter")));
        foreach (XElement file in root.Descendants("File"))
        {
            string path = (string)file.Attribute("RelativePath"), ext = Path.GetExtension(path).ToLower();
            // Only .c and .cpp count as compiled files here, and only .h as a header. Visual
            // Studio's conversion also makes .cc and .cxx files ClCompile and .hpp files
            // ClInclude, but this stub writes them as None.
            string kind = ext == ".c" || ext == ".cpp" ? "ClCompile" : ext == ".h" ? "ClInclude" : "None";
            files.Add(new XElement(ns + kind, new XAttribute("Include", path)));
            XElement filter = file.Ancestors("Filter").FirstOrDefault();
            filterFiles.Add(new XElement(ns + kind, new XAttribute("Include", path), filter == null ? null : new XElement(ns + "Filter", FilterPath(filter))));
        }
        project.Add(files);

        string target = Path.ChangeExtension(vcproj, ".vcxproj");
        new XDocument(new XDeclaration("1.0", "utf-8", null), project).Save(target);
        new XDocument(new XDeclaration("1.0", "utf-8", null), new XElement(ns + "Project", new XAttribute("ToolsVersion", "4.0"), filterNames, filterFiles)).Save(target + ".filters");
    }

    static XElement Tool(XElement config, string name)
    {
        return config.Elements("Tool").FirstOrDefault(t => (string)t.Attribute("Name") == name);
    }

    /* an MSBuild property from a .vcproj attribute, none if it has no such attribute */
    static XElement Setting(string property, XElement element, string attribute)
    {
        XAttribute value = element == null ? null : element.Attribute(attribute);
        return value == null ? null : new XElement(ns + property, value.Value);
    }

    static string FilterPath(XElement filter)
    {
        return string.Join("\\", filter.AncestorsAndSelf("Filter").Reverse().Select(f => (string)f.Attribute("Name")));
    }
}
