/*
 * Edits the general ARM build settings held in a BrewOptionsGeneral object shared with the caller.
 * The constructor stores that reference and sets captions from Resources. OnLoad copies the
 * compiler, processor and applet directory into the controls. Each change handler then writes
 * straight back to the same object, so no separate save step is needed.
 */
using System;
using System.Windows.Forms;

namespace Talvavan.BREWMPVsPkg
{
    public partial class BrewOptionsCtrlGeneral : UserControl
    {
        private BrewOptionsGeneral _brewOptions;

        public BrewOptionsGeneral BrewOptions { get { return _brewOptions; } set { _brewOptions = value; } }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // BrewOptions must be non-null by the time the control loads, because it is read here.
            comboBoxCompiler.Text = BrewOptions.ARMCompiler;
            comboBoxARMCPU.Text = BrewOptions.ARMProcessor;
            textBoxAppDir.Text = BrewOptions.AppletDir;
        }

        public BrewOptionsCtrlGeneral(BrewOptionsGeneral newBrewOptions)
        {
            InitializeComponent();

            labelARMBuilds.Text = Resources.ARMBuild;

            labelBREWSimAppDir.Text = Resources.BREWSimAppDir;

            labelArmCompiler.Text = Resources.ARMCompiler_KA;

            labelARMCPU.Text = Resources.ARMProcessor_KA;

            labelCustomBldNote1.Text = Resources.CustomARMBldNote1;
            labelCustomBldNote2.Text = Resources.CustomARMBldNote2;

            labelAppletDir.Text = Resources.AppletDirectory;

            buttonBrowse.Text = Resources.Browse_KA;

            _brewOptions = newBrewOptions;
        }

        private void comboBoxCompiler_SelectedIndexChanged(object sender, EventArgs e)
        {
            _brewOptions.ARMCompiler = comboBoxCompiler.SelectedItem.ToString();

            // Any compiler other than the two listed RVCT entries forces the processor to ARM9 and
            // locks the box. For example, choosing "RVCT 3.0" leaves it enabled, while any other
            // entry disables it.
            if (_brewOptions.ARMCompiler != "RVCT 2.2" && _brewOptions.ARMCompiler != "RVCT 3.0")
            {
                comboBoxARMCPU.Text = "ARM9";
                comboBoxARMCPU.Enabled = false;
            }
            else
                comboBoxARMCPU.Enabled = true;
        }

        private void comboBoxARMCPU_SelectedIndexChanged(object sender, EventArgs e)
        {
            _brewOptions.ARMProcessor = comboBoxARMCPU.SelectedItem.ToString();
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialogAppletDir.ShowDialog() == DialogResult.OK)
            {
                textBoxAppDir.Text = folderBrowserDialogAppletDir.SelectedPath;
                // The text box assignment also raises TextChanged, which stores the same path
                // again.
                _brewOptions.AppletDir = folderBrowserDialogAppletDir.SelectedPath;
            }
        }

        private void textBoxAppDir_TextChanged(object sender, EventArgs e)
        {
            // Typing updates AppletDir on every keystroke, so the shared options always match the
            // box.
            _brewOptions.AppletDir = textBoxAppDir.Text;
        }

        private void textBoxAppDir_Leave(object sender, EventArgs e)
        {
        }
    }
}
