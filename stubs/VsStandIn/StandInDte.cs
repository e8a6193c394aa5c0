// Stand-in for Visual Studio's automation object model (EnvDTE.DTE and what hangs on it: selected items,
// the active document and its text selection, properties, main window; plus an output window pane),
// written for this project's callers. Paths are handed out in Windows form, as Visual Studio does.
//
// The host's and tests' entry point:
//   StandInDte vs = StandInDte.Create();         // or new StandInDte()
//   EnvDTE.DTE dte = vs.Dte;                       // also an EnvDTE80.DTE2; Version "10.0" (vs.Version)
//   vs.OpenSolution(@"\tmp\w\w.sln");              // or dte.Solution.Open(...)
//   EnvDTE.Project p = vs.OpenProject(@"\tmp\w\app\app.vcxproj");   // .vcproj too; (VCProject)p.Object
//   vs.ActiveConfiguration = "Release";           // SolutionBuild.ActiveConfiguration.Name ("Debug")
//   vs.StartupProject = "app";                     // name or unique name; default: the first project
//   vs.SelectProjects("app"); vs.SelectFile(@"\tmp\w\app\app.c");   // DTE.SelectedItems
//   vs.OpenDocument(@"\tmp\w\app\app.c", 12, 5);          // caret at line 12, column 5 (1-based)
//   vs.OpenDocument(@"\tmp\w\app\app.c", 12, 5, 8);       // ... and 8 characters selected from there
//   vs.SetProperty("Environment", "ProjectsAndSolution", "OnlyBuildStartupProjectsAndDependenciesOnRun", true);
//   vs.Pane                                        // an IVsOutputWindowPane; .Text as shown, .History all written
//   vs.Calls                                       // "ExecuteCommand: View Output", "Quit" ...
//   vs.Services = site; vs.MainWindowHandle = form.Handle;   // what the DTE answers as an OLE IServiceProvider, MainWindow.HWnd
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;

namespace VsStandIn
{
    /// <summary>The Visual Studio the package sees: a DTE over projects and solutions on disk.</summary>
    public sealed class StandInDte
    {
        internal readonly DteModel DteModel;
        internal readonly SolutionModel Solution;
        internal readonly List<Served> Selected = new List<Served>();
        internal DocumentModel Document;
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public StandInDte()
        {
            DteModel = new DteModel(this);
            Solution = new SolutionModel(this);
            SetProperty("Environment", "ProjectsAndSolution", "OnlyBuildStartupProjectsAndDependenciesOnRun", false);
        }

        public static StandInDte Create() { return new StandInDte(); }

        public DTE Dte { get { return (DTE)DteModel.Proxy; } }
        public string Version { get; set; } = "10.0";
        public string ActiveConfiguration { get; set; } = "Debug";
        public string StartupProject { get; set; }
        public OutputPane Pane { get; } = new OutputPane();
        public List<string> Calls { get; } = new List<string>();
        public Microsoft.VisualStudio.OLE.Interop.IServiceProvider Services { get; set; }
        public IntPtr MainWindowHandle { get; set; }

        internal string SolutionFile { get { return Solution.File; } }

        public void OpenSolution(string path) { Solution.Open(path); }

        /// <summary>Opens a .vcproj/.vcxproj in the open solution, or alone in a new one beside it (not written).</summary>
        public Project OpenProject(string path) { return (Project)Solution.Add(path).Proxy; }

        public void SelectProjects(params string[] names)
        {
            Selected.Clear();
            foreach (string name in names)
                Selected.Add(new SelectedItemModel(Solution.Items.First(p => p.Matches(name) || WinPath.Same(p.FullName, name)), null));
        }

        public void SelectFile(string path)
        {
            DteProject project = Solution.Items.First(p => p.Vc.AllFiles().Any(f => WinPath.Same(f.FullPath, path)));
            Selected.Clear();
            Selected.Add(new SelectedItemModel(null, new ProjectItemModel(project)));
        }

        /// <summary>Makes a file the active document, caret at line/column (1-based), selecting the next characters if asked.</summary>
        public void OpenDocument(string path, int line, int column, int selectedLength = 0)
        {
            Document = new DocumentModel(path);
            int caret = Document.Offset(line, column);
            Document.Select(caret, Math.Min(caret + selectedLength, Document.Text.Length));
        }

