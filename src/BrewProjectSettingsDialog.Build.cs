/*
 * Fills the Build tab of the Brew MP properties dialog from a project's build settings and saves
 * the project and solution settings as XML. Controls are not the only copy of a value: each change
 * handler compares its control with the setting and, only when they differ, stores the new value
 * and sets _buildSettingsChanged. Platform changes also set _platformChanged, and ARM compiler
 * changes also set _compilerChanged. Because filling the controls raises those same handlers,
 * InitializeBuildDialog clears the flags at its end. The per-configuration fields show either one
 * configuration and compiler variant or, under the All rows, the value the matching entries share.
 * Choosing another project in the list reloads every tab after offering to save through the OK
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using EnvDTE;
using Microsoft.VisualStudio.VCProjectEngine;

namespace Talvavan.BREWMPVsPkg
{
	//-----------------------------------------------------------------------------
	// BrewProjectSettingsDialog: Build tab and saving the settings
	//-----------------------------------------------------------------------------
	public partial class BrewProjectSettingsDialog : Form
	{
		#region Build tab

		//-----------------------------------------------------------------------------
		// InitializeBuildDialog
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Shows the build settings of the current project on the Build tab.
		/// </summary>
		private void InitializeBuildDialog()
		{
			// A reference into _bmpProjSettings, not a copy, so change events raised while filling
			// can alter it.
			BrewBuildProjSettings buildSettings = _bmpProjSettings.BuildSettings;

			// Brew MP projects of the solution, the current one selected
			_listBoxBuildSelected = false;
			// Only Brew MP projects are listed, by name; other projects of the solution are
			// skipped.
			listBoxProjectsBuild.Items.Clear();
			foreach (Project project in _buildHandler.DTE.Solution.Projects)
			{
				if (BrewProjectCommon.IsBrewMPProject(project))
				{
					listBoxProjectsBuild.Items.Add(project.Name);
				}
			}
			// _listBoxBuildSelected was cleared above, so the SelectedIndexChanged raised by
			// filling and selecting the list does not switch projects.
			listBoxProjectsBuild.SelectedItem = _vcProject.Name;

			// Installed platforms; a platform that is no longer installed stays listed
			string platform = buildSettings.CurrentPlatform;
			// A project with no saved platform falls back to the default platform.
			if (string.IsNullOrEmpty(platform))
			{
				platform = PlatformManager.GetDefaultPlatform();
			}
			comboBoxPlatforms.Items.Clear();
			comboBoxPlatforms.Items.AddRange(PlatformManager.GetAllPlatforms());
			// A saved platform that is no longer installed is appended, so the project's own value
			// can still be shown and kept.
			if (!string.IsNullOrEmpty(platform) && !comboBoxPlatforms.Items.Contains(platform))
			{
				comboBoxPlatforms.Items.Add(platform);
			}
			// Selecting raises comboBoxPlatforms_SelectedIndexChanged. When the platform came from
			// GetDefaultPlatform, it differs from the empty CurrentPlatform, so the handler stores
			// the default into the settings; the flags that store raises are cleared at the end.
			comboBoxPlatforms.SelectedItem = platform;
			// Hidden after the selection above, which may have shown it.
			labelPlatformUpdate.Visible = false;

			// ARM build: the project's compiler, else the one of Tools->Options->Brew MP
			radioBtnArmDefault.Text = radioBtnArmDefault.Text.Replace("<Compiler>", _armCompiler).Replace("<Processor>", _armProcessor);
			// ArmCompiler None means the project has no compiler of its own, so the combo shows
			// the Tools > Options compiler. A name missing from the list selects the first item.
			SelectComboBoxItem(comboBoxARMCompiler, (buildSettings.ArmCompiler != ARMCompiler.None) ?
				BrewBuildProjSettings.GetARMCompilerToString(buildSettings.ArmCompiler) : _armCompiler);
			SelectComboBoxItem(comboBoxARMProcessor, (buildSettings.ArmProcessor != ARMProcessor.None) ?
				BrewBuildProjSettings.GetARMProcessorToString(buildSettings.ArmProcessor) : _armProcessor);
			textBoxCustomBuildCmd.Text = buildSettings.CustomBuildCommand;
			textBoxCustomCleanCmd.Text = buildSettings.CustomCleanCommand;
			textBoxCustomBuildDir.Text = buildSettings.CustomBuildDirectory;
			// Checking a radio raises its CheckedChanged. SetArmBuildChoice then finds the choice
			// unchanged and only updates the controls. Any value other than the two listed,
			// Default included, checks the default radio.
			switch (buildSettings.ActiveBuildChoice)
			{
				case ARMBuildChoice.ProjectSpecific:
					radioBtnArmOverride.Checked = true;
					break;
				case ARMBuildChoice.CustomBuildCmd:
					radioBtnArmCustomBld.Checked = true;
					break;
				default:
					radioBtnArmDefault.Checked = true;
					break;
			}
			// Called directly because a radio that was already checked raises no CheckedChanged.
			UpdateArmBuildControls();

			// Advanced
			textBoxLibraries.Text = buildSettings.Libraries;
			checkBoxDisableMfGen.Checked = buildSettings.DisableMakefileGenerator;
			// Selecting the first row of each combo may raise UpdateConfigSettingsFields; the call
			// below fills the fields even when the index was already 0 and no event fired.
			comboBoxConfigs.SelectedIndex = 0;
			comboBoxCompilerConfig.SelectedIndex = 0;
			UpdateConfigSettingsFields();

			// Filling the controls raised their change events: nothing has changed yet
			_buildSettingsChanged = false;
			_configSettingsChanged = false;
			_platformChanged = false;
			_compilerChanged = false;
		}

		//-----------------------------------------------------------------------------
		// SelectComboBoxItem
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Selects an item of a combo box, the first one when it has no such item.
		/// </summary>
		private void SelectComboBoxItem(ComboBox comboBox, string item)
		{
			// IndexOf gives -1 for a missing or null item, and the first item is selected then.
			int index = comboBox.Items.IndexOf(item);
			comboBox.SelectedIndex = (index >= 0) ? index : 0;
		}

		//-----------------------------------------------------------------------------
		// UpdateArmBuildControls
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Enables the compiler fields of project specific builds, the command fields of custom builds.
		/// </summary>
		private void UpdateArmBuildControls()
		{
			// With neither radio checked, the build is the default build and every compiler and
			// command field is disabled.
			bool projectSpecific = radioBtnArmOverride.Checked;
			bool customBuild = radioBtnArmCustomBld.Checked;

			comboBoxARMCompiler.Enabled = projectSpecific;
			comboBoxARMProcessor.Enabled = projectSpecific;
			textBoxCustomBuildCmd.Enabled = customBuild;
			textBoxCustomCleanCmd.Enabled = customBuild;
			textBoxCustomBuildDir.Enabled = customBuild;
			buttonBrowseCustomBuildDir.Enabled = customBuild;
		}

		//-----------------------------------------------------------------------------
		// SetArmBuildChoice
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Sets how the project builds for ARM; another choice builds with another compiler.
		/// </summary>
		private void SetArmBuildChoice(ARMBuildChoice choice)
		{
			// The comparison keeps a re-check of the same radio from flagging a change. Any real
			// change of choice, custom builds included, sets _compilerChanged.
			if (_bmpProjSettings.BuildSettings.ActiveBuildChoice != choice)
			{
				_bmpProjSettings.BuildSettings.ActiveBuildChoice = choice;
				_buildSettingsChanged = true;
				_compilerChanged = true;
			}
			// Runs even when nothing changed, so the enabled fields always follow the checked
			// radio.
			UpdateArmBuildControls();
		}

		//-----------------------------------------------------------------------------
		// comboBoxPlatforms_SelectedIndexChanged
		//-----------------------------------------------------------------------------
		private void comboBoxPlatforms_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With nothing selected there is no platform to store.
			if (comboBoxPlatforms.SelectedItem == null)
			{
				return;
			}

			string platform = comboBoxPlatforms.SelectedItem.ToString();
			if (platform != _bmpProjSettings.BuildSettings.CurrentPlatform)
			{
				_bmpProjSettings.BuildSettings.CurrentPlatform = platform;
				_buildSettingsChanged = true;
				_platformChanged = true;
				// The label stays visible until InitializeBuildDialog hides it again.
				labelPlatformUpdate.Visible = true;
			}
		}

		//-----------------------------------------------------------------------------
		// radioBtnArmDefault_CheckedChanged
		//-----------------------------------------------------------------------------
		private void radioBtnArmDefault_CheckedChanged(object sender, EventArgs e)
		{
			if (radioBtnArmDefault.Checked)
			{
				SetArmBuildChoice(ARMBuildChoice.Default);
			}
		}

		//-----------------------------------------------------------------------------
		// radioBtnArmOverride_CheckedChanged
		//-----------------------------------------------------------------------------
		private void radioBtnArmOverride_CheckedChanged(object sender, EventArgs e)
		{
			if (radioBtnArmOverride.Checked)
			{
				// The choice is stored first. The combo handlers below store their values only
				// while the override radio is checked, which it is at this point.
				SetArmBuildChoice(ARMBuildChoice.ProjectSpecific);

				// The compiler and processor shown become the project's
				comboBoxARMCompiler_SelectedIndexChanged(sender, e);
				// With a stored ArmCompiler of None, the combo shows the options compiler. Calling
				// the handler parses that name and stores it, so switching to override sets
				// _compilerChanged and keeps the compiler the user sees.
				comboBoxARMProcessor_SelectedIndexChanged(sender, e);
			}
		}

		//-----------------------------------------------------------------------------
		// radioBtnArmCustomBld_CheckedChanged
		//-----------------------------------------------------------------------------
		private void radioBtnArmCustomBld_CheckedChanged(object sender, EventArgs e)
		{
			if (radioBtnArmCustomBld.Checked)
			{
				SetArmBuildChoice(ARMBuildChoice.CustomBuildCmd);
			}
		}

		//-----------------------------------------------------------------------------
		// comboBoxARMCompiler_SelectedIndexChanged
		//-----------------------------------------------------------------------------
		private void comboBoxARMCompiler_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only project-specific builds own a compiler, so selections made under another
			// choice, including those while filling the tab, are not stored.
			if (!radioBtnArmOverride.Checked || comboBoxARMCompiler.SelectedItem == null)
			{
				return;
			}

			// The display string is turned back into the enum that the settings and the XML keep.
			ARMCompiler compiler = BrewBuildProjSettings.GetARMCompilerFromString(comboBoxARMCompiler.SelectedItem.ToString());
			if (compiler != _bmpProjSettings.BuildSettings.ArmCompiler)
			{
				_bmpProjSettings.BuildSettings.ArmCompiler = compiler;
				_buildSettingsChanged = true;
				_compilerChanged = true;
			}
		}

		//-----------------------------------------------------------------------------
		// comboBoxARMProcessor_SelectedIndexChanged
		//-----------------------------------------------------------------------------
		private void comboBoxARMProcessor_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!radioBtnArmOverride.Checked || comboBoxARMProcessor.SelectedItem == null)
			{
				return;
			}

			ARMProcessor processor = BrewBuildProjSettings.GetARMProcessorFromString(comboBoxARMProcessor.SelectedItem.ToString());
			if (processor != _bmpProjSettings.BuildSettings.ArmProcessor)
			{
				_bmpProjSettings.BuildSettings.ArmProcessor = processor;
				_buildSettingsChanged = true;
				_compilerChanged = true;
			}
		}

		//-----------------------------------------------------------------------------
		// Custom build fields
		//-----------------------------------------------------------------------------
		private void textBoxCustomBuildCmd_TextChanged(object sender, EventArgs e)
		{
			// TextChanged fires on every keystroke. The comparison keeps text set to the stored
			// value, as during InitializeBuildDialog, from flagging a change.
			if (textBoxCustomBuildCmd.Text != _bmpProjSettings.BuildSettings.CustomBuildCommand)
			{
				_bmpProjSettings.BuildSettings.CustomBuildCommand = textBoxCustomBuildCmd.Text;
				_buildSettingsChanged = true;
			}
		}

		private void textBoxCustomCleanCmd_TextChanged(object sender, EventArgs e)
		{
			if (textBoxCustomCleanCmd.Text != _bmpProjSettings.BuildSettings.CustomCleanCommand)
			{
				_bmpProjSettings.BuildSettings.CustomCleanCommand = textBoxCustomCleanCmd.Text;
				_buildSettingsChanged = true;
			}
		}

		private void textBoxCustomBuildDir_TextChanged(object sender, EventArgs e)
		{
			if (textBoxCustomBuildDir.Text != _bmpProjSettings.BuildSettings.CustomBuildDirectory)
			{
				_bmpProjSettings.BuildSettings.CustomBuildDirectory = textBoxCustomBuildDir.Text;
				_buildSettingsChanged = true;
			}
		}

		private void textBoxCustomBuildCmd_Leave(object sender, EventArgs e)
		{
			// Trimming changes the text, which raises TextChanged and stores the trimmed value, so
			// "  make  " is saved as "make".
			textBoxCustomBuildCmd.Text = textBoxCustomBuildCmd.Text.Trim();
		}

		private void textBoxCustomCleanCmd_Leave(object sender, EventArgs e)
		{
			textBoxCustomCleanCmd.Text = textBoxCustomCleanCmd.Text.Trim();
		}

		private void textBoxCustomBuildDir_Leave(object sender, EventArgs e)
		{
			textBoxCustomBuildDir.Text = textBoxCustomBuildDir.Text.Trim();
		}

		//-----------------------------------------------------------------------------
		// buttonBrowseCustomBuildDir_Click
		//-----------------------------------------------------------------------------
		private void buttonBrowseCustomBuildDir_Click(object sender, EventArgs e)
		{
			string buildDir = textBoxCustomBuildDir.Text.Trim();
			// Text that is not an existing directory, the empty text included, opens the browser
			// at the project directory.
			folderBrowserDialog1.SelectedPath = Directory.Exists(buildDir) ? buildDir : _vcProject.ProjectDirectory;
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				// Assigning the text raises textBoxCustomBuildDir_TextChanged, which stores the
				// folder and flags the change.
				textBoxCustomBuildDir.Text = folderBrowserDialog1.SelectedPath;
			}
		}

		//-----------------------------------------------------------------------------
		// comboBoxConfigs_SelectedIndexChanged, comboBoxCompilerConfig_SelectedIndexChanged
		//-----------------------------------------------------------------------------
		private void comboBoxConfigs_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateConfigSettingsFields();
		}

		private void comboBoxCompilerConfig_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateConfigSettingsFields();
		}

		//-----------------------------------------------------------------------------
		// UpdateConfigSettingsFields
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Shows the library directories and defines of the chosen configuration and compiler.
		/// </summary>
		private void UpdateConfigSettingsFields()
		{
			// Either combo may have no selection yet, and then the fields are left as they are.
			if (comboBoxConfigs.SelectedItem == null || comboBoxCompilerConfig.SelectedItem == null)
			{
				return;
			}

			string buildChoice = comboBoxConfigs.SelectedItem.ToString();
			string compilerVariant = comboBoxCompilerConfig.SelectedItem.ToString();

			// All Configurations is tested first. Choosing it with All Compiler Variants makes
			// GetConfigSettingsList match every entry.
			if (buildChoice == "All Configurations")
			{
				textBoxLibDirs.Text = GetAllConfigurationsLibDirs(compilerVariant);
				textBoxPreProcDefines.Text = GetAllConfigurationsDefines(compilerVariant);
			}
			else if (compilerVariant == "All Compiler Variants")
			{
				textBoxLibDirs.Text = GetAllCompilerVariantsLibDirs(buildChoice);
				textBoxPreProcDefines.Text = GetAllCompilerVariantsDefines(buildChoice);
			}
			else
			{
				// A pair the project has no entry for shows empty fields.
				BrewBuildConfigurationSettings configSettings = _bmpProjSettings.BuildSettings.GetConfigSettings(buildChoice, compilerVariant);
				textBoxLibDirs.Text = (configSettings != null) ? configSettings.LibraryDirectories : string.Empty;
				textBoxPreProcDefines.Text = (configSettings != null) ? configSettings.PreProcessorDefines : string.Empty;
			}
		}

		//-----------------------------------------------------------------------------
		// GetConfigSettingsList
		//-----------------------------------------------------------------------------
		/// <summary>
		/// The configuration settings of a configuration ("All Configurations": each) and
		/// a compiler variant ("All Compiler Variants": each).
		/// </summary>
		private List<BrewBuildConfigurationSettings> GetConfigSettingsList(string buildChoice, string compilerVariant)
		{
			// An entry may store its variant under the display name or under the build variant
			// name, so both forms are matched.
			string buildVariant = BrewBuildConfigurationSettings.GetBuildVariantFromCompilerDisplayName(compilerVariant);
			List<BrewBuildConfigurationSettings> configs = new List<BrewBuildConfigurationSettings>();

			foreach (BrewBuildConfigurationSettings config in _bmpProjSettings.BuildSettings.ConfigurationSettings)
			{
				// For example, buildChoice Debug with All Compiler Variants keeps every entry
				// named Debug, whatever its compiler variant.
				if ((buildChoice == "All Configurations" || config.ConfigurationName == buildChoice) &&
					(compilerVariant == "All Compiler Variants" || config.CompilerVariant == compilerVariant || config.CompilerVariant == buildVariant))
				{
					configs.Add(config);
				}
			}

			return configs;
		}

		//-----------------------------------------------------------------------------
		// GetCommonValue
		//-----------------------------------------------------------------------------
		/// <summary>
		/// The library directories (or defines) the configurations share, empty when they differ.
		/// </summary>
		private string GetCommonValue(List<BrewBuildConfigurationSettings> configs, bool libraryDirs)
		{
			// A null value means no entry has been seen yet, which is distinct from an entry whose
			// value is empty.
			string value = null;
			foreach (BrewBuildConfigurationSettings config in configs)
			{
				string configValue = libraryDirs ? config.LibraryDirectories : config.PreProcessorDefines;
				if (value == null)
				{
					value = configValue;
				}
				else if (value != configValue)
				{
					// For values a, a, b the result is empty, as soon as b is met.
					return string.Empty;
				}
			}

			// No matching entries also give an empty string, the same display as values that
			// differ.
			return value ?? string.Empty;
		}

		//-----------------------------------------------------------------------------
		// "All Configurations" and "All Compiler Variants" rows
		//-----------------------------------------------------------------------------
		private string GetAllConfigurationsLibDirs(string compilerVariant)
		{
			return GetCommonValue(GetConfigSettingsList("All Configurations", compilerVariant), true);
		}

		private string GetAllConfigurationsDefines(string compilerVariant)
		{
			return GetCommonValue(GetConfigSettingsList("All Configurations", compilerVariant), false);
		}

		private string GetAllCompilerVariantsLibDirs(string buildChoice)
		{
			return GetCommonValue(GetConfigSettingsList(buildChoice, "All Compiler Variants"), true);
		}

		private string GetAllCompilerVariantsDefines(string buildChoice)
		{
			return GetCommonValue(GetConfigSettingsList(buildChoice, "All Compiler Variants"), false);
		}

		/// <summary>
		/// Each Set method writes the text box to every entry its row covers. One edit under an All
		/// row therefore replaces values that may have differed and were shown as empty.
		/// </summary>
		private void SetAllConfigurationsLibDirs(string compilerVariant)
		{
			foreach (BrewBuildConfigurationSettings config in GetConfigSettingsList("All Configurations", compilerVariant))
			{
				config.LibraryDirectories = textBoxLibDirs.Text;
			}
		}

		private void SetAllConfigurationsDefines(string compilerVariant)
		{
			foreach (BrewBuildConfigurationSettings config in GetConfigSettingsList("All Configurations", compilerVariant))
			{
				config.PreProcessorDefines = textBoxPreProcDefines.Text;
			}
		}

		private void SetAllCompilerVariantsLibDirs(string buildChoice)
		{
			foreach (BrewBuildConfigurationSettings config in GetConfigSettingsList(buildChoice, "All Compiler Variants"))
			{
				config.LibraryDirectories = textBoxLibDirs.Text;
			}
		}

		private void SetAllCompilerVariantsDefines(string buildChoice)
		{
			foreach (BrewBuildConfigurationSettings config in GetConfigSettingsList(buildChoice, "All Compiler Variants"))
			{
				config.PreProcessorDefines = textBoxPreProcDefines.Text;
			}
		}

		//-----------------------------------------------------------------------------
		// textBoxLibraries_TextChanged
		//-----------------------------------------------------------------------------
		private void textBoxLibraries_TextChanged(object sender, EventArgs e)
		{
			if (textBoxLibraries.Text != _bmpProjSettings.BuildSettings.Libraries)
			{
				_bmpProjSettings.BuildSettings.Libraries = textBoxLibraries.Text;
				_buildSettingsChanged = true;
			}
		}

		//-----------------------------------------------------------------------------
		// checkBoxDisableMfGen_CheckedChanged
		//-----------------------------------------------------------------------------
		private void checkBoxDisableMfGen_CheckedChanged(object sender, EventArgs e)
		{
			// The same compare-then-flag rule applies as for the text fields.
			if (checkBoxDisableMfGen.Checked != _bmpProjSettings.BuildSettings.DisableMakefileGenerator)
			{
				_bmpProjSettings.BuildSettings.DisableMakefileGenerator = checkBoxDisableMfGen.Checked;
				_buildSettingsChanged = true;
			}
		}

		//-----------------------------------------------------------------------------
		// listBoxProjectsBuild_MouseDown
		//-----------------------------------------------------------------------------
		private void listBoxProjectsBuild_MouseDown(object sender, MouseEventArgs e)
		{
			// Only a mouse press marks the next selection change as the user's. Selections made in
			// code keep the flag false and are ignored.
			_listBoxBuildSelected = true;
		}

		//-----------------------------------------------------------------------------
		// listBoxProjectsBuild_SelectedIndexChanged
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Switches the dialog to another project of the solution, after asking to save the
		/// current project's changes.
		/// </summary>
		private void listBoxProjectsBuild_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignores selection changes made in code, such as the one at the restore below.
			if (!_listBoxBuildSelected || listBoxProjectsBuild.SelectedItem == null)
			{
				return;
			}
			// Cleared at once, so restoring the selection below returns at the check above instead
			// of switching again.
			_listBoxBuildSelected = false;

			string newProjectName = listBoxProjectsBuild.SelectedItem.ToString();
			// Clicking the project already shown does nothing.
			if (newProjectName == _vcProject.Name)
			{
				return;
			}

			// Only build or package edits prompt; without either, the dialog switches straight
			// away.
			if (_buildSettingsChanged || _packageSettingsChanged)
			{
				DialogResult result = MessageBox.Show(BrewProjectCommon.GetVSWindow(_buildHandler.DTE),
					string.Format(Resources.SaveBuildPropertiesFor, _vcProject.Name), Resources.BrewMPProperties,
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

				// Yes runs the OK handler's checks and save steps for the current project.
				if (result == DialogResult.Yes)
				{
					// Same checks and build steps as OK
					buttonOK_Click(sender, e);
				}

				// Cancel, or a Yes that leaves _buildSettingsChanged set, puts the selection back
				// and keeps the current project and its edits. No drops the edits by loading the
				// new project below.
				if (result == DialogResult.Cancel || (result == DialogResult.Yes && _buildSettingsChanged))
				{
					listBoxProjectsBuild.SelectedItem = _vcProject.Name;
					return;
				}
			}

			// Projects are matched by name among the solution's top-level projects; if none
			// matches, the dialog keeps the current project.
			foreach (Project project in _buildHandler.DTE.Solution.Projects)
			{
				if (project.Name == newProjectName)
				{
					_vcProject = (VCProject)project.Object;
					// Settings are reread from the new project. The package flag is cleared here,
					// and InitializeBuildDialog clears the build flags.
					_bmpProjSettings = new BrewProjectSettings(_vcProject);
					_packageSettingsChanged = false;

					// The build tab is filled first, then the package list, then the package tab.
					InitializeBuildDialog();
					InitializePkgListBox();
					InitializePackageDialog();
					break;
				}
			}
		}

		//-----------------------------------------------------------------------------
		// buttonApplyBld_Click
		//-----------------------------------------------------------------------------
		private void buttonApplyBld_Click(object sender, EventArgs e)
		{
			// Apply does nothing unless the build settings changed, and it then takes the same
			// path as OK.
			if (_buildSettingsChanged)
			{
				// Same checks and build steps as OK, the dialog stays open
				buttonOK_Click(sender, e);
			}
		}

		//-----------------------------------------------------------------------------
		// buttonDiscardBld_Click
		//-----------------------------------------------------------------------------
		private void buttonDiscardBld_Click(object sender, EventArgs e)
		{
			// Reload the build settings from the project's settings file; package changes stay
			_bmpProjSettings.BuildSettings = new BrewProjectSettings(_vcProject).BuildSettings;
			// Refilling also clears every build flag, since the tab now matches the reloaded file.
			InitializeBuildDialog();
		}

		#endregion

		#region Settings files

		//-----------------------------------------------------------------------------
		// SaveProjectSettingsToXml
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Writes the project's build and package settings and the solution's run and
		/// package settings to their files, as BrewProjectSettings and BrewSolutionSettings
		/// read them, and clears the change flags.
		/// </summary>
		private void SaveProjectSettingsToXml()
		{
			// Project settings
			XmlDocument projXml = new XmlDocument();
			// Both files open with an XML declaration naming utf-8.
			projXml.AppendChild(projXml.CreateXmlDeclaration("1.0", "utf-8", null));
			XmlElement projRoot = (XmlElement)projXml.AppendChild(projXml.CreateElement("BrewMPProjectSettings"));
			projRoot.SetAttribute("Project", _vcProject.Name);

			BrewBuildProjSettings buildSettings = _bmpProjSettings.BuildSettings;
			XmlElement build = AddXmlElement(projRoot, "BuildSettings");
			// Enum values go through the settings' string helpers, and the boolean through
			// ToString as True or False.
			build.SetAttribute("BuildChoice", BrewBuildProjSettings.GetARMBuildChoiceToString(buildSettings.ActiveBuildChoice));
			build.SetAttribute("ArmCompiler", BrewBuildProjSettings.GetARMCompilerToString(buildSettings.ArmCompiler));
			build.SetAttribute("ArmProcessor", BrewBuildProjSettings.GetARMProcessorToString(buildSettings.ArmProcessor));
			build.SetAttribute("Platform", buildSettings.CurrentPlatform);
			build.SetAttribute("CustomBuildCommand", buildSettings.CustomBuildCommand);
			build.SetAttribute("CustomCleanCommand", buildSettings.CustomCleanCommand);
			build.SetAttribute("CustomBuildDirectory", buildSettings.CustomBuildDirectory);
			build.SetAttribute("Libraries", buildSettings.Libraries);
			build.SetAttribute("DisableMakefileGenerator", buildSettings.DisableMakefileGenerator.ToString());
			// One Configuration element per entry, in the order of the settings list.
			foreach (BrewBuildConfigurationSettings config in buildSettings.ConfigurationSettings)
			{
				XmlElement configElement = AddXmlElement(build, "Configuration");
				configElement.SetAttribute("Name", config.ConfigurationName);
				configElement.SetAttribute("CompilerVariant", config.CompilerVariant);
				configElement.SetAttribute("LibraryDirectories", config.LibraryDirectories);
				configElement.SetAttribute("PreprocessorDefines", config.PreProcessorDefines);
			}

			BrewPkgProjSettings pkgSettings = _bmpProjSettings.PackageSettings;
			XmlElement packages = AddXmlElement(projRoot, "PackageSettings");
			// The active package is kept by its name.
			packages.SetAttribute("ActivePackage", pkgSettings.ActivePackage.PackageName);
			packages.SetAttribute("InstallLocation", BrewPkgProjSettings.GetInstallLocationToString(pkgSettings.InstallLocation));
			foreach (BrewPackage package in pkgSettings.Packages)
			{
				XmlElement packageElement = AddXmlElement(packages, "Package");
				packageElement.SetAttribute("Name", package.PackageName);
				packageElement.SetAttribute("AddNewBrewFiles", package.AutoAddBrewFiles.ToString());
				XmlElement files = AddXmlElement(packageElement, "IncludedFiles");
				foreach (BrewPackageItem item in package.PackageItems)
				{
					XmlElement file = AddXmlElement(files, "File");
					// A file's name and paths are stored as element text rather than attributes.
					AddXmlElement(file, "Name").InnerText = item.DisplayName;
					AddXmlElement(file, "SrcPath").InnerText = item.SourcePath;
					AddXmlElement(file, "DestPath").InnerText = item.DestinationPath;
				}
			}
			// Save replaces any existing file at the project's settings path.
			projXml.Save(BrewProjectSettings.GetSettingsFilePath(_vcProject));

			// Solution settings
			XmlDocument slnXml = new XmlDocument();
			slnXml.AppendChild(slnXml.CreateXmlDeclaration("1.0", "utf-8", null));
			XmlElement slnRoot = (XmlElement)slnXml.AppendChild(slnXml.CreateElement("BrewMPSolutionSettings"));

			BrewRunSlnSettings runSettings = _bmpSlnSettings.RunSettings;
			// Numbers are written with the invariant culture, so the file reads the same under any
			// user locale.
			CultureInfo invariant = CultureInfo.InvariantCulture;
			XmlElement run = AddXmlElement(slnRoot, "RunSettings");
			run.SetAttribute("ActiveRunSetting", runSettings.ActiveRunSetting.ToString());
			run.SetAttribute("AppletID", runSettings.AppletID);
			run.SetAttribute("CustomID", runSettings.CustomID);
			run.SetAttribute("DebugOnSimulatorAtStartup", runSettings.DebugOnSimulatorAtStartup.ToString());
			run.SetAttribute("CloseSimulatorOnStopDebugging", runSettings.CloseSimulatorOnStopDebugging.ToString());
			run.SetAttribute("ElfSearchPaths", runSettings.ElfSearchPaths);
			run.SetAttribute("RunStressCPU", runSettings.RunStressCPU.ToString());
			run.SetAttribute("CpuPercentage", runSettings.CpuPercentage.ToString(invariant));
			run.SetAttribute("RunStressFile", runSettings.RunStressFile.ToString());
			run.SetAttribute("MaximumFree", runSettings.MaximumFree.ToString(invariant));
			run.SetAttribute("CleanupOnStartup", runSettings.CleanupOnStartup.ToString());
			// The R format round-trips, so parsing the written text gives back the same
			// floating-point value.
			run.SetAttribute("SimulatorFileSize", runSettings.SimulatorFileSize.ToString("R", invariant));
			run.SetAttribute("RunStressHeap", runSettings.RunStressHeap.ToString());
			run.SetAttribute("StressHeapMode", runSettings.StressHeapMode.ToString());
			run.SetAttribute("LargeBlockSize", runSettings.LargeBlockSize.ToString(invariant));
			run.SetAttribute("SmallBlockSize", runSettings.SmallBlockSize.ToString(invariant));
			run.SetAttribute("HeapMemoryFree", runSettings.HeapMemoryFree.ToString(invariant));
			run.SetAttribute("HeapFilePath", runSettings.HeapFilePath);
			run.SetAttribute("RunMonkeyTest", runSettings.RunMonkeyTest.ToString());
			run.SetAttribute("ActiveMonkeySetting", runSettings.ActiveMonkeySetting.ToString());
			run.SetAttribute("MonkeyAppletID", runSettings.MonkeyAppletID);
			run.SetAttribute("MonkeyCustomID", runSettings.MonkeyCustomID);
			run.SetAttribute("MonkeyDuration", runSettings.MonkeyDuration.ToString(invariant));
			// The duration unit goes through its own string helper rather than ToString.
			run.SetAttribute("MonkeyDurationUnits", BrewRunSlnSettings.GetMonkeyDurationUnitToString(runSettings.MonkeyDurationUnits));

			XmlElement slnPackages = AddXmlElement(slnRoot, "PackageSettings");
			slnPackages.SetAttribute("IncrementalInstallation", _bmpSlnSettings.PackageSettings.IncrementalInstallation.ToString());
			foreach (string projectName in _bmpSlnSettings.PackageSettings.ProjectsToInstall)
			{
				AddXmlElement(slnPackages, "Project").SetAttribute("Name", projectName);
			}
			// The solution file is rewritten on every save, even when only project settings
			// changed.
			slnXml.Save(BrewSolutionSettings.GetSettingsFilePath(_buildHandler.DTE.Solution));

			// Reached only after both files are saved; if a Save throws, the flags stay set.
			ClearChangeFlags();
		}

		//-----------------------------------------------------------------------------
		// AddXmlElement
		//-----------------------------------------------------------------------------
		private static XmlElement AddXmlElement(XmlElement parent, string name)
		{
			// The element is created by the parent's own document so it can be appended.
			// AppendChild returns it, and the cast recovers the XmlElement.
			return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
		}

		#endregion
	}
}
