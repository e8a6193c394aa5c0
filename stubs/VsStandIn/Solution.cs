// Stand-in for Visual Studio's automation object model (EnvDTE Solution, Project, SolutionBuild,
// BuildDependency), written for this project's callers. A solution is a plain .sln file: Open reads
// its VC projects and their ProjectDependencies; Create, SaveAs and AddFromFile write it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using EnvDTE;

namespace VsStandIn
{
    internal sealed class SolutionModel : Served
    {
        internal const string VcProjectKind = "{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}";
        private readonly StandInDte _host;
        private readonly SolutionBuildModel _build;
        internal readonly List<DteProject> Items = new List<DteProject>();
        internal string File;
        private bool _open;

        internal SolutionModel(StandInDte host) : base(typeof(Solution))
        {
            _host = host;
            _build = new SolutionBuildModel(host, this);
        }

        public bool IsOpen { get { return _open; } }
        public string FullName { get { return File ?? ""; } }
        public object Projects { get { return new ServedList(typeof(Projects), Items); } }
        public object SolutionBuild { get { return _build; } }

        public void Create(string destination, string name)
        {
            Close(false);
            File = WinPath.Combine(destination, WithExtension(name));
            _open = true;
            Write();
        }

        public void Open(string fileName)
        {
            Close(false);
            File = WinPath.Full(fileName);
            _open = true;
            DteProject current = null;
            bool dependencies = false;
            foreach (string line in System.IO.File.ReadAllLines(WinPath.Local(File)))
            {
                Match project = Regex.Match(line, "^Project\\(\"[^\"]*\"\\)\\s*=\\s*\"[^\"]*\"\\s*,\\s*\"([^\"]*)\"\\s*,\\s*\"([^\"]*)\"");
                if (project.Success)
                {
                    string path = WinPath.Combine(WinPath.Dir(File), project.Groups[1].Value);
                    // Only .vcproj and .vcxproj entries whose file exists become projects here,
                    // and other entries are skipped. Visual Studio instead lists every project the
                    // solution holds, of any kind.
                    current = Regex.IsMatch(path, @"\.vcx?proj$", RegexOptions.IgnoreCase) && System.IO.File.Exists(WinPath.Local(path)) ? Load(path) : null;
                    if (current != null)
                        current.Guid = project.Groups[2].Value;
                }
                else if (line.Trim().StartsWith("ProjectSection(ProjectDependencies)"))
                    dependencies = true;
                else if (line.Trim() == "EndProjectSection")
                    dependencies = false;
                else if (dependencies && current != null && line.Contains("="))
                    current.Dependencies.Add(line.Split('=')[0].Trim());
            }
        }

        public void Close(bool saveFirst)
        {
            if (saveFirst && File != null)
                Write();
            Items.Clear();
            File = null;
            _open = false;
        }

        public void SaveAs(string fileName)
        {
            File = File == null ? WinPath.Full(WithExtension(fileName)) : WinPath.Combine(WinPath.Dir(File), WithExtension(fileName));
            _open = true;
            Write();
        }

        public object AddFromFile(string fileName, bool exclusive)
        {
            if (exclusive)
                Close(false);
            DteProject p = Add(fileName);
            Write();
            return p;
        }

        /// <summary>Adds a project; with no solution open, one of the project's name beside it (not yet written).</summary>
        internal DteProject Add(string fileName)
        {
            if (!_open)
            {
                File = Path.ChangeExtension(WinPath.Full(fileName), ".sln");
                _open = true;
            }
            return Items.FirstOrDefault(p => WinPath.Same(p.FullName, fileName)) ?? Load(fileName);
        }

        private DteProject Load(string fileName)
        {
            DteProject p = new DteProject(_host, this, new VcProject(_host, fileName));
            Items.Add(p);
            return p;
        }

        internal string UniqueName(DteProject p)
        {
            return File == null ? p.FullName : WinPath.Relative(WinPath.Dir(File), p.FullName);
        }

        private static string WithExtension(string name)
        {
            return name.EndsWith(".sln", StringComparison.OrdinalIgnoreCase) ? name : name + ".sln";
        }

