using System;
using System.Windows.Forms;

namespace Talvavan.BREWMPVsPkg.ImportWizard
{
    /* Last page of the import wizard: where the project came from, where it went and the files backed up */
    public partial class ImportWizardFinishScreen : Form
    {
        public ImportWizardFinishScreen(string sourceLocation, string targetLocation, string[] backedUpFiles)
        {
            InitializeComponent();
            this.Text = Resources.BrewMPProjImportWizard;
            labelSource.Text = Resources.SourceLocation + ":";
            buttonFinish.Text = Resources.Finish_KA;

            textBoxSource.Text = sourceLocation;
            textBoxTarget.Text = targetLocation;
            listBoxBackedUpFiles.Items.AddRange(backedUpFiles);
        }
    }
}
