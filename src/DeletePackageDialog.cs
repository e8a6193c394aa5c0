using System.Windows.Forms;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Asks whether to delete a package; Delete answers OK
    /// </summary>
    public partial class DeletePackageDialog : Form
    {
        public DeletePackageDialog(string packageName)
        {
            InitializeComponent();
            this.Text = Resources.DeletePackage;
            labelQuestion.Text = string.Format(Resources.DeleteThePackage, packageName) + "?";
            buttonDelete.Text = Resources.Delete_KA;
            buttonCancel.Text = Resources.Cancel_KA;
        }
    }
}