        private void Write()
        {
            // Any host version other than 8.0 and 9.0 writes the Visual Studio 2010 header. Later
            // Visual Studio releases write their own format version instead.
            string format = _host.Version == "8.0" ? "9.00\r\n# Visual Studio 2005" : _host.Version == "9.0" ? "10.00\r\n# Visual Studio 2008" : "11.00\r\n# Visual Studio 2010";
            StringBuilder s = new StringBuilder("\r\nMicrosoft Visual Studio Solution File, Format Version " + format + "\r\n");
            foreach (DteProject p in Items)
            {
                s.Append("Project(\"" + VcProjectKind + "\") = \"" + p.Name + "\", \"" + UniqueName(p) + "\", \"" + p.Guid + "\"\r\n");
                if (p.Dependencies.Any())
                    s.Append("\tProjectSection(ProjectDependencies) = postProject\r\n" + string.Concat(p.Dependencies.Select(d => "\t\t" + d + " = " + d + "\r\n")) + "\tEndProjectSection\r\n");
                s.Append("EndProject\r\n");
            }
            // Solution configurations are rebuilt as the union of the projects' configuration
            // names, with each project mapped to the configuration of the same name. Open reads no
            // Global section, so any different mapping a solution file held is not kept, unlike
            // Visual Studio.
            List<string> configs = Items.SelectMany(p => p.Vc.Configs.Select(c => c.Name)).Distinct().ToList();
            s.Append("Global\r\n\tGlobalSection(SolutionConfigurationPlatforms) = preSolution\r\n" + string.Concat(configs.Select(c => "\t\t" + c + " = " + c + "\r\n")));
            s.Append("\tEndGlobalSection\r\n\tGlobalSection(ProjectConfigurationPlatforms) = postSolution\r\n");
            foreach (DteProject p in Items)
                foreach (string c in p.Vc.Configs.Select(c => c.Name))
                    s.Append("\t\t" + p.Guid + "." + c + ".ActiveCfg = " + c + "\r\n\t\t" + p.Guid + "." + c + ".Build.0 = " + c + "\r\n");
            s.Append("\tEndGlobalSection\r\nEndGlobal\r\n");
            Directory.CreateDirectory(WinPath.Local(WinPath.Dir(File)));
            System.IO.File.WriteAllText(WinPath.Local(File), s.ToString(), new UTF8Encoding(true));
        }
    }

    /// <summary>EnvDTE.Project of a VC project: its Object is the VCProject.</summary>
    internal sealed class DteProject : Served
    {
        private readonly StandInDte _host;
        private readonly SolutionModel _solution;
        internal readonly VcProject Vc;
        internal readonly List<string> Dependencies = new List<string>();
        internal string Guid;

        internal DteProject(StandInDte host, SolutionModel solution, VcProject vc) : base(typeof(Project))
        {
            _host = host;
            _solution = solution;
            Vc = vc;
            Guid = vc.Guid;
            vc.Owner = this;
        }

        public string Name { get { return Vc.Name; } }
        public string FullName { get { return Vc.File; } }
        public string UniqueName { get { return _solution.UniqueName(this); } }
        public string Kind { get { return SolutionModel.VcProjectKind; } }
        public object Object { get { return Vc; } }
        public object DTE { get { return _host.DteModel; } }
        public object Globals { get { return Vc.Globals; } }

        internal override bool Matches(string key)
        {
            return new[] { Name, UniqueName, FullName }.Contains(key, StringComparer.OrdinalIgnoreCase);
        }
    }

    internal sealed class SolutionBuildModel : Served
    {
        private readonly StandInDte _host;
        private readonly SolutionModel _solution;

        internal SolutionBuildModel(StandInDte host, SolutionModel solution) : base(typeof(SolutionBuild))
        {
            _host = host;
            _solution = solution;
        }

        public object ActiveConfiguration { get { return new SolutionConfigurationModel(_host.ActiveConfiguration); } }

        /// <summary>The unique names of the startup projects: the host's choice, else the first project.</summary>
        public object StartupProjects
        {
            get
            {
                DteProject p = _solution.Items.FirstOrDefault(i => _host.StartupProject != null && i.Matches(_host.StartupProject)) ?? _solution.Items.FirstOrDefault();
                return p == null ? null : new object[] { p.UniqueName };
            }
        }

        public object BuildDependencies
        {
            get { return new ServedList(typeof(BuildDependencies), _solution.Items.Select(p => new BuildDependencyModel(_solution, p)).ToList()); }
        }
    }

    internal sealed class SolutionConfigurationModel : Served
    {
        private readonly string _name;

        internal SolutionConfigurationModel(string name) : base(typeof(SolutionConfiguration)) { _name = name; }

        public string Name { get { return _name; } }
    }

    internal sealed class BuildDependencyModel : Served
    {
        private readonly SolutionModel _solution;
        private readonly DteProject _project;

        internal BuildDependencyModel(SolutionModel solution, DteProject project) : base(typeof(BuildDependency))
        {
            _solution = solution;
            _project = project;
        }

        public object Project { get { return _project; } }

        public object RequiredProjects
        {
            get
            {
                return _solution.Items.Where(p => _project.Dependencies.Contains(p.Guid, StringComparer.OrdinalIgnoreCase)).Cast<object>().ToArray();
            }
        }
    }
}
