/*
 * Lets a user edit a semicolon separated list of paths in a list box. The constructor splits the
 * incoming string into trimmed, non-empty entries, and SelectedPaths joins the list back with
 * semicolons. Entries come from the text box or from a file or folder browser, and browsed paths
 * are first made relative to the base directory. AddPath then adds each one without duplicates and
 * selects it. UpdateButtons enables Remove, Up and Down only where the current selection allows,
 * and runs after every selection change and removal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Edits a semicolon separated list of files or directories
    /// </summary>
    public partial class MultiPathDialog : Form
    {
        private bool _selectFiles;      // files (libraries), else directories
        private string _paths;          // the list as it came in
        private string _baseDir;        // browsed paths are made relative to it
        private string _browseDir;      // where browsing starts

        public MultiPathDialog(bool selectFiles, string paths, string title, string baseDir, string browseDir)
        {
            InitializeComponent();
            this.Text = title;
            buttonAdd.Text = Resources.Add;
            buttonRemove.Text = Resources.Remove;
            buttonUp.Text = Resources.Up_KA;
            buttonBrowse.Text = Resources.Browse2_KA;
            buttonOK.Text = Resources.OK_KA;
            buttonCancel.Text = Resources.Cancel_KA;

            _selectFiles = selectFiles;
            // A null list becomes empty, so SplitPaths and the comparison in SelectedPaths never
            // see null.
            _paths = paths ?? string.Empty;
            _baseDir = baseDir;
            _browseDir = browseDir;

            listBoxPaths.Items.AddRange(SplitPaths(_paths).ToArray());
            UpdateButtons();
        }

        /// <summary>
        /// The paths of the list, separated by semicolons
        /// </summary>
        public string SelectedPaths
        {
            get
            {
                List<string> paths = new List<string>();
                foreach (object item in listBoxPaths.Items)
                {
                    paths.Add(item.ToString());
                }

                // An unchanged list comes back as it was given
                string selectedPaths = string.Join(";", paths.ToArray());
                // Both sides are compared in normalized form. Given " a; ;b", the list shows "a"
                // and "b", which join to "a;b". The split of _paths also joins to "a;b", so " a;
                // ;b" is returned untouched. An edited list returns the normalized join instead.
                return (selectedPaths == string.Join(";", SplitPaths(_paths).ToArray())) ? _paths : selectedPaths;
            }
        }

        private static List<string> SplitPaths(string paths)
        {
            List<string> list = new List<string>();
            // RemoveEmptyEntries drops the empty entry in ";;" but keeps whitespace-only entries
            // such as " ", which the Trim test below removes.
            foreach (string path in paths.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (path.Trim() != string.Empty)
                {
                    list.Add(path.Trim());
                }
            }
            return list;
        }

        private void AddPath(string path)
        {
            path = path.Trim();
            if (path == string.Empty)
            {
                return;
            }
            // Contains compares strings exactly, so "Lib" and "lib" are both kept. Selecting an
            // entry that is already there also copies it into the text box through
            // SelectedIndexChanged.
            if (!listBoxPaths.Items.Contains(path))
            {
                listBoxPaths.Items.Add(path);
            }
            listBoxPaths.SelectedItem = path;
        }

        private string GetBrowsedPath(string path)
        {
            string relativePath = BrewProjectCommon.GetRelativePath(_baseDir, path);
            // A leading ".\" is removed, so ".\lib\a.lib" is stored as "lib\a.lib".
            return relativePath.StartsWith(@".\") ? relativePath.Substring(2) : relativePath;
        }

        private void UpdateButtons()
        {
            int index = listBoxPaths.SelectedIndex;
            buttonRemove.Enabled = (index >= 0);
            buttonUp.Enabled = (index > 0);
            // Down needs an item below the selection. With three items, index 2 disables it, and
            // with no selection (index -1) Remove, Up and Down are all disabled.
            buttonDown.Enabled = (index >= 0 && index < listBoxPaths.Items.Count - 1);
        }

        private void MoveSelectedPath(int offset)
        {
            int index = listBoxPaths.SelectedIndex;
            object item = listBoxPaths.SelectedItem;
            // UpdateButtons enables Up only above index 0 and Down only above the last item, so
            // index + offset stays in range. Setting SelectedIndex raises SelectedIndexChanged,
            // which refreshes the buttons and the text box.
            listBoxPaths.Items.RemoveAt(index);
            listBoxPaths.Items.Insert(index + offset, item);
            listBoxPaths.SelectedIndex = index + offset;
        }

        private void listBoxPaths_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxPaths.SelectedItem != null)
            {
                textBoxPath.Text = listBoxPaths.SelectedItem.ToString();
            }
            UpdateButtons();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            AddPath(textBoxPath.Text);
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            int index = listBoxPaths.SelectedIndex;
            // Remove is enabled only with a selection, so index is at least 0. Removing index 2 of
            // three items selects the new last item, index 1. An emptied list keeps no selection,
            // but the text box keeps its old text.
            listBoxPaths.Items.RemoveAt(index);
            if (listBoxPaths.Items.Count > 0)
            {
                listBoxPaths.SelectedIndex = Math.Min(index, listBoxPaths.Items.Count - 1);
            }
            UpdateButtons();
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            MoveSelectedPath(-1);
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            MoveSelectedPath(1);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (_selectFiles)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Title = Resources.SelectFile;
                dlg.Filter = Resources.LibraryFilesFilter;
                dlg.InitialDirectory = _browseDir;
                dlg.Multiselect = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Every chosen file is added in the order the dialog returns them, and the
                    // last one ends up selected.
                    foreach (string file in dlg.FileNames)
                    {
                        AddPath(GetBrowsedPath(file));
                    }
                }
                dlg.Dispose();
            }
            else
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.Description = Resources.SelectPath;
                dlg.SelectedPath = _browseDir;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    AddPath(GetBrowsedPath(dlg.SelectedPath));
                }
                dlg.Dispose();
            }
        }
    }
}
