namespace Talvavan.BREWMPVsPkg
{
    partial class PackageInstallationDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelProject = new System.Windows.Forms.Label();
            this.groupBoxInstallTo = new System.Windows.Forms.GroupBox();
            this.radioButtonUserMods = new System.Windows.Forms.RadioButton();
            this.radioButtonSysMods = new System.Windows.Forms.RadioButton();
            this.radioButtonBDSMods = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxInstallTo.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelProject
            // 
            this.labelProject.AutoEllipsis = true;
            this.labelProject.Location = new System.Drawing.Point(12, 12);
            this.labelProject.Name = "labelProject";
            this.labelProject.Size = new System.Drawing.Size(292, 18);
            this.labelProject.TabIndex = 0;
            this.labelProject.Text = "Project Name";
            // 
            // groupBoxInstallTo
            // 
            this.groupBoxInstallTo.Controls.Add(this.radioButtonUserMods);
            this.groupBoxInstallTo.Controls.Add(this.radioButtonSysMods);
            this.groupBoxInstallTo.Controls.Add(this.radioButtonBDSMods);
            this.groupBoxInstallTo.Location = new System.Drawing.Point(12, 36);
            this.groupBoxInstallTo.Name = "groupBoxInstallTo";
            this.groupBoxInstallTo.Size = new System.Drawing.Size(292, 96);
            this.groupBoxInstallTo.TabIndex = 1;
            this.groupBoxInstallTo.TabStop = false;
            this.groupBoxInstallTo.Text = "&Install to";
            // 
            // radioButtonUserMods
            // 
            this.radioButtonUserMods.AutoSize = true;
            this.radioButtonUserMods.Location = new System.Drawing.Point(18, 22);
            this.radioButtonUserMods.Name = "radioButtonUserMods";
            this.radioButtonUserMods.Size = new System.Drawing.Size(104, 17);
            this.radioButtonUserMods.TabIndex = 0;
            this.radioButtonUserMods.TabStop = true;
            this.radioButtonUserMods.Text = "Extension Library";
            this.radioButtonUserMods.UseVisualStyleBackColor = true;
            // 
            // radioButtonSysMods
            // 
            this.radioButtonSysMods.AutoSize = true;
            this.radioButtonSysMods.Location = new System.Drawing.Point(18, 45);
            this.radioButtonSysMods.Name = "radioButtonSysMods";
            this.radioButtonSysMods.Size = new System.Drawing.Size(94, 17);
            this.radioButtonSysMods.TabIndex = 1;
            this.radioButtonSysMods.Text = "System Library";
            this.radioButtonSysMods.UseVisualStyleBackColor = true;
            // 
            // radioButtonBDSMods
            // 
            this.radioButtonBDSMods.AutoSize = true;
            this.radioButtonBDSMods.Location = new System.Drawing.Point(18, 68);
            this.radioButtonBDSMods.Name = "radioButtonBDSMods";
            this.radioButtonBDSMods.Size = new System.Drawing.Size(77, 17);
            this.radioButtonBDSMods.TabIndex = 2;
            this.radioButtonBDSMods.Text = "File Library";
            this.radioButtonBDSMods.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(148, 144);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(229, 144);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // PackageInstallationDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(318, 179);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxInstallTo);
            this.Controls.Add(this.labelProject);
            this.Name = "PackageInstallationDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Module Installation";
            this.groupBoxInstallTo.ResumeLayout(false);
            this.groupBoxInstallTo.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelProject;
        private System.Windows.Forms.GroupBox groupBoxInstallTo;
        private System.Windows.Forms.RadioButton radioButtonUserMods;
        private System.Windows.Forms.RadioButton radioButtonSysMods;
        private System.Windows.Forms.RadioButton radioButtonBDSMods;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
