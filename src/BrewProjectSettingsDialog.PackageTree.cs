/*
 * Keeps the package page of the BREW project settings form in step with the active package's item
 * list. The tree view mirrors that list: nodes whose state image is DirectoryOpen or
 * DirectoryClosed are folders, and any other node stands for the BrewPackageItem whose
 * DestinationPath equals the node's path, compared case-insensitively. The add, remove, rename,
 * drag-drop and edit handlers change the tree and PackageItems together, then set
 * _packageSettingsChanged. The checked list box of projects to install writes to the
 * solution-level settings and sets _packageSlnSettingsChanged, using _listBoxPkgSelected so that
 * only check changes that follow a mouse press are recorded.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.VCProjectEngine;
using EnvDTE;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using VCLangPropTuple = System.Tuple<Microsoft.VisualStudio.VCProjectEngine.VCConfiguration, Microsoft.VisualStudio.Shell.Interop.IVsHierarchy, System.Collections.Generic.List<System.Tuple<Microsoft.VisualStudio.VCProjectEngine.VCFileConfiguration, Microsoft.VisualStudio.VCProjectEngine.VCCLCompilerTool>>>;

namespace Talvavan.BREWMPVsPkg
{
    public partial class BrewProjectSettingsDialog : System.Windows.Forms.Form
    {
        #region eventHandlers

        /// <summary>
        /// A right-click on a project opens the installation dialog for it, and OK writes the
        /// chosen location back into the project's package settings. Any mouse press, whatever the
        /// button, arms _listBoxPkgSelected so that the ItemCheck raised by the same click is
        /// processed.
        /// </summary>
        private void checkedListBoxPkgProjects_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // GetCheckedListBoxCursorItem returns -1 when the cursor is not over an item, and
                // then nothing is opened.
                int index = GetCheckedListBoxCursorItem(e);
                if (index != -1)
                {
                    this._listBoxPkgSelected = true;
                    // Selecting the clicked item lets the user see which project the dialog refers
                    // to.
                    this.checkedListBoxPkgProjects.SelectedIndex = index;

                    string name = this.checkedListBoxPkgProjects.Items[index].ToString();
                    // The project name is the item text before the first "(", trimmed; for
                    // example, text "App (x)" gives "App".
                    name = name.Substring(0, name.IndexOf("(")).Trim();
                    PackageInstallationDialog dlg = new PackageInstallationDialog(name, _bmpProjSettings.PackageSettings.InstallLocation);
                    dlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    System.Windows.Forms.DialogResult res = dlg.ShowDialog();
                    if (res == System.Windows.Forms.DialogResult.OK)
                    {
                        _bmpProjSettings.PackageSettings.InstallLocation = dlg.InstallLocation;
                        this._packageSettingsChanged = true;
                    }
                    // The dialog is disposed whether or not the user accepted it.
                    dlg.Dispose();
                }

            }
           // This is set again outside the right-button branch so that left clicks arm the flag as
           // well.
           this._listBoxPkgSelected = true;
        }

        /// <summary>
        /// Adds the project to ProjectsToInstall or removes it from that list when its box is
        /// checked or cleared. An Indeterminate new value changes nothing.
        /// </summary>
        private void checkedListBoxPkgProjects_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            // A check change with no mouse press since the last one, such as one set from code, is
            // ignored. Processing one disarms the flag, so each press lets through at most one
            // change.
            if (!this._listBoxPkgSelected)
                return;   // to avoid the configuration to rebuild when nothing really changed
            else
                this._listBoxPkgSelected = false;


            this._packageSlnSettingsChanged = true;

						// The name is taken the same way as in the MouseDown handler: the text
						// before "(" with spaces trimmed.
						string name = this.checkedListBoxPkgProjects.Items[e.Index].ToString();
						name = name.Substring(0, name.IndexOf("("));
						name = name.Trim();
            if (e.NewValue == System.Windows.Forms.CheckState.Checked)
            {

							
								this._bmpSlnSettings.PackageSettings.ProjectsToInstall.Add(name);
            }
            else if (e.NewValue == System.Windows.Forms.CheckState.Unchecked)
            {
							
							this._bmpSlnSettings.PackageSettings.ProjectsToInstall.Remove(name);

            }

        }



        /// <summary>
        /// The Checked value is copied straight into the active package. CheckedChanged also fires
        /// when Checked is set from code, so the changed flag goes up then too.
        /// </summary>
        private void checkBoxAutoAddBMPFiles_CheckedChanged(object sender, EventArgs e)
        {
            this._bmpProjSettings.PackageSettings.ActivePackage.AutoAddBrewFiles =
                    this.checkBoxAutoAddBMPFiles.Checked;
            this._packageSettingsChanged = true;
        }


        #endregion


        #region New Tree view for Package Add/Remoove

        /// <summary>
        /// A node counts as a folder only through its state image key. Clearing that key, as
        /// toolStripButtonEdit_Click does for files, keeps a node a file.
        /// </summary>
        private bool IsFolderNode(TreeNode node)
        {
            if (node.StateImageKey == TreeNodeIcons.DirectoryOpen ||
               node.StateImageKey == TreeNodeIcons.DirectoryClosed)
                return true;
            return false;
        }

        /// <summary>
        /// Builds the destination path of a node from TreeNode.FullPath, which joins the Text of
        /// the node and its ancestors with the tree's path separator. Name is not used.
        /// </summary>
        public string GetNodePath(TreeNode node)
        {
            // When FullPath begins with two backslashes, all leading and trailing backslashes are
            // trimmed, so "\\Dir\file" becomes "Dir\file". Any other path is returned unchanged.
            if (node.FullPath.StartsWith("\\\\"))
            {

                return node.FullPath.Trim('\\');
            }
            else
            {

                return node.FullPath;
            }
        }

        /// <summary>
        /// Removes the selected node and its package items. A folder takes every item whose
        /// destination lies below it; a file takes the first item whose destination equals its
        /// path.
        /// </summary>
        private void buttonRemovePkgFile_Click(object sender, EventArgs e)
        {
            TreeNode node = this.treeView1.SelectedNode;

            if (node != null)
            {
                // Remove all associated items from the package
                if (IsFolderNode(node))
                {
                    List<BrewPackageItem> pkgList = _bmpProjSettings.PackageSettings.ActivePackage.PackageItems;
                    // Matches are gathered into a separate list first, because removing from
                    // pkgList while enumerating it would throw.
                    List<BrewPackageItem> itemsToRemove = new List<BrewPackageItem>();
                    foreach (BrewPackageItem item in pkgList)
                    {
                        // The trailing "\" limits matches to entries inside the folder. For folder
                        // "Res", "res\a.png" matches, but "Resources\a.png" does not.
                        if (item.DestinationPath.ToLower().StartsWith(GetNodePath(node).ToLower() + "\\"))
                            itemsToRemove.Add(item);
                    }

                    foreach(BrewPackageItem item in itemsToRemove)
                    {
                        _bmpProjSettings.PackageSettings.ActivePackage.PackageItems.Remove(item);
                    }
                    node.Remove();
                }
                else
                {
                    // not a folder, check if in list, remove the item if it's not a folder
                    List<BrewPackageItem> packageItems = _bmpProjSettings.PackageSettings.ActivePackage.PackageItems;

                    foreach (BrewPackageItem item in packageItems)
                    {
                        if(item.DestinationPath.ToLower() == GetNodePath(node).ToLower())
                        {
                            this._bmpProjSettings.PackageSettings.ActivePackage.PackageItems.Remove(item);
                            // The loop stops after the first removal. Going on enumerating the
                            // list after it has changed would throw, so duplicate destinations
                            // lose only one item per click.
                            break;
                        }
                    }
                    node.Remove();
					
                }
            }
            UpdateFileInfoText();

        }

        /// <summary>
        /// Creates a folder node that is named uniquely and starts label editing on it. It goes
        /// under the selection if that is a folder or the root, beside the selection if that is a
        /// file, and at the top level when nothing is selected.
        /// </summary>
        private void buttonNewFolderPkg_Click(object sender, EventArgs e)
        {
            TreeNode node = this.treeView1.SelectedNode;
            if(node != null)
            {
                if(this.IsFolderNode(node) || (node == this._rootNode))
                {
                    string name = this.GetUniqueNodeName(node, Resources.NewFolderName);


                    // Add(key, text) sets both Name and Text. The uniqueness checks compare Name,
                    // while paths are built from Text.
                    TreeNode newNode = node.Nodes.Add(name, name);
                    newNode.StateImageKey = TreeNodeIcons.DirectoryClosed;
                    // Selecting the new node raises AfterSelect, which turns LabelEdit on for
                    // non-root nodes. BeginEdit needs LabelEdit on, so selection has to come
                    // first.
                    this.treeView1.SelectedNode = newNode;

					
                    // When the edit is committed, treeView1_AfterLabelEdit checks that the name is
                    // unique and renames any package paths.
                    this.treeView1.SelectedNode.BeginEdit();
                }
                else
                {
                    // A file cannot hold children, so the folder is created in the file's parent.
                    node = node.Parent;
					string name = this.GetUniqueNodeName(node, Resources.NewFolderName);
					TreeNode newNode = node.Nodes.Add(name, name);
					newNode.StateImageKey = TreeNodeIcons.DirectoryClosed;
					this.treeView1.SelectedNode = newNode;

					
					this.treeView1.SelectedNode.BeginEdit();

                }
            }
            else
            {
                string name = this.GetUniqueNodeName(null, Resources.NewFolderName);
				// A TreeNode built from text alone has an empty Name, so later name comparisons
				// against this top-level node see "".
				int nodeIndex = this.treeView1.Nodes.Add(new TreeNode(name));
                this.treeView1.Nodes[nodeIndex].StateImageKey = TreeNodeIcons.DirectoryClosed;
                this.treeView1.SelectedNode = this.treeView1.Nodes[nodeIndex];

				this.treeView1.SelectedNode.BeginEdit();


            }
        }

        /// <summary>
        /// Returns baseName if no child of node (or top-level node when node is null) has that
        /// Name, ignoring case. Otherwise it hands off to the numbered overload.
        /// </summary>
        private string GetUniqueNodeName(TreeNode node, string baseName)
        {
            string uniqueName = baseName;
            int uniqueID = 1;
            
            if(node != null)
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    if (childNode.Name.ToLower() == uniqueName.ToLower())
                    {
                        // The first collision starts numbering at 1. The unchanged baseName is
                        // passed, so the suffix is built fresh rather than added on.
                        return GetUniqueNodeName(node, baseName, uniqueID);
                    }
                }
            }
            else
            {
                foreach (TreeNode childNode in treeView1.Nodes)
                {
					if (childNode.Name.ToLower() == uniqueName.ToLower())
					{
						return GetUniqueNodeName(node, baseName, uniqueID);
					}
                }

            }
            
            return uniqueName;

        }

        /// <summary>
        /// Tries baseName[uniqueID], then higher numbers until no sibling Name matches. For
        /// example, with children "X" and "x[1]", the result for base "X" is "X[2]".
        /// </summary>
        private string GetUniqueNodeName(TreeNode node, string baseName, int uniqueID)
        {
            string uniqueName = baseName + "[" + uniqueID.ToString() + "]";

			if (node != null)
			{
				foreach (TreeNode childNode in node.Nodes)
				{
					if (childNode.Name.ToLower() == uniqueName.ToLower())
					{
						return this.GetUniqueNodeName(node, baseName, uniqueID + 1);
					}
				}
			}
			else
			{
				foreach (TreeNode childNode in treeView1.Nodes)
				{
					if (childNode.Name.ToLower() == uniqueName.ToLower())
					{
						return this.GetUniqueNodeName(node, baseName, uniqueID + 1);
					}
				}

			}
            return uniqueName;
        }

        /// <summary>
        /// Reports whether any child of parentNode has this Name, ignoring case. A null parent has
        /// no children to check, so every name is reported unique.
        /// </summary>
        private bool IsUniqueName(string name, TreeNode parentNode)
        {
            
            if (parentNode != null)
            {
                foreach (TreeNode childNode in parentNode.Nodes)
                {
                    if (name.ToLower() == childNode.Name.ToLower())
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks a rename or an existing node against its siblings' Names, skipping the node
        /// itself. The name tested is label if one is given, else Name, else Text when Name is
        /// empty. A node without a parent is always unique.
        /// </summary>
        private bool IsUniqueName(TreeNode node, string label)
        {

            // Check all the current nodes for duplicated names
            string nameToTest = node.Name;
            if (nameToTest == "")
                nameToTest = node.Text;

            if (label != null)
                nameToTest = label;


            if (node.Parent != null)
            {
                TreeNode pNode = node.Parent;
                foreach (TreeNode nd in pNode.Nodes)
                {
                    if ((nd != node))
                    {
                        if(nameToTest.ToLower() == nd.Name.ToLower())
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Applies a committed label edit to the package. e.Label is null when the edit ended
        /// without a change, and then nothing happens. A name used by a sibling cancels the edit,
        /// and the old text comes back.
        /// </summary>
        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if(e.Label != null)
            {
                if(IsUniqueName(e.Node, e.Label))
                {
                    // Renaming to the same text, case included, leaves the package untouched.
                    if(e.Node.Name != e.Label)
                    {
                        // update the package
                        if (this.IsFolderNode(e.Node))
                        {
                            List<BrewPackageItem> pkgList = _bmpProjSettings.PackageSettings.ActivePackage.PackageItems;
                            
                                    // Check if a package item was in this folder, if so update the destination path
                            string oldPath = GetNodePath(e.Node);
                            // Name and Text are set here, ahead of the tree's own update, so that
                            // newPath already holds the new label and later uniqueness checks see
                            // the new Name.
                            e.Node.Name = e.Label;
                            e.Node.Text = e.Label;

                            string newPath = GetNodePath(e.Node);
                            foreach (BrewPackageItem item in pkgList)
                            {
                                if (item.DestinationPath.ToLower().StartsWith(oldPath.ToLower() + "\\"))
                                {
                                    string oldDest = item.DestinationPath;
                                    // Only the matched prefix is replaced and the rest is kept.
                                    // With oldPath "A\B" and newPath "A\C", "a\b\f.txt" becomes
                                    // "A\C\f.txt".
                                    item.DestinationPath = newPath + oldDest.Substring(oldPath.Length);
                                }
                            }

                        }
                        else
                        {
                            // Check if a package item was in this folder, if so update the destination path
                            
                            List<BrewPackageItem> pkgList = _bmpProjSettings.PackageSettings.ActivePackage.PackageItems;
                            // For a file, the node and its item are renamed only when an item
                            // matches the node's current path. DisplayName follows the new label,
                            // and the destination is rebuilt from the node's new position.
                            foreach (BrewPackageItem item in pkgList)
                            {
                                if (item.DestinationPath.ToLower() == GetNodePath(e.Node).ToLower())
                                {
                                    e.Node.Name = e.Label;
                                    e.Node.Text = e.Label;

                                    item.DisplayName = e.Label;
                                    item.DestinationPath = GetNodePath(e.Node);
                                }
                            }
                        }
                        this._packageSettingsChanged = true;
                    }
                }
                else
                {
                    e.CancelEdit = true;
                }


            }
        }

        /// <summary>
        /// Accepts the drop with whatever effect the source offers. treeView1_ItemDrag offers only
        /// Move.
        /// </summary>
        private void treeView1_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.AllowedEffect;
        }

        private void treeView1_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {

			// Drag coordinates are in screen space and must be converted before hit-testing.
			// Selecting the node under the cursor shows the drop target and also raises
			// AfterSelect.
			System.Drawing.Point ptScreen = new System.Drawing.Point(e.X, e.Y);
			System.Drawing.Point ptTreeView = this.treeView1.PointToClient(ptScreen);
			this.treeView1.SelectedNode = this.treeView1.GetNodeAt(ptTreeView);

        }

        /// <summary>
        /// Returns true when ancestorNode appears anywhere above node. For the chain A &gt; B &gt;
        /// C, ContainsNode(A, C) checks C's parent B, then B's parent A, and returns true.
        /// </summary>
        private bool ContainsNode(TreeNode ancestorNode, TreeNode node)
        {

            //check all the parents to check if not moving into a child (will delete from tree structure, but not update the package items)
            if (node.Parent == null)
                return false;

            if (node.Parent.Equals(ancestorNode))
                return true;

            return ContainsNode(ancestorNode, node.Parent);

        }

        private void treeView1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {

			System.Drawing.Point ptScreen = new System.Drawing.Point(e.X, e.Y);
			System.Drawing.Point ptTreeView = this.treeView1.PointToClient(ptScreen);
			TreeNode destNode = this.treeView1.GetNodeAt(ptTreeView);
            // The dragged node arrives as the data object that treeView1_ItemDrag passed to
            // DoDragDrop.
            TreeNode sourceNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

            // A drop is refused when it is missing a source or target, lands on the source itself,
            // or lands inside the source's own subtree. Moving a folder into its descendant would
            // detach the whole branch.
            if ( (sourceNode != null) && (destNode != null) && (!sourceNode.Equals(destNode)) && (!ContainsNode(sourceNode, destNode)) )
            {
                // Dropping onto a file targets that file's folder. A top-level file has no parent
                // and stays the target.
                if (!IsFolderNode(destNode))
                    if (destNode.Parent != null)
                        destNode = destNode.Parent;

                if (e.Effect == DragDropEffects.Move)
                {
                    // it's a move, not a copy
                    
                    // Move Folder Node, then all files in that folder, if not a folder, then a file, check if a good dest, then update 
                    if (IsFolderNode(sourceNode))
                    {
                        if (this.MoveFolderNode(sourceNode, destNode))
                        {
                            this._packageSettingsChanged = true;
                        }
                    }
                    else // not a folder
                    {
                        // The item is looked up before the node moves, because its path still
                        // matches the node's old location.
                        BrewPackageItem itemToMove = GetPackageItemFromTree(sourceNode);

                        if(itemToMove != null)
                        {
                            // The move is skipped when the target already has a child whose Name
                            // equals the item's DisplayName.
                            if(IsUniqueName(itemToMove.DisplayName, destNode))
                            {
                                sourceNode.Remove();

                                int nodeIndex = destNode.Nodes.Add(sourceNode);

                                // The destination is recomputed from the node's new place, for
                                // example "Dir\f.txt" moved to "Other" becomes "Other\f.txt".
                                itemToMove.DestinationPath = GetNodePath(destNode.Nodes[nodeIndex]);

                                this._packageSettingsChanged = true;
                            }
                        }
                        
                    }
                }  // move
                // The target is expanded even when nothing was moved.
                destNode.Expand();
            }
        }

        /// <summary>
        /// Rewrites destination paths for node and everything below it, moving them from oldPath to
        /// newPath. It matches items through node Text, not through the node's current FullPath, so
        /// it can run after the node has already been re-parented.
        /// </summary>
        private void UpdatePackageItemDestPath(TreeNode node, string oldPath, string newPath)
        {
            List<BrewPackageItem> itemList = _bmpProjSettings.PackageSettings.ActivePackage.PackageItems;

            // normalize paths to end with the path separator
            if (!oldPath.EndsWith(treeView1.PathSeparator))
                oldPath += treeView1.PathSeparator;
            // Both prefixes end with the separator, so adding a child's Text gives a full path.
            if (!newPath.EndsWith(treeView1.PathSeparator))
                newPath += treeView1.PathSeparator;

            if (IsFolderNode(node))
            {
                // Going into a subfolder adds its Text to both prefixes. With "A\B\" and "C\B\",
                // subfolder D gives "A\B\D\" and "C\B\D\".
                oldPath = oldPath + node.Text + treeView1.PathSeparator;
                newPath = newPath + node.Text + treeView1.PathSeparator;
                foreach (TreeNode subNode in node.Nodes)
                {
                    UpdatePackageItemDestPath(subNode, oldPath, newPath);
                }
            }
            else
            {
                // Not a folder, update the path
                foreach (BrewPackageItem item in itemList)
                {
                    // For file f under those prefixes, an item "a\b\f" matches "A\B\" + "f" and
                    // becomes "C\B\f". Only the first matching item is changed.
                    if(item.DestinationPath.ToLower() == (oldPath.ToLower() + node.Text.ToLower()))
                    {
                        item.DestinationPath = newPath + node.Text;
                        break;
                    }
                }
            }

        }



        /// <summary>
        /// Moves a folder node under parentNode and rewrites the package paths inside it. It
        /// returns false, and changes nothing, when parentNode already has a child named like the
        /// folder's Text.
        /// </summary>
        private bool MoveFolderNode(TreeNode folderNodeToMove, TreeNode parentNode)
        {
            bool nodeDropped = false;
            
            // first check if there is no duplicated name in the destination
            string oldPath = GetNodePath(folderNodeToMove);
            string newPath = GetNodePath(parentNode) + treeView1.PathSeparator + folderNodeToMove.Text;
            // An empty parent path yields "\B", and trimming turns it into "B".
            if (newPath.StartsWith(@"\"))
                newPath = newPath.Trim('\\');
            if (IsUniqueName(folderNodeToMove.Text, parentNode))
            {
                folderNodeToMove.Remove();
                parentNode.Nodes.Add(folderNodeToMove);

                // Only the children are passed on, each with the folder's own old and new path as
                // prefixes. The folder holds no item of its own.
                foreach (TreeNode node in folderNodeToMove.Nodes)
                {
                    UpdatePackageItemDestPath(node, oldPath, newPath);
                }
                nodeDropped = true;
            }


            return nodeDropped;

        }

        /// <summary>
        /// Returns the first item whose destination equals the node's path, ignoring case. It
        /// returns null when none matches, which is the case for folder nodes.
        /// </summary>
        private BrewPackageItem GetPackageItemFromTree(TreeNode node)
        {
            List<BrewPackageItem> itemList = _bmpProjSettings.PackageSettings.ActivePackage.PackageItems;

            string pathToSearch = GetNodePath(node);
            BrewPackageItem selectedItem = null;
            foreach (BrewPackageItem item in itemList)
            {
                if (item.DestinationPath.ToLower() == pathToSearch.ToLower())
                {
                    selectedItem = item;
                    break;
                }
            }
            return selectedItem;
        }

        private void treeView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only left-button drags start a move. An exception raised during DoDragDrop is caught
            // and not reported.
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    TreeNode node = (TreeNode)e.Item;

                    this.treeView1.DoDragDrop(e.Item, DragDropEffects.Move);
                }
                catch (Exception exc)
                {
                    string exceptionMessage = exc.Message;
                }
            }

        }

        /// <summary>
        /// The root cannot be renamed or removed and cannot receive files. Editing the source
        /// location is offered only for file nodes.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == _rootNode)
            {
                this.addFileToolStripMenuItem.Enabled = false;
                this.toolStripButtonRemove.Enabled = false;
                this.treeView1.LabelEdit = false;
                this.toolStripButtonEdit.Enabled = false;
            }
            else
            {
                this.addFileToolStripMenuItem.Enabled = true;
                this.toolStripButtonRemove.Enabled = true;
                this.treeView1.LabelEdit = true;
                this.toolStripButtonEdit.Enabled = !this.IsFolderNode(e.Node);
            }

        }

        /// <summary>
        /// Works the same way as buttonNewFolderPkg_Click: the new folder goes under a selected
        /// folder or the root, beside a selected file, or at the top level, and its label is opened
        /// for editing.
        /// </summary>
        private void toolStripButtonNewFolder_Click(object sender, EventArgs e)
        {
            TreeNode node = this.treeView1.SelectedNode;
            if (node != null)
            {
                if (this.IsFolderNode(node) || (node == this._rootNode))
                {
                    string name = this.GetUniqueNodeName(node, Resources.NewFolderName);


                    TreeNode newNode = node.Nodes.Add(name, name);
                    newNode.StateImageKey = TreeNodeIcons.DirectoryClosed;
                    this.treeView1.SelectedNode = newNode;

                    this.treeView1.SelectedNode.BeginEdit();
                }
                else
                {
                    node = node.Parent;
                    string name = this.GetUniqueNodeName(node, Resources.NewFolderName);
                    TreeNode newNode = node.Nodes.Add(name, name);
                    newNode.StateImageKey = TreeNodeIcons.DirectoryClosed;
                    this.treeView1.SelectedNode = newNode;

                    this.treeView1.SelectedNode.BeginEdit();

                }
            }
            else
            {
                string name = this.GetUniqueNodeName(null, Resources.NewFolderName);
                int nodeIndex = this.treeView1.Nodes.Add(new TreeNode(name));
                this.treeView1.Nodes[nodeIndex].StateImageKey = TreeNodeIcons.DirectoryClosed;
                this.treeView1.SelectedNode = this.treeView1.Nodes[nodeIndex];

                this.treeView1.SelectedNode.BeginEdit();
            }
        }

        /// <summary>
        /// Adds the chosen files as package items under the selected folder, or under the parent of
        /// a selected file. With no selection, or with the root selected, only an error is shown.
        /// Files inside the project's "package" folder are refused and listed in a warning.
        /// </summary>
        private void addFileToolStripMenuItem_Click(object sender, EventArgs e)
        {

            OpenFileDialog dlg = new OpenFileDialog();

            List<string> filesNotAdded = new List<string>();
            bool filesNotAddedFlag = false;
            dlg.Multiselect = true;
            dlg.Title = Resources.AddFiles;
            dlg.InitialDirectory = _vcProject.ProjectDirectory;
            dlg.Filter = Resources.AllFilesFilter;
            DialogResult result = dlg.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                TreeNode node = this.treeView1.SelectedNode;
                if (node != null && node != _rootNode)
                {
                    foreach (string file in dlg.FileNames)
                    {
                        // determine destnode
                        if (!IsFolderNode(node))
                        {
                            // After the first file, node is already a folder, so later files go to
                            // the same place.
                            node = node.Parent;
                        }

                        // Check if file is located inside the package folder, don't add those ones, separate dialog for that one
                         
                        if (Path.GetFullPath(file).ToLower().StartsWith(_vcProject.ProjectDirectory.ToLower() + "package\\"))
                        {
                            filesNotAddedFlag = true;
                            filesNotAdded.Add(file);
                            
                        }
                        else
                        {
                            string fileName = Path.GetFileName(file);

                            if (!IsUniqueName(Path.GetFileName(file), node))
                            {
                                // A clash gets a numbered name, so "a.txt" becomes "a.txt[1]", and
                                // the item's DisplayName uses that name too.
                                fileName = this.GetUniqueNodeName(node, fileName);
                                
                            }

                            TreeNode newNode = node.Nodes.Add(fileName, fileName);

                            string relativePath = BrewProjectCommon.GetRelativePath(_vcProject.ProjectDirectory, file);
                            // A relative path like ".\res\a.txt" is stored as "res\a.txt".
                            if (relativePath.StartsWith(@".\")) relativePath = relativePath.Substring(2);

                            _bmpProjSettings.PackageSettings.ActivePackage.PackageItems.Add(new BrewPackageItem(fileName, relativePath, GetNodePath(newNode)));
                            
                            this._packageSettingsChanged = true;
                        }


                    }

                    if (filesNotAddedFlag) // one of the files could not be added, show popup and list files
                    {
                        string message = Resources.PackageSrcFilesNotAllowed;
                        foreach (string fileNotAdded in filesNotAdded)
                        {
                            message += fileNotAdded + "\n";

                        }
                        System.Windows.Forms.MessageBox.Show(BrewProjectCommon.GetVSWindow(this._buildHandler.DTE), message, Resources.Warning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(BrewProjectCommon.GetVSWindow(this._buildHandler.DTE), Resources.E_UnableToAddFilesOutsideDir, Resources.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                // The file summary is refreshed after any accepted file dialog, even when nothing
                // was added.
                this.UpdateFileInfoText();
            }
        }

        /// <summary>
        /// Removes the selected node and its package items, as buttonRemovePkgFile_Click does. Here
        /// a folder's items are chosen by the directory part of their destination, and the changed
        /// flag is set even when nothing was selected.
        /// </summary>
        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            TreeNode node = this.treeView1.SelectedNode;

            if (node != null)
            {
                // Remove all associated items from the package
                if (IsFolderNode(node))
                {
                    List<BrewPackageItem> pkgList = _bmpProjSettings.PackageSettings.ActivePackage.PackageItems;
                    List<BrewPackageItem> itemsToRemove = new List<BrewPackageItem>();
                    foreach (BrewPackageItem item in pkgList)
                    {
                        // The directory part is the text before the last backslash, so "A\B\f"
                        // gives "A\B". With no backslash, Math.Max keeps the length at 0 and the
                        // directory is "".
                        string itemDirectory = item.DestinationPath.Substring(0, Math.Max(0, item.DestinationPath.LastIndexOf('\\')));
                        // With a trailing "\" on both sides, "a\b\" starts with "a\" and falls
                        // under folder A. A top-level item's "\" never matches.
                        if ((itemDirectory + "\\").ToLower().StartsWith(GetNodePath(node).ToLower() + "\\"))
                            itemsToRemove.Add(item);
                    }

                    foreach (BrewPackageItem item in itemsToRemove)
                    {
                        _bmpProjSettings.PackageSettings.ActivePackage.PackageItems.Remove(item);
                    }
                    node.Remove();
                }
                else
                {
                    // not a folder, check if in list, remove the item if it's not a folder
                    List<BrewPackageItem> packageItems = _bmpProjSettings.PackageSettings.ActivePackage.PackageItems;

                    foreach (BrewPackageItem item in packageItems)
                    {
                        if (item.DestinationPath.ToLower() == GetNodePath(node).ToLower())
                        {
                            this._bmpProjSettings.PackageSettings.ActivePackage.PackageItems.Remove(item);
                            break;
                        }
                    }
                    node.Remove();

                }
            }
            _packageSettingsChanged = true;
            UpdateFileInfoText();


        }

        /// <summary>
        /// Imports every file of a chosen folder. The folder is recreated, by its last name
        /// segment, under the target node with its subfolder structure, and one package item is
        /// added per file. Duplicate items are skipped, and a path that is too long rolls the whole
        /// import back.
        /// </summary>
        private void addFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.SelectedPath = _vcProject.ProjectDirectory;
            dlg.ShowNewFolderButton = false;
            DialogResult result = dlg.ShowDialog();

            System.Windows.Forms.Cursor saveCursor = this.treeView1.Cursor;



            if (result == DialogResult.OK)
            {
                // This copy of the item list is what the PathTooLongException handler restores.
                List<BrewPackageItem> originalItems = new List<BrewPackageItem>(_bmpProjSettings.PackageSettings.ActivePackage.PackageItems);

                try
                {
                    this.treeView1.Cursor = Cursors.WaitCursor;

                    // The target is the selected folder, the parent of a selected file, or the
                    // root when there is nothing better.
                    TreeNode node = this.treeView1.SelectedNode;
                    if (node == null)
                        node = _rootNode;
                    else if (!IsFolderNode(node))
                    {
                        node = node.Parent;
                        if (node == null)
                            node = _rootNode;
                    }

                    string selectedPath = dlg.SelectedPath.Replace("/", "\\");
                    string selectedDirectory = selectedPath;
                    ArrayList filesForPkg = new ArrayList();

                    // The project's "package" folder and anything below it are refused. Like the
                    // file check, this relies on ProjectDirectory ending with a separator.
                    if (selectedPath.ToLower() == (_vcProject.ProjectDirectory.ToLower() + "package") ||
                         selectedPath.ToLower().StartsWith(_vcProject.ProjectDirectory.ToLower() + "package\\"))
                    {

                        System.Windows.Forms.MessageBox.Show(BrewProjectCommon.GetVSWindow(this._buildHandler.DTE), Resources.PackageSrcFolderNotAllowed, Resources.Warning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        // Early returns skip the final cursor reset, so each one restores the
                        // cursor itself.
                        this.treeView1.Cursor = saveCursor;
                        return;
                    }

                    // BrewProjectCommon.GetAllFiles fills filesForPkg with the files found under
                    // the selected path.
                    filesForPkg = BrewProjectCommon.GetAllFiles(dlg.SelectedPath, filesForPkg);

                    if (selectedDirectory.EndsWith(@"\"))
                        selectedDirectory = selectedDirectory.Substring(0, (selectedDirectory.Length - 1));
                    if (selectedPath.EndsWith(@"\"))
                        selectedPath = selectedPath.Substring(0, (selectedPath.Length - 1));

                    // Only the last segment is kept as the folder name, so "C:\proj\res" gives
                    // "res".
                    if (selectedDirectory.Contains(@"\"))
                        selectedDirectory = selectedDirectory.Substring(selectedPath.LastIndexOf(@"\") + 1);
                   
                    // The name clash is checked against the target's children. Accepting takes a
                    // numbered name such as "res[1]", and refusing cancels the import.
                    if (!IsUniqueName(selectedDirectory, node))
                    {
		                string uniqueName = GetUniqueNodeName(node, selectedDirectory);
                        DialogResult msgresult = System.Windows.Forms.MessageBox.Show(BrewProjectCommon.GetVSWindow(this._buildHandler.DTE), "The folder \"" + selectedDirectory + "\" already exists, would you like to rename to \"" + uniqueName + "\"?", "Folder already exists", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information);
                        if (msgresult == DialogResult.Yes)
                            selectedDirectory= uniqueName;
                        else
                        {
                            this.treeView1.Cursor = saveCursor;
                            return;
                        }
                    }

                  
                    foreach (string filePath in filesForPkg)
                    {
                        string absFilePath = filePath;
                        string relFilePath = absFilePath;
                        // The selected path is swapped for the folder name, so
                        // "C:\proj\res\img\a.png" becomes "res\img\a.png". This Replace is
                        // case-sensitive.
                        relFilePath = relFilePath.Replace(selectedPath, selectedDirectory);

                        string newFilePath = node.FullPath;

                        newFilePath += @"\" + relFilePath;

                        // Go thru nodes
                        TreeNode nodeToUse = _rootNode;


                        // Each path segment is passed to AddNode, starting from _rootNode, and the
                        // last node returned is the file's node. Its path becomes the item's
                        // destination.
                        foreach (string subpath in newFilePath.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            nodeToUse = this.AddNode(nodeToUse, subpath);
                        }

                        string displayName = Path.GetFileName(absFilePath);
                        string relativePath = BrewProjectCommon.GetRelativePath(_vcProject.ProjectDirectory, absFilePath);
                        string destinationPath = GetNodePath(nodeToUse);
                        if (relativePath.StartsWith(@".\")) relativePath = relativePath.Substring(2);

                        bool itemFound = false;
                        foreach (BrewPackageItem item in _bmpProjSettings.PackageSettings.ActivePackage.PackageItems)
                        {
                            // An item is treated as already present only if display name, source
                            // and destination all match, ignoring case, so importing a folder
                            // again does not add the same items twice.
                            if ( (item.DisplayName.ToUpper() == displayName.ToUpper()) 
                                && (item.SourcePath.ToUpper() == relativePath.ToUpper() )
                                && (item.DestinationPath.ToUpper() == destinationPath.ToUpper() )
                                )
                            {
                                itemFound = true;
                                break;
                            }
                        }

                        if(!itemFound)
                            _bmpProjSettings.PackageSettings.ActivePackage.PackageItems.Add(new BrewPackageItem(displayName, relativePath, destinationPath));
                        this._packageSettingsChanged = true;

                    } // fore each

                    // The imported folder is found by key, so it is selected and expanded only
                    // when its node's Name equals selectedDirectory.
                    if (node.Nodes[selectedDirectory] != null)
                    {
                        this.treeView1.SelectedNode = node.Nodes[selectedDirectory];
                        this.treeView1.SelectedNode.Expand();
                        this.treeView1.SelectedNode.ExpandAll();
                    }

                    this.UpdateFileInfoText();
            
                }
                catch (PathTooLongException ex)
                {
                    // Items added before the failure are dropped by putting the original list
                    // back, and InitializePackageDialog is then called.
                    _bmpProjSettings.PackageSettings.ActivePackage.PackageItems = originalItems;
                    System.Windows.Forms.MessageBox.Show(BrewProjectCommon.GetVSWindow(this._buildHandler.DTE), ex.Message + "\n", Resources.SystemIOPathTooLongException);
					this.InitializePackageDialog();	
                    

                }
            } // dlg.OK

            this.treeView1.Cursor = saveCursor;
        }

        /// <summary>
        /// The edit button is usable only while the tree has focus. treeView1_Enter turns it back
        /// on when a file node is selected.
        /// </summary>
        private void treeView1_Leave(object sender, EventArgs e)
        {
            this.toolStripButtonEdit.Enabled = false;

        }

        private void treeView1_Enter(object sender, EventArgs e)
        {
            if (this.treeView1.SelectedNode != null)
                this.toolStripButtonEdit.Enabled = !this.IsFolderNode(this.treeView1.SelectedNode);
            else
                this.toolStripButtonEdit.Enabled = false;
        }

        /// <summary>
        /// Lets the user pick a new source location for the selected file's item. A rooted path is
        /// stored relative to the project directory, and the node's icon is then set to show
        /// whether the source file exists.
        /// </summary>
        private void toolStripButtonEdit_Click(object sender, EventArgs e)
        {

            if (this.treeView1.SelectedNode != null)
            {
                if (!IsFolderNode(this.treeView1.SelectedNode))
                {
                    TreeNode node = this.treeView1.SelectedNode;

                    List<BrewPackageItem> packageItems = _bmpProjSettings.PackageSettings.ActivePackage.PackageItems;
                    BrewPackageItem selectedItem = this.GetPackageItemFromTree(node);
                    if (selectedItem != null)
                    {
                        EditPackageSourceLocationDialog dlg = new EditPackageSourceLocationDialog(selectedItem.SourcePath, _vcProject.ProjectDirectory);
                        dlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                        DialogResult dlgResult = dlg.ShowDialog();
                        if (dlgResult == System.Windows.Forms.DialogResult.OK)
                        {

                            string sourceLocation = dlg.SelectedSourcePath;
                            if (Path.IsPathRooted(sourceLocation))
                                sourceLocation = BrewProjectCommon.GetRelativePath(this._vcProject.ProjectDirectory, sourceLocation);

                            selectedItem.SourcePath = sourceLocation;
                            this._packageSettingsChanged = true;

                            // A source containing "$(BuildDir)" is not checked on disk, and its
                            // icon stays as it was.
                            if (!(selectedItem.SourcePath.Contains("$(BuildDir)")))
                            {
                                if (Path.IsPathRooted(selectedItem.SourcePath))
                                {
                                    if (File.Exists(selectedItem.SourcePath))
                                        node.StateImageKey = "";
                                    else
                                        node.StateImageKey = TreeNodeIcons.MissingFileIcon;
                                }
                                else
                                {
                                    // A relative source is resolved against the project directory.
                                    // If it exists, the state image is cleared; if not, the node
                                    // is marked with MissingFileIcon.
                                    string tempPath = Path.Combine(this._vcProject.ProjectDirectory, selectedItem.SourcePath);
                                    if (File.Exists(tempPath))
                                        node.StateImageKey = "";
                                    else
                                        node.StateImageKey = TreeNodeIcons.MissingFileIcon;
                                }
                                
                            }
                            

                        }

                        if (dlg != null)
                            dlg.Dispose();

                    } // if(selectedItem != null)
                } // if(!IsFolderNode(this.treeView1.SelectedNode))
            } // if (this.treeView1.SelectedNode != null)
        }

        /// <summary>
        /// Edits the solution-wide IncrementalInstallation setting in a separate dialog. Only OK
        /// copies the value back and sets the solution changed flag.
        /// </summary>
        private void buttonAdvanced_Click(object sender, EventArgs e)
        {
            AdvancedPkgDialog advPkgDialog = new AdvancedPkgDialog(this._bmpSlnSettings.PackageSettings.IncrementalInstallation);
            advPkgDialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = advPkgDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this._bmpSlnSettings.PackageSettings.IncrementalInstallation = advPkgDialog.IncrementalInstall;
                _packageSlnSettingsChanged = true;
            }
            advPkgDialog.Dispose();

        }

        #endregion // New Tree view for Package Add/Remoove

    }

}
