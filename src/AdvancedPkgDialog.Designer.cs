namespace Talvavan.BREWMPVsPkg
{
    partial class AdvancedPkgDialog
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
            this.groupBoxModuleInstall = new System.Windows.Forms.GroupBox();
            this.checkBoxEnableIncrementalInstall = new System.Windows.Forms.CheckBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxModuleInstall.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxModuleInstall
            // 
            this.groupBoxModuleInstall.Controls.Add(this.checkBoxEnableIncrementalInstall);
            this.groupBoxModuleInstall.Location = new System.Drawing.Point(12, 12);
            this.groupBoxModuleInstall.Name = "groupBoxModuleInstall";
            this.groupBoxModuleInstall.Size = new System.Drawing.Size(292, 76);
            this.groupBoxModuleInstall.TabIndex = 0;
            this.groupBoxModuleInstall.TabStop = false;
            this.groupBoxModuleInstall.Text = "Module Installation";
            // 
            // checkBoxEnableIncrementalInstall
            // 
            this.checkBoxEnableIncrementalInstall.AutoSize = true;
            this.checkBoxEnableIncrementalInstall.Location = new System.Drawing.Point(18, 38);
            this.checkBoxEnableIncrementalInstall.Name = "checkBoxEnableIncrementalInstall";
            this.checkBoxEnableIncrementalInstall.Size = new System.Drawing.Size(168, 17);
            this.checkBoxEnableIncrementalInstall.TabIndex = 0;
            this.checkBoxEnableIncrementalInstall.Text = "&Enable incremental installation";
            this.checkBoxEnableIncrementalInstall.UseVisualStyleBackColor = true;
            this.checkBoxEnableIncrementalInstall.CheckedChanged += new System.EventHandler(this.checkBoxEnableIncrementalInstall_CheckedChanged);
            // 
            // buttonSave
            // 
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSave.Location = new System.Drawing.Point(148, 120);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "&Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(229, 120);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // AdvancedPkgDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(328, 155);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.groupBoxModuleInstall);
            this.Name = "AdvancedPkgDialog";
            this.ShowIcon = false;
            this.Text = "Advanced";
            this.groupBoxModuleInstall.ResumeLayout(false);
            this.groupBoxModuleInstall.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxModuleInstall;
        private System.Windows.Forms.CheckBox checkBoxEnableIncrementalInstall;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
    }
}
