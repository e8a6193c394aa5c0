using System.Windows.Forms;

namespace Talvavan.BREWMPVsPkg
{
	using System;
	
	public partial class BrewProjectSettingsDialog : System.Windows.Forms.Form
	{
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrewProjectSettingsDialog));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node3");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Node1", new System.Windows.Forms.TreeNode[] {
            treeNode1});
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Node4");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Node2", new System.Windows.Forms.TreeNode[] {
            treeNode3});
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Node5");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Node3", new System.Windows.Forms.TreeNode[] {
            treeNode5});
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Node0", new System.Windows.Forms.TreeNode[] {
            treeNode2,
            treeNode4,
            treeNode6});
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Stress CPU");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Stress Filesystem");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Stress Heap");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Monkey Test");
            this.imageListTreeNodeIcons = new System.Windows.Forms.ImageList(this.components);
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.BrewMPTabCtrl = new System.Windows.Forms.TabControl();
            this.BuildTab = new System.Windows.Forms.TabPage();
            this.tabControlBuildOptions = new System.Windows.Forms.TabControl();
            this.tabPageGeneralBuild = new System.Windows.Forms.TabPage();
            this.groupBoxPlatform = new System.Windows.Forms.GroupBox();
            this.labelPlatformUpdate = new System.Windows.Forms.Label();
            this.labelPlatformDescription = new System.Windows.Forms.Label();
            this.labelPlatformVersion = new System.Windows.Forms.Label();
            this.comboBoxPlatforms = new System.Windows.Forms.ComboBox();
            this.groupBoxArmBuilds = new System.Windows.Forms.GroupBox();
            this.buttonBrowseCustomBuildDir = new System.Windows.Forms.Button();
            this.labelBuildDir = new System.Windows.Forms.Label();
            this.textBoxCustomBuildDir = new System.Windows.Forms.TextBox();
            this.labelClean = new System.Windows.Forms.Label();
            this.labelBuild = new System.Windows.Forms.Label();
            this.textBoxCustomCleanCmd = new System.Windows.Forms.TextBox();
            this.textBoxCustomBuildCmd = new System.Windows.Forms.TextBox();
            this.labelArmProcessor = new System.Windows.Forms.Label();
            this.labelArmCompiler = new System.Windows.Forms.Label();
            this.comboBoxARMProcessor = new System.Windows.Forms.ComboBox();
            this.comboBoxARMCompiler = new System.Windows.Forms.ComboBox();
            this.radioBtnArmCustomBld = new System.Windows.Forms.RadioButton();
            this.radioBtnArmOverride = new System.Windows.Forms.RadioButton();
            this.radioBtnArmDefault = new System.Windows.Forms.RadioButton();
            this.tabPageAdvancedBuild = new System.Windows.Forms.TabPage();
            this.labelSemiColonNote = new System.Windows.Forms.Label();
            this.checkBoxDisableMfGen = new System.Windows.Forms.CheckBox();
            this.groupBoxConfigProps = new System.Windows.Forms.GroupBox();
            this.buttonLibDirs = new System.Windows.Forms.Button();
            this.labelConfiguartion = new System.Windows.Forms.Label();
            this.labelCompilerConfig = new System.Windows.Forms.Label();
            this.comboBoxCompilerConfig = new System.Windows.Forms.ComboBox();
            this.comboBoxConfigs = new System.Windows.Forms.ComboBox();
            this.textBoxPreProcDefines = new System.Windows.Forms.TextBox();
            this.labelPreProcDefines = new System.Windows.Forms.Label();
            this.textBoxLibDirs = new System.Windows.Forms.TextBox();
            this.labelLibraryDirs = new System.Windows.Forms.Label();
            this.groupBoxDependencies = new System.Windows.Forms.GroupBox();
            this.buttonLibs = new System.Windows.Forms.Button();
            this.textBoxLibraries = new System.Windows.Forms.TextBox();
            this.labelLibraries = new System.Windows.Forms.Label();
            this.listBoxProjectsBuild = new System.Windows.Forms.ListBox();
            this.buttonDiscardBld = new System.Windows.Forms.Button();
            this.buttonApplyBld = new System.Windows.Forms.Button();
            this.labelProjects = new System.Windows.Forms.Label();
            this.PackageTab = new System.Windows.Forms.TabPage();
            this.buttonAdvanced = new System.Windows.Forms.Button();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNewFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButtonAdd = new System.Windows.Forms.ToolStripDropDownButton();
            this.addFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelSelectPackage = new System.Windows.Forms.Label();
            this.comboBoxPkg = new System.Windows.Forms.ComboBox();
            this.labelActivePkg = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButtonEdit = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemCreateNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDuplicate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBoxAutoAddBMPFiles = new System.Windows.Forms.CheckBox();
            this.checkedListBoxPkgProjects = new System.Windows.Forms.CheckedListBox();
            this.buttonPreviewPackages = new System.Windows.Forms.Button();
            this.labelFileInfoPkg = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.labelTarget = new System.Windows.Forms.Label();
            this.labelModNote = new System.Windows.Forms.Label();
            this.labelProjectsToInstall = new System.Windows.Forms.Label();
            this.buttonDiscardPkg = new System.Windows.Forms.Button();
            this.buttonApplyPkg = new System.Windows.Forms.Button();
            this.RunTab = new System.Windows.Forms.TabPage();
            this.groupBoxArmDebugging = new System.Windows.Forms.GroupBox();
            this.buttonElfFilePaths = new System.Windows.Forms.Button();
            this.labelElfPaths = new System.Windows.Forms.Label();
            this.textBoxElfFilePaths = new System.Windows.Forms.TextBox();
            this.groupBoxStressConditions = new System.Windows.Forms.GroupBox();
            this.labelStressDisclaimer = new System.Windows.Forms.Label();
            this.treeViewStressApps = new System.Windows.Forms.TreeView();
            this.imageListStressApps = new System.Windows.Forms.ImageList(this.components);
            this.hiddenTabControlStressTests = new Talvavan.BREWMPVsPkg.BrewProjectSettingsDialog.HiddenTabControl();
            this.tabPageStressCPU = new System.Windows.Forms.TabPage();
            this.textBoxCPUPercent = new System.Windows.Forms.TextBox();
            this.labelCPUPercent = new System.Windows.Forms.Label();
            this.checkBoxStressCPU = new System.Windows.Forms.CheckBox();
            this.trackBarCPUPercent = new System.Windows.Forms.TrackBar();
            this.tabPageStressFile = new System.Windows.Forms.TabPage();
            this.labelMaxFreeKB = new System.Windows.Forms.Label();
            this.textBoxMaxFree = new System.Windows.Forms.TextBox();
            this.labelMaxFree = new System.Windows.Forms.Label();
            this.labelSimSizeMB = new System.Windows.Forms.Label();
            this.checkBoxStressFile = new System.Windows.Forms.CheckBox();
            this.textBoxSimDiskSpace = new System.Windows.Forms.TextBox();
            this.checkBoxFileCleanup = new System.Windows.Forms.CheckBox();
            this.labelSimDiskSpace = new System.Windows.Forms.Label();
            this.tabPageStressHeap = new System.Windows.Forms.TabPage();
            this.labelHeapFile = new System.Windows.Forms.Label();
            this.labelFreeRemainKB = new System.Windows.Forms.Label();
            this.labelSmallBlkBytes = new System.Windows.Forms.Label();
            this.labelLargeBlkBytes = new System.Windows.Forms.Label();
            this.checkBoxStressHeap = new System.Windows.Forms.CheckBox();
            this.radioButtonCustomValues = new System.Windows.Forms.RadioButton();
            this.labelHeapFree = new System.Windows.Forms.Label();
            this.radioButtonHeapFile = new System.Windows.Forms.RadioButton();
            this.textBoxHeapFilePath = new System.Windows.Forms.TextBox();
            this.textBoxHeapLargeBlk = new System.Windows.Forms.TextBox();
            this.textBoxTotalFree = new System.Windows.Forms.TextBox();
            this.textBoxHeapSmallBlk = new System.Windows.Forms.TextBox();
            this.labelHeapLargeBlk = new System.Windows.Forms.Label();
            this.labelHeapSmallBlk = new System.Windows.Forms.Label();
            this.tabPageMonkeyTest = new System.Windows.Forms.TabPage();
            this.maskedTextBoxMonkeyCustomID = new System.Windows.Forms.MaskedTextBox();
            this.comboBoxMonkeyDurationUnit = new System.Windows.Forms.ComboBox();
            this.textBoxMonkeyDurationTime = new System.Windows.Forms.TextBox();
            this.labelMonkeyDuration = new System.Windows.Forms.Label();
            this.radioButtonMonkeyRunApp = new System.Windows.Forms.RadioButton();
            this.comboBoxMonkeyAppID = new System.Windows.Forms.ComboBox();
            this.radioButtonMonkeyRunCustom = new System.Windows.Forms.RadioButton();
            this.checkBoxMonkeyTest = new System.Windows.Forms.CheckBox();
            this.groupBoxSimDebug = new System.Windows.Forms.GroupBox();
            this.checkBoxCloseSimOnExit = new System.Windows.Forms.CheckBox();
            this.checkBoxAttachDebugStartup = new System.Windows.Forms.CheckBox();
            this.groupBoxAppletStartup = new System.Windows.Forms.GroupBox();
            this.maskedTextBoxCustomClassID = new System.Windows.Forms.MaskedTextBox();
            this.radioButtonDoNotRun = new System.Windows.Forms.RadioButton();
            this.radioButtonRunApplet = new System.Windows.Forms.RadioButton();
            this.comboBoxApplets = new System.Windows.Forms.ComboBox();
            this.radioButtonCustomID = new System.Windows.Forms.RadioButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelMain = new System.Windows.Forms.Panel();
            this.toolTipPkgProjects = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTipAdvancedTabFields = new System.Windows.Forms.ToolTip(this.components);
            this.BrewMPTabCtrl.SuspendLayout();
            this.BuildTab.SuspendLayout();
            this.tabControlBuildOptions.SuspendLayout();
            this.tabPageGeneralBuild.SuspendLayout();
            this.groupBoxPlatform.SuspendLayout();
            this.groupBoxArmBuilds.SuspendLayout();
            this.tabPageAdvancedBuild.SuspendLayout();
            this.groupBoxConfigProps.SuspendLayout();
            this.groupBoxDependencies.SuspendLayout();
            this.PackageTab.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.RunTab.SuspendLayout();
            this.groupBoxArmDebugging.SuspendLayout();
            this.groupBoxStressConditions.SuspendLayout();
            this.hiddenTabControlStressTests.SuspendLayout();
            this.tabPageStressCPU.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarCPUPercent)).BeginInit();
            this.tabPageStressFile.SuspendLayout();
            this.tabPageStressHeap.SuspendLayout();
            this.tabPageMonkeyTest.SuspendLayout();
            this.groupBoxSimDebug.SuspendLayout();
            this.groupBoxAppletStartup.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListTreeNodeIcons
            // 
            this.imageListTreeNodeIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeNodeIcons.ImageStream")));
            this.imageListTreeNodeIcons.TransparentColor = System.Drawing.Color.DeepSkyBlue;
            this.imageListTreeNodeIcons.Images.SetKeyName(0, "directory_open.bmp");
            this.imageListTreeNodeIcons.Images.SetKeyName(1, "directory_closed.bmp");
            this.imageListTreeNodeIcons.Images.SetKeyName(2, "16x16_icon_exclamation.bmp");
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(466, 538);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(547, 538);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // BrewMPTabCtrl
            // 
            this.BrewMPTabCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BrewMPTabCtrl.Controls.Add(this.BuildTab);
            this.BrewMPTabCtrl.Controls.Add(this.PackageTab);
            this.BrewMPTabCtrl.Controls.Add(this.RunTab);
            this.BrewMPTabCtrl.Location = new System.Drawing.Point(14, 12);
            this.BrewMPTabCtrl.Name = "BrewMPTabCtrl";
            this.BrewMPTabCtrl.SelectedIndex = 0;
            this.BrewMPTabCtrl.Size = new System.Drawing.Size(622, 520);
            this.BrewMPTabCtrl.TabIndex = 0;
            this.BrewMPTabCtrl.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.BrewMPTabCtrl_Deselecting);
            // 
            // BuildTab
            // 
            this.BuildTab.Controls.Add(this.tabControlBuildOptions);
            this.BuildTab.Controls.Add(this.listBoxProjectsBuild);
            this.BuildTab.Controls.Add(this.buttonDiscardBld);
            this.BuildTab.Controls.Add(this.buttonApplyBld);
            this.BuildTab.Controls.Add(this.labelProjects);
            this.BuildTab.Location = new System.Drawing.Point(4, 22);
            this.BuildTab.Name = "BuildTab";
            this.BuildTab.Padding = new System.Windows.Forms.Padding(3);
            this.BuildTab.Size = new System.Drawing.Size(614, 494);
            this.BuildTab.TabIndex = 0;
            this.BuildTab.Text = "Build";
            this.BuildTab.UseVisualStyleBackColor = true;
            // 
            // tabControlBuildOptions
            // 
            this.tabControlBuildOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlBuildOptions.Controls.Add(this.tabPageGeneralBuild);
            this.tabControlBuildOptions.Controls.Add(this.tabPageAdvancedBuild);
            this.tabControlBuildOptions.Location = new System.Drawing.Point(133, 6);
            this.tabControlBuildOptions.MinimumSize = new System.Drawing.Size(475, 377);
            this.tabControlBuildOptions.Name = "tabControlBuildOptions";
            this.tabControlBuildOptions.SelectedIndex = 0;
            this.tabControlBuildOptions.Size = new System.Drawing.Size(475, 434);
            this.tabControlBuildOptions.TabIndex = 2;
            // 
            // tabPageGeneralBuild
            // 
            this.tabPageGeneralBuild.Controls.Add(this.groupBoxPlatform);
            this.tabPageGeneralBuild.Controls.Add(this.groupBoxArmBuilds);
            this.tabPageGeneralBuild.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneralBuild.Name = "tabPageGeneralBuild";
            this.tabPageGeneralBuild.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneralBuild.Size = new System.Drawing.Size(467, 408);
            this.tabPageGeneralBuild.TabIndex = 0;
            this.tabPageGeneralBuild.Text = "General";
            this.tabPageGeneralBuild.UseVisualStyleBackColor = true;
            // 
            // groupBoxPlatform
            // 
            this.groupBoxPlatform.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPlatform.Controls.Add(this.labelPlatformUpdate);
            this.groupBoxPlatform.Controls.Add(this.labelPlatformDescription);
            this.groupBoxPlatform.Controls.Add(this.labelPlatformVersion);
            this.groupBoxPlatform.Controls.Add(this.comboBoxPlatforms);
            this.groupBoxPlatform.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxPlatform.Location = new System.Drawing.Point(6, 14);
            this.groupBoxPlatform.Name = "groupBoxPlatform";
            this.groupBoxPlatform.Size = new System.Drawing.Size(455, 88);
            this.groupBoxPlatform.TabIndex = 0;
            this.groupBoxPlatform.TabStop = false;
            this.groupBoxPlatform.Text = "Brew MP Platform Version";
            // 
            // labelPlatformUpdate
            // 
            this.labelPlatformUpdate.AutoSize = true;
            this.labelPlatformUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPlatformUpdate.Location = new System.Drawing.Point(54, 69);
            this.labelPlatformUpdate.Name = "labelPlatformUpdate";
            this.labelPlatformUpdate.Size = new System.Drawing.Size(331, 13);
            this.labelPlatformUpdate.TabIndex = 3;
            this.labelPlatformUpdate.Text = "A new build will be compiled when a new platform version is selected.";
            this.labelPlatformUpdate.Visible = false;
            // 
            // labelPlatformDescription
            // 
            this.labelPlatformDescription.AutoSize = true;
            this.labelPlatformDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPlatformDescription.Location = new System.Drawing.Point(54, 53);
            this.labelPlatformDescription.Name = "labelPlatformDescription";
            this.labelPlatformDescription.Size = new System.Drawing.Size(216, 13);
            this.labelPlatformDescription.TabIndex = 2;
            this.labelPlatformDescription.Text = "Reflects installed platforms of Brew MP SDK.";
            // 
            // labelPlatformVersion
            // 
            this.labelPlatformVersion.AutoSize = true;
            this.labelPlatformVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPlatformVersion.Location = new System.Drawing.Point(21, 26);
            this.labelPlatformVersion.Name = "labelPlatformVersion";
            this.labelPlatformVersion.Size = new System.Drawing.Size(85, 13);
            this.labelPlatformVersion.TabIndex = 0;
            this.labelPlatformVersion.Text = "Platform &version:";
            // 
            // comboBoxPlatforms
            // 
            this.comboBoxPlatforms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPlatforms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxPlatforms.FormattingEnabled = true;
            this.comboBoxPlatforms.Location = new System.Drawing.Point(113, 23);
            this.comboBoxPlatforms.Name = "comboBoxPlatforms";
            this.comboBoxPlatforms.Size = new System.Drawing.Size(157, 21);
            this.comboBoxPlatforms.TabIndex = 1;
            this.comboBoxPlatforms.SelectedIndexChanged += new System.EventHandler(this.comboBoxPlatforms_SelectedIndexChanged);
            // 
            // groupBoxArmBuilds
            // 
            this.groupBoxArmBuilds.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxArmBuilds.Controls.Add(this.buttonBrowseCustomBuildDir);
            this.groupBoxArmBuilds.Controls.Add(this.labelBuildDir);
            this.groupBoxArmBuilds.Controls.Add(this.textBoxCustomBuildDir);
            this.groupBoxArmBuilds.Controls.Add(this.labelClean);
            this.groupBoxArmBuilds.Controls.Add(this.labelBuild);
            this.groupBoxArmBuilds.Controls.Add(this.textBoxCustomCleanCmd);
            this.groupBoxArmBuilds.Controls.Add(this.textBoxCustomBuildCmd);
            this.groupBoxArmBuilds.Controls.Add(this.labelArmProcessor);
            this.groupBoxArmBuilds.Controls.Add(this.labelArmCompiler);
            this.groupBoxArmBuilds.Controls.Add(this.comboBoxARMProcessor);
            this.groupBoxArmBuilds.Controls.Add(this.comboBoxARMCompiler);
            this.groupBoxArmBuilds.Controls.Add(this.radioBtnArmCustomBld);
            this.groupBoxArmBuilds.Controls.Add(this.radioBtnArmOverride);
            this.groupBoxArmBuilds.Controls.Add(this.radioBtnArmDefault);
            this.groupBoxArmBuilds.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxArmBuilds.Location = new System.Drawing.Point(6, 108);
            this.groupBoxArmBuilds.Name = "groupBoxArmBuilds";
            this.groupBoxArmBuilds.Size = new System.Drawing.Size(455, 231);
            this.groupBoxArmBuilds.TabIndex = 1;
            this.groupBoxArmBuilds.TabStop = false;
            this.groupBoxArmBuilds.Text = "ARM Build";
            // 
            // buttonBrowseCustomBuildDir
            // 
            this.buttonBrowseCustomBuildDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseCustomBuildDir.Enabled = false;
            this.buttonBrowseCustomBuildDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBrowseCustomBuildDir.Location = new System.Drawing.Point(374, 203);
            this.buttonBrowseCustomBuildDir.Name = "buttonBrowseCustomBuildDir";
            this.buttonBrowseCustomBuildDir.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseCustomBuildDir.TabIndex = 13;
            this.buttonBrowseCustomBuildDir.Text = "Bro&wse...";
            this.buttonBrowseCustomBuildDir.UseVisualStyleBackColor = true;
            this.buttonBrowseCustomBuildDir.Click += new System.EventHandler(this.buttonBrowseCustomBuildDir_Click);
            // 
            // labelBuildDir
            // 
            this.labelBuildDir.AutoSize = true;
            this.labelBuildDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBuildDir.Location = new System.Drawing.Point(15, 207);
            this.labelBuildDir.Name = "labelBuildDir";
            this.labelBuildDir.Size = new System.Drawing.Size(78, 13);
            this.labelBuildDir.TabIndex = 11;
            this.labelBuildDir.Text = "B&uild Directory:";
            // 
            // textBoxCustomBuildDir
            // 
            this.textBoxCustomBuildDir.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCustomBuildDir.Enabled = false;
            this.textBoxCustomBuildDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCustomBuildDir.Location = new System.Drawing.Point(95, 204);
            this.textBoxCustomBuildDir.MinimumSize = new System.Drawing.Size(276, 20);
            this.textBoxCustomBuildDir.Name = "textBoxCustomBuildDir";
            this.textBoxCustomBuildDir.Size = new System.Drawing.Size(276, 20);
            this.textBoxCustomBuildDir.TabIndex = 12;
            this.textBoxCustomBuildDir.Text = "<Project Directory>";
            this.textBoxCustomBuildDir.TextChanged += new System.EventHandler(this.textBoxCustomBuildDir_TextChanged);
            this.textBoxCustomBuildDir.Leave += new System.EventHandler(this.textBoxCustomBuildDir_Leave);
            // 
            // labelClean
            // 
            this.labelClean.AutoSize = true;
            this.labelClean.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelClean.Location = new System.Drawing.Point(15, 181);
            this.labelClean.Name = "labelClean";
            this.labelClean.Size = new System.Drawing.Size(37, 13);
            this.labelClean.TabIndex = 9;
            this.labelClean.Text = "Clea&n:";
            // 
            // labelBuild
            // 
            this.labelBuild.AutoSize = true;
            this.labelBuild.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBuild.Location = new System.Drawing.Point(15, 155);
            this.labelBuild.Name = "labelBuild";
            this.labelBuild.Size = new System.Drawing.Size(33, 13);
            this.labelBuild.TabIndex = 7;
            this.labelBuild.Text = "&Build:";
            // 
            // textBoxCustomCleanCmd
            // 
            this.textBoxCustomCleanCmd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCustomCleanCmd.Enabled = false;
            this.textBoxCustomCleanCmd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCustomCleanCmd.Location = new System.Drawing.Point(95, 178);
            this.textBoxCustomCleanCmd.MinimumSize = new System.Drawing.Size(354, 20);
            this.textBoxCustomCleanCmd.Name = "textBoxCustomCleanCmd";
            this.textBoxCustomCleanCmd.Size = new System.Drawing.Size(354, 20);
            this.textBoxCustomCleanCmd.TabIndex = 10;
            this.textBoxCustomCleanCmd.Text = "cs-make.exe V=RVCT22arm9_Debug deinstall MIF_INSTALL_DIR=../ MOD_INSTALL_DIR=../ " +
                "clean";
            this.textBoxCustomCleanCmd.TextChanged += new System.EventHandler(this.textBoxCustomCleanCmd_TextChanged);
            this.textBoxCustomCleanCmd.Leave += new System.EventHandler(this.textBoxCustomCleanCmd_Leave);
            // 
            // textBoxCustomBuildCmd
            // 
            this.textBoxCustomBuildCmd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCustomBuildCmd.Enabled = false;
            this.textBoxCustomBuildCmd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCustomBuildCmd.Location = new System.Drawing.Point(95, 155);
            this.textBoxCustomBuildCmd.MinimumSize = new System.Drawing.Size(354, 20);
            this.textBoxCustomBuildCmd.Name = "textBoxCustomBuildCmd";
            this.textBoxCustomBuildCmd.Size = new System.Drawing.Size(354, 20);
            this.textBoxCustomBuildCmd.TabIndex = 8;
            this.textBoxCustomBuildCmd.Text = "cs-make.exe V=RVCT22arm9_Debug install MIF_INSTALL_DIR=../ MOD_INSTALL_DIR=../";
            this.textBoxCustomBuildCmd.TextChanged += new System.EventHandler(this.textBoxCustomBuildCmd_TextChanged);
            this.textBoxCustomBuildCmd.Leave += new System.EventHandler(this.textBoxCustomBuildCmd_Leave);
            // 
            // labelArmProcessor
            // 
            this.labelArmProcessor.AutoSize = true;
            this.labelArmProcessor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArmProcessor.Location = new System.Drawing.Point(15, 97);
            this.labelArmProcessor.Name = "labelArmProcessor";
            this.labelArmProcessor.Size = new System.Drawing.Size(84, 13);
            this.labelArmProcessor.TabIndex = 4;
            this.labelArmProcessor.Text = "AR&M Processor:";
            // 
            // labelArmCompiler
            // 
            this.labelArmCompiler.AutoSize = true;
            this.labelArmCompiler.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArmCompiler.Location = new System.Drawing.Point(15, 70);
            this.labelArmCompiler.Name = "labelArmCompiler";
            this.labelArmCompiler.Size = new System.Drawing.Size(77, 13);
            this.labelArmCompiler.TabIndex = 2;
            this.labelArmCompiler.Text = "A&RM Compiler:";
            // 
            // comboBoxARMProcessor
            // 
            this.comboBoxARMProcessor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxARMProcessor.Enabled = false;
            this.comboBoxARMProcessor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxARMProcessor.FormattingEnabled = true;
            this.comboBoxARMProcessor.Items.AddRange(new object[] {
            "ARM9",
            "ARM11"});
            this.comboBoxARMProcessor.Location = new System.Drawing.Point(105, 94);
            this.comboBoxARMProcessor.Name = "comboBoxARMProcessor";
            this.comboBoxARMProcessor.Size = new System.Drawing.Size(147, 21);
            this.comboBoxARMProcessor.TabIndex = 5;
            this.comboBoxARMProcessor.SelectedIndexChanged += new System.EventHandler(this.comboBoxARMProcessor_SelectedIndexChanged);
            // 
            // comboBoxARMCompiler
            // 
            this.comboBoxARMCompiler.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxARMCompiler.Enabled = false;
            this.comboBoxARMCompiler.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxARMCompiler.FormattingEnabled = true;
            this.comboBoxARMCompiler.Items.AddRange(new object[] {
            "None",
            "ADS 1.2",
            "CodeSourcery",
            "RVCT 2.2",
            "RVCT 3.0"});
            this.comboBoxARMCompiler.Location = new System.Drawing.Point(105, 67);
            this.comboBoxARMCompiler.Name = "comboBoxARMCompiler";
            this.comboBoxARMCompiler.Size = new System.Drawing.Size(147, 21);
            this.comboBoxARMCompiler.TabIndex = 3;
            this.comboBoxARMCompiler.SelectedIndexChanged += new System.EventHandler(this.comboBoxARMCompiler_SelectedIndexChanged);
            // 
            // radioBtnArmCustomBld
            // 
            this.radioBtnArmCustomBld.AutoSize = true;
            this.radioBtnArmCustomBld.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioBtnArmCustomBld.Location = new System.Drawing.Point(6, 126);
            this.radioBtnArmCustomBld.Name = "radioBtnArmCustomBld";
            this.radioBtnArmCustomBld.Size = new System.Drawing.Size(336, 17);
            this.radioBtnArmCustomBld.TabIndex = 6;
            this.radioBtnArmCustomBld.Text = "&Custom build commands (Disables Automatic Makefile Generation)";
            this.radioBtnArmCustomBld.UseVisualStyleBackColor = true;
            this.radioBtnArmCustomBld.CheckedChanged += new System.EventHandler(this.radioBtnArmCustomBld_CheckedChanged);
            // 
            // radioBtnArmOverride
            // 
            this.radioBtnArmOverride.AutoSize = true;
            this.radioBtnArmOverride.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioBtnArmOverride.Location = new System.Drawing.Point(6, 47);
            this.radioBtnArmOverride.Name = "radioBtnArmOverride";
            this.radioBtnArmOverride.Size = new System.Drawing.Size(284, 17);
            this.radioBtnArmOverride.TabIndex = 1;
            this.radioBtnArmOverride.Text = "&Project-specific ARM Compiler (overrides global setting)";
            this.radioBtnArmOverride.UseVisualStyleBackColor = true;
            this.radioBtnArmOverride.CheckedChanged += new System.EventHandler(this.radioBtnArmOverride_CheckedChanged);
            // 
            // radioBtnArmDefault
            // 
            this.radioBtnArmDefault.AutoSize = true;
            this.radioBtnArmDefault.Checked = true;
            this.radioBtnArmDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioBtnArmDefault.Location = new System.Drawing.Point(6, 19);
            this.radioBtnArmDefault.Name = "radioBtnArmDefault";
            this.radioBtnArmDefault.Size = new System.Drawing.Size(392, 17);
            this.radioBtnArmDefault.TabIndex = 0;
            this.radioBtnArmDefault.TabStop = true;
            this.radioBtnArmDefault.Text = "&Default ARM Compiler (<Compiler>, <Processor> in Tools->Options->Brew MP)";
            this.radioBtnArmDefault.UseVisualStyleBackColor = true;
            this.radioBtnArmDefault.CheckedChanged += new System.EventHandler(this.radioBtnArmDefault_CheckedChanged);
            // 
            // tabPageAdvancedBuild
            // 
            this.tabPageAdvancedBuild.Controls.Add(this.labelSemiColonNote);
            this.tabPageAdvancedBuild.Controls.Add(this.checkBoxDisableMfGen);
            this.tabPageAdvancedBuild.Controls.Add(this.groupBoxConfigProps);
            this.tabPageAdvancedBuild.Controls.Add(this.groupBoxDependencies);
            this.tabPageAdvancedBuild.Location = new System.Drawing.Point(4, 22);
            this.tabPageAdvancedBuild.Name = "tabPageAdvancedBuild";
            this.tabPageAdvancedBuild.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAdvancedBuild.Size = new System.Drawing.Size(467, 386);
            this.tabPageAdvancedBuild.TabIndex = 1;
            this.tabPageAdvancedBuild.Text = "Advanced";
            this.tabPageAdvancedBuild.UseVisualStyleBackColor = true;
            // 
            // labelSemiColonNote
            // 
            this.labelSemiColonNote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelSemiColonNote.AutoSize = true;
            this.labelSemiColonNote.Location = new System.Drawing.Point(6, 337);
            this.labelSemiColonNote.Name = "labelSemiColonNote";
            this.labelSemiColonNote.Size = new System.Drawing.Size(179, 13);
            this.labelSemiColonNote.TabIndex = 11;
            this.labelSemiColonNote.Text = "Please use semi-colon as a delimiter.";
            // 
            // checkBoxDisableMfGen
            // 
            this.checkBoxDisableMfGen.AutoSize = true;
            this.checkBoxDisableMfGen.Location = new System.Drawing.Point(26, 22);
            this.checkBoxDisableMfGen.Name = "checkBoxDisableMfGen";
            this.checkBoxDisableMfGen.Size = new System.Drawing.Size(209, 17);
            this.checkBoxDisableMfGen.TabIndex = 0;
            this.checkBoxDisableMfGen.Text = "Disable Automatic Makefile &Generation";
            this.checkBoxDisableMfGen.UseVisualStyleBackColor = true;
            this.checkBoxDisableMfGen.CheckedChanged += new System.EventHandler(this.checkBoxDisableMfGen_CheckedChanged);
            // 
            // groupBoxConfigProps
            // 
            this.groupBoxConfigProps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxConfigProps.Controls.Add(this.buttonLibDirs);
            this.groupBoxConfigProps.Controls.Add(this.labelConfiguartion);
            this.groupBoxConfigProps.Controls.Add(this.labelCompilerConfig);
            this.groupBoxConfigProps.Controls.Add(this.comboBoxCompilerConfig);
            this.groupBoxConfigProps.Controls.Add(this.comboBoxConfigs);
            this.groupBoxConfigProps.Controls.Add(this.textBoxPreProcDefines);
            this.groupBoxConfigProps.Controls.Add(this.labelPreProcDefines);
            this.groupBoxConfigProps.Controls.Add(this.textBoxLibDirs);
            this.groupBoxConfigProps.Controls.Add(this.labelLibraryDirs);
            this.groupBoxConfigProps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxConfigProps.Location = new System.Drawing.Point(9, 137);
            this.groupBoxConfigProps.Name = "groupBoxConfigProps";
            this.groupBoxConfigProps.Size = new System.Drawing.Size(449, 175);
            this.groupBoxConfigProps.TabIndex = 1;
            this.groupBoxConfigProps.TabStop = false;
            this.groupBoxConfigProps.Text = "Configuration-Specific Properties";
            // 
            // buttonLibDirs
            // 
            this.buttonLibDirs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLibDirs.Location = new System.Drawing.Point(383, 70);
            this.buttonLibDirs.Name = "buttonLibDirs";
            this.buttonLibDirs.Size = new System.Drawing.Size(25, 23);
            this.buttonLibDirs.TabIndex = 10;
            this.buttonLibDirs.Text = "...";
            this.buttonLibDirs.UseVisualStyleBackColor = true;
            this.buttonLibDirs.Click += new System.EventHandler(this.buttonLibDirs_Click);
            // 
            // labelConfiguartion
            // 
            this.labelConfiguartion.AutoSize = true;
            this.labelConfiguartion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelConfiguartion.Location = new System.Drawing.Point(8, 29);
            this.labelConfiguartion.Name = "labelConfiguartion";
            this.labelConfiguartion.Size = new System.Drawing.Size(72, 13);
            this.labelConfiguartion.TabIndex = 4;
            this.labelConfiguartion.Text = "&Configuration:";
            // 
            // labelCompilerConfig
            // 
            this.labelCompilerConfig.AutoSize = true;
            this.labelCompilerConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCompilerConfig.Location = new System.Drawing.Point(203, 29);
            this.labelCompilerConfig.Name = "labelCompilerConfig";
            this.labelCompilerConfig.Size = new System.Drawing.Size(50, 13);
            this.labelCompilerConfig.TabIndex = 6;
            this.labelCompilerConfig.Text = "Co&mpiler:";
            // 
            // comboBoxCompilerConfig
            // 
            this.comboBoxCompilerConfig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompilerConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxCompilerConfig.FormattingEnabled = true;
            this.comboBoxCompilerConfig.Items.AddRange(new object[] {
            "Win32",
            "ADS 1.2 (ARM9)",
            "RVCT 2.2 (ARM9)",
            "RVCT 2.2 (ARM11)",
            "RVCT 3.0 (ARM9)",
            "RVCT 3.0 (ARM11)",
            "Codesourcery",
            "All Compiler Variants"});
            this.comboBoxCompilerConfig.Location = new System.Drawing.Point(258, 26);
            this.comboBoxCompilerConfig.Name = "comboBoxCompilerConfig";
            this.comboBoxCompilerConfig.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCompilerConfig.TabIndex = 7;
            this.comboBoxCompilerConfig.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompilerConfig_SelectedIndexChanged);
            // 
            // comboBoxConfigs
            // 
            this.comboBoxConfigs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConfigs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxConfigs.FormattingEnabled = true;
            this.comboBoxConfigs.Items.AddRange(new object[] {
            "Debug",
            "Release",
            "All Configurations"});
            this.comboBoxConfigs.Location = new System.Drawing.Point(85, 26);
            this.comboBoxConfigs.Name = "comboBoxConfigs";
            this.comboBoxConfigs.Size = new System.Drawing.Size(105, 21);
            this.comboBoxConfigs.TabIndex = 5;
            this.comboBoxConfigs.SelectedIndexChanged += new System.EventHandler(this.comboBoxConfigs_SelectedIndexChanged);
            // 
            // textBoxPreProcDefines
            // 
            this.textBoxPreProcDefines.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPreProcDefines.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPreProcDefines.Location = new System.Drawing.Point(144, 104);
            this.textBoxPreProcDefines.Name = "textBoxPreProcDefines";
            this.textBoxPreProcDefines.Size = new System.Drawing.Size(233, 20);
            this.textBoxPreProcDefines.TabIndex = 12;
            this.textBoxPreProcDefines.TextChanged += new System.EventHandler(this.textBoxPreProcDefines_TextChanged);
            this.textBoxPreProcDefines.MouseHover += new System.EventHandler(this.textBoxPreProcDefines_MouseHover);
            // 
            // labelPreProcDefines
            // 
            this.labelPreProcDefines.AutoSize = true;
            this.labelPreProcDefines.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPreProcDefines.Location = new System.Drawing.Point(14, 107);
            this.labelPreProcDefines.Name = "labelPreProcDefines";
            this.labelPreProcDefines.Size = new System.Drawing.Size(124, 13);
            this.labelPreProcDefines.TabIndex = 11;
            this.labelPreProcDefines.Text = "&Preprocessor Definitions:";
            // 
            // textBoxLibDirs
            // 
            this.textBoxLibDirs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLibDirs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLibDirs.Location = new System.Drawing.Point(144, 72);
            this.textBoxLibDirs.Name = "textBoxLibDirs";
            this.textBoxLibDirs.Size = new System.Drawing.Size(233, 20);
            this.textBoxLibDirs.TabIndex = 9;
            this.textBoxLibDirs.TextChanged += new System.EventHandler(this.textBoxLibDirs_TextChanged);
            this.textBoxLibDirs.MouseHover += new System.EventHandler(this.textBoxLibDirs_MouseHover);
            // 
            // labelLibraryDirs
            // 
            this.labelLibraryDirs.AutoSize = true;
            this.labelLibraryDirs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLibraryDirs.Location = new System.Drawing.Point(14, 75);
            this.labelLibraryDirs.Name = "labelLibraryDirs";
            this.labelLibraryDirs.Size = new System.Drawing.Size(94, 13);
            this.labelLibraryDirs.TabIndex = 8;
            this.labelLibraryDirs.Text = "Li&brary Directories:";
            // 
            // groupBoxDependencies
            // 
            this.groupBoxDependencies.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxDependencies.Controls.Add(this.buttonLibs);
            this.groupBoxDependencies.Controls.Add(this.textBoxLibraries);
            this.groupBoxDependencies.Controls.Add(this.labelLibraries);
            this.groupBoxDependencies.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxDependencies.Location = new System.Drawing.Point(9, 44);
            this.groupBoxDependencies.Name = "groupBoxDependencies";
            this.groupBoxDependencies.Size = new System.Drawing.Size(449, 87);
            this.groupBoxDependencies.TabIndex = 0;
            this.groupBoxDependencies.TabStop = false;
            this.groupBoxDependencies.Text = "Dependencies";
            // 
            // buttonLibs
            // 
            this.buttonLibs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLibs.Location = new System.Drawing.Point(383, 24);
            this.buttonLibs.Name = "buttonLibs";
            this.buttonLibs.Size = new System.Drawing.Size(25, 23);
            this.buttonLibs.TabIndex = 3;
            this.buttonLibs.Text = "...";
            this.buttonLibs.UseVisualStyleBackColor = true;
            this.buttonLibs.Click += new System.EventHandler(this.buttonLibs_Click);
            // 
            // textBoxLibraries
            // 
            this.textBoxLibraries.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLibraries.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLibraries.Location = new System.Drawing.Point(69, 27);
            this.textBoxLibraries.Name = "textBoxLibraries";
            this.textBoxLibraries.Size = new System.Drawing.Size(308, 20);
            this.textBoxLibraries.TabIndex = 2;
            this.textBoxLibraries.TextChanged += new System.EventHandler(this.textBoxLibraries_TextChanged);
            this.textBoxLibraries.MouseHover += new System.EventHandler(this.textBoxLibraries_MouseHover);
            // 
            // labelLibraries
            // 
            this.labelLibraries.AutoSize = true;
            this.labelLibraries.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLibraries.Location = new System.Drawing.Point(19, 30);
            this.labelLibraries.Name = "labelLibraries";
            this.labelLibraries.Size = new System.Drawing.Size(49, 13);
            this.labelLibraries.TabIndex = 1;
            this.labelLibraries.Text = "&Libraries:";
            // 
            // listBoxProjectsBuild
            // 
            this.listBoxProjectsBuild.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.listBoxProjectsBuild.FormattingEnabled = true;
            this.listBoxProjectsBuild.HorizontalScrollbar = true;
            this.listBoxProjectsBuild.Items.AddRange(new object[] {
            "Project1",
            "Project2"});
            this.listBoxProjectsBuild.Location = new System.Drawing.Point(10, 28);
            this.listBoxProjectsBuild.MinimumSize = new System.Drawing.Size(117, 355);
            this.listBoxProjectsBuild.Name = "listBoxProjectsBuild";
            this.listBoxProjectsBuild.Size = new System.Drawing.Size(117, 381);
            this.listBoxProjectsBuild.TabIndex = 1;
            this.listBoxProjectsBuild.SelectedIndexChanged += new System.EventHandler(this.listBoxProjectsBuild_SelectedIndexChanged);
            this.listBoxProjectsBuild.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBoxProjectsBuild_MouseDown);
            // 
            // buttonDiscardBld
            // 
            this.buttonDiscardBld.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDiscardBld.Location = new System.Drawing.Point(523, 456);
            this.buttonDiscardBld.Name = "buttonDiscardBld";
            this.buttonDiscardBld.Size = new System.Drawing.Size(75, 23);
            this.buttonDiscardBld.TabIndex = 4;
            this.buttonDiscardBld.Text = "&Discard";
            this.buttonDiscardBld.UseVisualStyleBackColor = true;
            this.buttonDiscardBld.Click += new System.EventHandler(this.buttonDiscardBld_Click);
            // 
            // buttonApplyBld
            // 
            this.buttonApplyBld.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApplyBld.Location = new System.Drawing.Point(442, 456);
            this.buttonApplyBld.Name = "buttonApplyBld";
            this.buttonApplyBld.Size = new System.Drawing.Size(75, 23);
            this.buttonApplyBld.TabIndex = 3;
            this.buttonApplyBld.Text = "&Apply";
            this.buttonApplyBld.UseVisualStyleBackColor = true;
            this.buttonApplyBld.Click += new System.EventHandler(this.buttonApplyBld_Click);
            // 
            // labelProjects
            // 
            this.labelProjects.AutoSize = true;
            this.labelProjects.Location = new System.Drawing.Point(10, 12);
            this.labelProjects.Name = "labelProjects";
            this.labelProjects.Size = new System.Drawing.Size(48, 13);
            this.labelProjects.TabIndex = 0;
            this.labelProjects.Text = "Projects:";
            // 
            // PackageTab
            // 
            this.PackageTab.Controls.Add(this.buttonAdvanced);
            this.PackageTab.Controls.Add(this.toolStrip2);
            this.PackageTab.Controls.Add(this.panel1);
            this.PackageTab.Controls.Add(this.checkedListBoxPkgProjects);
            this.PackageTab.Controls.Add(this.buttonPreviewPackages);
            this.PackageTab.Controls.Add(this.labelFileInfoPkg);
            this.PackageTab.Controls.Add(this.panel2);
            this.PackageTab.Controls.Add(this.labelModNote);
            this.PackageTab.Controls.Add(this.labelProjectsToInstall);
            this.PackageTab.Controls.Add(this.buttonDiscardPkg);
            this.PackageTab.Controls.Add(this.buttonApplyPkg);
            this.PackageTab.Location = new System.Drawing.Point(4, 22);
            this.PackageTab.Name = "PackageTab";
            this.PackageTab.Padding = new System.Windows.Forms.Padding(3);
            this.PackageTab.Size = new System.Drawing.Size(614, 472);
            this.PackageTab.TabIndex = 1;
            this.PackageTab.Text = "Package";
            this.PackageTab.UseVisualStyleBackColor = true;
            // 
            // buttonAdvanced
            // 
            this.buttonAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAdvanced.Location = new System.Drawing.Point(13, 358);
            this.buttonAdvanced.Name = "buttonAdvanced";
            this.buttonAdvanced.Size = new System.Drawing.Size(75, 23);
            this.buttonAdvanced.TabIndex = 26;
            this.buttonAdvanced.Text = "Ad&vanced";
            this.buttonAdvanced.UseVisualStyleBackColor = true;
            this.buttonAdvanced.Click += new System.EventHandler(this.buttonAdvanced_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNewFolder,
            this.toolStripSeparator1,
            this.toolStripDropDownButtonAdd,
            this.toolStripSeparator3,
            this.toolStripButtonEdit,
            this.toolStripSeparator2,
            this.toolStripButtonRemove});
            this.toolStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip2.Location = new System.Drawing.Point(288, 341);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(311, 25);
            this.toolStrip2.TabIndex = 25;
            // 
            // toolStripButtonNewFolder
            // 
            this.toolStripButtonNewFolder.AutoSize = false;
            this.toolStripButtonNewFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNewFolder.Image")));
            this.toolStripButtonNewFolder.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonNewFolder.Name = "toolStripButtonNewFolder";
            this.toolStripButtonNewFolder.Size = new System.Drawing.Size(87, 22);
            this.toolStripButtonNewFolder.Text = "&New Folder";
            this.toolStripButtonNewFolder.Click += new System.EventHandler(this.toolStripButtonNewFolder_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripDropDownButtonAdd
            // 
            this.toolStripDropDownButtonAdd.AutoSize = false;
            this.toolStripDropDownButtonAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFileToolStripMenuItem,
            this.addFolderToolStripMenuItem});
            this.toolStripDropDownButtonAdd.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonAdd.Image")));
            this.toolStripDropDownButtonAdd.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripDropDownButtonAdd.Name = "toolStripDropDownButtonAdd";
            this.toolStripDropDownButtonAdd.Size = new System.Drawing.Size(65, 22);
            this.toolStripDropDownButtonAdd.Text = "&Add";
            // 
            // addFileToolStripMenuItem
            // 
            this.addFileToolStripMenuItem.Name = "addFileToolStripMenuItem";
            this.addFileToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.addFileToolStripMenuItem.Text = "&Add File";
            this.addFileToolStripMenuItem.Click += new System.EventHandler(this.addFileToolStripMenuItem_Click);
            // 
            // addFolderToolStripMenuItem
            // 
            this.addFolderToolStripMenuItem.Name = "addFolderToolStripMenuItem";
            this.addFolderToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.addFolderToolStripMenuItem.Text = "Add &Folder";
            this.addFolderToolStripMenuItem.Click += new System.EventHandler(this.addFolderToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonEdit
            // 
            this.toolStripButtonEdit.AutoSize = false;
            this.toolStripButtonEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEdit.Image")));
            this.toolStripButtonEdit.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonEdit.Name = "toolStripButtonEdit";
            this.toolStripButtonEdit.Size = new System.Drawing.Size(68, 22);
            this.toolStripButtonEdit.Text = "Ed&it";
            this.toolStripButtonEdit.ToolTipText = "Edit";
            this.toolStripButtonEdit.Click += new System.EventHandler(this.toolStripButtonEdit_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonRemove
            // 
            this.toolStripButtonRemove.AutoSize = false;
            this.toolStripButtonRemove.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRemove.Image")));
            this.toolStripButtonRemove.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Size = new System.Drawing.Size(70, 22);
            this.toolStripButtonRemove.Text = "&Remove";
            this.toolStripButtonRemove.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelSelectPackage);
            this.panel1.Controls.Add(this.comboBoxPkg);
            this.panel1.Controls.Add(this.labelActivePkg);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Controls.Add(this.checkBoxAutoAddBMPFiles);
            this.panel1.Location = new System.Drawing.Point(160, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(434, 81);
            this.panel1.TabIndex = 25;
            // 
            // labelSelectPackage
            // 
            this.labelSelectPackage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSelectPackage.AutoSize = true;
            this.labelSelectPackage.Location = new System.Drawing.Point(7, 5);
            this.labelSelectPackage.Name = "labelSelectPackage";
            this.labelSelectPackage.Size = new System.Drawing.Size(296, 13);
            this.labelSelectPackage.TabIndex = 8;
            this.labelSelectPackage.Text = "Select or edit an active package for Win32 and ARM targets.";
            // 
            // comboBoxPkg
            // 
            this.comboBoxPkg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxPkg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPkg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxPkg.FormattingEnabled = true;
            this.comboBoxPkg.Items.AddRange(new object[] {
            "<AppName Here>"});
            this.comboBoxPkg.Location = new System.Drawing.Point(99, 26);
            this.comboBoxPkg.Name = "comboBoxPkg";
            this.comboBoxPkg.Size = new System.Drawing.Size(168, 21);
            this.comboBoxPkg.TabIndex = 5;
            this.comboBoxPkg.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPkg_SelectionChangeCommitted);
            // 
            // labelActivePkg
            // 
            this.labelActivePkg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelActivePkg.AutoSize = true;
            this.labelActivePkg.Location = new System.Drawing.Point(9, 29);
            this.labelActivePkg.Name = "labelActivePkg";
            this.labelActivePkg.Size = new System.Drawing.Size(85, 13);
            this.labelActivePkg.TabIndex = 9;
            this.labelActivePkg.Text = "Active &package:";
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonEdit});
            this.toolStrip1.Location = new System.Drawing.Point(272, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(43, 25);
            this.toolStrip1.TabIndex = 24;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButtonEdit
            // 
            this.toolStripDropDownButtonEdit.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStripDropDownButtonEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCreateNew,
            this.toolStripMenuItemDuplicate,
            this.toolStripMenuItemRemove});
            this.toolStripDropDownButtonEdit.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripDropDownButtonEdit.Name = "toolStripDropDownButtonEdit";
            this.toolStripDropDownButtonEdit.Size = new System.Drawing.Size(40, 22);
            this.toolStripDropDownButtonEdit.Text = "&Edit";
            this.toolStripDropDownButtonEdit.ToolTipText = "Edit";
            // 
            // toolStripMenuItemCreateNew
            // 
            this.toolStripMenuItemCreateNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripMenuItemCreateNew.Name = "toolStripMenuItemCreateNew";
            this.toolStripMenuItemCreateNew.Size = new System.Drawing.Size(144, 22);
            this.toolStripMenuItemCreateNew.Text = "&Create New...";
            this.toolStripMenuItemCreateNew.Click += new System.EventHandler(this.toolStripMenuItemCreateNew_Click);
            // 
            // toolStripMenuItemDuplicate
            // 
            this.toolStripMenuItemDuplicate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripMenuItemDuplicate.Name = "toolStripMenuItemDuplicate";
            this.toolStripMenuItemDuplicate.Size = new System.Drawing.Size(144, 22);
            this.toolStripMenuItemDuplicate.Text = "&Duplicate...";
            this.toolStripMenuItemDuplicate.Click += new System.EventHandler(this.toolStripMenuItemDuplicate_Click);
            // 
            // toolStripMenuItemRemove
            // 
            this.toolStripMenuItemRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripMenuItemRemove.Name = "toolStripMenuItemRemove";
            this.toolStripMenuItemRemove.Size = new System.Drawing.Size(144, 22);
            this.toolStripMenuItemRemove.Text = "&Remove";
            this.toolStripMenuItemRemove.Click += new System.EventHandler(this.toolStripMenuItemRemove_Click);
            // 
            // checkBoxAutoAddBMPFiles
            // 
            this.checkBoxAutoAddBMPFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxAutoAddBMPFiles.AutoSize = true;
            this.checkBoxAutoAddBMPFiles.Checked = true;
            this.checkBoxAutoAddBMPFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoAddBMPFiles.Location = new System.Drawing.Point(31, 61);
            this.checkBoxAutoAddBMPFiles.Name = "checkBoxAutoAddBMPFiles";
            this.checkBoxAutoAddBMPFiles.Size = new System.Drawing.Size(293, 17);
            this.checkBoxAutoAddBMPFiles.TabIndex = 20;
            this.checkBoxAutoAddBMPFiles.Text = "Automatically add &Brew MP Runtime artifacts as needed.";
            this.checkBoxAutoAddBMPFiles.UseVisualStyleBackColor = true;
            this.checkBoxAutoAddBMPFiles.CheckedChanged += new System.EventHandler(this.checkBoxAutoAddBMPFiles_CheckedChanged);
            // 
            // checkedListBoxPkgProjects
            // 
            this.checkedListBoxPkgProjects.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.checkedListBoxPkgProjects.FormattingEnabled = true;
            this.checkedListBoxPkgProjects.HorizontalScrollbar = true;
            this.checkedListBoxPkgProjects.Items.AddRange(new object[] {
            "Project1 (Default)",
            "Project2 (Default)"});
            this.checkedListBoxPkgProjects.Location = new System.Drawing.Point(10, 28);
            this.checkedListBoxPkgProjects.Name = "checkedListBoxPkgProjects";
            this.checkedListBoxPkgProjects.Size = new System.Drawing.Size(141, 244);
            this.checkedListBoxPkgProjects.TabIndex = 22;
            this.checkedListBoxPkgProjects.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxPkgProjects_SelectedIndexChanged);
            this.checkedListBoxPkgProjects.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxPkgProjects_ItemCheck);
            this.checkedListBoxPkgProjects.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxPkgProjects_MouseDown);
            // 
            // buttonPreviewPackages
            // 
            this.buttonPreviewPackages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonPreviewPackages.Location = new System.Drawing.Point(13, 329);
            this.buttonPreviewPackages.Name = "buttonPreviewPackages";
            this.buttonPreviewPackages.Size = new System.Drawing.Size(75, 23);
            this.buttonPreviewPackages.TabIndex = 15;
            this.buttonPreviewPackages.Text = "Pre&view";
            this.buttonPreviewPackages.UseVisualStyleBackColor = true;
            this.buttonPreviewPackages.Click += new System.EventHandler(this.buttonPreviewPackages_Click);
            // 
            // labelFileInfoPkg
            // 
            this.labelFileInfoPkg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFileInfoPkg.AutoSize = true;
            this.labelFileInfoPkg.Location = new System.Drawing.Point(155, 345);
            this.labelFileInfoPkg.Name = "labelFileInfoPkg";
            this.labelFileInfoPkg.Size = new System.Drawing.Size(127, 13);
            this.labelFileInfoPkg.TabIndex = 4;
            this.labelFileInfoPkg.Text = "3 files included (20.4 KB).";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.treeView1);
            this.panel2.Controls.Add(this.labelTarget);
            this.panel2.Location = new System.Drawing.Point(160, 114);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(434, 222);
            this.panel2.TabIndex = 1;
            // 
            // treeView1
            // 
            this.treeView1.AllowDrop = true;
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeView1.HotTracking = true;
            this.treeView1.Indent = 20;
            this.treeView1.ItemHeight = 20;
            this.treeView1.LabelEdit = true;
            this.treeView1.Location = new System.Drawing.Point(0, 20);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "Node3";
            treeNode1.Text = "Node3";
            treeNode2.Name = "Node1";
            treeNode2.Text = "Node1";
            treeNode3.Name = "Node4";
            treeNode3.Text = "Node4";
            treeNode4.Name = "Node2";
            treeNode4.Text = "Node2";
            treeNode5.Name = "Node5";
            treeNode5.Text = "Node5";
            treeNode6.Name = "Node3";
            treeNode6.Text = "Node3";
            treeNode7.Name = "Node0";
            treeNode7.Text = "Node0";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode7});
            this.treeView1.Size = new System.Drawing.Size(432, 200);
            this.treeView1.StateImageList = this.imageListTreeNodeIcons;
            this.treeView1.TabIndex = 3;
            this.treeView1.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCollapse);
            this.treeView1.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView1_AfterLabelEdit);
            this.treeView1.Enter += new System.EventHandler(this.treeView1_Enter);
            this.treeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView1_DragDrop);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.Leave += new System.EventHandler(this.treeView1_Leave);
            this.treeView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView1_DragEnter);
            this.treeView1.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterExpand);
            this.treeView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView1_ItemDrag);
            this.treeView1.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView1_DragOver);
            // 
            // labelTarget
            // 
            this.labelTarget.AutoSize = true;
            this.labelTarget.Location = new System.Drawing.Point(7, 4);
            this.labelTarget.Name = "labelTarget";
            this.labelTarget.Size = new System.Drawing.Size(38, 13);
            this.labelTarget.TabIndex = 0;
            this.labelTarget.Text = "Target";
            // 
            // labelModNote
            // 
            this.labelModNote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelModNote.AutoSize = true;
            this.labelModNote.Location = new System.Drawing.Point(159, 378);
            this.labelModNote.Name = "labelModNote";
            this.labelModNote.Size = new System.Drawing.Size(357, 13);
            this.labelModNote.TabIndex = 12;
            this.labelModNote.Text = "Mod or dll files will be packaged based on build type (simulator vs. device).";
            // 
            // labelProjectsToInstall
            // 
            this.labelProjectsToInstall.AutoSize = true;
            this.labelProjectsToInstall.Location = new System.Drawing.Point(10, 12);
            this.labelProjectsToInstall.Name = "labelProjectsToInstall";
            this.labelProjectsToInstall.Size = new System.Drawing.Size(90, 13);
            this.labelProjectsToInstall.TabIndex = 14;
            this.labelProjectsToInstall.Text = "Projects to Install:";
            // 
            // buttonDiscardPkg
            // 
            this.buttonDiscardPkg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDiscardPkg.Location = new System.Drawing.Point(523, 412);
            this.buttonDiscardPkg.Name = "buttonDiscardPkg";
            this.buttonDiscardPkg.Size = new System.Drawing.Size(75, 23);
            this.buttonDiscardPkg.TabIndex = 1;
            this.buttonDiscardPkg.Text = "&Discard";
            this.buttonDiscardPkg.UseVisualStyleBackColor = true;
            this.buttonDiscardPkg.Click += new System.EventHandler(this.buttonDiscardPkg_Click);
            // 
            // buttonApplyPkg
            // 
            this.buttonApplyPkg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApplyPkg.Location = new System.Drawing.Point(442, 412);
            this.buttonApplyPkg.Name = "buttonApplyPkg";
            this.buttonApplyPkg.Size = new System.Drawing.Size(75, 23);
            this.buttonApplyPkg.TabIndex = 0;
            this.buttonApplyPkg.Text = "&Apply";
            this.buttonApplyPkg.UseVisualStyleBackColor = true;
            this.buttonApplyPkg.Click += new System.EventHandler(this.buttonApplyPkg_Click);
            // 
            // RunTab
            // 
            this.RunTab.Controls.Add(this.groupBoxArmDebugging);
            this.RunTab.Controls.Add(this.groupBoxStressConditions);
            this.RunTab.Controls.Add(this.groupBoxSimDebug);
            this.RunTab.Controls.Add(this.groupBoxAppletStartup);
            this.RunTab.Location = new System.Drawing.Point(4, 22);
            this.RunTab.Name = "RunTab";
            this.RunTab.Padding = new System.Windows.Forms.Padding(3);
            this.RunTab.Size = new System.Drawing.Size(614, 494);
            this.RunTab.TabIndex = 2;
            this.RunTab.Text = "Run/Debug";
            this.RunTab.UseVisualStyleBackColor = true;
            // 
            // groupBoxArmDebugging
            // 
            this.groupBoxArmDebugging.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxArmDebugging.Controls.Add(this.buttonElfFilePaths);
            this.groupBoxArmDebugging.Controls.Add(this.labelElfPaths);
            this.groupBoxArmDebugging.Controls.Add(this.textBoxElfFilePaths);
            this.groupBoxArmDebugging.Location = new System.Drawing.Point(13, 193);
            this.groupBoxArmDebugging.Name = "groupBoxArmDebugging";
            this.groupBoxArmDebugging.Size = new System.Drawing.Size(581, 60);
            this.groupBoxArmDebugging.TabIndex = 2;
            this.groupBoxArmDebugging.TabStop = false;
            this.groupBoxArmDebugging.Text = "ARM Debugging";
            // 
            // buttonElfFilePaths
            // 
            this.buttonElfFilePaths.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonElfFilePaths.Location = new System.Drawing.Point(473, 24);
            this.buttonElfFilePaths.Name = "buttonElfFilePaths";
            this.buttonElfFilePaths.Size = new System.Drawing.Size(26, 23);
            this.buttonElfFilePaths.TabIndex = 2;
            this.buttonElfFilePaths.Text = "...";
            this.buttonElfFilePaths.UseVisualStyleBackColor = true;
            this.buttonElfFilePaths.Click += new System.EventHandler(this.buttonElfFilePaths_Click);
            // 
            // labelElfPaths
            // 
            this.labelElfPaths.AutoSize = true;
            this.labelElfPaths.Location = new System.Drawing.Point(15, 29);
            this.labelElfPaths.Name = "labelElfPaths";
            this.labelElfPaths.Size = new System.Drawing.Size(102, 13);
            this.labelElfPaths.TabIndex = 0;
            this.labelElfPaths.Text = "&Elf file search paths:";
            // 
            // textBoxElfFilePaths
            // 
            this.textBoxElfFilePaths.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxElfFilePaths.Location = new System.Drawing.Point(123, 26);
            this.textBoxElfFilePaths.Name = "textBoxElfFilePaths";
            this.textBoxElfFilePaths.Size = new System.Drawing.Size(344, 20);
            this.textBoxElfFilePaths.TabIndex = 1;
            this.textBoxElfFilePaths.TextChanged += new System.EventHandler(this.textBoxElfFilePaths_TextChanged);
            this.textBoxElfFilePaths.MouseHover += new System.EventHandler(this.textBoxElfFilePaths_MouseHover);
            // 
            // groupBoxStressConditions
            // 
            this.groupBoxStressConditions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxStressConditions.Controls.Add(this.labelStressDisclaimer);
            this.groupBoxStressConditions.Controls.Add(this.treeViewStressApps);
            this.groupBoxStressConditions.Controls.Add(this.hiddenTabControlStressTests);
            this.groupBoxStressConditions.Location = new System.Drawing.Point(13, 259);
            this.groupBoxStressConditions.Name = "groupBoxStressConditions";
            this.groupBoxStressConditions.Size = new System.Drawing.Size(581, 207);
            this.groupBoxStressConditions.TabIndex = 3;
            this.groupBoxStressConditions.TabStop = false;
            this.groupBoxStressConditions.Text = "Stress Conditions";
            // 
            // labelStressDisclaimer
            // 
            this.labelStressDisclaimer.AutoSize = true;
            this.labelStressDisclaimer.Location = new System.Drawing.Point(15, 188);
            this.labelStressDisclaimer.Name = "labelStressDisclaimer";
            this.labelStressDisclaimer.Size = new System.Drawing.Size(270, 13);
            this.labelStressDisclaimer.TabIndex = 3;
            this.labelStressDisclaimer.Text = "Stress conditions do not apply to BREW 3.x/4.x targets.";
            // 
            // treeViewStressApps
            // 
            this.treeViewStressApps.HideSelection = false;
            this.treeViewStressApps.Indent = 5;
            this.treeViewStressApps.Location = new System.Drawing.Point(8, 17);
            this.treeViewStressApps.Name = "treeViewStressApps";
            treeNode8.Name = "Node0";
            treeNode8.Text = "Stress CPU";
            treeNode9.Name = "Node1";
            treeNode9.Text = "Stress Filesystem";
            treeNode10.Name = "Node2";
            treeNode10.Text = "Stress Heap";
            treeNode11.Name = "Node3";
            treeNode11.Text = "Monkey Test";
            this.treeViewStressApps.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11});
            this.treeViewStressApps.ShowLines = false;
            this.treeViewStressApps.Size = new System.Drawing.Size(118, 111);
            this.treeViewStressApps.StateImageList = this.imageListStressApps;
            this.treeViewStressApps.TabIndex = 2;
            this.treeViewStressApps.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewStressApps_AfterSelect);
            // 
            // imageListStressApps
            // 
            this.imageListStressApps.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStressApps.ImageStream")));
            this.imageListStressApps.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStressApps.Images.SetKeyName(0, "noCheckMark.bmp");
            this.imageListStressApps.Images.SetKeyName(1, "checkmark.png");
            // 
            // hiddenTabControlStressTests
            // 
            this.hiddenTabControlStressTests.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.hiddenTabControlStressTests.Controls.Add(this.tabPageStressCPU);
            this.hiddenTabControlStressTests.Controls.Add(this.tabPageStressFile);
            this.hiddenTabControlStressTests.Controls.Add(this.tabPageStressHeap);
            this.hiddenTabControlStressTests.Controls.Add(this.tabPageMonkeyTest);
            this.hiddenTabControlStressTests.Location = new System.Drawing.Point(128, 17);
            this.hiddenTabControlStressTests.Multiline = true;
            this.hiddenTabControlStressTests.Name = "hiddenTabControlStressTests";
            this.hiddenTabControlStressTests.SelectedIndex = 0;
            this.hiddenTabControlStressTests.Size = new System.Drawing.Size(433, 166);
            this.hiddenTabControlStressTests.TabIndex = 2;
            this.hiddenTabControlStressTests.TabStop = false;
            this.hiddenTabControlStressTests.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hiddenTabControlStressTests_KeyDown);
            //
            // tabPageStressCPU
            // 
            this.tabPageStressCPU.Controls.Add(this.textBoxCPUPercent);
            this.tabPageStressCPU.Controls.Add(this.labelCPUPercent);
            this.tabPageStressCPU.Controls.Add(this.checkBoxStressCPU);
            this.tabPageStressCPU.Controls.Add(this.trackBarCPUPercent);
            this.tabPageStressCPU.Location = new System.Drawing.Point(4, 22);
            this.tabPageStressCPU.Name = "tabPageStressCPU";
            this.tabPageStressCPU.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageStressCPU.Size = new System.Drawing.Size(425, 140);
            this.tabPageStressCPU.TabIndex = 0;
            this.tabPageStressCPU.Text = "StressCPU";
            this.tabPageStressCPU.UseVisualStyleBackColor = true;
            // 
            // textBoxCPUPercent
            // 
            this.textBoxCPUPercent.Location = new System.Drawing.Point(308, 44);
            this.textBoxCPUPercent.Name = "textBoxCPUPercent";
            this.textBoxCPUPercent.Size = new System.Drawing.Size(27, 20);
            this.textBoxCPUPercent.TabIndex = 2;
            this.textBoxCPUPercent.Text = "50";
            this.textBoxCPUPercent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxCPUPercent_KeyDown);
            this.textBoxCPUPercent.Leave += new System.EventHandler(this.textBoxCPUPercent_Leave);
            // 
            // labelCPUPercent
            // 
            this.labelCPUPercent.AutoSize = true;
            this.labelCPUPercent.Location = new System.Drawing.Point(338, 47);
            this.labelCPUPercent.Name = "labelCPUPercent";
            this.labelCPUPercent.Size = new System.Drawing.Size(15, 13);
            this.labelCPUPercent.TabIndex = 3;
            this.labelCPUPercent.Text = "%";
            // 
            // checkBoxStressCPU
            // 
            this.checkBoxStressCPU.AutoSize = true;
            this.checkBoxStressCPU.Location = new System.Drawing.Point(4, 4);
            this.checkBoxStressCPU.Name = "checkBoxStressCPU";
            this.checkBoxStressCPU.Size = new System.Drawing.Size(80, 17);
            this.checkBoxStressCPU.TabIndex = 0;
            this.checkBoxStressCPU.Text = "&Stress CPU";
            this.checkBoxStressCPU.UseVisualStyleBackColor = true;
            this.checkBoxStressCPU.CheckedChanged += new System.EventHandler(this.checkBoxStressCPU_CheckedChanged);
            // 
            // trackBarCPUPercent
            // 
            this.trackBarCPUPercent.BackColor = System.Drawing.Color.White;
            this.trackBarCPUPercent.Location = new System.Drawing.Point(11, 44);
            this.trackBarCPUPercent.Maximum = 100;
            this.trackBarCPUPercent.Name = "trackBarCPUPercent";
            this.trackBarCPUPercent.Size = new System.Drawing.Size(291, 45);
            this.trackBarCPUPercent.TabIndex = 1;
            this.trackBarCPUPercent.TickFrequency = 25;
            this.trackBarCPUPercent.Value = 50;
            this.trackBarCPUPercent.ValueChanged += new System.EventHandler(this.trackBarCPUPercent_ValueChanged);
            // 
            // tabPageStressFile
            // 
            this.tabPageStressFile.Controls.Add(this.labelMaxFreeKB);
            this.tabPageStressFile.Controls.Add(this.textBoxMaxFree);
            this.tabPageStressFile.Controls.Add(this.labelMaxFree);
            this.tabPageStressFile.Controls.Add(this.labelSimSizeMB);
            this.tabPageStressFile.Controls.Add(this.checkBoxStressFile);
            this.tabPageStressFile.Controls.Add(this.textBoxSimDiskSpace);
            this.tabPageStressFile.Controls.Add(this.checkBoxFileCleanup);
            this.tabPageStressFile.Controls.Add(this.labelSimDiskSpace);
            this.tabPageStressFile.Location = new System.Drawing.Point(4, 22);
            this.tabPageStressFile.Name = "tabPageStressFile";
            this.tabPageStressFile.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageStressFile.Size = new System.Drawing.Size(425, 140);
            this.tabPageStressFile.TabIndex = 1;
            this.tabPageStressFile.Text = "StressFile";
            this.tabPageStressFile.UseVisualStyleBackColor = true;
            // 
            // labelMaxFreeKB
            // 
            this.labelMaxFreeKB.AutoSize = true;
            this.labelMaxFreeKB.Location = new System.Drawing.Point(200, 30);
            this.labelMaxFreeKB.Name = "labelMaxFreeKB";
            this.labelMaxFreeKB.Size = new System.Drawing.Size(21, 13);
            this.labelMaxFreeKB.TabIndex = 3;
            this.labelMaxFreeKB.Text = "KB";
            // 
            // textBoxMaxFree
            // 
            this.textBoxMaxFree.Location = new System.Drawing.Point(105, 27);
            this.textBoxMaxFree.Name = "textBoxMaxFree";
            this.textBoxMaxFree.Size = new System.Drawing.Size(89, 20);
            this.textBoxMaxFree.TabIndex = 2;
            this.textBoxMaxFree.TextChanged += new System.EventHandler(this.textBoxMaxFree_TextChanged);
            this.textBoxMaxFree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxMaxFree_KeyDown);
            this.textBoxMaxFree.Leave += new System.EventHandler(this.textBoxMaxFree_Leave);
            // 
            // labelMaxFree
            // 
            this.labelMaxFree.AutoSize = true;
            this.labelMaxFree.Location = new System.Drawing.Point(24, 30);
            this.labelMaxFree.Name = "labelMaxFree";
            this.labelMaxFree.Size = new System.Drawing.Size(75, 13);
            this.labelMaxFree.TabIndex = 1;
            this.labelMaxFree.Text = "&Maximum free:";
            // 
            // labelSimSizeMB
            // 
            this.labelSimSizeMB.AutoSize = true;
            this.labelSimSizeMB.Location = new System.Drawing.Point(218, 88);
            this.labelSimSizeMB.Name = "labelSimSizeMB";
            this.labelSimSizeMB.Size = new System.Drawing.Size(23, 13);
            this.labelSimSizeMB.TabIndex = 7;
            this.labelSimSizeMB.Text = "MB";
            // 
            // checkBoxStressFile
            // 
            this.checkBoxStressFile.AutoSize = true;
            this.checkBoxStressFile.Location = new System.Drawing.Point(4, 4);
            this.checkBoxStressFile.Name = "checkBoxStressFile";
            this.checkBoxStressFile.Size = new System.Drawing.Size(106, 17);
            this.checkBoxStressFile.TabIndex = 0;
            this.checkBoxStressFile.Text = "&Stress Filesystem";
            this.checkBoxStressFile.UseVisualStyleBackColor = true;
            this.checkBoxStressFile.CheckedChanged += new System.EventHandler(this.checkBoxStressFile_CheckedChanged);
            // 
            // textBoxSimDiskSpace
            // 
            this.textBoxSimDiskSpace.Location = new System.Drawing.Point(152, 85);
            this.textBoxSimDiskSpace.Name = "textBoxSimDiskSpace";
            this.textBoxSimDiskSpace.Size = new System.Drawing.Size(60, 20);
            this.textBoxSimDiskSpace.TabIndex = 6;
            this.textBoxSimDiskSpace.TextChanged += new System.EventHandler(this.textBoxSimDiskSpace_TextChanged);
            this.textBoxSimDiskSpace.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSimDiskSpace_KeyDown);
            this.textBoxSimDiskSpace.Leave += new System.EventHandler(this.textBoxSimDiskSpace_Leave);
            // 
            // checkBoxFileCleanup
            // 
            this.checkBoxFileCleanup.AutoSize = true;
            this.checkBoxFileCleanup.Checked = true;
            this.checkBoxFileCleanup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxFileCleanup.Location = new System.Drawing.Point(27, 57);
            this.checkBoxFileCleanup.Name = "checkBoxFileCleanup";
            this.checkBoxFileCleanup.Size = new System.Drawing.Size(185, 17);
            this.checkBoxFileCleanup.TabIndex = 4;
            this.checkBoxFileCleanup.Text = "Cleanup temporary files on startup";
            this.checkBoxFileCleanup.UseVisualStyleBackColor = true;
            this.checkBoxFileCleanup.CheckedChanged += new System.EventHandler(this.checkBoxFileCleanup_CheckedChanged);
            // 
            // labelSimDiskSpace
            // 
            this.labelSimDiskSpace.AutoSize = true;
            this.labelSimDiskSpace.Location = new System.Drawing.Point(24, 88);
            this.labelSimDiskSpace.Name = "labelSimDiskSpace";
            this.labelSimDiskSpace.Size = new System.Drawing.Size(122, 13);
            this.labelSimDiskSpace.TabIndex = 5;
            this.labelSimDiskSpace.Text = "Simulator filesystem size:";
            // 
            // tabPageStressHeap
            // 
            this.tabPageStressHeap.Controls.Add(this.labelHeapFile);
            this.tabPageStressHeap.Controls.Add(this.labelFreeRemainKB);
            this.tabPageStressHeap.Controls.Add(this.labelSmallBlkBytes);
            this.tabPageStressHeap.Controls.Add(this.labelLargeBlkBytes);
            this.tabPageStressHeap.Controls.Add(this.checkBoxStressHeap);
            this.tabPageStressHeap.Controls.Add(this.radioButtonCustomValues);
            this.tabPageStressHeap.Controls.Add(this.labelHeapFree);
            this.tabPageStressHeap.Controls.Add(this.radioButtonHeapFile);
            this.tabPageStressHeap.Controls.Add(this.textBoxHeapFilePath);
            this.tabPageStressHeap.Controls.Add(this.textBoxHeapLargeBlk);
            this.tabPageStressHeap.Controls.Add(this.textBoxTotalFree);
            this.tabPageStressHeap.Controls.Add(this.textBoxHeapSmallBlk);
            this.tabPageStressHeap.Controls.Add(this.labelHeapLargeBlk);
            this.tabPageStressHeap.Controls.Add(this.labelHeapSmallBlk);
            this.tabPageStressHeap.Location = new System.Drawing.Point(4, 22);
            this.tabPageStressHeap.Name = "tabPageStressHeap";
            this.tabPageStressHeap.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageStressHeap.Size = new System.Drawing.Size(425, 140);
            this.tabPageStressHeap.TabIndex = 2;
            this.tabPageStressHeap.Text = "StressHeap";
            this.tabPageStressHeap.UseVisualStyleBackColor = true;
            // 
            // labelHeapFile
            // 
            this.labelHeapFile.AutoSize = true;
            this.labelHeapFile.Location = new System.Drawing.Point(47, 138);
            this.labelHeapFile.Name = "labelHeapFile";
            this.labelHeapFile.Size = new System.Drawing.Size(26, 13);
            this.labelHeapFile.TabIndex = 32;
            this.labelHeapFile.Text = "&File:";
            // 
            // labelFreeRemainKB
            // 
            this.labelFreeRemainKB.AutoSize = true;
            this.labelFreeRemainKB.Location = new System.Drawing.Point(257, 90);
            this.labelFreeRemainKB.Name = "labelFreeRemainKB";
            this.labelFreeRemainKB.Size = new System.Drawing.Size(21, 13);
            this.labelFreeRemainKB.TabIndex = 10;
            this.labelFreeRemainKB.Text = "KB";
            // 
            // labelSmallBlkBytes
            // 
            this.labelSmallBlkBytes.AutoSize = true;
            this.labelSmallBlkBytes.Location = new System.Drawing.Point(257, 68);
            this.labelSmallBlkBytes.Name = "labelSmallBlkBytes";
            this.labelSmallBlkBytes.Size = new System.Drawing.Size(33, 13);
            this.labelSmallBlkBytes.TabIndex = 7;
            this.labelSmallBlkBytes.Text = "Bytes";
            // 
            // labelLargeBlkBytes
            // 
            this.labelLargeBlkBytes.AutoSize = true;
            this.labelLargeBlkBytes.Location = new System.Drawing.Point(258, 48);
            this.labelLargeBlkBytes.Name = "labelLargeBlkBytes";
            this.labelLargeBlkBytes.Size = new System.Drawing.Size(33, 13);
            this.labelLargeBlkBytes.TabIndex = 4;
            this.labelLargeBlkBytes.Text = "Bytes";
            // 
            // checkBoxStressHeap
            // 
            this.checkBoxStressHeap.AutoSize = true;
            this.checkBoxStressHeap.Location = new System.Drawing.Point(4, 4);
            this.checkBoxStressHeap.Name = "checkBoxStressHeap";
            this.checkBoxStressHeap.Size = new System.Drawing.Size(84, 17);
            this.checkBoxStressHeap.TabIndex = 0;
            this.checkBoxStressHeap.Text = "&Stress Heap";
            this.checkBoxStressHeap.UseVisualStyleBackColor = true;
            this.checkBoxStressHeap.CheckedChanged += new System.EventHandler(this.checkBoxStressHeap_CheckedChanged);
            // 
            // radioButtonCustomValues
            // 
            this.radioButtonCustomValues.AutoSize = true;
            this.radioButtonCustomValues.Location = new System.Drawing.Point(22, 24);
            this.radioButtonCustomValues.Name = "radioButtonCustomValues";
            this.radioButtonCustomValues.Size = new System.Drawing.Size(97, 17);
            this.radioButtonCustomValues.TabIndex = 1;
            this.radioButtonCustomValues.Text = "Custom values:";
            this.radioButtonCustomValues.UseVisualStyleBackColor = true;
            this.radioButtonCustomValues.CheckedChanged += new System.EventHandler(this.radioButtonCustomValues_CheckedChanged);
            // 
            // labelHeapFree
            // 
            this.labelHeapFree.AutoSize = true;
            this.labelHeapFree.Location = new System.Drawing.Point(47, 90);
            this.labelHeapFree.Name = "labelHeapFree";
            this.labelHeapFree.Size = new System.Drawing.Size(79, 13);
            this.labelHeapFree.TabIndex = 8;
            this.labelHeapFree.Text = "Free remaining:";
            // 
            // radioButtonHeapFile
            // 
            this.radioButtonHeapFile.AutoSize = true;
            this.radioButtonHeapFile.Checked = true;
            this.radioButtonHeapFile.Location = new System.Drawing.Point(22, 115);
            this.radioButtonHeapFile.Name = "radioButtonHeapFile";
            this.radioButtonHeapFile.Size = new System.Drawing.Size(140, 17);
            this.radioButtonHeapFile.TabIndex = 11;
            this.radioButtonHeapFile.TabStop = true;
            this.radioButtonHeapFile.Text = "Load Heap Analyzer file:";
            this.radioButtonHeapFile.UseVisualStyleBackColor = true;
            // 
            // textBoxHeapFilePath
            // 
            this.textBoxHeapFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxHeapFilePath.Location = new System.Drawing.Point(76, 135);
            this.textBoxHeapFilePath.Name = "textBoxHeapFilePath";
            this.textBoxHeapFilePath.Size = new System.Drawing.Size(238, 20);
            this.textBoxHeapFilePath.TabIndex = 12;
            this.textBoxHeapFilePath.Text = "bclog1.log";
            this.textBoxHeapFilePath.TextChanged += new System.EventHandler(this.textBoxHeapFilePath_TextChanged);
            // 
            // textBoxHeapLargeBlk
            // 
            this.textBoxHeapLargeBlk.Location = new System.Drawing.Point(140, 42);
            this.textBoxHeapLargeBlk.Name = "textBoxHeapLargeBlk";
            this.textBoxHeapLargeBlk.Size = new System.Drawing.Size(111, 20);
            this.textBoxHeapLargeBlk.TabIndex = 3;
            this.textBoxHeapLargeBlk.TextChanged += new System.EventHandler(this.textBoxHeapLargeBlk_TextChanged);
            this.textBoxHeapLargeBlk.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxHeapLargeBlk_KeyDown);
            this.textBoxHeapLargeBlk.Leave += new System.EventHandler(this.textBoxHeapLargeBlk_Leave);
            // 
            // textBoxTotalFree
            // 
            this.textBoxTotalFree.Location = new System.Drawing.Point(140, 87);
            this.textBoxTotalFree.Name = "textBoxTotalFree";
            this.textBoxTotalFree.Size = new System.Drawing.Size(111, 20);
            this.textBoxTotalFree.TabIndex = 9;
            this.textBoxTotalFree.TextChanged += new System.EventHandler(this.textBoxTotalFree_TextChanged);
            this.textBoxTotalFree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTotalFree_KeyDown);
            this.textBoxTotalFree.Leave += new System.EventHandler(this.textBoxTotalFree_Leave);
            // 
            // textBoxHeapSmallBlk
            // 
            this.textBoxHeapSmallBlk.Location = new System.Drawing.Point(140, 65);
            this.textBoxHeapSmallBlk.Name = "textBoxHeapSmallBlk";
            this.textBoxHeapSmallBlk.Size = new System.Drawing.Size(111, 20);
            this.textBoxHeapSmallBlk.TabIndex = 6;
            this.textBoxHeapSmallBlk.TextChanged += new System.EventHandler(this.textBoxHeapSmallBlk_TextChanged);
            this.textBoxHeapSmallBlk.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxHeapSmallBlk_KeyDown);
            this.textBoxHeapSmallBlk.Leave += new System.EventHandler(this.textBoxHeapSmallBlk_Leave);
            // 
            // labelHeapLargeBlk
            // 
            this.labelHeapLargeBlk.AutoSize = true;
            this.labelHeapLargeBlk.Location = new System.Drawing.Point(47, 45);
            this.labelHeapLargeBlk.Name = "labelHeapLargeBlk";
            this.labelHeapLargeBlk.Size = new System.Drawing.Size(87, 13);
            this.labelHeapLargeBlk.TabIndex = 2;
            this.labelHeapLargeBlk.Text = "Large block size:";
            // 
            // labelHeapSmallBlk
            // 
            this.labelHeapSmallBlk.AutoSize = true;
            this.labelHeapSmallBlk.Location = new System.Drawing.Point(47, 68);
            this.labelHeapSmallBlk.Name = "labelHeapSmallBlk";
            this.labelHeapSmallBlk.Size = new System.Drawing.Size(85, 13);
            this.labelHeapSmallBlk.TabIndex = 5;
            this.labelHeapSmallBlk.Text = "Small block size:";
            // 
            // tabPageMonkeyTest
            // 
            this.tabPageMonkeyTest.Controls.Add(this.maskedTextBoxMonkeyCustomID);
            this.tabPageMonkeyTest.Controls.Add(this.comboBoxMonkeyDurationUnit);
            this.tabPageMonkeyTest.Controls.Add(this.textBoxMonkeyDurationTime);
            this.tabPageMonkeyTest.Controls.Add(this.labelMonkeyDuration);
            this.tabPageMonkeyTest.Controls.Add(this.radioButtonMonkeyRunApp);
            this.tabPageMonkeyTest.Controls.Add(this.comboBoxMonkeyAppID);
            this.tabPageMonkeyTest.Controls.Add(this.radioButtonMonkeyRunCustom);
            this.tabPageMonkeyTest.Controls.Add(this.checkBoxMonkeyTest);
            this.tabPageMonkeyTest.Location = new System.Drawing.Point(4, 22);
            this.tabPageMonkeyTest.Name = "tabPageMonkeyTest";
            this.tabPageMonkeyTest.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMonkeyTest.Size = new System.Drawing.Size(425, 140);
            this.tabPageMonkeyTest.TabIndex = 3;
            this.tabPageMonkeyTest.Text = "MonkeyTest";
            this.tabPageMonkeyTest.UseVisualStyleBackColor = true;
            // 
            // maskedTextBoxMonkeyCustomID
            // 
            this.maskedTextBoxMonkeyCustomID.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.maskedTextBoxMonkeyCustomID.Location = new System.Drawing.Point(189, 57);
            this.maskedTextBoxMonkeyCustomID.Mask = "\\0x>AAAAAAAA";
            this.maskedTextBoxMonkeyCustomID.Name = "maskedTextBoxMonkeyCustomID";
            this.maskedTextBoxMonkeyCustomID.PromptChar = '0';
            this.maskedTextBoxMonkeyCustomID.Size = new System.Drawing.Size(102, 20);
            this.maskedTextBoxMonkeyCustomID.TabIndex = 4;
            this.maskedTextBoxMonkeyCustomID.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.maskedTextBoxMonkeyCustomID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.maskedTextBoxMonkeyCustomID_KeyDown);
            this.maskedTextBoxMonkeyCustomID.TextChanged += new System.EventHandler(this.maskedTextBoxMonkeyCustomID_TextChanged);
            // 
            // comboBoxMonkeyDurationUnit
            // 
            this.comboBoxMonkeyDurationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMonkeyDurationUnit.FormattingEnabled = true;
            this.comboBoxMonkeyDurationUnit.Items.AddRange(new object[] {
            "seconds",
            "minutes",
            "hours"});
            this.comboBoxMonkeyDurationUnit.Location = new System.Drawing.Point(173, 87);
            this.comboBoxMonkeyDurationUnit.Name = "comboBoxMonkeyDurationUnit";
            this.comboBoxMonkeyDurationUnit.Size = new System.Drawing.Size(71, 21);
            this.comboBoxMonkeyDurationUnit.TabIndex = 7;
            this.comboBoxMonkeyDurationUnit.SelectionChangeCommitted += new System.EventHandler(this.comboBoxMonkeyDurationUnit_SelectionChangeCommitted);
            this.comboBoxMonkeyDurationUnit.Leave += new System.EventHandler(this.comboBoxMonkeyDurationUnit_Leave);
            // 
            // textBoxMonkeyDurationTime
            // 
            this.textBoxMonkeyDurationTime.Location = new System.Drawing.Point(82, 88);
            this.textBoxMonkeyDurationTime.Name = "textBoxMonkeyDurationTime";
            this.textBoxMonkeyDurationTime.Size = new System.Drawing.Size(85, 20);
            this.textBoxMonkeyDurationTime.TabIndex = 6;
            this.textBoxMonkeyDurationTime.Text = "50";
            this.textBoxMonkeyDurationTime.TextChanged += new System.EventHandler(this.textBoxMonkeyDurationTime_TextChanged);
            this.textBoxMonkeyDurationTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxMonkeyDurationTime_KeyDown);
            this.textBoxMonkeyDurationTime.Leave += new System.EventHandler(this.textBoxMonkeyDurationTime_Leave);
            // 
            // labelMonkeyDuration
            // 
            this.labelMonkeyDuration.AutoSize = true;
            this.labelMonkeyDuration.Location = new System.Drawing.Point(25, 91);
            this.labelMonkeyDuration.Name = "labelMonkeyDuration";
            this.labelMonkeyDuration.Size = new System.Drawing.Size(50, 13);
            this.labelMonkeyDuration.TabIndex = 5;
            this.labelMonkeyDuration.Text = "&Duration:";
            // 
            // radioButtonMonkeyRunApp
            // 
            this.radioButtonMonkeyRunApp.AutoSize = true;
            this.radioButtonMonkeyRunApp.Location = new System.Drawing.Point(25, 27);
            this.radioButtonMonkeyRunApp.Name = "radioButtonMonkeyRunApp";
            this.radioButtonMonkeyRunApp.Size = new System.Drawing.Size(81, 17);
            this.radioButtonMonkeyRunApp.TabIndex = 1;
            this.radioButtonMonkeyRunApp.Text = "&Run Applet:";
            this.radioButtonMonkeyRunApp.UseVisualStyleBackColor = true;
            this.radioButtonMonkeyRunApp.CheckedChanged += new System.EventHandler(this.radioButtonMonkeyRunApp_CheckedChanged);
            // 
            // comboBoxMonkeyAppID
            // 
            this.comboBoxMonkeyAppID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxMonkeyAppID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMonkeyAppID.FormattingEnabled = true;
            this.comboBoxMonkeyAppID.Location = new System.Drawing.Point(189, 26);
            this.comboBoxMonkeyAppID.Name = "comboBoxMonkeyAppID";
            this.comboBoxMonkeyAppID.Size = new System.Drawing.Size(230, 21);
            this.comboBoxMonkeyAppID.TabIndex = 2;
            this.comboBoxMonkeyAppID.SelectionChangeCommitted += new System.EventHandler(this.comboBoxMonkeyAppID_SelectionChangeCommitted);
            this.comboBoxMonkeyAppID.DropDownClosed += new System.EventHandler(this.comboBoxMonkeyAppID_DropDownClosed);
            this.comboBoxMonkeyAppID.DropDown += new System.EventHandler(this.comboBoxMonkeyAppID_DropDown);
            // 
            // radioButtonMonkeyRunCustom
            // 
            this.radioButtonMonkeyRunCustom.AutoSize = true;
            this.radioButtonMonkeyRunCustom.Location = new System.Drawing.Point(25, 58);
            this.radioButtonMonkeyRunCustom.Name = "radioButtonMonkeyRunCustom";
            this.radioButtonMonkeyRunCustom.Size = new System.Drawing.Size(155, 17);
            this.radioButtonMonkeyRunCustom.TabIndex = 3;
            this.radioButtonMonkeyRunCustom.Text = "Run &custom applet classID:";
            this.radioButtonMonkeyRunCustom.UseVisualStyleBackColor = true;
            // 
            // checkBoxMonkeyTest
            // 
            this.checkBoxMonkeyTest.AutoSize = true;
            this.checkBoxMonkeyTest.Location = new System.Drawing.Point(4, 4);
            this.checkBoxMonkeyTest.Name = "checkBoxMonkeyTest";
            this.checkBoxMonkeyTest.Size = new System.Drawing.Size(88, 17);
            this.checkBoxMonkeyTest.TabIndex = 0;
            this.checkBoxMonkeyTest.Text = "&Monkey Test";
            this.checkBoxMonkeyTest.UseVisualStyleBackColor = true;
            this.checkBoxMonkeyTest.CheckedChanged += new System.EventHandler(this.checkBoxMonkeyTest_CheckedChanged);
            // 
            // groupBoxSimDebug
            // 
            this.groupBoxSimDebug.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSimDebug.Controls.Add(this.checkBoxCloseSimOnExit);
            this.groupBoxSimDebug.Controls.Add(this.checkBoxAttachDebugStartup);
            this.groupBoxSimDebug.Location = new System.Drawing.Point(13, 108);
            this.groupBoxSimDebug.Name = "groupBoxSimDebug";
            this.groupBoxSimDebug.Size = new System.Drawing.Size(581, 79);
            this.groupBoxSimDebug.TabIndex = 1;
            this.groupBoxSimDebug.TabStop = false;
            this.groupBoxSimDebug.Text = "Simulator Debug Behavior";
            // 
            // checkBoxCloseSimOnExit
            // 
            this.checkBoxCloseSimOnExit.AutoSize = true;
            this.checkBoxCloseSimOnExit.Location = new System.Drawing.Point(8, 51);
            this.checkBoxCloseSimOnExit.Name = "checkBoxCloseSimOnExit";
            this.checkBoxCloseSimOnExit.Size = new System.Drawing.Size(224, 17);
            this.checkBoxCloseSimOnExit.TabIndex = 1;
            this.checkBoxCloseSimOnExit.Text = "Close &simulator after debugging is stopped";
            this.checkBoxCloseSimOnExit.UseVisualStyleBackColor = true;
            this.checkBoxCloseSimOnExit.CheckedChanged += new System.EventHandler(this.checkBoxCloseSimOnExit_CheckedChanged);
            // 
            // checkBoxAttachDebugStartup
            // 
            this.checkBoxAttachDebugStartup.AutoSize = true;
            this.checkBoxAttachDebugStartup.Location = new System.Drawing.Point(8, 25);
            this.checkBoxAttachDebugStartup.Name = "checkBoxAttachDebugStartup";
            this.checkBoxAttachDebugStartup.Size = new System.Drawing.Size(155, 17);
            this.checkBoxAttachDebugStartup.TabIndex = 0;
            this.checkBoxAttachDebugStartup.Text = "&Attach debugger on startup";
            this.checkBoxAttachDebugStartup.UseVisualStyleBackColor = true;
            this.checkBoxAttachDebugStartup.CheckedChanged += new System.EventHandler(this.checkBoxAttachDebugStartup_CheckedChanged);
            // 
            // groupBoxAppletStartup
            // 
            this.groupBoxAppletStartup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAppletStartup.Controls.Add(this.maskedTextBoxCustomClassID);
            this.groupBoxAppletStartup.Controls.Add(this.radioButtonDoNotRun);
            this.groupBoxAppletStartup.Controls.Add(this.radioButtonRunApplet);
            this.groupBoxAppletStartup.Controls.Add(this.comboBoxApplets);
            this.groupBoxAppletStartup.Controls.Add(this.radioButtonCustomID);
            this.groupBoxAppletStartup.Location = new System.Drawing.Point(13, 6);
            this.groupBoxAppletStartup.Name = "groupBoxAppletStartup";
            this.groupBoxAppletStartup.Size = new System.Drawing.Size(581, 97);
            this.groupBoxAppletStartup.TabIndex = 0;
            this.groupBoxAppletStartup.TabStop = false;
            this.groupBoxAppletStartup.Text = "Applet Startup";
            // 
            // maskedTextBoxCustomClassID
            // 
            this.maskedTextBoxCustomClassID.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.maskedTextBoxCustomClassID.Location = new System.Drawing.Point(182, 65);
            this.maskedTextBoxCustomClassID.Mask = "\\0x>AAAAAAAA";
            this.maskedTextBoxCustomClassID.Name = "maskedTextBoxCustomClassID";
            this.maskedTextBoxCustomClassID.PromptChar = '0';
            this.maskedTextBoxCustomClassID.Size = new System.Drawing.Size(103, 20);
            this.maskedTextBoxCustomClassID.TabIndex = 4;
            this.maskedTextBoxCustomClassID.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            this.maskedTextBoxCustomClassID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.maskedTextBoxCustomClassID_KeyDown);
            this.maskedTextBoxCustomClassID.Leave += new System.EventHandler(this.maskedTextBoxCustomClassID_Leave);
            this.maskedTextBoxCustomClassID.TextChanged += new System.EventHandler(this.maskedTextBoxCustomClassID_TextChanged);
            // 
            // radioButtonDoNotRun
            // 
            this.radioButtonDoNotRun.AutoSize = true;
            this.radioButtonDoNotRun.Checked = true;
            this.radioButtonDoNotRun.Location = new System.Drawing.Point(18, 18);
            this.radioButtonDoNotRun.Name = "radioButtonDoNotRun";
            this.radioButtonDoNotRun.Size = new System.Drawing.Size(250, 17);
            this.radioButtonDoNotRun.TabIndex = 0;
            this.radioButtonDoNotRun.TabStop = true;
            this.radioButtonDoNotRun.Text = "&Do not run application on target after installation";
            this.radioButtonDoNotRun.UseVisualStyleBackColor = true;
            this.radioButtonDoNotRun.CheckedChanged += new System.EventHandler(this.radioButtonDoNotRun_CheckedChanged);
            // 
            // radioButtonRunApplet
            // 
            this.radioButtonRunApplet.AutoSize = true;
            this.radioButtonRunApplet.Location = new System.Drawing.Point(18, 41);
            this.radioButtonRunApplet.Name = "radioButtonRunApplet";
            this.radioButtonRunApplet.Size = new System.Drawing.Size(81, 17);
            this.radioButtonRunApplet.TabIndex = 1;
            this.radioButtonRunApplet.Text = "&Run Applet:";
            this.radioButtonRunApplet.UseVisualStyleBackColor = true;
            this.radioButtonRunApplet.CheckedChanged += new System.EventHandler(this.radioButtonRunApplet_CheckedChanged);
            // 
            // comboBoxApplets
            // 
            this.comboBoxApplets.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxApplets.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxApplets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxApplets.ForeColor = System.Drawing.SystemColors.WindowText;
            this.comboBoxApplets.FormattingEnabled = true;
            this.comboBoxApplets.Location = new System.Drawing.Point(182, 40);
            this.comboBoxApplets.Name = "comboBoxApplets";
            this.comboBoxApplets.Size = new System.Drawing.Size(230, 21);
            this.comboBoxApplets.TabIndex = 3;
            this.comboBoxApplets.SelectionChangeCommitted += new System.EventHandler(this.comboBoxApplets_SelectionChangeCommitted);
            this.comboBoxApplets.DropDownClosed += new System.EventHandler(this.comboBoxApplets_DropDownClosed);
            this.comboBoxApplets.DropDown += new System.EventHandler(this.comboBoxApplets_DropDown);
            // 
            // radioButtonCustomID
            // 
            this.radioButtonCustomID.AutoSize = true;
            this.radioButtonCustomID.Location = new System.Drawing.Point(18, 66);
            this.radioButtonCustomID.Name = "radioButtonCustomID";
            this.radioButtonCustomID.Size = new System.Drawing.Size(155, 17);
            this.radioButtonCustomID.TabIndex = 2;
            this.radioButtonCustomID.Text = "Run &custom applet classID:";
            this.radioButtonCustomID.UseVisualStyleBackColor = true;
            this.radioButtonCustomID.CheckedChanged += new System.EventHandler(this.radioButtonCustomID_CheckedChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "16x16_icon_edit.bmp");
            this.imageList1.Images.SetKeyName(1, "add_folder.bmp");
            this.imageList1.Images.SetKeyName(2, "add.bmp");
            this.imageList1.Images.SetKeyName(3, "delete.bmp");
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.BrewMPTabCtrl);
            this.panelMain.Controls.Add(this.buttonCancel);
            this.panelMain.Controls.Add(this.buttonOK);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(648, 573);
            this.panelMain.TabIndex = 15;
            // 
            // BrewProjectSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(648, 573);
            this.ControlBox = false;
            this.Controls.Add(this.panelMain);
            this.MinimumSize = new System.Drawing.Size(664, 589);
            this.Name = "BrewProjectSettingsDialog";
            this.ShowIcon = false;
            this.Text = "Brew MP Properties";
            this.BrewMPTabCtrl.ResumeLayout(false);
            this.BuildTab.ResumeLayout(false);
            this.BuildTab.PerformLayout();
            this.tabControlBuildOptions.ResumeLayout(false);
            this.tabPageGeneralBuild.ResumeLayout(false);
            this.groupBoxPlatform.ResumeLayout(false);
            this.groupBoxPlatform.PerformLayout();
            this.groupBoxArmBuilds.ResumeLayout(false);
            this.groupBoxArmBuilds.PerformLayout();
            this.tabPageAdvancedBuild.ResumeLayout(false);
            this.tabPageAdvancedBuild.PerformLayout();
            this.groupBoxConfigProps.ResumeLayout(false);
            this.groupBoxConfigProps.PerformLayout();
            this.groupBoxDependencies.ResumeLayout(false);
            this.groupBoxDependencies.PerformLayout();
            this.PackageTab.ResumeLayout(false);
            this.PackageTab.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.RunTab.ResumeLayout(false);
            this.groupBoxArmDebugging.ResumeLayout(false);
            this.groupBoxArmDebugging.PerformLayout();
            this.groupBoxStressConditions.ResumeLayout(false);
            this.groupBoxStressConditions.PerformLayout();
            this.hiddenTabControlStressTests.ResumeLayout(false);
            this.tabPageStressCPU.ResumeLayout(false);
            this.tabPageStressCPU.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarCPUPercent)).EndInit();
            this.tabPageStressFile.ResumeLayout(false);
            this.tabPageStressFile.PerformLayout();
            this.tabPageStressHeap.ResumeLayout(false);
            this.tabPageStressHeap.PerformLayout();
            this.tabPageMonkeyTest.ResumeLayout(false);
            this.tabPageMonkeyTest.PerformLayout();
            this.groupBoxSimDebug.ResumeLayout(false);
            this.groupBoxSimDebug.PerformLayout();
            this.groupBoxAppletStartup.ResumeLayout(false);
            this.groupBoxAppletStartup.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
