/*
 * Drives the Package tab of the Brew MP Properties dialog end to end through reflection. Each test
 * runs the Properties command in a VisualStudioHost on its own copy of the sample solution, and
 * WithPackageTab hands the form to the test once the Package tab is selected. Private controls and
 * event handlers are reached by name, so the tests click menu items and raise tree, drag and mouse
 * events without real input. Nested dialogs opened by the tab are answered by handlers stored in
 * _nested by form type, so each OnNested or OnFileDialogs call must come before the click that
 * opens its dialog. After OK, fresh settings objects read back what was saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.VCProjectEngine;
using Talvavan.BREWMPVsPkg;
using VsStandIn;
using Xunit;

namespace BREWMPVsPkg.Tests
{
    /// <summary>Job J7: the Package tab of the Brew MP Properties dialog, opened by cmdidBMPProperties in the stand-in host.</summary>
    public class PackageTabTests : IDisposable
    {
        /// <summary>
        /// Instance members of any visibility; the helpers below use these flags to reach the
        /// dialog's private fields and handlers.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Holds the copied sample solution for this test; disposed after the host in Dispose.
        /// </summary>
        private readonly TempFolder _dir = new TempFolder();
        private readonly VisualStudioHost _host = new VisualStudioHost();
        /// <summary>Drives the nested dialogs the tab opens, by their type</summary>
        private readonly Dictionary<Type, Action<Form>> _nested = new Dictionary<Type, Action<Form>>();

        /// <summary>
        /// Each test starts a host on its own copy of the sample solution, with the hello project
        /// selected before any command runs.
        /// </summary>
        public PackageTabTests()
        {
            string solution = _dir.CopySample();
            _host.Start();
            _host.Vs.OpenSolution(solution);
            _host.Vs.SelectProjects("hello");
        }

        public void Dispose()
        {
            _host.Dispose();
            _dir.Dispose();
        }

        /// <summary>
        /// Tries the type and then each base type in turn, because GetField with these flags does
        /// not return private fields declared on a base class; a name found on no type ends in a
        /// NullReferenceException once BaseType is null.
        /// </summary>
        private static FieldInfo Field(Type type, string name) { return type.GetField(name, Any) ?? Field(type.BaseType, name); }
        private static T Get<T>(object o, string field) { return (T)Field(o.GetType(), field).GetValue(o); }
        private static void Set(object o, string field, object value) { Field(o.GetType(), field).SetValue(o, value); }
        /// <summary>
        /// Walks up the base types until GetMethod finds the method, then invokes it; exceptions
        /// thrown inside arrive wrapped in TargetInvocationException, which WithPackageTab unwraps.
        /// </summary>
        private static object Call(object o, string method, params object[] args)
        {
            Type type = o.GetType();
            while (type.GetMethod(method, Any) == null)
                type = type.BaseType;
            return type.GetMethod(method, Any).Invoke(o, args);
        }
        /// <summary>
        /// Calls an event handler the way a click would, with a null sender and empty event args.
        /// </summary>
        private static void Click(object o, string handler) { Call(o, handler, null, EventArgs.Empty); }

        /// <summary>Runs the Properties command; drive gets the dialog with its Package tab shown</summary>
        private void WithPackageTab(Action<Form> drive)
        {
            // Keeps an exception thrown inside the posted delegate so it can be rethrown on the
            // test's own path after Exec.
            Exception failure = null;
            // Every form the host reports comes through here: a type registered in _nested is
            // answered at once, and any other form is treated as the Properties dialog.
            _host.OnDialog = form =>
            {
                Action<Form> nested;
                if (_nested.TryGetValue(form.GetType(), out nested))
                {
                    // The nested handler closes its dialog itself, so nothing is posted for it.
                    nested(form);
                    return;
                }
                // out of the host's timer tick, so that the dialogs the tab opens reach OnDialog too
                form.BeginInvoke((MethodInvoker)delegate
                {
                    try
                    {
                        // Selects the tab through its private TabPage field, then pumps messages
                        // so the selection is handled before drive touches the tab.
                        Get<TabControl>(form, "BrewMPTabCtrl").SelectedTab = Get<TabPage>(form, "PackageTab");
                        Application.DoEvents();
                        // Any failure, unwrapped from reflection, is kept; finally closes the
                        // dialog if drive left it open, so the command can finish.
                        drive(form);
                    }
                    catch (Exception e) { failure = e is TargetInvocationException ? e.InnerException : e; }
                    finally { if (form.Visible) form.Close(); }
                });
            };
            // failure is only checked after Exec, so this relies on the dialog being shown and
            // closed within that call; the rethrow keeps the original as its inner exception.
            _host.Exec("cmdidBMPProperties");
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        /// <summary>The nested dialog of this type is driven by drive, then closed with its OK (or default) button</summary>
        private void OnNested<T>(Action<T> drive, string okButton = "buttonOK") where T : Form
        {
            // Keyed by the exact form type, so a later registration for the same type replaces the
            // earlier one, as the first test does for NewPackageDialog three times. The button is
            // clicked after drive so the dialog closes with that result.
            _nested[typeof(T)] = form => { drive((T)form); Get<Button>(form, okButton).PerformClick(); };
        }

        /// <summary>A file or folder dialog (Mono's own) answered with these Windows-form paths; the folder dialog hands its folder back in POSIX form, as Mono's does</summary>
        private void OnFileDialogs(params string[] paths)
        {
            // These common dialogs are shown in a private nested DialogForm, so the handler is
            // keyed by that type and reaches the CommonDialog through the form's owner field.
            Type dialogForm = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic);
            _nested[dialogForm] = form =>
            {
                CommonDialog dialog = Get<CommonDialog>(form, "owner");
                if (dialog is FolderBrowserDialog)
                {
                    // A folder dialog uses only the first path, with backslashes turned to
                    // slashes; setting DialogResult closes the form as OK.
                    Set(dialog, "selectedPath", paths[0].Replace('\\', '/'));
                    form.DialogResult = DialogResult.OK;
                }
                else
                {
                    // the names typed in the file name box, then Open
                    Get<ComboBox>(dialog, "fileNameComboBox").Text = string.Join(" ", paths.Select(p => "\"" + p + "\""));
                    // Each path is quoted and the quoted paths are joined with spaces, so paths p
                    // and q become "p" "q", then the open handler is invoked as the button would
                    // invoke it.
                    Call(dialog, "OnClickOpenSaveButton", null, EventArgs.Empty);
                }
            };
        }

        /// <summary>
        /// Walks down from the private root node one backslash-separated step at a time, matching
        /// child text exactly: "hello\docs\hello.c" goes root, hello, docs, hello.c. A missing step
        /// throws from First.
        /// </summary>
        private static TreeNode Node(Form dlg, string path)
        {
            TreeNode node = Get<TreeNode>(dlg, "_rootNode");
            foreach (string step in path.Split('\\'))
                node = node.Nodes.Cast<TreeNode>().First(n => n.Text == step);
            return node;
        }

        /// <summary>
        /// The selected node is the one the following toolbar and menu clicks work on.
        /// </summary>
        private static void Select(Form dlg, string path) { Get<TreeView>(dlg, "treeView1").SelectedNode = Node(dlg, path); }

        /// <summary>Drops source on target, as the tree's drag and drop does</summary>
        private static void Drag(Form dlg, TreeNode source, TreeNode target)
        {
            TreeView tree = Get<TreeView>(dlg, "treeView1");
            // The drop point is 2 pixels inside the target's bounds, converted to screen
            // coordinates as DragEventArgs carries them, so the handler's hit test lands on
            // target; the dragged node travels in the DataObject.
            System.Drawing.Point at = tree.PointToScreen(new System.Drawing.Point(target.Bounds.X + 2, target.Bounds.Y + 2));
            Call(dlg, "treeView1_DragDrop", tree, new DragEventArgs(new DataObject(source), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move));
        }

        /// <summary>A new folder under the selected node, named by the user</summary>
        private static TreeNode NewFolder(Form dlg, string name)
        {
            // The handler leaves the new folder as the selected node; EndEdit(true) cancels any
            // label edit begun on it, and a rename goes straight to the after-label-edit handler.
            // With name null the generated name stays.
            Click(dlg, "toolStripButtonNewFolder_Click");
            TreeNode folder = Get<TreeView>(dlg, "treeView1").SelectedNode;
            folder.EndEdit(true);
            if (name != null)
                Call(dlg, "treeView1_AfterLabelEdit", null, new NodeLabelEditEventArgs(folder, name));
            return folder;
        }

        /// <summary>
        /// One string per item, destination then source, for example hello\hello.mif &lt;-
        /// $(BuildDir)\hello.mif, so whole packages compare as text.
        /// </summary>
        private static List<string> Items(BrewPackage package)
        {
            return package.PackageItems.Select(i => i.DestinationPath + " <- " + i.SourcePath).ToList();
        }

        private VCProject Project(string name)
        {
            // First throws if no project in the solution has this name.
            return (VCProject)_host.Vs.Dte.Solution.Projects.Cast<Project>().First(p => p.Name == name).Object;
        }

        private List<BrewPackageItem> ActiveItems(Form dlg)
        {
            // Reads the active package of the dialog's own settings object, so changes can be
            // checked before Apply or OK.
            return Get<BrewProjectSettings>(dlg, "_bmpProjSettings").PackageSettings.ActivePackage.PackageItems;
        }

        /// <summary>
        /// One pass over most of the tab's editing commands, then OK, then checks of the saved
        /// project and solution settings and of a second opening of the dialog.
        /// </summary>
        [Fact]
        public void ThePackageTabEditsPackagesAndInstallationAndKeepsThemAfterOK()
        {
            // Gives the res folder added later a file to include.
            _dir.Write("hello/res/hello.txt", "res");
            string helloDir = _dir.Win + "\\hello\\";
            // Filled inside the dialog and checked after it has closed.
            List<string> preview = null;
            string sizeLine = null;
            WithPackageTab(dlg =>
            {
                CheckedListBox projects = Get<CheckedListBox>(dlg, "checkedListBoxPkgProjects");
                // Each project is listed with its active package in parentheses.
                Assert.Equal(new[] { "hello (Default)", "world (Default)" }, projects.Items.Cast<string>());
                Assert.Equal(new[] { "hello.bar", "hello.dll", "hello.mif", "hello.mod" }, Node(dlg, "hello").Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n));
                // Read before any change, for the size check after the dialog closes.
                sizeLine = Get<Label>(dlg, "labelFileInfoPkg").Text;
                ToolStripMenuItem remove = Get<ToolStripMenuItem>(dlg, "toolStripMenuItemRemove");
                // With only the Default package the remove item is disabled; it is enabled once
                // the duplicate exists.
                Assert.False(remove.Enabled);

                // a new package, two files and a folder added to it
                OnNested<NewPackageDialog>(d => Get<TextBox>(d, "textBoxPackageName").Text = "Release");
                Click(dlg, "toolStripMenuItemCreateNew_Click");
                Select(dlg, "hello");
                // Two files picked at once from the project folder.
                OnFileDialogs(helloDir + "hello.c", helloDir + "hello.cif");
                Click(dlg, "addFileToolStripMenuItem_Click");
                Select(dlg, "hello");
                OnFileDialogs(helloDir + "res");
                Click(dlg, "addFolderToolStripMenuItem_Click");

                // a new folder, renamed, and a file dragged into it
                Select(dlg, "hello");
                TreeNode folder = NewFolder(dlg, "docs");
                // Moving hello.c into docs changes its destination to hello\docs\hello.c.
                Drag(dlg, Node(dlg, "hello\\hello.c"), folder);

                // a source location edited, a file removed
                Select(dlg, "hello\\hello.cif");
                OnNested<EditPackageSourceLocationDialog>(d => Get<TextBox>(d, "textBoxSource").Text = @"docs\readme.txt");   // not there
                // The edited source does not exist; after reopening this shows as the exclamation
                // state image on hello.cif.
                Click(dlg, "toolStripButtonEdit_Click");
                Select(dlg, "hello\\hello.dll");
                // hello.dll is left out of the expected Release items below.
                Click(dlg, "toolStripButtonRemove_Click");

                // duplicated, the duplicate deleted, the active package switched
                OnNested<NewPackageDialog>(d => Get<TextBox>(d, "textBoxPackageName").Text = "Copy");
                Click(dlg, "toolStripMenuItemDuplicate_Click");
                Assert.True(remove.Enabled);
                // The delete dialog needs no input and closes with its Delete button.
                OnNested<DeletePackageDialog>(d => { }, "buttonDelete");
                Click(dlg, "toolStripMenuItemRemove_Click");
                ComboBox packages = Get<ComboBox>(dlg, "comboBoxPkg");
                Assert.Equal(new[] { "Default", "Release" }, packages.Items.Cast<string>());
                packages.SelectedItem = "Release";
                // Setting SelectedItem in code does not raise SelectionChangeCommitted, so the
                // handler is called directly.
                Click(dlg, "comboBoxPkg_SelectionChangeCommitted");

                // install location (right click), projects to install, incremental install
                System.Drawing.Rectangle hello = projects.GetItemRectangle(0);
                OnNested<PackageInstallationDialog>(d => Get<RadioButton>(d, "radioButtonSysMods").Checked = true);
                // A right click on the hello row opens the installation dialog, answered with
                // SysMods.
                Call(dlg, "checkedListBoxPkgProjects_MouseDown", projects, new MouseEventArgs(MouseButtons.Right, 1, hello.X + 2, hello.Y + 2, 0));
                for (int i = 0; i < 2; i++)
                {
                    // A left click on each row and then a check mark put both projects in the
                    // install list.
                    Call(dlg, "checkedListBoxPkgProjects_MouseDown", projects, new MouseEventArgs(MouseButtons.Left, 1, 2, projects.GetItemRectangle(i).Y + 2, 0));
                    projects.SetItemChecked(i, true);
                }
                OnNested<AdvancedPkgDialog>(d => Get<CheckBox>(d, "checkBoxEnableIncrementalInstall").Checked = true, "buttonSave");
                Click(dlg, "buttonAdvanced_Click");
                // Apply stores the changes, so the discard below only drops what comes after it.
                Click(dlg, "buttonApplyPkg_Click");

                // an unsaved change discarded
                OnNested<NewPackageDialog>(d => Get<TextBox>(d, "textBoxPackageName").Text = "Scratch");
                Click(dlg, "toolStripMenuItemCreateNew_Click");
                // Discard drops the Scratch package made after Apply, leaving Default and Release.
                Click(dlg, "buttonDiscardPkg_Click");
                Assert.Equal(new[] { "Default", "Release" }, packages.Items.Cast<string>());

                OnNested<PreviewPackageDialog>(d => preview = Get<ListView>(d, "listViewFiles").Items.Cast<ListViewItem>().Select(r => r.Text).ToList());
                Click(dlg, "buttonPreviewPackages_Click");
                // OK saves and closes the dialog, which lets Exec return.
                Get<Button>(dlg, "buttonOK").PerformClick();
            });

            // 4 files, the size of those there (the .mod is not built)
            long size = new[] { "mif", "dll", "bar" }.Sum(ext => new FileInfo(Path.Combine(_dir.Posix, "hello/Win32_Debug/hello." + ext)).Length);
            Assert.Equal("4 Files included in (" + (size / 1024f).ToString("N2") + " Kilo Bytes).", sizeLine);
            // Default items without hello.dll, hello.cif pointing at the edited source, and the
            // added files with their absolute sources.
            string[] release = { @"hello\hello.mif <- $(BuildDir)\hello.mif", @"hello\hello.mod <- $(BuildDir)\hello.mod",
                @"hello\hello.bar <- $(BuildDir)\hello.bar", @"hello\hello.cif <- docs\readme.txt",
                // added files: made relative by BrewProjectCommon.GetRelativePath on Windows only (it splits on '/' on Mono)
                @"hello\res\hello.txt <- " + helloDir + @"res\hello.txt", @"hello\docs\hello.c <- " + helloDir + "hello.c" };
            // A new settings object reads back what OK saved for hello.
            BrewPkgProjSettings saved = new BrewProjectSettings(Project("hello")).PackageSettings;
            Assert.Equal(new[] { "Default", "Release" }, saved.Packages.Select(p => p.PackageName));
            Assert.Equal("Release", saved.ActivePackage.PackageName);
            Assert.Equal(release.OrderBy(s => s), Items(saved.ActivePackage).OrderBy(s => s));
            Assert.Equal(InstallationLocation.SysMods, saved.InstallLocation);
            BrewSolutionSettings solution = new BrewSolutionSettings(_host.Vs.Dte.Solution);
            Assert.Equal(new[] { "hello", "world" }, solution.PackageSettings.ProjectsToInstall.OrderBy(p => p));
            Assert.True(solution.PackageSettings.IncrementalInstallation);
            // The preview lists destination paths only, which is each expected line up to its
            // first space.
            Assert.Equal(release.Select(r => r.Substring(0, r.IndexOf(' '))).OrderBy(s => s), preview.OrderBy(s => s));

            // a new start of the dialog shows what was saved
            WithPackageTab(dlg =>
            {
                // hello now shows Release as its package, and both projects stay checked.
                Assert.Equal(new[] { "hello (Release)", "world (Default)" }, Get<CheckedListBox>(dlg, "checkedListBoxPkgProjects").Items.Cast<string>());
                Assert.Equal(2, Get<CheckedListBox>(dlg, "checkedListBoxPkgProjects").CheckedItems.Count);
                Assert.Equal("Release", Get<ComboBox>(dlg, "comboBoxPkg").SelectedItem);
                Assert.Equal("hello.c", Node(dlg, "hello\\docs\\hello.c").Text);
                // A source that does not exist gets the exclamation image; an existing one gets an
                // empty key.
                Assert.Equal("16x16_icon_exclamation.bmp", Node(dlg, "hello\\hello.cif").StateImageKey);
                Assert.Equal("", Node(dlg, "hello\\docs\\hello.c").StateImageKey);
            });
        }

        /// <summary>
        /// A second new folder under the same node gets the suffix [1]; renaming it to the first
        /// name in upper case is cancelled, so the taken-name check ignores case.
        /// </summary>
        [Fact]
        public void NewFoldersGetUniqueNamesAndARenameToATakenNameIsRefused()
        {
            WithPackageTab(dlg =>
            {
                Select(dlg, "hello");
                Assert.Equal(Resources.NewFolderName, NewFolder(dlg, null).Text);
                Select(dlg, "hello");
                TreeNode second = NewFolder(dlg, null);
                Assert.Equal(Resources.NewFolderName + "[1]", second.Text);
                NodeLabelEditEventArgs rename = new NodeLabelEditEventArgs(second, Resources.NewFolderName.ToUpper());
                Call(dlg, "treeView1_AfterLabelEdit", null, rename);
                Assert.True(rename.CancelEdit);
            });
        }

        /// <summary>
        /// Renaming an added folder and dragging it into a new folder rewrites the destination of
        /// every file under it, nested ones included.
        /// </summary>
        [Fact]
        public void DestinationPathsFollowAFolderRenamedAndMoved()
        {
            _dir.Write("hello/res/a.txt", "a");
            _dir.Write("hello/res/sub/b.txt", "b");
            WithPackageTab(dlg =>
            {
                Select(dlg, "hello");
                OnFileDialogs(_dir.Win + "\\hello\\res");
                Click(dlg, "addFolderToolStripMenuItem_Click");
                Call(dlg, "treeView1_AfterLabelEdit", null, new NodeLabelEditEventArgs(Node(dlg, "hello\\res"), "data"));
                Select(dlg, "hello");
                // Both arguments are evaluated before Drag, so the files folder is created under
                // hello first and data is then dropped on it.
                Drag(dlg, Node(dlg, "hello\\data"), NewFolder(dlg, "files"));
                Assert.Equal(new[] { @"hello\files\data\a.txt", @"hello\files\data\sub\b.txt" },
                    ActiveItems(dlg).Select(i => i.DestinationPath).Where(d => d.EndsWith(".txt")).OrderBy(d => d));
            });
        }

        /// <summary>
        /// res and resources share a prefix; removing res must take a.txt and sub\b.txt and keep
        /// resources\c.txt, so items are matched by folder, not by text prefix.
        /// </summary>
        [Fact]
        public void RemovingAFolderRemovesTheItemsInItAndNotThoseOfAFolderNamedLikeIt()
        {
            _dir.Write("hello/res/a.txt", "a");
            _dir.Write("hello/res/sub/b.txt", "b");
            _dir.Write("hello/resources/c.txt", "c");
            WithPackageTab(dlg =>
            {
                foreach (string folder in new[] { "res", "resources" })
                {
                    Select(dlg, "hello");
                    OnFileDialogs(_dir.Win + "\\hello\\" + folder);
                    Click(dlg, "addFolderToolStripMenuItem_Click");
                }
                Select(dlg, "hello\\res");
                Click(dlg, "toolStripButtonRemove_Click");
                Assert.Equal(new[] { @"hello\hello.bar", @"hello\hello.dll", @"hello\hello.mif", @"hello\hello.mod", @"hello\resources\c.txt" },
                    ActiveItems(dlg).Select(i => i.DestinationPath).OrderBy(d => d));
            });
        }
    }
}
