// Stand-in for Visual Studio's automation object model (VCProjectEngine.VCConfiguration), written for
// this project's callers: name, type, output and intermediate directories, primary output, the tools
// (compiler, linker, NMake, custom build) and Evaluate of $(...) macros as Visual Studio expands them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.VisualStudio.VCProjectEngine;

namespace VsStandIn
{
    internal sealed class VcConfig : Served
    {
        private static readonly string[] MsBuildTypes = { "Makefile", "Application", "DynamicLibrary", "?", "StaticLibrary" };
        private readonly VcProject _project;
        private readonly string _name;
        private readonly XmlElement _element;
        private readonly Settings _properties;

        internal VcConfig(VcProject project, string name, XmlElement element) : base(typeof(VCConfiguration))
        {
            _project = project;
            _name = name;
            _element = element;
            _properties = project.Msb ? (Settings)new MsBuildSettings(PropertyGroups, Xml.Condition(name), null) : new AttributeSettings(c => element);
        }

        public string Name { get { return _name; } }
        public string ConfigurationName { get { return _name.Split('|')[0]; } }
        private string Platform { get { return _name.Contains("|") ? _name.Split('|')[1] : "Win32"; } }

        public ConfigurationTypes ConfigurationType
        {
            get
            {
                string type = _properties.Get("ConfigurationType");
                if (!_project.Msb)
                    return (ConfigurationTypes)Coerce(type ?? "1", typeof(ConfigurationTypes));
                int index = Array.IndexOf(MsBuildTypes, type ?? "Application");
                return type == "Utility" ? ConfigurationTypes.typeGeneric : index > 0 ? (ConfigurationTypes)index : ConfigurationTypes.typeUnknown;
            }
            set
            {
                int index = (int)value;
                _properties.Set("ConfigurationType", !_project.Msb ? index.ToString()
                    : value == ConfigurationTypes.typeGeneric ? "Utility" : index < MsBuildTypes.Length ? MsBuildTypes[index] : "Makefile");
            }
        }

        public string OutputDirectory
        {
            get { return _project.Msb ? _properties.Get("OutDir") ?? "$(SolutionDir)$(Configuration)\\" : _properties.Get("OutputDirectory") ?? "$(SolutionDir)$(ConfigurationName)"; }
            set { _properties.Set(_project.Msb ? "OutDir" : "OutputDirectory", value); }
        }

        public string IntermediateDirectory
        {
            get { return _project.Msb ? _properties.Get("IntDir") ?? "$(Configuration)\\" : _properties.Get("IntermediateDirectory") ?? "$(ConfigurationName)"; }
            set { _properties.Set(_project.Msb ? "IntDir" : "IntermediateDirectory", value); }
        }

        /// <summary>The full path of the linker's (or librarian's) output; of NMake's Output for a makefile project.</summary>
        public string PrimaryOutput
        {
            get
            {
                bool makefile = ConfigurationType == ConfigurationTypes.typeUnknown || ConfigurationType == ConfigurationTypes.typeGeneric;
                VcTool tool = ToolList().FirstOrDefault(t => makefile ? t.toolName == "VCNMakeTool" : t.toolName == "VCLinkerTool" || t.toolName == "VCLibrarianTool");
                string output = Expand(tool == null ? (makefile ? "" : DefaultOutputFile()) : tool.Get(makefile ? "Output" : "OutputFile") ?? "", null);
                return output.Length == 0 ? "" : WinPath.Combine(_project.ProjectDirectory, output);
            }
        }

        public object Tools { get { return new ServedList(typeof(IVCCollection), ToolList()); } }

        public string Evaluate(string text) { return Expand(text, null); }

        internal override bool Matches(string key)
        {
            return string.Equals(key, _name, StringComparison.OrdinalIgnoreCase) || string.Equals(key, ConfigurationName, StringComparison.OrdinalIgnoreCase);
        }

        private List<VcTool> ToolList()
        {
            Func<string, string> defaults = n => n == "OutputFile" ? DefaultOutputFile() : null;
            if (!_project.Msb)
                return Xml.Kids(_element, "Tool").Where(e => VcTool.InterfaceOf(e.GetAttribute("Name")) != null)
                    .Select(e => new VcTool(VcTool.InterfaceOf(e.GetAttribute("Name")), new AttributeSettings(c => e), defaults)).ToList();
            string condition = Xml.Condition(_name);
            if (ConfigurationType == ConfigurationTypes.typeUnknown)
                return new List<VcTool> { new VcTool(typeof(VCNMakeTool), new MsBuildSettings(PropertyGroups, condition, n => "NMake" + n), null) };
            // For a .vcxproj only the compiler, linker and custom build step are listed. Visual
            // Studio's Tools collection also holds other tools, such as the resource compiler.
            return new List<VcTool>
            {
                new VcTool(typeof(VCCLCompilerTool), new MsBuildSettings(c => ToolGroups("ClCompile", c), null, null), null),
                new VcTool(typeof(VCLinkerTool), new MsBuildSettings(c => ToolGroups("Link", c), null, null), defaults),
                new VcTool(typeof(VCCustomBuildTool), new MsBuildSettings(c => ToolGroups("CustomBuildStep", c), null,
                    n => n == "CommandLine" ? "Command" : n == "Description" ? "Message" : n == "AdditionalDependencies" ? "Inputs" : n), null),
            };
        }

