/*
 * Shows the project name with three radio buttons for user, system or BDS modules. The
 * InstallLocation property maps between the checked button and an InstallationLocation, and the
 * constructor sets it from the value passed in.
 */
using System.Windows.Forms;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Chooses where on the target a project's modules are installed
    /// </summary>
    public partial class PackageInstallationDialog : Form
    {
        public PackageInstallationDialog(string projectName, InstallationLocation installLocation)
        {
            InitializeComponent();
            this.Text = Resources.ModuleInstallation;
            labelProject.Text = Resources.ProjectName + ": " + projectName;
            groupBoxInstallTo.Text = Resources.InstallTo;
            radioButtonUserMods.Text = Resources.UserMods_KA;
            radioButtonSysMods.Text = Resources.SysMods_KA;
            radioButtonBDSMods.Text = Resources.BDSMods_KA;
            buttonOK.Text = Resources.OK_KA;
            buttonCancel.Text = Resources.Cancel_KA;

            InstallLocation = installLocation;
        }

        public InstallationLocation InstallLocation
        {
            get
            {
                if (radioButtonSysMods.Checked)
                    return InstallationLocation.SysMods;
                if (radioButtonBDSMods.Checked)
                    return InstallationLocation.BDSMods;
                // If neither SysMods nor BDSMods is checked, including when no button is checked,
                // the answer is UserMods.
                return InstallationLocation.UserMods;
            }
            set
            {
                // Each button is checked only when it matches the value, so a value other than
                // these three leaves no button checked and the getter then reports UserMods.
                radioButtonUserMods.Checked = value == InstallationLocation.UserMods;
                radioButtonSysMods.Checked = value == InstallationLocation.SysMods;
                radioButtonBDSMods.Checked = value == InstallationLocation.BDSMods;
            }
        }
    }
}
