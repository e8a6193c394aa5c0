namespace Talvavan.BREWMPVsPkg.ImportWizard
{
    partial class ImportWizardFinishScreen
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
            this.pictureBoxSide = new System.Windows.Forms.PictureBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelSource = new System.Windows.Forms.Label();
            this.textBoxSource = new System.Windows.Forms.TextBox();
            this.labelTarget = new System.Windows.Forms.Label();
            this.textBoxTarget = new System.Windows.Forms.TextBox();
            this.labelBackedUpFiles = new System.Windows.Forms.Label();
            this.listBoxBackedUpFiles = new System.Windows.Forms.ListBox();
            this.buttonFinish = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSide)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxSide
            // 
            this.pictureBoxSide.Image = global::Talvavan.BREWMPVsPkg.Resources.importWizardBG;
            this.pictureBoxSide.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxSide.Name = "pictureBoxSide";
            this.pictureBoxSide.Size = new System.Drawing.Size(160, 320);
            this.pictureBoxSide.TabIndex = 0;
            this.pictureBoxSide.TabStop = false;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.labelTitle.Location = new System.Drawing.Point(172, 12);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(200, 17);
            this.labelTitle.TabIndex = 1;
            this.labelTitle.Text = "The project was imported.";
            // 
            // labelSource
            // 
            this.labelSource.AutoSize = true;
            this.labelSource.Location = new System.Drawing.Point(172, 48);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(90, 13);
            this.labelSource.TabIndex = 2;
            this.labelSource.Text = "Source Location:";
            // 
            // textBoxSource
            // 
            this.textBoxSource.Location = new System.Drawing.Point(175, 64);
            this.textBoxSource.Name = "textBoxSource";
            this.textBoxSource.ReadOnly = true;
            this.textBoxSource.Size = new System.Drawing.Size(300, 20);
            this.textBoxSource.TabIndex = 3;
            // 
            // labelTarget
            // 
            this.labelTarget.AutoSize = true;
            this.labelTarget.Location = new System.Drawing.Point(172, 96);
            this.labelTarget.Name = "labelTarget";
            this.labelTarget.Size = new System.Drawing.Size(88, 13);
            this.labelTarget.TabIndex = 4;
            this.labelTarget.Text = "Target Location:";
            // 
            // textBoxTarget
            // 
            this.textBoxTarget.Location = new System.Drawing.Point(175, 112);
            this.textBoxTarget.Name = "textBoxTarget";
            this.textBoxTarget.ReadOnly = true;
            this.textBoxTarget.Size = new System.Drawing.Size(300, 20);
            this.textBoxTarget.TabIndex = 5;
            // 
            // labelBackedUpFiles
            // 
            this.labelBackedUpFiles.AutoSize = true;
            this.labelBackedUpFiles.Location = new System.Drawing.Point(172, 144);
            this.labelBackedUpFiles.Name = "labelBackedUpFiles";
            this.labelBackedUpFiles.Size = new System.Drawing.Size(290, 13);
            this.labelBackedUpFiles.TabIndex = 6;
            this.labelBackedUpFiles.Text = "Files converted and moved to the project\'s Backup folder:";
            // 
            // listBoxBackedUpFiles
            // 
            this.listBoxBackedUpFiles.FormattingEnabled = true;
            this.listBoxBackedUpFiles.Location = new System.Drawing.Point(175, 160);
            this.listBoxBackedUpFiles.Name = "listBoxBackedUpFiles";
            this.listBoxBackedUpFiles.Size = new System.Drawing.Size(300, 108);
            this.listBoxBackedUpFiles.TabIndex = 7;
            // 
            // buttonFinish
            // 
            this.buttonFinish.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonFinish.Location = new System.Drawing.Point(400, 285);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonFinish.TabIndex = 0;
            this.buttonFinish.Text = "&Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            // 
            // ImportWizardFinishScreen
            // 
            this.AcceptButton = this.buttonFinish;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(488, 320);
            this.ControlBox = false;
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.listBoxBackedUpFiles);
            this.Controls.Add(this.labelBackedUpFiles);
            this.Controls.Add(this.textBoxTarget);
            this.Controls.Add(this.labelTarget);
            this.Controls.Add(this.textBoxSource);
            this.Controls.Add(this.labelSource);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.pictureBoxSide);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportWizardFinishScreen";
            this.ShowIcon = false;
            this.Text = "Brew MP Project Import Wizard";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSide)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pictureBoxSide;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelSource;
        private System.Windows.Forms.TextBox textBoxSource;
        private System.Windows.Forms.Label labelTarget;
        private System.Windows.Forms.TextBox textBoxTarget;
        private System.Windows.Forms.Label labelBackedUpFiles;
        private System.Windows.Forms.ListBox listBoxBackedUpFiles;
        private System.Windows.Forms.Button buttonFinish;
    }
}
