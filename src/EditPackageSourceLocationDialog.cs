/*
 * Lets the user type or browse for the source path of a package file and exposes the trimmed text
 * as SelectedSourcePath. The constructor fills the box before reading SelectedSourcePath, and the
 * TextChanged handler checks it again on each edit, so OK is enabled only while the trimmed text
 * is non-empty. A path picked in the file dialog replaces the text and gets the same check.
 */
using System;
using System.Windows.Forms;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Edits where a package file comes from: a path relative to the project directory,
    /// a rooted path, or a path under $(BuildDir)
    /// </summary>
    public partial class EditPackageSourceLocationDialog : Form
    {
        private string _projectDir;

        public EditPackageSourceLocationDialog(string sourcePath, string projectDir)
        {
            InitializeComponent();
            this.Text = Resources.EditSrcLocation;
            labelSource.Text = Resources.EditSrcPathLabel_KA;
            buttonBrowse.Text = Resources.Browse2_KA;
            buttonOK.Text = Resources.OK_KA;
            buttonCancel.Text = Resources.Cancel_KA;

            _projectDir = projectDir;
            textBoxSource.Text = sourcePath;
            buttonOK.Enabled = SelectedSourcePath.Length > 0;
        }

        private void textBoxSource_TextChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = SelectedSourcePath.Length > 0;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = Resources.SelectFile;
                dlg.Filter = Resources.AllFilesFilter;
                // The browse dialog opens in the project directory given to the constructor, and
                // cancelling it leaves the text as it was.
                dlg.InitialDirectory = _projectDir;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    textBoxSource.Text = dlg.FileName;
            }
        }

        public string SelectedSourcePath
        {
            get { return textBoxSource.Text.Trim(); }
        }
    }
}
