/*
 * Collects a package name and enables OK only while the trimmed name is non-empty and differs,
 * ignoring case, from every existing name passed in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Asks the name of a new or duplicated package; OK stays disabled while the name is empty or taken
    /// </summary>
    public partial class NewPackageDialog : Form
    {
        public enum DialogType
        {
            NewPackage,
            DuplicatePackage
        }

        private List<string> _existingNames;

        public NewPackageDialog(DialogType type, List<string> existingNames)
        {
            InitializeComponent();
            this.Text = type == DialogType.NewPackage ? Resources.NewPackage : Resources.DuplicatePackage;
            labelPackageName.Text = Resources.PackageName;
            buttonOK.Text = Resources.OK_KA;
            buttonCancel.Text = Resources.Cancel_KA;

            // A null list counts as no existing names, so any non-empty name is accepted.
            _existingNames = existingNames ?? new List<string>();
            // OK starts disabled and only the TextChanged handler enables it.
            buttonOK.Enabled = false;
        }

        private void textBoxPackageName_TextChanged(object sender, EventArgs e)
        {
            string name = PackageName;
            // For example, "Main" is rejected when "main" already exists.
            buttonOK.Enabled = name.Length > 0
                && !_existingNames.Exists(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }

        public string PackageName
        {
            get { return textBoxPackageName.Text.Trim(); }
        }
    }
}
