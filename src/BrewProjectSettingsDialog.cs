using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.VCProjectEngine;

namespace Talvavan.BREWMPVsPkg
{
	//-----------------------------------------------------------------------------
	// BrewProjectSettingsDialog
	//-----------------------------------------------------------------------------
	public partial class BrewProjectSettingsDialog : Form
	{
		//-----------------------------------------------------------------------------
		// textBoxLibDirs_TextChanged
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Textbox change event, when the library directories box is changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxLibDirs_TextChanged(object sender, EventArgs e)
		{
			string buildChoice = comboBoxConfigs.SelectedItem.ToString();
			string compilerVariant = comboBoxCompilerConfig.SelectedItem.ToString();

			// "All Configurations" takes precedence over the compiler-variant choice. The text is
			// compared with the combined current value first, so redisplaying an unchanged value
			// does not mark settings dirty.
			if (buildChoice == "All Configurations")
			{
				if (textBoxLibDirs.Text != GetAllConfigurationsLibDirs(compilerVariant))
				{
					_buildSettingsChanged = true;
					_configSettingsChanged = true;
					SetAllConfigurationsLibDirs(compilerVariant);
				}
				return;
			}
			
			// Reached only for a single configuration.
			if (compilerVariant == "All Compiler Variants")
			{
				if (textBoxLibDirs.Text != GetAllCompilerVariantsLibDirs(buildChoice))
				{
					_buildSettingsChanged = true;
					_configSettingsChanged = true;
					SetAllCompilerVariantsLibDirs(buildChoice);
				}
				return;
			}

			// A configuration that cannot be found stores nothing and sets no flags.
			BrewBuildConfigurationSettings configSettings = null;
			configSettings = _bmpProjSettings.BuildSettings.GetConfigSettings(buildChoice, compilerVariant);
			if (configSettings == null)
			{
				return;
			}
			
			if (textBoxLibDirs.Text != configSettings.LibraryDirectories)
			{
				_buildSettingsChanged = true;
				_configSettingsChanged = true;
				configSettings.LibraryDirectories = textBoxLibDirs.Text;
			}
		}

		//-----------------------------------------------------------------------------
		// textBoxPreProcDefines_TextChanged
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Textbox change event, when the preprocessor defines box is changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxPreProcDefines_TextChanged(object sender, EventArgs e)
		{
			string buildChoice = comboBoxConfigs.SelectedItem.ToString();
			string compilerVariant = comboBoxCompilerConfig.SelectedItem.ToString();

			// Same order and rules as the library directories handler: all configurations first,
			// then all variants, then one configuration.
			if (buildChoice == "All Configurations")
			{
				if (textBoxPreProcDefines.Text != GetAllConfigurationsDefines(compilerVariant))
				{
					_buildSettingsChanged = true;
					_configSettingsChanged = true;
					SetAllConfigurationsDefines(compilerVariant);
				}
				return;
			}

			if (compilerVariant == "All Compiler Variants")
			{
				if (textBoxPreProcDefines.Text != GetAllCompilerVariantsDefines(buildChoice))
				{
					_buildSettingsChanged = true;
					_configSettingsChanged = true;
					SetAllCompilerVariantsDefines(buildChoice);
				}
				return;
			}

			BrewBuildConfigurationSettings configSettings = null;
			configSettings = _bmpProjSettings.BuildSettings.GetConfigSettings(buildChoice, compilerVariant);
			if (configSettings == null)
			{
				return;
			}

			if (textBoxPreProcDefines.Text != configSettings.PreProcessorDefines)
			{
				_buildSettingsChanged = true;
				_configSettingsChanged = true;
				configSettings.PreProcessorDefines = textBoxPreProcDefines.Text;
			}
		}

		private void textBoxLibraries_MouseHover(object sender, EventArgs e)
		{
			// The tooltip shows the whole text, which can be wider than the box.
			toolTipAdvancedTabFields.SetToolTip(textBoxLibraries, textBoxLibraries.Text);
		}

		private void textBoxLibDirs_MouseHover(object sender, EventArgs e)
		{
			toolTipAdvancedTabFields.SetToolTip(textBoxLibDirs, textBoxLibDirs.Text);
		}

		private void textBoxPreProcDefines_MouseHover(object sender, EventArgs e)
		{
			toolTipAdvancedTabFields.SetToolTip(textBoxPreProcDefines, textBoxPreProcDefines.Text);
		}

		//-----------------------------------------------------------------------------
		// buttonLibs_Click
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Setup the MultiPathDialog to use for adding or removing libraries.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonLibs_Click(object sender, EventArgs e)
		{
			string inspectedDir = "";

			// Find out if BREWMP_PLATFORM is defined. If it is, then open the dialog to that location. If not, let the Browse dialog open to the project directory.
			try
			{
				// A set, non-empty BREWMP_PLATFORM opens the browser at "<value>\system\lib".
				// Unset or empty falls back to the project directory, as does any exception.
				string tempDir = System.Environment.GetEnvironmentVariable("BREWMP_PLATFORM");
				if (string.IsNullOrEmpty(tempDir))
				{
					inspectedDir = _vcProject.ProjectDirectory;
				}
				else
				{
					inspectedDir = tempDir + "\\system\\lib";
				}
			}
			catch (Exception)
			{
				inspectedDir = _vcProject.ProjectDirectory;
			}

			// The first argument is true for library files here and false in the directories
			// dialog below.
			MultiPathDialog libDlg = new MultiPathDialog(true, this.textBoxLibraries.Text, Resources.AddRemoveLibs, _vcProject.ProjectDirectory, inspectedDir);

			DialogResult result = libDlg.ShowDialog();
			if (result == DialogResult.OK)
			{
				string newLibStr = libDlg.SelectedPaths;
				if (textBoxLibraries.Text != newLibStr)
				{
					textBoxLibraries.Text = newLibStr;
				}
			}
		}