        public void SetProperty(string category, string page, string name, object value) { _properties[Key(category, page, name)] = value; }

        internal bool HasProperty(string category, string page, string name) { return _properties.ContainsKey(Key(category, page, name)); }
        internal object GetProperty(string category, string page, string name) { return _properties[Key(category, page, name)]; }

        /// <summary>Categories and pages match without their spaces ("Projects and Solution" is "ProjectsAndSolution").</summary>
        private static string Key(string category, string page, string name)
        {
            return Regex.Replace(category + "/" + page, @"\s", "").ToLowerInvariant() + "/" + name;
        }
    }

    internal sealed class DteModel : Served
    {
        private readonly StandInDte _host;
        private readonly WindowModel _window;

        internal DteModel(StandInDte host) : base(typeof(DTE), typeof(EnvDTE80.DTE2), typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider))
        {
            _host = host;
            _window = new WindowModel(host);
        }

        public object Solution { get { return _host.Solution; } }
        public string Version { get { return _host.Version; } }
        public object SelectedItems { get { return new ServedList(typeof(SelectedItems), _host.Selected); } }
        public object ActiveDocument { get { return _host.Document; } }
        public object MainWindow { get { return _window; } }
        public object get_Properties(string category, string page) { return new PropertiesModel(_host, category, page); }
        public void Quit() { _host.Calls.Add("Quit"); }
        public int QueryService(ref Guid service, ref Guid iid, out IntPtr obj) { return _host.Services.QueryService(ref service, ref iid, out obj); }

