// Stand-in for Visual Studio's automation object model (VCProjectEngine: VCProject, VCFilter, VCFile,
// VCFileConfiguration, Globals), written for this project's callers. A project is read from its
// .vcproj (VS 2005/2008) or .vcxproj (+ .vcxproj.filters, VS 2010) on disk; Save writes back what changed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Xml;
using Microsoft.VisualStudio.VCProjectEngine;

namespace VsStandIn
{
    internal sealed class VcProject : Served
    {
        /// <summary>
        /// Only items of these kinds are read as files, so a .vcxproj item of any other kind, which
        /// Visual Studio would still list among the project's files, is missing from Files and from
        /// the filters.
        /// </summary>
        private static readonly string[] ItemTypes = { "ClCompile", "ClInclude", "None", "CustomBuild", "ResourceCompile", "Text", "Image", "Midl" };
        internal readonly StandInDte Host;
        internal readonly string File;
        internal readonly bool Msb;
        internal readonly XmlDocument Doc = new XmlDocument();
        internal readonly VcFilter Root;
        internal readonly List<VcConfig> Configs = new List<VcConfig>();
        internal readonly VcGlobals Globals = new VcGlobals();
        internal readonly string Guid;
        internal DteProject Owner;
        private readonly string _name;
        private string _keyword;

        internal VcProject(StandInDte host, string file) : base(typeof(VCProject))
        {
            Host = host;
            File = WinPath.Full(file);
            Msb = File.EndsWith(".vcxproj", StringComparison.OrdinalIgnoreCase);
            Doc.Load(WinPath.Local(File));
            XmlElement root = Doc.DocumentElement;
            Root = new VcFilter(this, null, "", null);
            _name = Path.GetFileNameWithoutExtension(WinPath.Local(File));
            if (Msb)
            {
                XmlElement globals = GlobalsGroup(false);
                _keyword = Text(Xml.Kid(globals, "Keyword"));
                _name = Text(Xml.Kid(globals, "ProjectName")) ?? _name;
                Guid = Text(Xml.Kid(globals, "ProjectGuid"));
                foreach (XmlElement c in Xml.Kids(root, "ItemGroup").SelectMany(g => Xml.Kids(g, "ProjectConfiguration")))
                    Configs.Add(new VcConfig(this, c.GetAttribute("Include"), null));
                ReadFilters();
                XmlElement user = Xml.Kid(Xml.Kid(Xml.Kid(root, "ProjectExtensions"), "VisualStudio"), "UserProperties");
                foreach (XmlAttribute a in user == null ? new XmlAttribute[0] : user.Attributes.Cast<XmlAttribute>())
                    Globals.Load(a.Name, a.Value);
            }
            else
            {
                _keyword = root.HasAttribute("Keyword") ? root.GetAttribute("Keyword") : null;
                _name = root.HasAttribute("Name") ? root.GetAttribute("Name") : _name;
                Guid = root.GetAttribute("ProjectGUID");
                foreach (XmlElement c in Xml.Kids(Xml.Kid(root, "Configurations"), "Configuration"))
                    Configs.Add(new VcConfig(this, c.GetAttribute("Name"), c));
                Root.Element = Xml.Kid(root, "Files");
                ReadVcprojFiles(Root);
                foreach (XmlElement g in Xml.Kids(Xml.Kid(root, "Globals"), "Global"))
                    Globals.Load(g.GetAttribute("Name"), g.GetAttribute("Value"));
            }
            if (string.IsNullOrEmpty(Guid))
                Guid = "{" + System.Guid.NewGuid().ToString().ToUpperInvariant() + "}";
        }

