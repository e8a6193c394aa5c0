/*
 * Declares the controls and state of the Brew MP properties dialog, and builds the dialog for one
 * project. The constructor saves the Tools->Options strings and loads the project's settings and
 * the solution's settings. It then collects the applet IDs, creates the controls, fills the build,
 * project list, package and run pages in that order, and clears the change flags that this filling
 * set. InitializePkgListBox fills the package project list from the live DTE solution, reusing the
 * dialog's loaded settings for the current project and reading every other Brew MP project's
 * settings again. HiddenTabControl, nested here, is the header-less tab control that holds the Run
 * tab's stress pages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.VCProjectEngine;

namespace Talvavan.BREWMPVsPkg
{
	//-----------------------------------------------------------------------------
	// BrewProjectSettingsDialog: controls, dialog state and constructor
	//-----------------------------------------------------------------------------
	public partial class BrewProjectSettingsDialog : Form
	{
		#region Controls created by InitializeComponent

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ImageList imageListTreeNodeIcons;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TabControl BrewMPTabCtrl;
		private System.Windows.Forms.TabPage BuildTab;
		private System.Windows.Forms.TabControl tabControlBuildOptions;
		private System.Windows.Forms.TabPage tabPageGeneralBuild;
		private System.Windows.Forms.GroupBox groupBoxPlatform;
		private System.Windows.Forms.Label labelPlatformUpdate;
		private System.Windows.Forms.Label labelPlatformDescription;
		private System.Windows.Forms.Label labelPlatformVersion;
		private System.Windows.Forms.ComboBox comboBoxPlatforms;
		private System.Windows.Forms.GroupBox groupBoxArmBuilds;
		private System.Windows.Forms.Button buttonBrowseCustomBuildDir;
		private System.Windows.Forms.Label labelBuildDir;
		private System.Windows.Forms.TextBox textBoxCustomBuildDir;
		private System.Windows.Forms.Label labelClean;
		private System.Windows.Forms.Label labelBuild;
		private System.Windows.Forms.TextBox textBoxCustomCleanCmd;
		private System.Windows.Forms.TextBox textBoxCustomBuildCmd;
		private System.Windows.Forms.Label labelArmProcessor;
		private System.Windows.Forms.Label labelArmCompiler;
		private System.Windows.Forms.ComboBox comboBoxARMProcessor;
		private System.Windows.Forms.ComboBox comboBoxARMCompiler;
		private System.Windows.Forms.RadioButton radioBtnArmCustomBld;
		private System.Windows.Forms.RadioButton radioBtnArmOverride;
		private System.Windows.Forms.RadioButton radioBtnArmDefault;
		private System.Windows.Forms.TabPage tabPageAdvancedBuild;
		private System.Windows.Forms.Label labelSemiColonNote;
		private System.Windows.Forms.CheckBox checkBoxDisableMfGen;
		private System.Windows.Forms.GroupBox groupBoxConfigProps;
		private System.Windows.Forms.Button buttonLibDirs;
		private System.Windows.Forms.Label labelConfiguartion;
		private System.Windows.Forms.Label labelCompilerConfig;
		private System.Windows.Forms.ComboBox comboBoxCompilerConfig;
		private System.Windows.Forms.ComboBox comboBoxConfigs;
		private System.Windows.Forms.TextBox textBoxPreProcDefines;
		private System.Windows.Forms.Label labelPreProcDefines;
		private System.Windows.Forms.TextBox textBoxLibDirs;
		private System.Windows.Forms.Label labelLibraryDirs;
		private System.Windows.Forms.GroupBox groupBoxDependencies;
		private System.Windows.Forms.Button buttonLibs;
		private System.Windows.Forms.TextBox textBoxLibraries;
		private System.Windows.Forms.Label labelLibraries;
		private System.Windows.Forms.ListBox listBoxProjectsBuild;
		private System.Windows.Forms.Button buttonDiscardBld;
		private System.Windows.Forms.Button buttonApplyBld;
		private System.Windows.Forms.Label labelProjects;
		private System.Windows.Forms.TabPage PackageTab;
		private System.Windows.Forms.Button buttonAdvanced;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripButton toolStripButtonNewFolder;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonAdd;
		private System.Windows.Forms.ToolStripMenuItem addFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addFolderToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton toolStripButtonEdit;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelSelectPackage;
		private System.Windows.Forms.ComboBox comboBoxPkg;
		private System.Windows.Forms.Label labelActivePkg;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonEdit;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCreateNew;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDuplicate;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemove;
		private System.Windows.Forms.CheckBox checkBoxAutoAddBMPFiles;
		private System.Windows.Forms.CheckedListBox checkedListBoxPkgProjects;
		private System.Windows.Forms.Button buttonPreviewPackages;
		private System.Windows.Forms.Label labelFileInfoPkg;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.Label labelTarget;
		private System.Windows.Forms.Label labelModNote;
		private System.Windows.Forms.Label labelProjectsToInstall;
		private System.Windows.Forms.Button buttonDiscardPkg;
		private System.Windows.Forms.Button buttonApplyPkg;
		private System.Windows.Forms.TabPage RunTab;
		private System.Windows.Forms.GroupBox groupBoxArmDebugging;
		private System.Windows.Forms.Button buttonElfFilePaths;
		private System.Windows.Forms.Label labelElfPaths;
		private System.Windows.Forms.TextBox textBoxElfFilePaths;
		private System.Windows.Forms.GroupBox groupBoxStressConditions;
		private System.Windows.Forms.Label labelStressDisclaimer;
		private System.Windows.Forms.TreeView treeViewStressApps;
		private System.Windows.Forms.ImageList imageListStressApps;
		/// <summary>
		/// Declared with the nested HiddenTabControl type below, so at run time its stress pages
		/// fill the control with no tab headers, and the code chooses the page shown.
		/// </summary>
		private HiddenTabControl hiddenTabControlStressTests;
		private System.Windows.Forms.TabPage tabPageStressCPU;
		private System.Windows.Forms.TextBox textBoxCPUPercent;
		private System.Windows.Forms.Label labelCPUPercent;
		private System.Windows.Forms.CheckBox checkBoxStressCPU;
		private System.Windows.Forms.TrackBar trackBarCPUPercent;
		private System.Windows.Forms.TabPage tabPageStressFile;
		private System.Windows.Forms.Label labelMaxFreeKB;
		private System.Windows.Forms.TextBox textBoxMaxFree;
		private System.Windows.Forms.Label labelMaxFree;
		private System.Windows.Forms.Label labelSimSizeMB;
		private System.Windows.Forms.CheckBox checkBoxStressFile;
		private System.Windows.Forms.TextBox textBoxSimDiskSpace;
		private System.Windows.Forms.CheckBox checkBoxFileCleanup;
		private System.Windows.Forms.Label labelSimDiskSpace;
		private System.Windows.Forms.TabPage tabPageStressHeap;
		private System.Windows.Forms.Label labelHeapFile;
		private System.Windows.Forms.Label labelFreeRemainKB;
		private System.Windows.Forms.Label labelSmallBlkBytes;
		private System.Windows.Forms.Label labelLargeBlkBytes;
		private System.Windows.Forms.CheckBox checkBoxStressHeap;
		private System.Windows.Forms.RadioButton radioButtonCustomValues;
		private System.Windows.Forms.Label labelHeapFree;
		private System.Windows.Forms.RadioButton radioButtonHeapFile;
		private System.Windows.Forms.TextBox textBoxHeapFilePath;
		private System.Windows.Forms.TextBox textBoxHeapLargeBlk;
		private System.Windows.Forms.TextBox textBoxTotalFree;
		private System.Windows.Forms.TextBox textBoxHeapSmallBlk;
		private System.Windows.Forms.Label labelHeapLargeBlk;
		private System.Windows.Forms.Label labelHeapSmallBlk;
		private System.Windows.Forms.TabPage tabPageMonkeyTest;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxMonkeyCustomID;
		private System.Windows.Forms.ComboBox comboBoxMonkeyDurationUnit;
		private System.Windows.Forms.TextBox textBoxMonkeyDurationTime;
		private System.Windows.Forms.Label labelMonkeyDuration;
		private System.Windows.Forms.RadioButton radioButtonMonkeyRunApp;
		private System.Windows.Forms.ComboBox comboBoxMonkeyAppID;
		private System.Windows.Forms.RadioButton radioButtonMonkeyRunCustom;
		private System.Windows.Forms.CheckBox checkBoxMonkeyTest;
		private System.Windows.Forms.GroupBox groupBoxSimDebug;
		private System.Windows.Forms.CheckBox checkBoxCloseSimOnExit;
		private System.Windows.Forms.CheckBox checkBoxAttachDebugStartup;
		private System.Windows.Forms.GroupBox groupBoxAppletStartup;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxCustomClassID;
		private System.Windows.Forms.RadioButton radioButtonDoNotRun;
		private System.Windows.Forms.RadioButton radioButtonRunApplet;
		private System.Windows.Forms.ComboBox comboBoxApplets;
		private System.Windows.Forms.RadioButton radioButtonCustomID;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panelMain;
		private System.Windows.Forms.ToolTip toolTipPkgProjects;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.ToolTip toolTipAdvancedTabFields;

		#endregion

		#region Dialog state

		private VCProject _vcProject;                   // project whose settings are shown
		/// <summary>
		/// Supplies the DTE whose Solution the constructor reads and whose Projects
		/// InitializePkgListBox walks, so it must not be null when the dialog is built.
		/// </summary>
		private BuildCmdHandler _buildHandler;
		private BrewProjectSettings _bmpProjSettings;   // build and package settings of _vcProject
		private BrewSolutionSettings _bmpSlnSettings;   // run settings and projects to install
		private string _armCompiler;                    // Tools->Options->Brew MP compiler
		private string _armProcessor;                   // Tools->Options->Brew MP processor
		private string _appletDir;                      // Tools->Options->Brew MP applet directory
		private string _targetType;                     // selected target type
		/// <summary>
		/// Filled once in the constructor, before InitializeComponent, from the whole solution
		/// rather than from _vcProject alone.
		/// </summary>
		private List<string> _appletIDs;                // applet IDs of the solution's projects
		private TreeNode _rootNode;                     // root of the package tree

		// Change flags, cleared when the settings are saved
		private bool _buildSettingsChanged = false;
		private bool _configSettingsChanged = false;
		private bool _packageSettingsChanged = false;
		private bool _packageSlnSettingsChanged = false;
		private bool _runSettingsChanged = false;
		/// <summary>
		/// Cleared together with the other six flags by ClearChangeFlags, both at the end of the
		/// constructor and when the settings are saved.
		/// </summary>
		private bool _platformChanged = false;
		private bool _compilerChanged = false;

		// Set when the user (not the code) selects in a project list
		private bool _listBoxPkgSelected = false;
		/// <summary>
		/// Unlike the change flags, this and _listBoxPkgSelected are not reset by ClearChangeFlags,
		/// and only _listBoxPkgSelected is reset in InitializePkgListBox.
		/// </summary>
		private bool _listBoxBuildSelected = false;

		#endregion

		#region Constructor

		//-----------------------------------------------------------------------------
		// BrewProjectSettingsDialog
		//-----------------------------------------------------------------------------
		/// <summary>
		/// The Brew MP Properties dialog of a project.
		/// </summary>
		/// <param name="vcProject">the Brew MP project whose settings are shown first</param>
		/// <param name="buildHandler">the package's build command handler</param>
		/// <param name="armCompiler">ARM compiler of Tools->Options->Brew MP</param>
		/// <param name="armProcessor">ARM processor of Tools->Options->Brew MP</param>
		/// <param name="appletDir">applet directory of Tools->Options->Brew MP</param>
		/// <param name="targetType">the selected target type</param>
		public BrewProjectSettingsDialog(VCProject vcProject, BuildCmdHandler buildHandler,
			string armCompiler, string armProcessor, string appletDir, string targetType)
		{
			// Kept as given; InitializePkgListBox later matches the solution's projects against it
			// by Name.
			_vcProject = vcProject;
			_buildHandler = buildHandler;
			// These four strings are never null after this point, because a null argument is
			// replaced by an empty string.
			_armCompiler = armCompiler ?? string.Empty;
			_armProcessor = armProcessor ?? string.Empty;
			_appletDir = appletDir ?? string.Empty;
			_targetType = targetType ?? string.Empty;

			// Dereferences buildHandler right away, so a null handler throws here, before any
			// control exists.
			Solution solution = _buildHandler.DTE.Solution;
			// Loaded before the controls are built so that the Initialize methods below have data
			// to show, and InitializePkgListBox reuses this object's PackageSettings for the
			// dialog's own project.
			_bmpProjSettings = new BrewProjectSettings(_vcProject);
			// Reads the solution's .bmpProperties.xml when it exists and keeps the defaults
			// otherwise; a malformed file makes the constructor throw.
			_bmpSlnSettings = new BrewSolutionSettings(solution);
			_appletIDs = BrewProjectCommon.GetSolutionAppletIDs(solution);

			// Must run before the Initialize calls below, because they fill controls such as
			// checkedListBoxPkgProjects that only exist after this call.
			InitializeComponent();

			// The pages are filled in a fixed order: build page, package project list, package
			// page, then run page.
			InitializeBuildDialog();
			InitializePkgListBox();
			InitializePackageDialog();
			InitializeRunDialog();

			// Filling the controls raised their change events: nothing has changed yet
			ClearChangeFlags();
		}

		#endregion

		//-----------------------------------------------------------------------------
		// ClearChangeFlags
		//-----------------------------------------------------------------------------
		private void ClearChangeFlags()
		{
			// Resets all seven edit flags so that the dialog counts as unchanged; the two
			// selection flags are left as they are.
			_buildSettingsChanged = false;
			_configSettingsChanged = false;
			_packageSettingsChanged = false;
			_packageSlnSettingsChanged = false;
			_runSettingsChanged = false;
			_platformChanged = false;
			_compilerChanged = false;
		}

		//-----------------------------------------------------------------------------
		// InitializePkgListBox
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Lists the solution's Brew MP projects as "name (active package)", checked when
		/// they are installed, the current project selected.
		/// </summary>
		public void InitializePkgListBox()
		{
			// Cleared before rebuilding, because the list is emptied and the selection made
			// further down is set by code and not by the user.
			_listBoxPkgSelected = false;
			// The method is public and can run again on an open dialog, so old items are removed
			// first to avoid listing a project twice.
			checkedListBoxPkgProjects.Items.Clear();

			foreach (Project project in _buildHandler.DTE.Solution.Projects)
			{
				// Projects that are not Brew MP projects are left out of the list.
				if (!BrewProjectCommon.IsBrewMPProject(project))
				{
					continue;
				}

				// For the dialog's own project, the in-memory settings are used, so the package
				// name shown comes from the loaded _bmpProjSettings and not from a fresh read.
				BrewPkgProjSettings pkgSettings = _bmpProjSettings.PackageSettings;
				// Projects are matched by Name, so any project whose name equals _vcProject.Name
				// is treated as the current project.
				if (project.Name != _vcProject.Name)
				{
					// Casts project.Object to VCProject, so a Brew MP project whose Object is not
					// a VCProject throws InvalidCastException here.
					pkgSettings = new BrewProjectSettings((VCProject)project.Object).PackageSettings;
				}

				// Case-sensitive match on the project name; for example, with ProjectsToInstall
				// holding "Game", the project "Game" is checked and "game" is not.
				bool install = _bmpSlnSettings.PackageSettings.ProjectsToInstall.Contains(project.Name);
				// Add(item, isChecked) returns the new item's index; for project "Game" with
				// active package "Pkg1", the text is "Game (Pkg1)".
				int index = checkedListBoxPkgProjects.Items.Add(project.Name + " (" + pkgSettings.ActivePackage.PackageName + ")", install);
				if (project.Name == _vcProject.Name)
				{
					// Selects the current project's row; if several projects match by name, the
					// last one added stays selected.
					checkedListBoxPkgProjects.SelectedIndex = index;
				}
			}
		}

		#region HiddenTabControl

		//-----------------------------------------------------------------------------
		// HiddenTabControl
		//-----------------------------------------------------------------------------
		/// <summary>
		/// A tab control without tab headers: its pages fill it, and the code selects
		/// the page shown (the stress tree of the Run tab).
		/// </summary>
		public class HiddenTabControl : TabControl
		{
			/// <summary>
			/// TabControl normally reserves the header strip outside DisplayRectangle. Returning
			/// the whole ClientRectangle at run time lets each page cover that strip too, while in
			/// design mode the base rectangle keeps the tabs visible for editing.
			/// </summary>
			public override Rectangle DisplayRectangle
			{
				get
				{
					return DesignMode ? base.DisplayRectangle : ClientRectangle;
				}
			}
		}

		#endregion
	}
}