		//-----------------------------------------------------------------------------
		// buttonLibDirs_Click
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Setup the MultiPathDialog to use for adding or removing library directories.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonLibDirs_Click(object sender, EventArgs e)
		{
			string inspectedDir = "";

			// Find out if BREWMP_PLATFORM is defined. If it is, then open the dialog to that location. If not, let the Browse dialog open to the project directory.
			try
			{
				string tempDir = System.Environment.GetEnvironmentVariable("BREWMP_PLATFORM");
				if (string.IsNullOrEmpty(tempDir))
				{
					inspectedDir = _vcProject.ProjectDirectory;
				}
				else
				{
					inspectedDir = tempDir + "\\system\\lib";
				}
			}
			catch (Exception)
			{
				inspectedDir = _vcProject.ProjectDirectory;
			}

			MultiPathDialog libDlg = new MultiPathDialog(false, textBoxLibDirs.Text, Resources.AddRemoveLibDirs, _vcProject.ProjectDirectory, inspectedDir);

			DialogResult result = libDlg.ShowDialog();
			if (result == DialogResult.OK)
			{
				string newLibDirStr = libDlg.SelectedPaths;
				if (textBoxLibDirs.Text != newLibDirStr)
				{
					textBoxLibDirs.Text = newLibDirStr;
				}
			}
		}

		//-----------------------------------------------------------------------------
		// InitializePackageDialog
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Initializes the BREW package dialog
		/// </summary>
		public void InitializePackageDialog()
		{
			// Rebuilt from scratch, so reloading leaves no nodes from a previous project or
			// package.
			treeView1.Nodes.Clear();

			// Add the main root node
			_rootNode = treeView1.Nodes.Add("\\");

			// Set tool strip
			toolStripDropDownButtonEdit.Image = imageList1.Images[0];
			// Images are taken by position in imageList1. Index 0 serves both edit buttons.
			toolStripButtonNewFolder.Image    = imageList1.Images[1];
			toolStripDropDownButtonAdd.Image  = imageList1.Images[2];
			toolStripButtonRemove.Image       = imageList1.Images[3];
			toolStripButtonEdit.Image         = imageList1.Images[0];

			comboBoxPkg.Items.Clear();
			for (int ii = 0; ii < _bmpProjSettings.PackageSettings.Packages.Count; ii++)
			{
				BrewPackage package = _bmpProjSettings.PackageSettings.Packages[ii];
				comboBoxPkg.Items.Add(package.PackageName);
				// Reference comparison. If ActivePackage is not one of Packages, no entry is
				// selected.
				if (package == _bmpProjSettings.PackageSettings.ActivePackage)
				{
					comboBoxPkg.SelectedIndex = ii;
				}
			}

			// Add all files in package data to tree
			AddFilesToTreeView(_bmpProjSettings.PackageSettings.ActivePackage);

			// Update all folders so they have the right icon
			foreach (TreeNode node in treeView1.Nodes)
			{
				UpdateAllFolderNodes(node, false);
			}
			// Update the file info counter for package files
			UpdateFileInfoText();

			// Enable remove if we have multiple packages
			if (comboBoxPkg.Items.Count > 1)
			{
				// Matches the guard in toolStripMenuItemRemove_Click, which refuses to remove the
				// last package.
				toolStripMenuItemRemove.Enabled = true;
			}
			else
			{
				toolStripMenuItemRemove.Enabled = false;
			}

			// Hide edit button
			toolStripButtonEdit.Enabled = false;
		}

		//-----------------------------------------------------------------------------
		// ChangeActivePackage
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Changes the active tree package
		/// </summary>
		private void ChangeActivePackage(bool newPackage)
		{
			// Reads ActivePackage, so callers set it first. Any switch marks the package settings
			// as changed, even with no edit.
			treeView1.Nodes.Clear();
			treeView1.CheckBoxes = false;

			// Add the main root node
			_rootNode = treeView1.Nodes.Add("\\");

			// Add all files in package data to tree
			AddFilesToTreeView(_bmpProjSettings.PackageSettings.ActivePackage);

			// Update all folders so they have the right icon
			foreach (TreeNode node in treeView1.Nodes)
			{
				UpdateAllFolderNodes(node, newPackage);
			}

			// Flag package settings have changed
			_packageSettingsChanged = true;
			
			// Scroll up to the root node
			treeView1.TopNode = treeView1.Nodes[0];
			UpdateFileInfoText();
		}

		//-----------------------------------------------------------------------------
		// UpdateAllFolderNodes
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Traverses the folders in a tree and sets their icon to open
		/// </summary>
		/// <param name="node">the parent node to traverse</param>
		private void UpdateAllFolderNodes(TreeNode node, bool newPackage)
		{
			// Only nodes with children are treated as folders. Files and empty folders keep their
			// icon.
			if (node.Nodes.Count > 0)
			{
				node.Expand();
				
				// If not main root, update icon
				if (node != _rootNode)
				{
					// The root keeps its own icon here, as in the expand and collapse handlers.
					node.StateImageKey = TreeNodeIcons.DirectoryOpen;
				}

				foreach (TreeNode child in node.Nodes)
				{
					UpdateAllFolderNodes(child, newPackage);
				}
			}
		}