        public void ExecuteCommand(string commandName, string commandArgs)
        {
            _host.Calls.Add("ExecuteCommand: " + commandName + (string.IsNullOrEmpty(commandArgs) ? "" : " " + commandArgs));
        }
    }

    internal sealed class WindowModel : Served
    {
        private readonly StandInDte _host;

        internal WindowModel(StandInDte host) : base(typeof(Window)) { _host = host; }

        public IntPtr HWnd { get { return _host.MainWindowHandle; } }
    }

    /// <summary>DTE.get_Properties(category, page): Item(name).Value of the settings the host set.</summary>
    internal sealed class PropertiesModel : Served
    {
        private readonly StandInDte _host;
        private readonly string _category, _page;

        internal PropertiesModel(StandInDte host, string category, string page) : base(typeof(Properties))
        {
            _host = host;
            _category = category;
            _page = page;
        }

        public object Item(object index)
        {
            string name = Convert.ToString(index);
            if (!_host.HasProperty(_category, _page, name))
                throw new ArgumentException("No property '" + name + "' on the " + _category + ", " + _page + " page");
            return new PropertyModel(_host, _category, _page, name);
        }
    }

    internal sealed class PropertyModel : Served
    {
        private readonly StandInDte _host;
        private readonly string _category, _page, _name;

        internal PropertyModel(StandInDte host, string category, string page, string name) : base(typeof(Property))
        {
            _host = host;
            _category = category;
            _page = page;
            _name = name;
        }

        public object Value { get { return _host.GetProperty(_category, _page, _name); } set { _host.SetProperty(_category, _page, _name, value); } }
    }

    internal sealed class SelectedItemModel : Served
    {
        private readonly DteProject _project;
        private readonly ProjectItemModel _item;

        internal SelectedItemModel(DteProject project, ProjectItemModel item) : base(typeof(SelectedItem))
        {
            _project = project;
            _item = item;
        }

        public object Project { get { return _project; } }
        public object ProjectItem { get { return _item; } }
    }

    internal sealed class ProjectItemModel : Served
    {
        private readonly DteProject _project;

        internal ProjectItemModel(DteProject project) : base(typeof(ProjectItem)) { _project = project; }

        public object ContainingProject { get { return _project; } }
    }

    /// <summary>The active document: its text (line ends as "\n") and a selection from an anchor to the active point.</summary>
    internal sealed class DocumentModel : Served
    {
        internal readonly string Text;
        private SelectionModel _selection;

        internal DocumentModel(string path) : base(typeof(Document))
        {
            Text = File.ReadAllText(WinPath.Local(path)).Replace("\r\n", "\n");
        }

        public object Selection { get { return _selection; } }

        internal void Select(int anchor, int active) { _selection = new SelectionModel(this, anchor, active); }

        internal int Offset(int line, int column)
        {
            int start = 0;
            for (int l = 1; l < line && Text.IndexOf('\n', start) >= 0; l++)
                start = Text.IndexOf('\n', start) + 1;
            int end = Text.IndexOf('\n', start);
            return Math.Min(start + Math.Max(column, 1) - 1, end < 0 ? Text.Length : end);
        }
    }

    internal sealed class SelectionModel : Served
    {
        private readonly DocumentModel _document;
        private readonly int _anchor, _active;

        internal SelectionModel(DocumentModel document, int anchor, int active) : base(typeof(TextSelection))
        {
            _document = document;
            _anchor = anchor;
            _active = active;
        }

        public string Text { get { return _document.Text.Substring(Math.Min(_anchor, _active), Math.Abs(_active - _anchor)); } }
        public object ActivePoint { get { return new PointModel(_document, _active); } }
    }

    /// <summary>TextPoint, VirtualPoint and EditPoint: a place in the document's text.</summary>
    internal sealed class PointModel : Served
    {
        private readonly DocumentModel _document;
        private int _offset;

        internal PointModel(DocumentModel document, int offset) : base(typeof(EditPoint), typeof(VirtualPoint))
        {
            _document = document;
            _offset = offset;
        }

        private int LineStart { get { return _offset == 0 ? 0 : _document.Text.LastIndexOf('\n', _offset - 1) + 1; } }

        public int Line { get { return _document.Text.Take(_offset).Count(c => c == '\n') + 1; } }
        public int LineCharOffset { get { return _offset - LineStart + 1; } }

        public int LineLength
        {
            get
            {
                int end = _document.Text.IndexOf('\n', LineStart);
                return (end < 0 ? _document.Text.Length : end) - LineStart;
            }
        }

        public object CreateEditPoint() { return new PointModel(_document, _offset); }
        public void MoveToLineAndOffset(int line, int offset) { _offset = _document.Offset(line, offset); }

        /// <summary>The text up to another point, or the next (negative: previous) count characters.</summary>
        public string GetText(object pointOrCount)
        {
            PointModel other = pointOrCount as PointModel;
            int end = other != null ? other._offset : _offset + Convert.ToInt32(pointOrCount);
            end = Math.Max(0, Math.Min(end, _document.Text.Length));
            return _document.Text.Substring(Math.Min(_offset, end), Math.Abs(end - _offset));
        }
    }

    /// <summary>An output window pane that keeps its text: Text as the pane shows it, History all ever written.</summary>
    public sealed class OutputPane : IVsOutputWindowPane
    {
        private readonly StringBuilder _text = new StringBuilder(), _history = new StringBuilder();
        private string _name;

        public string Text { get { lock (_text) return _text.ToString(); } }
        public string History { get { lock (_text) return _history.ToString(); } }

        public int OutputString(string pszOutputString)
        {
            lock (_text)
            {
                _text.Append(pszOutputString);
                _history.Append(pszOutputString);
            }
            return 0;
        }

        public int OutputStringThreadSafe(string pszOutputString) { return OutputString(pszOutputString); }

        public int Clear()
        {
            lock (_text)
                _text.Clear();
            return 0;
        }

        public int Activate() { return 0; }
        public int Hide() { return 0; }
        public int FlushToTaskList() { return 0; }
        public int GetName(ref string pbstrPaneName) { pbstrPaneName = _name; return 0; }
        public int SetName(string pszPaneName) { _name = pszPaneName; return 0; }

        public int OutputTaskItemString(string pszOutputString, VSTASKPRIORITY nPriority, VSTASKCATEGORY nCategory, string pszSubcategory,
            int nBitmap, string pszFilename, uint nLineNum, string pszTaskItemText)
        {
            return OutputString(pszOutputString);
        }

        public int OutputTaskItemStringEx(string pszOutputString, VSTASKPRIORITY nPriority, VSTASKCATEGORY nCategory, string pszSubcategory,
            int nBitmap, string pszFilename, uint nLineNum, string pszTaskItemText, string pszLookupKwd)
        {
            return OutputString(pszOutputString);
        }
    }
}
