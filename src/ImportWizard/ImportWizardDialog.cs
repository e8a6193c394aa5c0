/*
 * A modal Windows Forms dialog that collects a source directory, a target directory and a
 * platform, runs an Importer, and shows a finish screen with the results. The constructor sets
 * label and button texts from Resources, fills the platform list, shows the new-solution option
 * only when a solution is open, and attaches the website link. The text-change handlers enable
 * Import only when the source directory exists after environment-variable expansion and the target
 * is not blank. The same-directory checkbox copies the source into the target and locks the target
 * controls. On success the dialog hides itself, shows the finish screen at its own position, and
 * then closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Talvavan.BREWMPVsPkg;
using System.Diagnostics;

namespace Talvavan.BREWMPVsPkg.ImportWizard
{
    public class ImportWizardDialog : System.Windows.Forms.Form
    {
        #region " Constructors "

        /// <summary>
        /// The dte reference is stored before anything else, because InitializeNewSolutionCheckbox
        /// reads it during construction and the Importer receives it later.
        /// </summary>
        public ImportWizardDialog(EnvDTE.DTE dte)
        {
            //
            // Required for Windows Form Designer support
            //
            _dte =  dte;
            this.InitializeComponent();
            this.Text = Resources.BrewMPProjImportWizard;
            this.labelDescription.Text = Resources.ImportWizDescription;
            this.labelSrcDir.Text = Resources.SourceDirectory; 
            this.labelTargetDir.Text = Resources.TargetDirectory; 
            this.checkBoxTrgtSrcSame.Text = Resources.AlsoUseSrcDirAsTargetDir;
            this.buttonBrowseSrc.Text = Resources.Browse_KA;
            this.buttonBrowseTarget.Text = Resources.Browse_KA;
            this.labelTargetPlatform.Text = Resources.TargetPlatform;
            this.checkBoxNewSolution.Text = Resources.ImportProjIntoNewSln;
            this.linkLabelBrewMPSite.Text = Resources.AddPlatformsFromBMPSite;
            this.buttonImport.Text = Resources.Import_KA;
            this.buttonCancel.Text = Resources.Cancel_KA;
            // Clears the placeholder text that the designer puts in the progress box.
            this.textBoxProgressText.Text = "";

            this.InitializePlatforms();
            this.InitializeNewSolutionCheckbox();
            LinkLabel.Link link = new LinkLabel.Link();
            link.LinkData = "https://platform-sdk.example/devnet/multiplatform_sdk.jsp";
            String linkText = this.linkLabelBrewMPSite.Text;
            // The link starts where the website phrase last occurs in the label text, or at 0 when
            // the phrase is absent, because Math.Max turns LastIndexOf's -1 into 0.
            int start = Math.Max(0, linkText.LastIndexOf(Resources.BrewMPWebsite));
            int len = linkText.Length;
            this.linkLabelBrewMPSite.Links.Add(start,len,link.LinkData);

            if (textBoxSrcDir != null)
                textBoxSrcDir.Focus();
        }
                
        #endregion

        #region " Member Function and System Generated Event Handlers "
    
        /// <summary>
        /// Empty entries are skipped. With no default, the last platform is preselected: for ["A",
        /// "", "B"] the list holds A and B, with B selected. If the default is not among the added
        /// items, IndexOf gives -1 and nothing is selected, and a later Import click then reports
        /// that no platforms were found.
        /// </summary>
        private void InitializePlatforms()
        {
            string[] allPlatforms  = PlatformManager.GetAllPlatforms();
            string defPlatform = PlatformManager.GetDefaultPlatform();

            if (allPlatforms != null && allPlatforms.Length > 0)
            {
                if ((defPlatform == null) || (defPlatform == ""))
                {
                    defPlatform = allPlatforms[allPlatforms.Length - 1];
                }

                for (int i = 0; i < allPlatforms.Length; ++i)
                {
                    if (allPlatforms[i] != "")
                    {
                        this.comboBoxPlatform.Items.Add(allPlatforms[i]);
                    }
                }

                this.comboBoxPlatform.SelectedIndex = this.comboBoxPlatform.Items.IndexOf(defPlatform);
            }
        }

        private void InitializeNewSolutionCheckbox()
        {
            // With a solution open, the new-solution option is shown and checked by default.
            // Otherwise it stays hidden and unchecked, so the Importer receives false.
            if (_dte.Solution.IsOpen == true)
            {
                this.checkBoxNewSolution.Visible = true;
                this.checkBoxNewSolution.Checked = true;
            }
            else
            {
                this.checkBoxNewSolution.Visible = false;
            }
        }

        private void buttonBrowseSrc_Click(object sender, EventArgs e)
        {
            // The browser starts at the current text only when that folder exists. Otherwise it
            // keeps the last path chosen with either browse button, because both buttons share
            // folderBrowserDialog1.
            if (Directory.Exists(this.textBoxSrcDir.Text))
                this.folderBrowserDialog1.SelectedPath = textBoxSrcDir.Text;

            DialogResult result = this.folderBrowserDialog1.ShowDialog();

            if (result == DialogResult.OK)
            {
                this.textBoxSrcDir.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        private void buttonBrowseTarget_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(this.textBoxTargetDir.Text))
                this.folderBrowserDialog1.SelectedPath = textBoxTargetDir.Text;

            DialogResult result = this.folderBrowserDialog1.ShowDialog();

            if (result == DialogResult.OK)
            {
                this.textBoxTargetDir.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Copying the source into the target box also fires textBoxTargetDir_TextChanged, which
        /// runs the same enable check again.
        /// </summary>
        private void textBoxSrcDir_TextChanged(object sender, EventArgs e)
        {
            if (this.checkBoxTrgtSrcSame.Checked)
            {
                this.textBoxTargetDir.Text = this.textBoxSrcDir.Text;
            }

            // Only the source is checked on disk, after variables such as %USERPROFILE% are
            // expanded; the target only needs non-blank text.
            if ((Directory.Exists(Environment.ExpandEnvironmentVariables(this.textBoxSrcDir.Text)))
                && (this.textBoxTargetDir.Text.Trim() != ""))
            {
                buttonImport.Enabled = true;
            }
            else
            {
                buttonImport.Enabled = false;                
            }
        }

        private void textBoxTargetDir_TextChanged(object sender, EventArgs e)
        {
            if ((Directory.Exists(Environment.ExpandEnvironmentVariables(this.textBoxSrcDir.Text)))
                && (this.textBoxTargetDir.Text.Trim() != ""))
            {
                buttonImport.Enabled = true;
            }
            else
            {
                buttonImport.Enabled = false;
            }
        }
        /// <summary>
        /// Each click builds a new Importer that has a single source location.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
                     List<string> tmpSourceLocs = new List<string>();
            tmpSourceLocs.Add(this.textBoxSrcDir.Text);

            // When no platform is selected, because the list is empty or the default was not
            // matched, the import stops before an Importer is created.
            if (this.comboBoxPlatform.SelectedItem == null)
            {
                MessageBox.Show(this, Resources.NoPlatformsFound, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_importer = new Importer(tmpSourceLocs,
                                      this.textBoxTargetDir.Text,
                                      this.comboBoxPlatform.SelectedItem.ToString(),
                                      this._dte,
                                      this.checkBoxNewSolution.Checked,
                                      this.textBoxProgressText,
                                      this,
                                      true);

            // Any exception from Import is shown in a message box and leaves the dialog open for
            // another attempt; DialogResult is set only on success.
            try
            {
                m_importer.Import();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this,
                                ex.Message,
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }

            ImportWizardFinishScreen finalResults = new ImportWizardFinishScreen(
                m_importer.SourceLocations[0],
                m_importer.TargetLocation,
                m_importer.BackedUpFiles);


            // A manual start position makes the finish screen open exactly where the wizard is.
            finalResults.Location = this.Location;
            finalResults.StartPosition = FormStartPosition.Manual;

            // The wizard stays hidden while the finish screen runs modally, and it is closed once
            // that screen has been dismissed and disposed.
            this.Hide();

            finalResults.ShowDialog();
            finalResults.Dispose();

            this.Close();
        }
        /// <summary>
        /// Unchecking the box re-enables the target controls but leaves the copied path in place.
        /// </summary>
        private void checkBoxTrgtSrcSame_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxTrgtSrcSame.Checked)
            {
                this.textBoxTargetDir.Text = this.textBoxSrcDir.Text;
                this.textBoxTargetDir.Enabled = false;
                this.buttonBrowseTarget.Enabled = false;
            }
            else
            {
                this.textBoxTargetDir.Enabled = true;
                this.buttonBrowseTarget.Enabled = true;
            }
        }

        /// <summary>
        /// KeyPress runs before the keystroke changes the text, so this check sees the old
        /// contents. When the text then changes, TextChanged re-evaluates the state with its
        /// stricter directory-exists test.
        /// </summary>
        private void textBoxTargetDir_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((this.textBoxSrcDir.Text.Trim() != "") && (this.textBoxTargetDir.Text.Trim() != ""))
            {
                buttonImport.Enabled = true;
            }
            else
            {
                buttonImport.Enabled = false;
            }
        }

        private void linkLabelBrewMPSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link data is the URL stored when the link was added, and Process.Start opens it
            // with the system's default handler.
            string target = e.Link.LinkData as string;
            Process.Start(target);
        }

        /// <summary>
        /// Leaving a box replaces variables with their values, so %TEMP%\app becomes the full temp
        /// path; the new text in turn fires the TextChanged handlers.
        /// </summary>
        private void textBoxSrcDir_Leave(object sender, EventArgs e)
        {
            this.textBoxSrcDir.Text = Environment.ExpandEnvironmentVariables(this.textBoxSrcDir.Text);
        }

        private void textBoxTargetDir_Leave(object sender, EventArgs e)
        {
            this.textBoxTargetDir.Text = Environment.ExpandEnvironmentVariables(this.textBoxTargetDir.Text);

        }
        #endregion

        #region " Windows Form Designer generated code "
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.comboBoxPlatform = new System.Windows.Forms.ComboBox();
            this.textBoxSrcDir = new System.Windows.Forms.TextBox();
            this.textBoxTargetDir = new System.Windows.Forms.TextBox();
            this.buttonBrowseSrc = new System.Windows.Forms.Button();
            this.buttonBrowseTarget = new System.Windows.Forms.Button();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelSrcDir = new System.Windows.Forms.Label();
            this.labelTargetDir = new System.Windows.Forms.Label();
            this.labelTargetPlatform = new System.Windows.Forms.Label();
            this.linkLabelBrewMPSite = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.checkBoxTrgtSrcSame = new System.Windows.Forms.CheckBox();
            this.checkBoxNewSolution = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textBoxProgressText = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxPlatform
            // 
            this.comboBoxPlatform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPlatform.FormattingEnabled = true;
            this.comboBoxPlatform.Location = new System.Drawing.Point(104, 185);
            this.comboBoxPlatform.Name = "comboBoxPlatform";
            this.comboBoxPlatform.Size = new System.Drawing.Size(184, 21);
            this.comboBoxPlatform.TabIndex = 5;
            // 
            // textBoxSrcDir
            // 
            this.textBoxSrcDir.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textBoxSrcDir.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.textBoxSrcDir.Location = new System.Drawing.Point(104, 92);
            this.textBoxSrcDir.Name = "textBoxSrcDir";
            this.textBoxSrcDir.Size = new System.Drawing.Size(293, 20);
            this.textBoxSrcDir.TabIndex = 0;
            this.textBoxSrcDir.TextChanged += new System.EventHandler(this.textBoxSrcDir_TextChanged);
            this.textBoxSrcDir.Leave += new System.EventHandler(this.textBoxSrcDir_Leave);
            // 
            // textBoxTargetDir
            // 
            this.textBoxTargetDir.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textBoxTargetDir.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.RecentlyUsedList;
            this.textBoxTargetDir.Location = new System.Drawing.Point(104, 147);
            this.textBoxTargetDir.Name = "textBoxTargetDir";
            this.textBoxTargetDir.Size = new System.Drawing.Size(293, 20);
            this.textBoxTargetDir.TabIndex = 3;
            this.textBoxTargetDir.TextChanged += new System.EventHandler(this.textBoxTargetDir_TextChanged);
            this.textBoxTargetDir.Leave += new System.EventHandler(this.textBoxTargetDir_Leave);
            this.textBoxTargetDir.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTargetDir_KeyPress);
            // 
            // buttonBrowseSrc
            // 
            this.buttonBrowseSrc.Location = new System.Drawing.Point(402, 89);
            this.buttonBrowseSrc.Name = "buttonBrowseSrc";
            this.buttonBrowseSrc.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseSrc.TabIndex = 1;
            this.buttonBrowseSrc.Text = "Browse...";
            this.buttonBrowseSrc.UseVisualStyleBackColor = true;
            this.buttonBrowseSrc.Click += new System.EventHandler(this.buttonBrowseSrc_Click);
            // 
            // buttonBrowseTarget
            // 
            this.buttonBrowseTarget.Location = new System.Drawing.Point(402, 145);
            this.buttonBrowseTarget.Name = "buttonBrowseTarget";
            this.buttonBrowseTarget.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseTarget.TabIndex = 4;
            this.buttonBrowseTarget.Text = "Browse...";
            this.buttonBrowseTarget.UseVisualStyleBackColor = true;
            this.buttonBrowseTarget.Click += new System.EventHandler(this.buttonBrowseTarget_Click);
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.BackColor = System.Drawing.Color.Transparent;
            this.labelDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDescription.ForeColor = System.Drawing.Color.White;
            this.labelDescription.Location = new System.Drawing.Point(31, 9);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(326, 34);
            this.labelDescription.TabIndex = 7;
            this.labelDescription.Text = "This wizard will allow you to import a BREW project\r\ninto Brew MP.";
            // 
            // labelSrcDir
            // 
            this.labelSrcDir.AutoSize = true;
            this.labelSrcDir.Location = new System.Drawing.Point(9, 95);
            this.labelSrcDir.Name = "labelSrcDir";
            this.labelSrcDir.Size = new System.Drawing.Size(89, 13);
            this.labelSrcDir.TabIndex = 8;
            this.labelSrcDir.Text = "Source Directory:";
            // 
            // labelTargetDir
            // 
            this.labelTargetDir.AutoSize = true;
            this.labelTargetDir.Location = new System.Drawing.Point(9, 150);
            this.labelTargetDir.Name = "labelTargetDir";
            this.labelTargetDir.Size = new System.Drawing.Size(86, 13);
            this.labelTargetDir.TabIndex = 9;
            this.labelTargetDir.Text = "Target Directory:";
            // 
            // labelTargetPlatform
            // 
            this.labelTargetPlatform.AutoSize = true;
            this.labelTargetPlatform.Location = new System.Drawing.Point(9, 188);
            this.labelTargetPlatform.Name = "labelTargetPlatform";
            this.labelTargetPlatform.Size = new System.Drawing.Size(82, 13);
            this.labelTargetPlatform.TabIndex = 10;
            this.labelTargetPlatform.Text = "Target Platform:";
            // 
            // linkLabelBrewMPSite
            // 
            this.linkLabelBrewMPSite.AutoSize = true;
            this.linkLabelBrewMPSite.Location = new System.Drawing.Point(139, 220);
            this.linkLabelBrewMPSite.Name = "linkLabelBrewMPSite";
            this.linkLabelBrewMPSite.Size = new System.Drawing.Size(325, 13);
            this.linkLabelBrewMPSite.TabIndex = 6;
            this.linkLabelBrewMPSite.TabStop = true;
            this.linkLabelBrewMPSite.Text = "Additional platforms may be downloaded from the Brew MP website.";
            this.linkLabelBrewMPSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelBrewMPSite_LinkClicked);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonImport);
            this.panel1.Location = new System.Drawing.Point(-1, 347);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(494, 69);
            this.panel1.TabIndex = 14;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(389, 19);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonImport
            // 
            this.buttonImport.Enabled = false;
            this.buttonImport.Location = new System.Drawing.Point(298, 19);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(75, 23);
            this.buttonImport.TabIndex = 8;
            this.buttonImport.Text = "&Import";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // checkBoxTrgtSrcSame
            // 
            this.checkBoxTrgtSrcSame.AutoSize = true;
            this.checkBoxTrgtSrcSame.Location = new System.Drawing.Point(119, 116);
            this.checkBoxTrgtSrcSame.Name = "checkBoxTrgtSrcSame";
            this.checkBoxTrgtSrcSame.Size = new System.Drawing.Size(231, 17);
            this.checkBoxTrgtSrcSame.TabIndex = 2;
            this.checkBoxTrgtSrcSame.Text = "Also use source directory as target directory";
            this.checkBoxTrgtSrcSame.UseVisualStyleBackColor = true;
            this.checkBoxTrgtSrcSame.CheckedChanged += new System.EventHandler(this.checkBoxTrgtSrcSame_CheckedChanged);
            // 
            // checkBoxNewSolution
            // 
            this.checkBoxNewSolution.AutoSize = true;
            this.checkBoxNewSolution.Location = new System.Drawing.Point(104, 248);
            this.checkBoxNewSolution.Name = "checkBoxNewSolution";
            this.checkBoxNewSolution.Size = new System.Drawing.Size(181, 17);
            this.checkBoxNewSolution.TabIndex = 7;
            this.checkBoxNewSolution.Text = "Import project into a new solution";
            this.checkBoxNewSolution.UseVisualStyleBackColor = true;
            this.checkBoxNewSolution.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::Talvavan.BREWMPVsPkg.Resources.importWizardBanner;
            this.panel2.Controls.Add(this.labelDescription);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(494, 58);
            this.panel2.TabIndex = 17;
            // 
            // textBoxProgressText
            // 
            this.textBoxProgressText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxProgressText.Location = new System.Drawing.Point(21, 292);
            this.textBoxProgressText.Multiline = true;
            this.textBoxProgressText.Name = "textBoxProgressText";
            this.textBoxProgressText.ReadOnly = true;
            this.textBoxProgressText.Size = new System.Drawing.Size(443, 42);
            this.textBoxProgressText.TabIndex = 19;
            this.textBoxProgressText.Text = "textBoxProgressText";
            // 
            // ImportWizardDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(488, 413);
            this.ControlBox = false;
            this.Controls.Add(this.textBoxProgressText);
            this.Controls.Add(this.checkBoxNewSolution);
            this.Controls.Add(this.checkBoxTrgtSrcSame);
            this.Controls.Add(this.linkLabelBrewMPSite);
            this.Controls.Add(this.labelTargetPlatform);
            this.Controls.Add(this.labelTargetDir);
            this.Controls.Add(this.labelSrcDir);
            this.Controls.Add(this.buttonBrowseTarget);
            this.Controls.Add(this.buttonBrowseSrc);
            this.Controls.Add(this.textBoxTargetDir);
            this.Controls.Add(this.textBoxSrcDir);
            this.Controls.Add(this.comboBoxPlatform);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(494, 447);
            this.MinimizeBox = false;
            this.Name = "ImportWizardDialog";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Brew MP Project Import Wizard";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region " Member variables "
        
        private IContainer components;
        /// <summary>
        /// The host automation object, used to test for an open solution and passed on to the
        /// Importer.
        /// </summary>
        private EnvDTE.DTE _dte;
        /// <summary>
        /// Replaced on every Import click; its source, target and backed-up file list feed the
        /// finish screen.
        /// </summary>
        private Importer m_importer;

        private ComboBox comboBoxPlatform;
        private TextBox textBoxSrcDir;
        private TextBox textBoxTargetDir;
        private Button buttonBrowseSrc;
        private Button buttonBrowseTarget;
        private Label labelDescription;
        private Label labelSrcDir;
        private Label labelTargetDir;
        private Label labelTargetPlatform;
        private LinkLabel linkLabelBrewMPSite;
        private Panel panel1;
        private Button buttonImport;
        private Button buttonCancel;
        private FolderBrowserDialog folderBrowserDialog1;
        private CheckBox checkBoxTrgtSrcSame;
        private CheckBox checkBoxNewSolution;
        private Panel panel2;
        private TextBox textBoxProgressText;

        #endregion

   }
}