        /// <summary>
        /// Name can only be read here, unlike VCProject.Name in Visual Studio, which can also be
        /// set to rename the project.
        /// </summary>
        public string Name { get { return _name; } }
        public string keyword { get { return _keyword; } set { _keyword = value; } }
        public string ProjectDirectory { get { return WinPath.Dir(File); } }
        public string ProjectFile { get { return File; } }
        public object Object { get { return Owner; } }
        public object Files { get { return new ServedList(typeof(IVCCollection), AllFiles().ToList()); } }
        public object Filters { get { return Root.Filters; } }
        public object Configurations { get { return new ServedList(typeof(IVCCollection), Configs); } }
        public object AddFile(string path) { return Root.AddFile(path); }
        public object AddFilter(string name) { return Root.AddFilter(name); }

        internal override bool Matches(string key) { return string.Equals(key, _name, StringComparison.OrdinalIgnoreCase); }

        internal IEnumerable<VcFile> AllFiles() { return Root.AllFiles(); }

        public void Save()
        {
            XmlElement root = Doc.DocumentElement;
            if (Msb)
            {
                if (_keyword != null)
                {
                    XmlElement globals = GlobalsGroup(true);
                    (Xml.Kid(globals, "Keyword") ?? Xml.Add(globals, "Keyword")).InnerText = _keyword;
                }
                if (Globals.Persisted.Any())
                {
                    XmlElement ext = Xml.Kid(root, "ProjectExtensions") ?? Xml.Add(root, "ProjectExtensions");
                    XmlElement vs = Xml.Kid(ext, "VisualStudio") ?? Xml.Add(ext, "VisualStudio");
                    XmlElement user = Xml.Kid(vs, "UserProperties") ?? Xml.Add(vs, "UserProperties");
                    user.RemoveAllAttributes();
                    foreach (string name in Globals.Persisted)
                        user.SetAttribute(name, Convert.ToString(Globals.get_VariableValue(name)));
                }
                WriteFilters();
            }
            else
            {
                if (_keyword != null)
                    root.SetAttribute("Keyword", _keyword);
                XmlElement globals = Xml.Kid(root, "Globals");
                if (globals != null || Globals.Persisted.Any())
                {
                    globals = globals ?? Xml.Add(root, "Globals");
                    globals.RemoveAll();
                    foreach (string name in Globals.Persisted)
                    {
                        XmlElement g = Xml.Add(globals, "Global");
                        g.SetAttribute("Name", name);
                        g.SetAttribute("Value", Convert.ToString(Globals.get_VariableValue(name)));
                    }
                }
            }
            Doc.Save(WinPath.Local(File));
        }

        private static string Text(XmlElement e) { return e == null ? null : e.InnerText; }

        private XmlElement GlobalsGroup(bool create)
        {
            XmlElement root = Doc.DocumentElement;
            XmlElement g = Xml.Kids(root, "PropertyGroup").FirstOrDefault(e => e.GetAttribute("Label") == "Globals");
            if (g == null && create)
            {
                g = Xml.Add(root, "PropertyGroup", Xml.Kids(root, "ItemGroup").FirstOrDefault());
                g.SetAttribute("Label", "Globals");
            }
            return g;
        }

        private void ReadVcprojFiles(VcFilter filter)
        {
            foreach (XmlElement e in Xml.Kids(filter.Element))
            {
                if (e.LocalName == "Filter")
                {
                    VcFilter sub = new VcFilter(this, filter, e.GetAttribute("Name"), e);
                    sub.Extensions = e.HasAttribute("Filter") ? e.GetAttribute("Filter") : null;
                    filter.Children.Add(sub);
                    ReadVcprojFiles(sub);
                }
                else if (e.LocalName == "File")
                    filter.FileList.Add(new VcFile(this, e, WinPath.Combine(ProjectDirectory, e.GetAttribute("RelativePath"))));
            }
        }

