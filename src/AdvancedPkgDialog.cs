/*
 * Shows a dialog that edits a single incremental-install flag, with its captions taken from
 * Resources. The constructor seeds both the checkbox and the backing field. The checkbox handler
 * keeps the field in step, and the caller reads IncrementalInstall once the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace Talvavan.BREWMPVsPkg
{
    public partial class AdvancedPkgDialog : Form
    {
        private bool _incrementalInstall;

        public AdvancedPkgDialog(bool incrementalInstall)
        {
            InitializeComponent();
            this.Text = Resources.Advanced;
            groupBoxModuleInstall.Text = Resources.Module_Installation;
            checkBoxEnableIncrementalInstall.Text = Resources.EnableIncrementalInstall_KA;
            buttonSave.Text = Resources.Save_KA;
            buttonCancel.Text = Resources.Cancel_KA;           

            checkBoxEnableIncrementalInstall.Checked = incrementalInstall;
            _incrementalInstall = incrementalInstall;
        }

        private void checkBoxEnableIncrementalInstall_CheckedChanged(object sender, EventArgs e)
        {
            // The field follows every toggle as it happens, so IncrementalInstall reports the last
            // checkbox state, whichever button closes the dialog.
            _incrementalInstall = checkBoxEnableIncrementalInstall.Checked;
        }

        public bool IncrementalInstall
        {
            get { return _incrementalInstall; }
            set { _incrementalInstall = value; }
        }
           
    }
}
