namespace Talvavan.BREWMPVsPkg
{
    partial class BrewOptionsCtrlGeneral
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
            this.components = new System.ComponentModel.Container();
            this.comboBoxCompiler = new System.Windows.Forms.ComboBox();
            this.labelArmCompiler = new System.Windows.Forms.Label();
            this.labelARMCPU = new System.Windows.Forms.Label();
            this.comboBoxARMCPU = new System.Windows.Forms.ComboBox();
            this.folderBrowserDialogAppletDir = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTipARMInstallPath = new System.Windows.Forms.ToolTip(this.components);
            this.labelARMBuilds = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelBREWSimAppDir = new System.Windows.Forms.Label();
            this.labelCustomBldNote1 = new System.Windows.Forms.Label();
            this.textBoxAppDir = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelAppletDir = new System.Windows.Forms.Label();
            this.labelCustomBldNote2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboBoxCompiler
            // 
            this.comboBoxCompiler.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompiler.FormattingEnabled = true;
            this.comboBoxCompiler.Items.AddRange(new object[] {
            "None",
            "ADS 1.2",
            "CodeSourcery",
            "RVCT 2.2",
            "RVCT 3.0"});
            this.comboBoxCompiler.Location = new System.Drawing.Point(99, 32);
            this.comboBoxCompiler.Name = "comboBoxCompiler";
            this.comboBoxCompiler.Size = new System.Drawing.Size(144, 21);
            this.comboBoxCompiler.TabIndex = 5;
            this.comboBoxCompiler.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompiler_SelectedIndexChanged);
            // 
            // labelArmCompiler
            // 
            this.labelArmCompiler.AutoSize = true;
            this.labelArmCompiler.Location = new System.Drawing.Point(8, 35);
            this.labelArmCompiler.Name = "labelArmCompiler";
            this.labelArmCompiler.Size = new System.Drawing.Size(77, 13);
            this.labelArmCompiler.TabIndex = 7;
            this.labelArmCompiler.Text = "ARM Compiler:";
            // 
            // labelARMCPU
            // 
            this.labelARMCPU.AutoSize = true;
            this.labelARMCPU.Location = new System.Drawing.Point(8, 64);
            this.labelARMCPU.Name = "labelARMCPU";
            this.labelARMCPU.Size = new System.Drawing.Size(84, 13);
            this.labelARMCPU.TabIndex = 12;
            this.labelARMCPU.Text = "ARM Processor:";
            // 
            // comboBoxARMCPU
            // 
            this.comboBoxARMCPU.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxARMCPU.FormattingEnabled = true;
            this.comboBoxARMCPU.Items.AddRange(new object[] {
            "ARM9",
            "ARM11"});
            this.comboBoxARMCPU.Location = new System.Drawing.Point(99, 64);
            this.comboBoxARMCPU.Name = "comboBoxARMCPU";
            this.comboBoxARMCPU.Size = new System.Drawing.Size(144, 21);
            this.comboBoxARMCPU.TabIndex = 11;
            this.comboBoxARMCPU.SelectedIndexChanged += new System.EventHandler(this.comboBoxARMCPU_SelectedIndexChanged);
            // 
            // toolTipARMInstallPath
            // 
            this.toolTipARMInstallPath.AutoPopDelay = 5000;
            this.toolTipARMInstallPath.InitialDelay = 1000;
            this.toolTipARMInstallPath.ReshowDelay = 100;
            // 
            // labelARMBuilds
            // 
            this.labelARMBuilds.AutoSize = true;
            this.labelARMBuilds.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelARMBuilds.Location = new System.Drawing.Point(1, 10);
            this.labelARMBuilds.Name = "labelARMBuilds";
            this.labelARMBuilds.Size = new System.Drawing.Size(62, 13);
            this.labelARMBuilds.TabIndex = 12;
            this.labelARMBuilds.Text = "ARM Builds";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.label2.Location = new System.Drawing.Point(62, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(373, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "_____________________________________________________________";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.label3.Location = new System.Drawing.Point(164, 148);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(265, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "___________________________________________";
            // 
            // labelBREWSimAppDir
            // 
            this.labelBREWSimAppDir.AutoSize = true;
            this.labelBREWSimAppDir.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelBREWSimAppDir.Location = new System.Drawing.Point(1, 151);
            this.labelBREWSimAppDir.Name = "labelBREWSimAppDir";
            this.labelBREWSimAppDir.Size = new System.Drawing.Size(164, 13);
            this.labelBREWSimAppDir.TabIndex = 14;
            this.labelBREWSimAppDir.Text = "BREW Simulator Applet Directory";
            // 
            // labelCustomBldNote1
            // 
            this.labelCustomBldNote1.AutoSize = true;
            this.labelCustomBldNote1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCustomBldNote1.Location = new System.Drawing.Point(27, 97);
            this.labelCustomBldNote1.Name = "labelCustomBldNote1";
            this.labelCustomBldNote1.Size = new System.Drawing.Size(254, 13);
            this.labelCustomBldNote1.TabIndex = 16;
            this.labelCustomBldNote1.Text = "Custom ARM Build configuration can be modified via";
            // 
            // textBoxAppDir
            // 
            this.textBoxAppDir.Location = new System.Drawing.Point(99, 183);
            this.textBoxAppDir.MaxLength = 256;
            this.textBoxAppDir.Name = "textBoxAppDir";
            this.textBoxAppDir.Size = new System.Drawing.Size(209, 20);
            this.textBoxAppDir.TabIndex = 17;
            this.textBoxAppDir.TextChanged += new System.EventHandler(this.textBoxAppDir_TextChanged);
            this.textBoxAppDir.Leave += new System.EventHandler(this.textBoxAppDir_Leave);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(313, 181);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 18;
            this.buttonBrowse.Text = "&Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // labelAppletDir
            // 
            this.labelAppletDir.AutoSize = true;
            this.labelAppletDir.Location = new System.Drawing.Point(8, 186);
            this.labelAppletDir.Name = "labelAppletDir";
            this.labelAppletDir.Size = new System.Drawing.Size(85, 13);
            this.labelAppletDir.TabIndex = 19;
            this.labelAppletDir.Text = "Applet Directory:";
            // 
            // labelCustomBldNote2
            // 
            this.labelCustomBldNote2.AutoSize = true;
            this.labelCustomBldNote2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCustomBldNote2.Location = new System.Drawing.Point(126, 114);
            this.labelCustomBldNote2.Name = "labelCustomBldNote2";
            this.labelCustomBldNote2.Size = new System.Drawing.Size(151, 13);
            this.labelCustomBldNote2.TabIndex = 20;
            this.labelCustomBldNote2.Text = "Project -> Brew MP Properties.";
            // 
            // BrewOptionsCtrlGeneral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelCustomBldNote2);
            this.Controls.Add(this.labelAppletDir);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxAppDir);
            this.Controls.Add(this.labelCustomBldNote1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelBREWSimAppDir);
            this.Controls.Add(this.labelARMCPU);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxARMCPU);
            this.Controls.Add(this.labelARMBuilds);
            this.Controls.Add(this.labelArmCompiler);
            this.Controls.Add(this.comboBoxCompiler);
            this.Name = "BrewOptionsCtrlGeneral";
            this.Size = new System.Drawing.Size(439, 315);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox comboBoxCompiler;
        private System.Windows.Forms.Label labelArmCompiler;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogAppletDir;
        private System.Windows.Forms.ToolTip toolTipARMInstallPath;
        private System.Windows.Forms.Label labelARMCPU;
        private System.Windows.Forms.ComboBox comboBoxARMCPU;
        private System.Windows.Forms.Label labelARMBuilds;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelBREWSimAppDir;
        private System.Windows.Forms.Label labelCustomBldNote1;
        private System.Windows.Forms.TextBox textBoxAppDir;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label labelAppletDir;
        private System.Windows.Forms.Label labelCustomBldNote2;
    }
}