        private void ReadFilters()
        {
            Dictionary<string, string> filterOf = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string filtersFile = WinPath.Local(File + ".filters");
            if (System.IO.File.Exists(filtersFile))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filtersFile);
                foreach (XmlElement e in Xml.Kids(doc.DocumentElement, "ItemGroup").SelectMany(g => Xml.Kids(g)))
                {
                    if (e.LocalName == "Filter")
                    {
                        VcFilter f = Root.Ensure(e.GetAttribute("Include"));
                        f.Extensions = Text(Xml.Kid(e, "Extensions"));
                        f.Guid = Text(Xml.Kid(e, "UniqueIdentifier")) ?? f.Guid;
                    }
                    else if (Xml.Kid(e, "Filter") != null)
                        filterOf[WinPath.Combine(ProjectDirectory, e.GetAttribute("Include"))] = Xml.Kid(e, "Filter").InnerText;
                }
            }
            foreach (XmlElement e in Xml.Kids(Doc.DocumentElement, "ItemGroup").SelectMany(g => Xml.Kids(g)).Where(e => ItemTypes.Contains(e.LocalName)).ToList())
            {
                string full = WinPath.Combine(ProjectDirectory, e.GetAttribute("Include"));
                string filter;
                (filterOf.TryGetValue(full, out filter) ? Root.Ensure(filter) : Root).FileList.Add(new VcFile(this, e, full));
            }
        }

        /// <summary>A new .vcxproj item, in an ItemGroup of its kind.</summary>
        internal XmlElement AddItem(string include)
        {
            // Only C and C++ sources, headers and .rc files get their own item type and everything
            // else becomes None, whereas Visual Studio picks types such as Midl for .idl, Image
            // for .ico or Text for .txt.
            string ext = Path.GetExtension(include).ToLowerInvariant();
            string type = new[] { ".c", ".cpp", ".cc", ".cxx" }.Contains(ext) ? "ClCompile"
                : new[] { ".h", ".hpp", ".hxx" }.Contains(ext) ? "ClInclude" : ext == ".rc" ? "ResourceCompile" : "None";
            XmlElement root = Doc.DocumentElement;
            List<XmlElement> groups = Xml.Kids(root, "ItemGroup").Where(g => !g.HasAttribute("Label")).ToList();
            XmlElement group = groups.LastOrDefault(g => Xml.Kids(g, type).Any())
                ?? Xml.Add(root, "ItemGroup", (XmlNode)groups.LastOrDefault() ?? Xml.Kids(root, "ItemGroup").LastOrDefault());
            XmlElement item = Xml.Add(group, type);
            item.SetAttribute("Include", include);
            return item;
        }

        private void WriteFilters()
        {
            string filtersFile = WinPath.Local(File + ".filters");
            if (!Root.Children.Any() && !System.IO.File.Exists(filtersFile))
                return;
            StringBuilder s = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Project ToolsVersion=\"4.0\" xmlns=\"" + Xml.MsBuild + "\">\r\n  <ItemGroup>\r\n");
            foreach (VcFilter f in Root.AllFilters())
                s.Append("    <Filter Include=\"" + SecurityElement.Escape(f.FilterPath) + "\">\r\n      <UniqueIdentifier>" + f.Guid + "</UniqueIdentifier>\r\n"
                    + (f.Extensions == null ? "" : "      <Extensions>" + SecurityElement.Escape(f.Extensions) + "</Extensions>\r\n") + "    </Filter>\r\n");
            s.Append("  </ItemGroup>\r\n  <ItemGroup>\r\n");
            foreach (VcFilter f in new[] { Root }.Concat(Root.AllFilters()))
                foreach (VcFile file in f.FileList)
                    s.Append("    <" + file.Element.LocalName + " Include=\"" + SecurityElement.Escape(file.Element.GetAttribute("Include")) + "\""
                        + (f == Root ? " />\r\n" : ">\r\n      <Filter>" + SecurityElement.Escape(f.FilterPath) + "</Filter>\r\n    </" + file.Element.LocalName + ">\r\n"));
            s.Append("  </ItemGroup>\r\n</Project>\r\n");
            System.IO.File.WriteAllText(filtersFile, s.ToString());
        }
    }

    internal sealed class VcFilter : Served
    {
        private readonly VcProject _project;
        private readonly VcFilter _parent;
        private readonly string _name;
        internal readonly List<VcFilter> Children = new List<VcFilter>();
        internal readonly List<VcFile> FileList = new List<VcFile>();
        internal XmlElement Element;
        internal string Extensions;
        internal string Guid = "{" + System.Guid.NewGuid().ToString().ToUpperInvariant() + "}";

        internal VcFilter(VcProject project, VcFilter parent, string name, XmlElement element) : base(typeof(VCFilter))
        {
            _project = project;
            _parent = parent;
            _name = name;
            Element = element;
        }

        /// <summary>
        /// Read-only here too, where VCFilter.Name in Visual Studio can be set to rename the
        /// filter.
        /// </summary>
        public string Name { get { return _name; } }
        public object Files { get { return new ServedList(typeof(IVCCollection), FileList); } }
        public object Filters { get { return new ServedList(typeof(IVCCollection), Children); } }

        public string Filter
        {
            get { return Extensions ?? ""; }
            set
            {
                Extensions = value;
                if (!_project.Msb)
                    Element.SetAttribute("Filter", value);
            }
        }

        internal override bool Matches(string key) { return string.Equals(key, _name, StringComparison.OrdinalIgnoreCase); }

        internal string FilterPath { get { return _parent == null || _parent._parent == null ? _name : _parent.FilterPath + "\\" + _name; } }

        internal IEnumerable<VcFilter> AllFilters() { return Children.SelectMany(c => new[] { c }.Concat(c.AllFilters())); }

        internal IEnumerable<VcFile> AllFiles() { return FileList.Concat(Children.SelectMany(c => c.AllFiles())); }

        /// <summary>The filter of a path "A\B" below this one, made when missing.</summary>
        internal VcFilter Ensure(string path)
        {
            VcFilter f = this;
            foreach (string part in path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
                f = (VcFilter)f.AddFilter(part);
            return f;
        }

        /// <summary>An existing filter of that name is handed back.</summary>
        public object AddFilter(string name)
        {
            VcFilter f = Children.FirstOrDefault(c => c.Matches(name));
            if (f == null)
            {
                XmlElement e = null;
                if (!_project.Msb)
                {
                    Element = Element ?? Xml.Add(_project.Doc.DocumentElement, "Files");
                    e = Xml.Add(Element, "Filter");
                    e.SetAttribute("Name", name);
                }
                Children.Add(f = new VcFilter(_project, this, name, e));
            }
            return f;
        }

        public object AddFile(string path)
        {
            string full = WinPath.Combine(_project.ProjectDirectory, path);
            if (_project.AllFiles().Any(f => WinPath.Same(f.FullPath, full)))
                throw new COMException("The file '" + full + "' is already in the project", unchecked((int)0x80070050));
            string relative = WinPath.Relative(_project.ProjectDirectory, full);
            XmlElement e;
            if (_project.Msb)
                e = _project.AddItem(relative);
            else
            {
                Element = Element ?? Xml.Add(_project.Doc.DocumentElement, "Files");
                e = Xml.Add(Element, "File");
                e.SetAttribute("RelativePath", relative.StartsWith("..") ? relative : ".\\" + relative);
            }
            VcFile file = new VcFile(_project, e, full);
            FileList.Add(file);
            return file;
        }
    }

    internal sealed class VcFile : Served
    {
        private static readonly string[] CompiledExtensions = { ".c", ".cpp", ".cc", ".cxx" };
        private readonly VcProject _project;
        private readonly string _full;
        private readonly Dictionary<VcConfig, VcFileConfig> _configs = new Dictionary<VcConfig, VcFileConfig>();
        internal XmlElement Element;

        internal VcFile(VcProject project, XmlElement element, string full) : base(typeof(VCFile))
        {
            _project = project;
            Element = element;
            _full = full;
        }

        public string Name { get { return Path.GetFileName(WinPath.Local(_full)); } }
        public string Extension { get { return Path.GetExtension(WinPath.Local(_full)); } }
        public string FullPath { get { return _full; } }

        public object FileConfigurations
        {
            get
            {
                foreach (VcConfig c in _project.Configs.Where(c => !_configs.ContainsKey(c)))
                    _configs[c] = new VcFileConfig(this, c);
                return new ServedList(typeof(IVCCollection), _project.Configs.Select(c => _configs[c]).ToList());
            }
        }

        internal override bool Matches(string key)
        {
            return string.Equals(key, Name, StringComparison.OrdinalIgnoreCase) || WinPath.Same(WinPath.Combine(_project.ProjectDirectory, key), _full);
        }

        /// <summary>The tool a configuration runs on this file: the compiler for C sources, else the custom build tool.</summary>
        internal VcTool Tool(VcConfig config)
        {
            // Any file that is not a C or C++ source is served the custom build tool (in a .vcproj
            // unless its file configuration already names another tool), whereas Visual Studio
            // gives .rc files the resource compiler and .idl files the MIDL tool.
            if (_project.Msb)
            {
                if (Element.LocalName == "ClCompile")
                    return new VcTool(typeof(VCCLCompilerTool), new MsBuildSettings(c => new[] { Element }, Xml.Condition(config.Name), null), null);
                return new VcTool(typeof(VCCustomBuildTool), new MsBuildSettings(c => new[] { c && Element.LocalName != "CustomBuild" ? (Element = Xml.Rename(Element, "CustomBuild")) : Element },
                    Xml.Condition(config.Name), n => n == "CommandLine" ? "Command" : n == "Description" ? "Message" : n == "AdditionalDependencies" ? "AdditionalInputs" : n), null);
            }
            Func<bool, XmlElement> fileConfig = create =>
            {
                XmlElement fc = Xml.Kids(Element, "FileConfiguration").FirstOrDefault(e => e.GetAttribute("Name") == config.Name);
                if (fc == null && create)
                    Xml.Add(Element, "FileConfiguration").SetAttribute("Name", config.Name);
                return Xml.Kids(Element, "FileConfiguration").FirstOrDefault(e => e.GetAttribute("Name") == config.Name);
            };
            XmlElement existing = Xml.Kid(fileConfig(false), "Tool");
            string toolName = existing != null ? existing.GetAttribute("Name")
                : CompiledExtensions.Contains(Extension.ToLowerInvariant()) ? "VCCLCompilerTool" : "VCCustomBuildTool";
            return new VcTool(VcTool.InterfaceOf(toolName), new AttributeSettings(create =>
            {
                XmlElement fc = fileConfig(create);
                XmlElement tool = Xml.Kid(fc, "Tool");
                if (tool == null && create)
                    (tool = Xml.Add(fc, "Tool")).SetAttribute("Name", toolName);
                return tool;
            }), null);
        }
    }

    internal sealed class VcFileConfig : Served
    {
        private readonly VcFile _file;
        private readonly VcConfig _config;

        internal VcFileConfig(VcFile file, VcConfig config) : base(typeof(VCFileConfiguration)) { _file = file; _config = config; }

        public string Name { get { return _config.Name; } }
        public object Tool { get { return _file.Tool(_config); } }
        public string Evaluate(string text) { return _config.Expand(text, _file); }

        internal override bool Matches(string key) { return _config.Matches(key); }
    }

    /// <summary>Project.Globals: variables, the persisted ones saved in the project file.</summary>
    internal sealed class VcGlobals : Served
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        internal readonly List<string> Persisted = new List<string>();

        internal VcGlobals() : base(typeof(EnvDTE.Globals)) { }

        internal void Load(string name, string value)
        {
            _values[name] = value;
            set_VariablePersists(name, true);
        }

        public object get_VariableValue(string name)
        {
            object value;
            return _values.TryGetValue(name, out value) ? value : null;
        }

        public void set_VariableValue(string name, object value) { _values[name] = value; }
        public bool get_VariableExists(string name) { return _values.ContainsKey(name); }
        public bool get_VariablePersists(string name) { return Persisted.Contains(name, StringComparer.OrdinalIgnoreCase); }

        public void set_VariablePersists(string name, bool persists)
        {
            Persisted.RemoveAll(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (persists)
                Persisted.Add(name);
        }
    }
}