		//-----------------------------------------------------------------------------
		// AddFilesToTreeView
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Adds the files of a package to the tree view.
		/// </summary>
		/// <param name="package">package whose files are added</param>
		private void AddFilesToTreeView(BrewPackage package)
		{
			TreeNode tempNode;
			tempNode = _rootNode;

			// Get stored build settings for dir
			string currentArmCompiler = _armCompiler;
			string currentArmProc = _armProcessor;

			// The build directory always comes from the stored compiler and processor. Only the
			// application directory below follows a project-specific choice.
			string buildDir = _buildHandler.GetCurrentBuildDirectory(true, currentArmCompiler, currentArmProc, _vcProject);
			string applDir = "";
			string exportDir = buildDir;

			// Check if project specific build config, if so, get the build dir, as it may be different from the active build config
			BrewProjectSettings projSettings = new BrewProjectSettings(_vcProject);
			if (projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.ProjectSpecific)
			{
				currentArmCompiler = BrewBuildProjSettings.GetARMCompilerToString(projSettings.BuildSettings.ArmCompiler);
				currentArmProc = BrewBuildProjSettings.GetARMProcessorToString(projSettings.BuildSettings.ArmProcessor);
			}
			
			// With a project-specific build choice, the application directory follows the
			// project's own compiler and processor, which can differ from the active ones.
			applDir = _buildHandler.GetCurrentBuildDirectory(false, currentArmCompiler, currentArmProc, _vcProject);

			// Check if project specific build config, if so, get the build dir, as it may be different from the active build config
			if (projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.CustomBuildCmd)
			{
				// A custom build command replaces the application directory with the user's custom
				// build directory.
				applDir = projSettings.BuildSettings.CustomBuildDirectory;
			}

			if (_targetType == Resources.BrewMPPhysTarget || _targetType == Resources.BREWPhysTarget)
			{
				// On physical targets, BAR, MIF and other $(BuildDir) outputs are looked up in the
				// application directory instead of the build directory.
				exportDir = applDir;
			}

			foreach (BrewPackageItem item in package.PackageItems)
			{
				string filePath = item.DestinationPath;
				bool isGood = false;

				// Get path steps to file
				if (filePath.StartsWith(@"\package\"))
				{
					// remove the \package\ stuff
					filePath = filePath.Substring(@"\package\".Length);
				}

				// Each item's path is walked from the root again. AddNode reuses folder nodes
				// already created, matching without regard to case.
				tempNode = _rootNode;
			
				// loop on path property and add in the folders, if they don't already exist
				foreach (string step in filePath.Split(new[] {'\\'}, StringSplitOptions.RemoveEmptyEntries))
				{
					// Empty segments are dropped, so leading or doubled backslashes add no blank
					// nodes. The last step becomes the file's own node, e.g. "\package\img\a.png"
					// gives img, then a.png under the root.
					tempNode = AddNode(tempNode, step);
				}
			
				// Save last node, since one we want to add file to
				TreeNode previousNode = tempNode;

				// Modules resolve against the application directory, DLLs against the build
				// directory, and everything else against exportDir.
				if (item.SourcePath.Contains(@"$(BuildDir)"))
				{
					// Modules
					if ((item.SourcePath.ToLower().EndsWith(@".mod")) || (item.SourcePath.ToLower().EndsWith(@".mod1")))
					{
						isGood = DoesSourcePathExist(item, applDir);
					}
					// DLL's
					else if ((item.SourcePath.ToLower().EndsWith(@".dll")) || (item.SourcePath.ToLower().EndsWith(@".dll1")))
					{
						isGood = DoesSourcePathExist(item, buildDir);
					}
					// BAR and MIF
					else if ((item.SourcePath.ToLower().EndsWith(@".bar")) || (item.SourcePath.ToLower().EndsWith(@".mif")))
					{
						isGood = DoesSourcePathExist(item, exportDir);
					}
					else
					{
						// Default exportDir
						isGood = DoesSourcePathExist(item, exportDir);
					}
				}
				// Check if file exists at either full path, or project relative path
				else if (Path.IsPathRooted(item.SourcePath))
				{
						isGood = File.Exists(item.SourcePath);
				}
				else
				{
						isGood = File.Exists(Path.Combine(_vcProject.ProjectDirectory, item.SourcePath));
				}

				// If we are not a part of the $(BuildDir) special list, we need to check to see if file exists, and not otherwise
				if (isGood == false)
				{
					// Missing files of these six types go unflagged, whether their path is rooted,
					// relative or uses $(BuildDir). Any other missing file gets the missing-file
					// icon.
					if ((!item.SourcePath.ToLower().EndsWith(@".mod")) && 
						(!item.SourcePath.ToLower().EndsWith(@".mod1")) && 
						(!item.SourcePath.ToLower().EndsWith(@".dll")) &&
						(!item.SourcePath.ToLower().EndsWith(@".dll1")) &&
						(!item.SourcePath.ToLower().EndsWith(@".mif")) && 
						(!item.SourcePath.ToLower().EndsWith(@".bar")))
					{
						// previousNode is the file's node. With an empty destination path it is
						// the root node itself.
						previousNode.StateImageKey = TreeNodeIcons.MissingFileIcon;
					}
					// Otherwise don't show as error
				}
			}
		}

		/// <summary>
		/// Checks if the source file of a package item exists, resolving $(BuildDir) to the given directory.
		/// </summary>
		/// <param name="item">the package item to check</param>
		/// <param name="buildDir">the directory that replaces $(BuildDir)</param>
		/// <returns>true if the source file exists</returns>
		private bool DoesSourcePathExist(BrewPackageItem item, string buildDir)
		{
			if (item.SourcePath.Contains(@"$(BuildDir)"))
			{
				// Replace is case-sensitive and substitutes every occurrence of the token.
				return File.Exists(item.SourcePath.Replace(@"$(BuildDir)", buildDir));
			}

			return File.Exists(item.SourcePath);
		}

		/// <summary>
		/// Adds a node to the specified node
		/// </summary>
		/// <param name="node">the node to add to</param>
		/// <param name="key">the name of the new node to add</param>
		/// <returns>the node added</returns>
		private TreeNode AddNode(TreeNode node, string key)
		{
			// If node is null, then add to the root
			if (node == null)
			{
				// check for match already in treeview
				foreach (TreeNode tempNode in treeView1.Nodes)
				{
					// Matching is on Name, not Text, which is why new nodes are added with key as
					// both name and text. "Images" and "IMAGES" share one node, keeping the first
					// spelling.
					if (tempNode.Name.ToUpper() == key.ToUpper())
					{
						return tempNode;
					}
				}

				// Else, add the key to the treeview (as exact case)
				return treeView1.Nodes.Add(key, key);
			}

			// otherwise lets add the key to the specified node
			foreach (TreeNode tempNode in node.Nodes)
			{
				// check for match already in treeview
				if (tempNode.Name.ToUpper() == key.ToUpper())
				{
					return tempNode;
				}
			}

			// Else, add the key to the treeview (as exact case)
			return node.Nodes.Add(key, key);
		}

		//-----------------------------------------------------------------------------
		// SortTreeFiles
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Sorts the treeview files
		/// </summary>
		/// <param name="treeFiles">list of files</param>
		/// <returns>sorted list of files</returns>
		private List<string> SortTreeFiles(List<string> treeFiles)
		{
			// Sorts the given list in place with the default string comparer and returns that same
			// instance.
			treeFiles.Sort();

			return treeFiles;
		}

		//-----------------------------------------------------------------------------
		// GetAllProjectFiles
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Gets the files of a directory and all sub-directories
		/// </summary>
		/// <param name="dir">directory to get files from</param>
		/// <param name="list">list to add files into</param>
		/// <returns>a list of files</returns>
		private List<string> GetAllProjectFiles(string dir, List<string> list)
		{
			// Lower-cased once so the prefix test below ignores case.
			string projDir = _vcProject.ProjectDirectory.ToLower();
			string[] allFiles = Directory.GetFiles(dir);
			foreach (string tempFile in allFiles)
			{
				// Only get files within the project directory range
				if (tempFile.ToLower().StartsWith(projDir))
				{
					// Get only relative dir under project dir
					int projDirLength = projDir.Length;
					// Leaves a path relative to the project directory, with any leading separator
					// removed, whether or not projDir ends in one.
					string relativeDir = tempFile.Substring(projDirLength);
					if (relativeDir.StartsWith("\\"))
					{
						relativeDir = relativeDir.Substring(1);
					}

					list.Add(relativeDir);
				}
			}

			// Loop on each folder, recursively calling function
			string[] subfolders = Directory.GetDirectories(dir);
			foreach (string folder in subfolders)
			{
				// Exlcude the Package dir
				string packageDir = projDir;
				if (packageDir.EndsWith("\\"))
				{
					packageDir = packageDir + @"package"; 
				}
				else
				{
					packageDir = packageDir + @"\package"; 
				}

				// Only the "package" folder directly under the project directory is skipped. With
				// projDir "c:\proj\", "c:\proj\package" is left out but "c:\proj\src\package" is
				// searched.
				if (folder.ToLower() != packageDir.ToLower())
				{
					// The same list instance is passed down and returned, so callers get one flat
					// list.
					list = GetAllProjectFiles(folder, list);
				}
			}

			return list;
		}


		//-----------------------------------------------------------------------------
		// treeView1_AfterCollapse
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Routine to set folder icon to closed icon when a user collapses files in tree
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeView1_AfterCollapse(object sender, TreeViewEventArgs e)
		{
			// If not main root, update icon
			if (e.Node != _rootNode)
			{
				e.Node.StateImageKey = TreeNodeIcons.DirectoryClosed;
			}
		}

		//-----------------------------------------------------------------------------
		// treeView1_AfterExpand
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Routine to set folder icon to open icon when a user expands files in tree
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeView1_AfterExpand(object sender, TreeViewEventArgs e)
		{
			// If not main root, update icon
			if (e.Node != _rootNode)
			{
				e.Node.StateImageKey = TreeNodeIcons.DirectoryOpen;
			}
		}

		//-----------------------------------------------------------------------------
		// comboBoxPkg_SelectionChangeCommitted
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Selection change event, when the package is changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboBoxPkg_SelectionChangeCommitted(object sender, EventArgs e)
		{
			string packageChoice = comboBoxPkg.SelectedItem.ToString();
			// Comparison is by name. Picking the active package again changes nothing and leaves
			// the settings clean.
			if (_bmpProjSettings.PackageSettings.ActivePackage.PackageName == packageChoice)
			{
				return;
			}
			else
			{
				// find the new active package
				foreach (BrewPackage package in _bmpProjSettings.PackageSettings.Packages)
				{
					// The loop does not stop at a match. With duplicate names, the last match ends
					// up active.
					if (packageChoice == package.PackageName)
					{
						_bmpProjSettings.PackageSettings.ActivePackage = package;

						// Update active package
						ChangeActivePackage(false);
					}
				}

				// Update listbox
				UpdateListPkgListBox();
			}
		}

		//-----------------------------------------------------------------------------
		// buttonOK_Click
		//-----------------------------------------------------------------------------
		/// <summary>
		/// If the OK button is clicked and we have changes, the the project and solution settings are XML
		/// serialized.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (_buildSettingsChanged || _packageSettingsChanged || _packageSlnSettingsChanged || _runSettingsChanged)
			{
				// Check if build settings changed
				if (_buildSettingsChanged == true)
				{
					// Only do this if user elected custom build command
					if (_bmpProjSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.CustomBuildCmd)
					{
						bool bCustomBuildEmpty = false;
						bool bCustomCleanEmpty = false;
						bool bCustomBuildDirEmpty = false;
						// Get fields for build, clean and build dir, and test 
						if (string.IsNullOrEmpty(textBoxCustomBuildCmd.Text.Trim()) == true)
						{
							bCustomBuildEmpty = true;
						}

						if (string.IsNullOrEmpty(textBoxCustomCleanCmd.Text.Trim()) == true)
						{
							bCustomCleanEmpty = true;
						}

						if (string.IsNullOrEmpty(textBoxCustomBuildDir.Text.Trim()) == true)
						{
							bCustomBuildDirEmpty = true;
						}

						if ((bCustomBuildEmpty) || (bCustomCleanEmpty) || (bCustomBuildDirEmpty))
						{
							// Create message box string
							string fieldStr = "";
							if (bCustomBuildEmpty == true)
							{
								fieldStr += "\n-" + Resources.Build;
							}
				
							if (bCustomCleanEmpty == true)
							{
								fieldStr += "\n-" + Resources.Clean;
							}
				
							if (bCustomBuildDirEmpty == true)
							{
								fieldStr += "\n-" + Resources.CustomBuildDir;
							}

							MessageBox.Show(BrewProjectCommon.GetVSWindow(_buildHandler.DTE), 
								Resources.FollowingFieldsCantBeEmpty  + "\n" + fieldStr, Resources.BrewMPVSPlugin, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							// Returns before saving, so none of the pending changes are written
							// while any custom field is blank.
							return;
						}
					}

					// Delete object files if the compiler changed without a platform change
					if ((!_platformChanged) && (_compilerChanged == true))
					{
						// Delete Object files
						_buildHandler.DeleteObjectFiles(_vcProject.ProjectDirectory);
					}
				}

				// Copied before saving, so the platform branch below uses the value as it stood
				// when OK was pressed, whatever the save does to the field.
				bool platformChanged = _platformChanged;

				// Save Project and Solution settings to xml
				SaveProjectSettingsToXml();

				// A platform change deletes the object files here. The compiler-only deletion
				// above skips that case, so they are not deleted twice.
				if (platformChanged)
				{
					// Delete output files
					_buildHandler.DeleteObjectFiles(_vcProject.ProjectDirectory);

					// Check if the project is a makefile project and call accordingly
					if (!BrewProjectCommon.IsMakefileProject(_vcProject))
					{
						// Add ARM module build step to any CIF files that may be added to project since project was last built
						IVCCollection files = (IVCCollection)_vcProject.Files;
						foreach (VCFile file in files)
						{
							// The extension compare ignores case. Every .cif file in the project
							// gets the build step, not only ones added since the last build.
							if (file.Extension.ToLower() == ".cif")
							{
								_buildHandler.CreateCustomBuildStep(file, _vcProject);
							}
						}
					}
					else
					{
						// Makefile projects skip the per-file .cif step. Their Win32 build
						// commands are rewritten for the current platform instead.
						_buildHandler.UpdateWin32BuildCommands(_vcProject, _bmpProjSettings.BuildSettings.CurrentPlatform);
					}
				}
			}
		}

		//-----------------------------------------------------------------------------
		// buttonApplyPkg_Click
		//-----------------------------------------------------------------------------
		private void buttonApplyPkg_Click(object sender, EventArgs e)
		{
			// Saves only when project or solution package settings are dirty.
			if (_packageSettingsChanged || _packageSlnSettingsChanged)
			{
				SaveProjectSettingsToXml();
			}
		}

		//-----------------------------------------------------------------------------
		// buttonDiscardPkg_Click
		//-----------------------------------------------------------------------------
		private void buttonDiscardPkg_Click(object sender, EventArgs e)
		{
			Project project = (Project)_vcProject.Object;
			// Reset booleans
			_packageSettingsChanged = false;
			// Flags are cleared. Project and solution package settings are then reloaded from the
			// stored XML, and the list and tree are rebuilt from them.
			_packageSlnSettingsChanged = false;

			// Reload package files from xml
			_bmpProjSettings.PackageSettings = new BrewProjectSettings(_vcProject).PackageSettings;
			_bmpSlnSettings.PackageSettings = new BrewSolutionSettings(project.DTE.Solution).PackageSettings;

			InitializePkgListBox();

			// Update package user interface after reload
			InitializePackageDialog();
		}

		//-----------------------------------------------------------------------------
		// BrewMPTabCtrl_Deselecting
		//-----------------------------------------------------------------------------
		private void BrewMPTabCtrl_Deselecting(object sender, TabControlCancelEventArgs e)
		{
			TabControl tabControl = (TabControl)sender;
			int selectedTabIdx = tabControl.SelectedIndex;

			// Only leaving the Package tab prompts. Yes saves, No reloads packages from XML, and
			// Cancel keeps this tab selected.
			if (tabControl.TabPages[selectedTabIdx].Name == "PackageTab")
			{
				// See if there are pending package changes
				if ((_packageSettingsChanged) || (_packageSlnSettingsChanged))
				{
					DialogResult result =
						MessageBox.Show(BrewProjectCommon.GetVSWindow(_buildHandler.DTE), Resources.SaveChangesToPackages, Resources.BrewMPProperties, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				
					switch (result)
					{
						case DialogResult.Yes:
							// Call button click
							buttonApplyPkg_Click(null, null);
							break;
						case DialogResult.No:
							// Call button click
							buttonDiscardPkg_Click(null, null);
							break;
						case DialogResult.Cancel:
							e.Cancel = true;
							break;
					}
				}
			}
		}

		//-----------------------------------------------------------------------------
		// UpdateListPkgListBox
		//-----------------------------------------------------------------------------
		private void UpdateListPkgListBox()
		{
			// Needs an item selected in checkedListBoxPkgProjects. The "Name (Package)" label
			// written here is parsed back in checkedListBoxPkgProjects_SelectedIndexChanged.
			BrewPackage tempPackage = _bmpProjSettings.PackageSettings.ActivePackage;

			// Find list box index that is selected
			int selectedIndex = checkedListBoxPkgProjects.SelectedIndex;
			
			// Update package name in list box
			checkedListBoxPkgProjects.Items[selectedIndex] = _vcProject.Name + " (" + tempPackage.PackageName + ")";
		}

		//-----------------------------------------------------------------------------
		// UpdateFileInfoText
		//-----------------------------------------------------------------------------
		private void UpdateFileInfoText()
		{
			BrewPackage tempPackage = _bmpProjSettings.PackageSettings.ActivePackage;

			uint numFiles = 0;
		
			float kiloBytes = 0;
			float KILOBYTES_TO_BYTES = 1024f;
			float megabytes = 0;
			float MEGABYTES_TO_BYTES = 1024f*1024f;
			long totalSize = 0;
			string packageFile = "";

			foreach (BrewPackageItem item in tempPackage.PackageItems)
			{
				numFiles++;

				packageFile = "";

				// Both directories use the stored compiler and processor, without the
				// project-specific override that AddFilesToTreeView applies.
				string bldDir = _buildHandler.GetCurrentBuildDirectory(true, _armCompiler, _armProcessor, _vcProject);
				string modulesDir = _buildHandler.GetCurrentBuildDirectory(false, _armCompiler, _armProcessor, _vcProject);
				string arBldDir = bldDir;

				// On physical targets, items other than modules and DLLs resolve against the
				// module directory instead of the build directory.
				if (_targetType == Resources.BrewMPPhysTarget || _targetType == Resources.BREWPhysTarget)
				{
					arBldDir = modulesDir;
				}

				// Get full paths to use
				if (item.SourcePath.Contains(@"$(BuildDir)"))   // Handle special cases
				{
					if ((item.SourcePath.ToLower().EndsWith(".mod")) || (item.SourcePath.ToLower().EndsWith(".mod1")))
					{
						packageFile = item.SourcePath.Replace(@"$(BuildDir)", modulesDir);
					}
					else if ((item.SourcePath.ToLower().EndsWith(".dll")) || (item.SourcePath.ToLower().EndsWith(".dll1")))
					{
						packageFile = item.SourcePath.Replace(@"$(BuildDir)", bldDir);
					}
					else
					{
						packageFile = item.SourcePath.Replace(@"$(BuildDir)", arBldDir);
					}
				}
				else if (Path.IsPathRooted(item.SourcePath))
				{
					packageFile = item.SourcePath;
				}
				else
				{
					// Sometimes we really have a long path
					try
					{
						packageFile = Path.GetFullPath(_vcProject.ProjectDirectory + item.SourcePath);
					}
					catch (System.IO.PathTooLongException)
					{
						// Wow, nasty situation - need to go step by step through the path to find the longest valid path

						// Get path steps as array
						packageFile = _vcProject.ProjectDirectory;

						// Rebuilding the path one step at a time lets GetFullPath collapse each
						// ".." as it comes. A path whose raw text is too long can still resolve
						// this way. Empty segments are skipped.
						foreach (string step in item.SourcePath.Split(new[] {'\\'}, StringSplitOptions.RemoveEmptyEntries))
						{
							if (packageFile.EndsWith(@"\") == false)
							{
								packageFile += @"\";
							}

							packageFile = Path.GetFullPath(packageFile + step);
						}
					}
				}

				// Make sure file is there
				FileInfo fileInfo = new FileInfo(packageFile);
				// Missing files still count in numFiles but add nothing to totalSize.
				if (true == fileInfo.Exists)
				{
					totalSize += fileInfo.Length;
				}
			}
		
			// MB's
			if (totalSize >= 104857)  // 1024* 1024 * .1
			{
				// Reached at 104857 bytes or more, about 0.1 MB. For example, 209715 bytes /
				// 1048576 shows "0.20".
				megabytes = totalSize / MEGABYTES_TO_BYTES;
				labelFileInfoPkg.Text = numFiles.ToString() + Resources.FilesIncluded + " (" + megabytes.ToString("N2") + Resources.MegaBytes + ").";
			}
			// KB's
			else if (totalSize >= 102)
			{
				// 102 bytes is about 0.1 KB. For example, 2048 bytes / 1024 shows "2.00". Smaller
				// totals fall through to a raw byte count.
				kiloBytes = totalSize / KILOBYTES_TO_BYTES;
				labelFileInfoPkg.Text = numFiles.ToString() + Resources.FilesIncluded + " (" + kiloBytes.ToString("N2") + Resources.KiloBytes +").";
			}
			else
			{
				labelFileInfoPkg.Text = numFiles.ToString() + Resources.FilesIncluded + " (" + totalSize.ToString() + Resources.Bytes +").";
			}
		}

		//-----------------------------------------------------------------------------
		// toolStripMenuItemCreateNew_Click
		//-----------------------------------------------------------------------------
		private void toolStripMenuItemCreateNew_Click(object sender, EventArgs e)
		{
			List<string> packageNames = new List<string>();
			foreach (BrewPackage package in _bmpProjSettings.PackageSettings.Packages)
			{
				packageNames.Add(package.PackageName);
			}

			// call new package dialog
			NewPackageDialog dlg = new NewPackageDialog(NewPackageDialog.DialogType.NewPackage, packageNames);
			DialogResult result = DialogResult.None;
			dlg.StartPosition = FormStartPosition.CenterParent;
			result = dlg.ShowDialog();

			if (result != DialogResult.OK)
			{
				return;
			}

			// Get the new package name
			string newPackageName = dlg.PackageName;

			// Create new package, set packages settings to this package, add to combobox
			// and select to goto this package
			BrewPackage newPackage = null;
			newPackage = new BrewPackage(_vcProject);
			newPackage.PackageName = newPackageName;
			// The package is added and made active before ChangeActivePackage, which reads
			// ActivePackage. Setting SelectedIndex from code does not raise
			// SelectionChangeCommitted, so the tree is refreshed directly.
			_bmpProjSettings.PackageSettings.Packages.Add(newPackage);
			_bmpProjSettings.PackageSettings.ActivePackage = newPackage;
			int newIndex = comboBoxPkg.Items.Add(newPackageName);
			comboBoxPkg.SelectedIndex = newIndex;

			// Update active package
			ChangeActivePackage(true);

			// Update listbox
			UpdateListPkgListBox();

			// Enable remove if we have multiple packages
			if (_bmpProjSettings.PackageSettings.Packages.Count > 1)
			{
				toolStripMenuItemRemove.Enabled = true;
			}
			else
			{
				toolStripMenuItemRemove.Enabled = false;
			}
		}

		//-----------------------------------------------------------------------------
		// toolStripMenuItemDuplicate_Click
		//-----------------------------------------------------------------------------
		private void toolStripMenuItemDuplicate_Click(object sender, EventArgs e)
		{
			List<string> packageNames = new List<string>();
			foreach (BrewPackage package in _bmpProjSettings.PackageSettings.Packages)
			{
				packageNames.Add(package.PackageName);
			}

			// call new package dialog
			NewPackageDialog dlg = new NewPackageDialog(NewPackageDialog.DialogType.DuplicatePackage, packageNames);
			DialogResult result = DialogResult.None;
			BrewPackage selectedPackage = _bmpProjSettings.PackageSettings.ActivePackage;
			dlg.StartPosition = FormStartPosition.CenterParent;
			result = dlg.ShowDialog();

			if (result != DialogResult.OK)
			{
				return;
			}

			// Get the new package name
			string newPackageName = dlg.PackageName;

			// Duplicate currently selected package
			BrewPackage newPackage = null;
			// AutoAddBrewFiles is carried over. The item list starts empty and is filled below.
			newPackage = new BrewPackage(newPackageName, selectedPackage.AutoAddBrewFiles, new List<BrewPackageItem>());

			// Add all files of selected package
			foreach (BrewPackageItem childItem in selectedPackage.PackageItems)
			{
				// Each item is copied into a new BrewPackageItem, so the duplicate and the source
				// hold separate item objects.
				newPackage.PackageItems.Add(new BrewPackageItem(childItem.DisplayName, childItem.SourcePath, childItem.DestinationPath));
			}

			// Add to project settings
			_bmpProjSettings.PackageSettings.Packages.Add(newPackage);
			_bmpProjSettings.PackageSettings.ActivePackage = newPackage;
			int newIndex = comboBoxPkg.Items.Add(newPackageName);
			comboBoxPkg.SelectedIndex = newIndex;

			// Update active package
			ChangeActivePackage(true);

			// Update listbox
			UpdateListPkgListBox();

			// Enable remove if we have multiple packages
			if (_bmpProjSettings.PackageSettings.Packages.Count > 1)
			{
				toolStripMenuItemRemove.Enabled = true;
			}
			else
			{
				toolStripMenuItemRemove.Enabled = false;
			}
		}

		//-----------------------------------------------------------------------------
		// toolStripMenuItemRemove_Click
		//-----------------------------------------------------------------------------
		private void toolStripMenuItemRemove_Click(object sender, EventArgs e)
		{
			if (_bmpProjSettings.PackageSettings.Packages.Count <= 1)
			{
				// The Remove item is disabled whenever one package or fewer remains, so this is
				// reached only if that state is bypassed. Every project keeps at least one
				// package.
				throw new Exception(Resources.MustHaveOnePkgPerProj);
			}

			// Check that we want to delete this package
			BrewPackage package = _bmpProjSettings.PackageSettings.ActivePackage;
			DeletePackageDialog dlg = new DeletePackageDialog(package.PackageName);
			dlg.StartPosition = FormStartPosition.CenterParent;
			DialogResult result = dlg.ShowDialog();

			if (result != DialogResult.OK)
			{
				return;
			}

			// get another package than the one being deleted
			foreach (BrewPackage tempPkg in _bmpProjSettings.PackageSettings.Packages)
			{
				if (tempPkg != package)
				{
					// The other package is made active before the deleted one leaves the list.
					// Setting SelectedItem from code does not raise SelectionChangeCommitted, so
					// the handler is called directly to switch ActivePackage and rebuild the tree.
					comboBoxPkg.Items.Remove(comboBoxPkg.SelectedItem);
					comboBoxPkg.SelectedItem = tempPkg.PackageName;
					comboBoxPkg_SelectionChangeCommitted(null, null);
					break;
				}
			}

			// remove the package
			_bmpProjSettings.PackageSettings.Packages.Remove(package);

			// Disable remove if only one package is left
			if (_bmpProjSettings.PackageSettings.Packages.Count <= 1)
			{
				toolStripMenuItemRemove.Enabled = false;
			}
		}

		//-----------------------------------------------------------------------------
		// buttonPreviewPackages_Click
		//-----------------------------------------------------------------------------
		private void buttonPreviewPackages_Click(object sender, EventArgs e)
		{
			PreviewPackageDialog dlg = new PreviewPackageDialog(_vcProject, _bmpProjSettings, _bmpSlnSettings, _appletDir);
			dlg.ShowDialog();
		}

		//-----------------------------------------------------------------------------
		// checkedListBoxPkgProjects_SelectedIndexChanged
		//-----------------------------------------------------------------------------
		private void checkedListBoxPkgProjects_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_listBoxPkgSelected == false)
			{
				return;
			}

			// The flag is cleared before anything below changes the selection. The reselect on
			// Cancel then re-enters this handler and returns at once instead of prompting again.
			_listBoxPkgSelected = false;

			if (_packageSettingsChanged)
			{
				DialogResult result =
					MessageBox.Show(BrewProjectCommon.GetVSWindow(_buildHandler.DTE), string.Format(Resources.SavePackagePropertiesFor, _vcProject.Name), Resources.BrewMPProperties, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
			
				// If hit cancel, then return to old project
				if (result == DialogResult.Cancel)
				{
					// Rebuilds the "Name (Package)" label that UpdateListPkgListBox writes, so the
					// previous entry can be found by its text and selected again.
					string oldProjName = _vcProject.Name + " (" + _bmpProjSettings.PackageSettings.ActivePackage.PackageName + ")";
					int oldIndex = checkedListBoxPkgProjects.Items.IndexOf(oldProjName);
					checkedListBoxPkgProjects.SelectedItem = checkedListBoxPkgProjects.Items[oldIndex];
					return;
				}
				else if (result == DialogResult.Yes)
				{
					// Apply package changes
					SaveProjectSettingsToXml();
				}
				else if (result == DialogResult.No)
				{
					_packageSettingsChanged = false;

					// reload project settings
					_bmpProjSettings = new BrewProjectSettings(_vcProject);
				}
			}

			// Get project project
			Project project = (Project)this._vcProject.Object;

			// get the new selected project item
			string newProjectName = checkedListBoxPkgProjects.SelectedItem.ToString();
			// Drops the " (Package)" suffix. LastIndexOf keeps a project name that itself contains
			// " (" intact, e.g. "App (x) (Default)" gives "App (x)".
			newProjectName = newProjectName.Substring(0, newProjectName.LastIndexOf(" ("));

			// Switch to the new project
			foreach (Project sProj in project.DTE.Solution.Projects)
			{
				if (sProj.Name == newProjectName)
				{
					this._vcProject = (VCProject)sProj.Object;
					// Update project settings
					this._bmpProjSettings = new BrewProjectSettings(_vcProject);
					// Update package dialog with new project settings
					InitializePackageDialog();
					break;
				}
			}
		}

		//-----------------------------------------------------------------------------
		// GetCheckedListBoxCursorItem
		//-----------------------------------------------------------------------------
		private int GetCheckedListBoxCursorItem(MouseEventArgs eventArgs)
		{
			// Hit-tests each item's rectangle against the mouse position. Returns -1 when the
			// point is over no item.
			for (int ii = 0; ii < checkedListBoxPkgProjects.Items.Count; ii++)
			{
				Point point = eventArgs.Location;
				Rectangle rectangle = checkedListBoxPkgProjects.GetItemRectangle(ii);
				if (rectangle.Contains(point))
				{
					return ii;
				}
			}

			// If we don't find point item, then return invalid index
			return -1;
		}
	}
}