        private string DefaultOutputFile()
        {
            return _project.Msb ? "$(OutDir)$(TargetName)$(TargetExt)" : "$(OutDir)\\$(ProjectName)" + TargetExt();
        }

        private string TargetExt()
        {
            string ext = _project.Msb ? _properties.Get("TargetExt") : null;
            switch (ConfigurationType)
            {
                case ConfigurationTypes.typeDynamicLibrary: return ext ?? ".dll";
                case ConfigurationTypes.typeStaticLibrary: return ext ?? ".lib";
                default: return ext ?? ".exe";
            }
        }

        /// <summary>.vcxproj PropertyGroups that apply to this configuration, its own conditional ones last.</summary>
        private IEnumerable<XmlElement> PropertyGroups(bool create)
        {
            XmlElement root = _project.Doc.DocumentElement;
            List<XmlElement> groups = Xml.Kids(root, "PropertyGroup").Where(g => !g.HasAttribute("Condition")).ToList();
            List<XmlElement> own = Xml.Kids(root, "PropertyGroup").Where(g => Xml.SameCondition(g.GetAttribute("Condition"), Xml.Condition(_name))).ToList();
            if (create && own.Count == 0)
            {
                XmlElement g = Xml.Add(root, "PropertyGroup", Xml.Kids(root, "PropertyGroup").LastOrDefault());
                g.SetAttribute("Condition", Xml.Condition(_name));
                own.Add(g);
            }
            return groups.Concat(own);
        }

        /// <summary>.vcxproj tool elements (ClCompile, Link...) of the ItemDefinitionGroups that apply to this configuration.</summary>
        private IEnumerable<XmlElement> ToolGroups(string tool, bool create)
        {
            XmlElement root = _project.Doc.DocumentElement;
            List<XmlElement> groups = Xml.Kids(root, "ItemDefinitionGroup")
                .Where(g => !g.HasAttribute("Condition") || Xml.SameCondition(g.GetAttribute("Condition"), Xml.Condition(_name))).ToList();
            List<XmlElement> tools = groups.SelectMany(g => Xml.Kids(g, tool)).ToList();
            if (create && !tools.Any())
            {
                XmlElement g = groups.LastOrDefault(e => e.HasAttribute("Condition"));
                if (g == null)
                {
                    g = Xml.Add(root, "ItemDefinitionGroup", (XmlNode)Xml.Kids(root, "ItemDefinitionGroup").LastOrDefault() ?? Xml.Kids(root, "PropertyGroup").LastOrDefault());
                    g.SetAttribute("Condition", Xml.Condition(_name));
                }
                tools.Add(Xml.Add(g, tool));
            }
            return tools;
        }

        /// <summary>Expands $(...) macros as Visual Studio does; an unknown name is an environment variable or empty.</summary>
        internal string Expand(string text, VcFile input)
        {
            for (int depth = 0; text != null && text.Contains("$(") && depth < 10; depth++)
                text = Regex.Replace(text, @"\$\(([^()]+)\)", m => Macro(m.Groups[1].Value, input));
            return text;
        }

        private string Macro(string name, VcFile input)
        {
            string project = _project.ProjectFile, solution = _project.Host.SolutionFile ?? Path.ChangeExtension(project, ".sln");
            string inputPath = input == null ? "" : input.FullPath;
            switch (name.ToLowerInvariant())
            {
                case "projectdir": return _project.ProjectDirectory;
                case "projectname": return _project.Name;
                case "projectpath": return project;
                case "projectfilename": return Path.GetFileName(WinPath.Local(project));
                case "projectext": return Path.GetExtension(project);
                case "solutiondir": return WinPath.Dir(solution);
                case "solutionpath": return solution;
                case "solutionname": return Path.GetFileNameWithoutExtension(WinPath.Local(solution));
                case "solutionfilename": return Path.GetFileName(WinPath.Local(solution));
                case "configurationname": case "configuration": return ConfigurationName;
                case "platformname": case "platform": return Platform;
                case "outdir": return OutputDirectory;
                case "intdir": return IntermediateDirectory;
                case "targetname": return (_project.Msb ? _properties.Get("TargetName") : null) ?? _project.Name;
                case "targetext": return TargetExt();
                case "inputpath": return inputPath;
                case "inputdir": return input == null ? "" : WinPath.Dir(inputPath);
                case "inputname": return Path.GetFileNameWithoutExtension(WinPath.Local(inputPath));
                case "inputfilename": return Path.GetFileName(WinPath.Local(inputPath));
                case "inputext": return Path.GetExtension(inputPath);
                // Visual Studio macros that are not in this switch, such as TargetPath or
                // TargetDir, fall through to an environment variable or empty text here, whereas
                // Visual Studio expands them.
                default: return Environment.GetEnvironmentVariable(name) ?? "";
            }
        }
    }
}
