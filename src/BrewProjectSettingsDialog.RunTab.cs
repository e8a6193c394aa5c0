/*
 * Binds the Run/Debug tab to _bmpSlnSettings.RunSettings. InitializeRunDialog fills both applet
 * combos from _appletIDs, copies each stored run value into its control, and sets every control's
 * Enabled state. From then on, the event handlers write each user edit straight back into
 * RunSettings and set _runSettingsChanged. The stress tree on the left picks which page of the
 * stress tab control is shown, and its node icons follow the four enable check boxes. Numeric
 * boxes filter keys on KeyDown, store only parseable text on TextChanged and tidy the text on
 * Leave, so RunSettings keeps its last valid value while the text cannot be parsed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talvavan.BREWMPVsPkg
{
    partial class BrewProjectSettingsDialog
    {
        /// <summary>
        /// Needs _appletIDs and _bmpSlnSettings to be set first. Setting Checked, Value or Text
        /// here can raise the handlers below, which write the same value back into RunSettings.
        /// Those events fire only when a value differs from the designer default, so every Enabled
        /// state is also assigned explicitly here rather than left to the handlers.
        /// </summary>
        private void InitializeRunDialog()
        {
            // The startup combo and the monkey combo get the same IDs in the same order.
            foreach (string appID in _appletIDs)
            {
                comboBoxApplets.Items.Add(appID);
                comboBoxMonkeyAppID.Items.Add(appID);
            }
            // A stored ID that is not in the list is kept visible rather than dropped. It is added
            // as the ID, a space and the NotFound resource text, and shown in italics, while
            // RunSettings.AppletID keeps the bare ID. comboBoxApplets_DropDown removes that entry
            // again.
            if (comboBoxApplets.Items.Contains(_bmpSlnSettings.RunSettings.AppletID))
            {
                comboBoxApplets.SelectedItem = _bmpSlnSettings.RunSettings.AppletID;
            }
            else
            {
                comboBoxApplets.Items.Add(_bmpSlnSettings.RunSettings.AppletID + " " + Talvavan.BREWMPVsPkg.Resources.NotFound);
                comboBoxApplets.SelectedItem = _bmpSlnSettings.RunSettings.AppletID + " " + Talvavan.BREWMPVsPkg.Resources.NotFound;
                comboBoxApplets.Font = new Font(comboBoxApplets.Font, FontStyle.Italic);
            }

            // The stored hex string is parsed by GetClassIDFromHexString and reformatted with X8:
            // eight upper-case digits padded with zeros. A value of 0x1a2b therefore shows as
            // 0x00001A2B, which fits the mask of a 0x literal plus eight characters.
            maskedTextBoxCustomClassID.Text = "0x" + GetClassIDFromHexString(_bmpSlnSettings.RunSettings.CustomID).ToString("X8");

            // Any ActiveRunSetting not listed falls back to the do-not-run option.
            switch (_bmpSlnSettings.RunSettings.ActiveRunSetting)
            {
                case RunSetting.DontRunApplet:
                    radioButtonDoNotRun.Checked = true;
                    break;
                case RunSetting.RunApplet:
                    radioButtonRunApplet.Checked = true;
                    break;
                case RunSetting.RunCustomID:
                    radioButtonCustomID.Checked = true;
                    break;
                default:
                    radioButtonDoNotRun.Checked = true;
                    break;

            }
            // radioButtonDoNotRun is checked in the designer, so a stored DontRunApplet raises no
            // CheckedChanged and nothing else would disable the combo and mask box. The same holds
            // for RunCustomID: radioButtonRunApplet never changes, so its handler does not disable
            // the combo. These branches set the starting state directly.
            if (radioButtonDoNotRun.Checked)
            {
                comboBoxApplets.Enabled = false;
                maskedTextBoxCustomClassID.Enabled = false;
            }
            else if (radioButtonRunApplet.Checked)
            {
                maskedTextBoxCustomClassID.Enabled = false;
            }
            else if (radioButtonCustomID.Checked)
            {
                comboBoxApplets.Enabled = false;
            }

            // The two simulator flags and the ELF search path text are copied as stored, with no
            // checks.
            checkBoxAttachDebugStartup.Checked = _bmpSlnSettings.RunSettings.DebugOnSimulatorAtStartup;
            checkBoxCloseSimOnExit.Checked = _bmpSlnSettings.RunSettings.CloseSimulatorOnStopDebugging;
            textBoxElfFilePaths.Text = _bmpSlnSettings.RunSettings.ElfSearchPaths;

            // All four tree icons are reset to state image 0 first, and each stress section below
            // sets its own node to 1 when enabled. Nodes 0 to 3 are the CPU, filesystem, heap and
            // monkey nodes, in the designer's order.
            foreach (TreeNode stressNode in treeViewStressApps.Nodes)
            {
                stressNode.StateImageIndex = 0;
            }

            // Read CPU stress settings
            checkBoxStressCPU.Checked = _bmpSlnSettings.RunSettings.RunStressCPU;
            // If the value differs from the designer's 50, setting it raises
            // trackBarCPUPercent_ValueChanged, which already writes the text box; the next line
            // sets the text again from the stored value.
            trackBarCPUPercent.Value = _bmpSlnSettings.RunSettings.CpuPercentage;
            textBoxCPUPercent.Text = _bmpSlnSettings.RunSettings.CpuPercentage.ToString();
            if (checkBoxStressCPU.Checked) {
                treeViewStressApps.Nodes[0].StateImageIndex = 1;
            }
            // Assigned explicitly because the check box starts unchecked in the designer. A stored
            // false raises no CheckedChanged, and without these lines the trackbar and text box
            // would stay enabled.
            trackBarCPUPercent.Enabled = checkBoxStressCPU.Checked;
            textBoxCPUPercent.Enabled = checkBoxStressCPU.Checked;
            labelCPUPercent.Enabled = checkBoxStressCPU.Checked;

            // Read File System stress settings
            checkBoxStressFile.Checked = _bmpSlnSettings.RunSettings.RunStressFile;
            textBoxMaxFree.Text = _bmpSlnSettings.RunSettings.MaximumFree.ToString();
            checkBoxFileCleanup.Checked = _bmpSlnSettings.RunSettings.CleanupOnStartup;
            // Formatted with the invariant culture so the text always uses '.' as the decimal
            // separator. That is the same culture textBoxSimDiskSpace_TextChanged parses with, and
            // '.' is the separator its key handler allows once.
            textBoxSimDiskSpace.Text = _bmpSlnSettings.RunSettings.SimulatorFileSize.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (checkBoxStressFile.Checked) {
                treeViewStressApps.Nodes[1].StateImageIndex = 1;
            }
            textBoxMaxFree.Enabled = checkBoxStressFile.Checked;
            checkBoxFileCleanup.Enabled = checkBoxStressFile.Checked;
            textBoxSimDiskSpace.Enabled = checkBoxStressFile.Checked;
            labelMaxFree.Enabled = checkBoxStressFile.Checked;
            labelMaxFreeKB.Enabled = checkBoxStressFile.Checked;
            labelSimDiskSpace.Enabled = checkBoxStressFile.Checked;
            labelSimSizeMB.Enabled = checkBoxStressFile.Checked;

            // Read Heap stress settings
            checkBoxStressHeap.Checked = _bmpSlnSettings.RunSettings.RunStressHeap;
            // The three heap numbers are shown as plain integers; the Bytes and KB labels beside
            // them give their units.
            textBoxHeapLargeBlk.Text = _bmpSlnSettings.RunSettings.LargeBlockSize.ToString();
            textBoxHeapSmallBlk.Text = _bmpSlnSettings.RunSettings.SmallBlockSize.ToString();
            textBoxTotalFree.Text = _bmpSlnSettings.RunSettings.HeapMemoryFree.ToString();
            textBoxHeapFilePath.Text = _bmpSlnSettings.RunSettings.HeapFilePath;
            // ucEnabled follows the stored mode, and any mode other than UserValues selects the
            // heap-file option.
            bool ucEnabled = (_bmpSlnSettings.RunSettings.StressHeapMode == StressHeapMode.UserValues);
            bool filePathEnabled = !(ucEnabled);
            if (_bmpSlnSettings.RunSettings.StressHeapMode == StressHeapMode.UserValues)
            {
                radioButtonCustomValues.Checked = true;
            }
            else
            {
                radioButtonHeapFile.Checked = true;
            }
            // With heap stress off, both flags are forced false, so every heap control is
            // disabled, including the two mode radio buttons; the chosen mode stays selected.
            // Example: stress on with mode HeapFile gives ucEnabled false and filePathEnabled
            // true, so the path box and both radios are enabled and the size boxes are disabled.
            if (checkBoxStressHeap.Checked) {
                treeViewStressApps.Nodes[2].StateImageIndex = 1;
            } else {
                ucEnabled = false;
                filePathEnabled = false;
            }
            textBoxHeapLargeBlk.Enabled = ucEnabled;
            textBoxHeapSmallBlk.Enabled = ucEnabled;
            textBoxTotalFree.Enabled = ucEnabled;
            textBoxHeapFilePath.Enabled = filePathEnabled;
            radioButtonCustomValues.Enabled = (ucEnabled || filePathEnabled);
            radioButtonHeapFile.Enabled = (ucEnabled || filePathEnabled);
            labelHeapLargeBlk.Enabled = ucEnabled;
            labelHeapSmallBlk.Enabled = ucEnabled;
            labelHeapFree.Enabled = ucEnabled;
            labelLargeBlkBytes.Enabled = ucEnabled;
            labelSmallBlkBytes.Enabled = ucEnabled;
            labelFreeRemainKB.Enabled = ucEnabled;
            labelHeapFile.Enabled = filePathEnabled;

            // Read Monkey Tester settings
            checkBoxMonkeyTest.Checked = _bmpSlnSettings.RunSettings.RunMonkeyTest;
            // The same NotFound treatment as the startup applet combo, applied to the monkey
            // applet ID.
            if (comboBoxMonkeyAppID.Items.Contains(_bmpSlnSettings.RunSettings.MonkeyAppletID))
            {
                comboBoxMonkeyAppID.SelectedItem = _bmpSlnSettings.RunSettings.MonkeyAppletID;
            }
            else
            {
                comboBoxMonkeyAppID.Items.Add(_bmpSlnSettings.RunSettings.MonkeyAppletID + " " + Talvavan.BREWMPVsPkg.Resources.NotFound);
                comboBoxMonkeyAppID.SelectedItem = _bmpSlnSettings.RunSettings.MonkeyAppletID + " " + Talvavan.BREWMPVsPkg.Resources.NotFound;
                comboBoxMonkeyAppID.Font = new Font(comboBoxMonkeyAppID.Font, FontStyle.Italic);

            }
            // Same X8 formatting as the startup class ID, here for the monkey test's custom ID.
            maskedTextBoxMonkeyCustomID.Text = "0x" + GetClassIDFromHexString(_bmpSlnSettings.RunSettings.MonkeyCustomID).ToString("X8");

            textBoxMonkeyDurationTime.Text = _bmpSlnSettings.RunSettings.MonkeyDuration.ToString();
            // The stored unit enum is mapped to the combo's item text by
            // BrewRunSlnSettings.GetMonkeyDurationUnitToString.
            comboBoxMonkeyDurationUnit.SelectedItem = BrewRunSlnSettings.GetMonkeyDurationUnitToString(_bmpSlnSettings.RunSettings.MonkeyDurationUnits);

            // Any ActiveMonkeySetting other than RunApplet selects the custom class ID option.
            bool appEnabled = (_bmpSlnSettings.RunSettings.ActiveMonkeySetting == RunSetting.RunApplet);
            bool customIDEnabled = !(appEnabled);
            radioButtonMonkeyRunApp.Checked = appEnabled;
            radioButtonMonkeyRunCustom.Checked = customIDEnabled;
            // When the monkey test is unchecked, every monkey control is disabled, the duration
            // fields and both radio buttons included.
            if (checkBoxMonkeyTest.Checked) {
                treeViewStressApps.Nodes[3].StateImageIndex = 1;
            } else {
                appEnabled = false;
                customIDEnabled = false;
            }
            comboBoxMonkeyAppID.Enabled = appEnabled;
            maskedTextBoxMonkeyCustomID.Enabled = customIDEnabled;
            radioButtonMonkeyRunApp.Enabled = (appEnabled || customIDEnabled);
            radioButtonMonkeyRunCustom.Enabled = (appEnabled || customIDEnabled);
            textBoxMonkeyDurationTime.Enabled = (appEnabled || customIDEnabled);
            comboBoxMonkeyDurationUnit.Enabled = (appEnabled || customIDEnabled);
            labelMonkeyDuration.Enabled = (appEnabled || customIDEnabled);
        }

        /// <summary>
        /// Fires both when this button becomes checked and when it becomes unchecked. The change
        /// flag is set when the button's new state disagrees with the stored ActiveRunSetting, so
        /// confirming the option already stored does not count as a change. Only the checking event
        /// writes ActiveRunSetting; the newly checked sibling's handler stores its own value.
        /// </summary>
        private void radioButtonDoNotRun_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            bool wasChecked = false;
            if (_bmpSlnSettings.RunSettings.ActiveRunSetting == RunSetting.DontRunApplet)
            {
                wasChecked = true;
            }
            if (wasChecked != radioButtonDoNotRun.Checked)
            {
                _runSettingsChanged = true;
            }
            if (rb.Checked)
            {
                _bmpSlnSettings.RunSettings.ActiveRunSetting = RunSetting.DontRunApplet;
            }
        }

        /// <summary>
        /// Same pattern as the do-not-run handler. It also drives comboBoxApplets.Enabled, so the
        /// combo is usable exactly while this option is checked.
        /// </summary>
        private void radioButtonRunApplet_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            bool wasChecked = false;
            if (_bmpSlnSettings.RunSettings.ActiveRunSetting == RunSetting.RunApplet)
            {
                wasChecked = true;
            }
            if (wasChecked != radioButtonRunApplet.Checked)
            {
                _runSettingsChanged = true;
            }
            if (rb.Checked)
            {
                comboBoxApplets.Enabled = true;
                _bmpSlnSettings.RunSettings.ActiveRunSetting = RunSetting.RunApplet;
            }
            else
            {
                comboBoxApplets.Enabled = false;
            }
        }

        /// <summary>
        /// Same pattern for the custom ID option, driving whether the mask box is enabled.
        /// </summary>
        private void radioButtonCustomID_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            bool wasChecked = false;
            if (_bmpSlnSettings.RunSettings.ActiveRunSetting == RunSetting.RunCustomID)
            {
                wasChecked = true;
            }
            if (wasChecked != radioButtonCustomID.Checked)
            {
                _runSettingsChanged = true;
            }
            if (rb.Checked)
            {
                maskedTextBoxCustomClassID.Enabled = true;
                _bmpSlnSettings.RunSettings.ActiveRunSetting = RunSetting.RunCustomID;
            }
            else
            {
                maskedTextBoxCustomClassID.Enabled = false;
            }
        }

        /// <summary>
        /// Raised only by a user selection. Picking the ID already stored returns early and leaves
        /// the change flag alone.
        /// </summary>
        private void comboBoxApplets_SelectionChangeCommitted(object sender, EventArgs e)
        {
            string newValue = comboBoxApplets.SelectedItem.ToString();
            if (_bmpSlnSettings.RunSettings.AppletID == newValue)
            {
                return;
            }
            _bmpSlnSettings.RunSettings.AppletID = newValue;
            _runSettingsChanged = true;
        }

        /// <summary>
        /// Removes at most one item: the first whose text contains the NotFound resource text,
        /// which is the one entry InitializeRunDialog may add. If that entry was selected, removing
        /// it clears the selection, which DropDownClosed then handles.
        /// </summary>
        private void comboBoxApplets_DropDown(object sender, EventArgs e)
        {
            // Cleanup the "Not Found" if we had it.
            comboBoxApplets.Font = new Font(comboBoxApplets.Font, FontStyle.Regular);
            for (int i = 0; i < comboBoxApplets.Items.Count; i++)
            {
                if (comboBoxApplets.Items[i].ToString().Contains(Talvavan.BREWMPVsPkg.Resources.NotFound))
                {
                    comboBoxApplets.Items.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Closing the list without a selection, for example after the NotFound entry was removed,
        /// falls back to the first item with non-empty text. If the list is empty, newAppletID
        /// stays empty, and an empty AppletID is stored when it differs from the current one.
        /// </summary>
        private void comboBoxApplets_DropDownClosed(object sender, EventArgs e)
        {
            string newAppletID = "";
            if (comboBoxApplets.SelectedItem != null)
            {
                newAppletID = comboBoxApplets.SelectedItem.ToString();
            }
            if (String.IsNullOrEmpty(newAppletID))
            {
                // Select the first non-empty entry
                for (int i = 0; i < comboBoxApplets.Items.Count; i++)
                {
                    string str = comboBoxApplets.Items[i].ToString();
                    if (!String.IsNullOrEmpty(str))
                    {
                        newAppletID = str;
                        comboBoxApplets.SelectedItem = str;
                        break;
                    }
                }
            }

            if (_bmpSlnSettings.RunSettings.AppletID == newAppletID)
            {
                return;
            }
            _bmpSlnSettings.RunSettings.AppletID = newAppletID;
            _runSettingsChanged = true;
        }

        /// <summary>
        /// The mask's IncludePromptAndLiterals format makes Text include the 0x literal and the '0'
        /// prompt characters, so untyped positions are stored as zeros. For example, typing only 1A
        /// gives 0x1A000000. Every edit marks the settings changed, with no comparison to the old
        /// value.
        /// </summary>
        private void maskedTextBoxCustomClassID_TextChanged(object sender, EventArgs e)
        {
            _bmpSlnSettings.RunSettings.CustomID = maskedTextBoxCustomClassID.Text;
            _runSettingsChanged = true;
        }

        /// <summary>
        /// On focus loss, the box is handed to RefreshMaskedTextBoxHexString.
        /// </summary>
        private void maskedTextBoxCustomClassID_Leave(object sender, EventArgs e)
        {
            RefreshMaskedTextBoxHexString(maskedTextBoxCustomClassID);
        }

        #region Debug Group Events

        /// <summary>
        /// Each debug toggle is stored at once and marks the settings changed, with no comparison
        /// to the old value.
        /// </summary>
        private void checkBoxAttachDebugStartup_CheckedChanged(object sender, EventArgs e)
        {
            _bmpSlnSettings.RunSettings.DebugOnSimulatorAtStartup = checkBoxAttachDebugStartup.Checked;
            _runSettingsChanged = true;
        }

        private void checkBoxCloseSimOnExit_CheckedChanged(object sender, EventArgs e)
        {
            _bmpSlnSettings.RunSettings.CloseSimulatorOnStopDebugging = checkBoxCloseSimOnExit.Checked;
            _runSettingsChanged = true;
        }

        #endregion Debug Group Events

        #region Active Test Events

        /// <summary>
        /// The page is chosen by the selected node's Text, so these strings must stay identical to
        /// the node texts set in the designer. Any other text leaves the current page in place.
        /// </summary>
        private void treeViewStressApps_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string strSel = treeViewStressApps.SelectedNode.Text;
            if (strSel == "Stress CPU")
            {
                hiddenTabControlStressTests.SelectedTab = tabPageStressCPU;
            }
            else if (strSel == "Stress Filesystem")
            {
                hiddenTabControlStressTests.SelectedTab = tabPageStressFile;
            }
            else if (strSel == "Stress Heap")
            {
                hiddenTabControlStressTests.SelectedTab = tabPageStressHeap;
            }
            else if (strSel == "Monkey Test")
            {
                hiddenTabControlStressTests.SelectedTab = tabPageMonkeyTest;
            }
        }

        #endregion Active Test Events

        #region Stress CPU Events

        /// <summary>
        /// Keeps node 0's icon, the percentage controls and RunStressCPU in step with the check
        /// box.
        /// </summary>
        private void checkBoxStressCPU_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxStressCPU.Checked) {
                treeViewStressApps.Nodes[0].StateImageIndex = 1;
            } else {
                treeViewStressApps.Nodes[0].StateImageIndex = 0;
            }
            trackBarCPUPercent.Enabled = checkBoxStressCPU.Checked;
            textBoxCPUPercent.Enabled = checkBoxStressCPU.Checked;
            labelCPUPercent.Enabled = checkBoxStressCPU.Checked;
            _bmpSlnSettings.RunSettings.RunStressCPU = checkBoxStressCPU.Checked;
            _runSettingsChanged = true;
        }

        /// <summary>
        /// The text box is rewritten from the trackbar and then parsed back. That parse always
        /// succeeds, so the stored percentage always equals the trackbar value.
        /// </summary>
        private void trackBarCPUPercent_ValueChanged(object sender, EventArgs e)
        {
            textBoxCPUPercent.Text = trackBarCPUPercent.Value.ToString();
            int cpuPercent = _bmpSlnSettings.RunSettings.CpuPercentage;
            if (Int32.TryParse(textBoxCPUPercent.Text, out cpuPercent))
            {
                _bmpSlnSettings.RunSettings.CpuPercentage = cpuPercent;
                _runSettingsChanged = true;
            }
        }

        /// <summary>
        /// Brings typed text into the trackbar's 0 to 100 range before assigning Value, since a
        /// TrackBar throws for values outside Minimum to Maximum. Examples: 150 becomes 100, -5
        /// becomes 0, and empty or unparseable text resets to 50.
        /// </summary>
        private void textBoxCPUPercent_Leave(object sender, EventArgs e)
        {
            string strCPUPercent = textBoxCPUPercent.Text;
            int cpuPercent = 50;
            if (Int32.TryParse(strCPUPercent, out cpuPercent))
            {
                if (cpuPercent < 0) { cpuPercent = 0; }
                else if (cpuPercent > 100) { cpuPercent = 100; }
            }
            else
            {
                cpuPercent = 50;
            }
            // If the value changes, this raises trackBarCPUPercent_ValueChanged, which stores it
            // too. The store below covers the case where the trackbar already held this value.
            trackBarCPUPercent.Value = cpuPercent;
            textBoxCPUPercent.Text = cpuPercent.ToString();

            int regPercent = _bmpSlnSettings.RunSettings.CpuPercentage;
            if (Int32.TryParse(textBoxCPUPercent.Text, out regPercent))
            {
                _bmpSlnSettings.RunSettings.CpuPercentage = regPercent;
                _runSettingsChanged = true;
            }
        }

        /// <summary>
        /// Return moves focus to the trackbar, which raises this box's Leave and so applies the
        /// typed value; every other key goes to IntegerTextBox_KeyDown.
        /// </summary>
        private void textBoxCPUPercent_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                trackBarCPUPercent.Focus();
            }
            else
            {
                IntegerTextBox_KeyDown(e);
            }
        }

        #endregion Stress CPU Events

        #region Stress File System Events

        /// <summary>
        /// Keeps node 1's icon, the filesystem controls and RunStressFile in step with the check
        /// box.
        /// </summary>
        private void checkBoxStressFile_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxStressFile.Checked) {
                treeViewStressApps.Nodes[1].StateImageIndex = 1;
            } else {
                treeViewStressApps.Nodes[1].StateImageIndex = 0;
            }
            textBoxMaxFree.Enabled = checkBoxStressFile.Checked;
            checkBoxFileCleanup.Enabled = checkBoxStressFile.Checked;
            textBoxSimDiskSpace.Enabled = checkBoxStressFile.Checked;
            labelMaxFree.Enabled = checkBoxStressFile.Checked;
            labelMaxFreeKB.Enabled = checkBoxStressFile.Checked;
            labelSimDiskSpace.Enabled = checkBoxStressFile.Checked;
            labelSimSizeMB.Enabled = checkBoxStressFile.Checked;
            _bmpSlnSettings.RunSettings.RunStressFile = checkBoxStressFile.Checked;
            _runSettingsChanged = true;
        }

        private void textBoxMaxFree_KeyDown(object sender, KeyEventArgs e)
        {
            IntegerTextBox_KeyDown(e);
        }

        /// <summary>
        /// Stores only text that parses as an Int32. Empty or partial text leaves MaximumFree at
        /// its last valid value.
        /// </summary>
        private void textBoxMaxFree_TextChanged(object sender, EventArgs e)
        {
            int maxFree = _bmpSlnSettings.RunSettings.MaximumFree;
            if (Int32.TryParse(textBoxMaxFree.Text, out maxFree))
            {
                _bmpSlnSettings.RunSettings.MaximumFree = maxFree;
                _runSettingsChanged = true;
            }
        }

        private void textBoxMaxFree_Leave(object sender, EventArgs e)
        {
            IntegerTextBox_Leave(textBoxMaxFree);
        }

        private void checkBoxFileCleanup_CheckedChanged(object sender, EventArgs e)
        {
            _bmpSlnSettings.RunSettings.CleanupOnStartup = checkBoxFileCleanup.Checked;
            _runSettingsChanged = true;
        }

        /// <summary>
        /// Delete, Backspace and Enter always pass. A '.' from the main keyboard or the keypad
        /// passes only while the text has no '.' yet, and any other key must satisfy IsKeyInteger.
        /// </summary>
        private void textBoxSimDiskSpace_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode != Keys.Delete) &&
                (e.KeyCode != Keys.Back) &&
                (e.KeyCode != Keys.Enter) &&
                (e.KeyCode != Keys.Enter))
            {
                if ((e.KeyCode == Keys.Decimal) ||
                    (e.KeyCode == Keys.OemPeriod))
                {
                    // Allow only a single decimal point
                    if (textBoxSimDiskSpace.Text.Contains("."))
                    {
                        e.SuppressKeyPress = true;
                    }
                }
                else if (!IsKeyInteger(e))
                {
                    e.SuppressKeyPress = true;
                }
            }
        }

        /// <summary>
        /// Parsed with NumberStyles.Float and the invariant culture. Text that fails to parse, such
        /// as an empty box, leaves SimulatorFileSize unchanged.
        /// </summary>
        private void textBoxSimDiskSpace_TextChanged(object sender, EventArgs e)
        {
            float simSpace = _bmpSlnSettings.RunSettings.SimulatorFileSize;
            if (float.TryParse(textBoxSimDiskSpace.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out simSpace))
            {
                _bmpSlnSettings.RunSettings.SimulatorFileSize = simSpace;
                _runSettingsChanged = true;
            }
        }

        /// <summary>
        /// Tidies the text without any range check. Leading zeros are dropped, a bare fraction gets
        /// one leading zero, and trailing zeros after a '.' plus a trailing '.' are removed.
        /// Examples: 007 gives 7, 00.500 gives 0.5, 12.0 gives 12, and 000 or empty gives 0. A
        /// whole number such as 100 keeps its zeros because TrimEnd only runs when a '.' is
        /// present.
        /// </summary>
        private void textBoxSimDiskSpace_Leave(object sender, EventArgs e)
        {
            string text = textBoxSimDiskSpace.Text;
            text = text.TrimStart('0');
            if (text == "")
            {
                text = "0";
            }
            else if (text.StartsWith("."))
            {
                text = "0" + text;
            }
            if (text.Contains("."))
            {
                text = text.TrimEnd('0');
                if (text.EndsWith("."))
                {
                    text = text.Replace(".","");
                }
            }
            // Assigning the tidied text raises TextChanged, which stores the parsed value.
            textBoxSimDiskSpace.Text = text;
        }

        #endregion Stress File Events

        #region Heap Memory Stress Events

        /// <summary>
        /// Derives the enabled states from the mode radio button, then turns everything off when
        /// heap stress is disabled. The same table appears in
        /// radioButtonCustomValues_CheckedChanged and InitializeRunDialog, so a change to it must
        /// be made in all three places.
        /// </summary>
        private void checkBoxStressHeap_CheckedChanged(object sender, EventArgs e)
        {
            bool ucEnabled = (radioButtonCustomValues.Checked);
            bool filePathEnabled = !(ucEnabled);
            if (checkBoxStressHeap.Checked) {
                treeViewStressApps.Nodes[2].StateImageIndex = 1;
            } else {
                treeViewStressApps.Nodes[2].StateImageIndex = 0;
                ucEnabled = false;
                filePathEnabled = false;   
            }
            textBoxHeapLargeBlk.Enabled = ucEnabled;
            textBoxHeapSmallBlk.Enabled = ucEnabled;
            textBoxTotalFree.Enabled = ucEnabled;
            textBoxHeapFilePath.Enabled = filePathEnabled;
            radioButtonCustomValues.Enabled = (ucEnabled || filePathEnabled);
            radioButtonHeapFile.Enabled = (ucEnabled || filePathEnabled);
            labelHeapLargeBlk.Enabled = ucEnabled;
            labelHeapSmallBlk.Enabled = ucEnabled;
            labelHeapFree.Enabled = ucEnabled;
            labelLargeBlkBytes.Enabled = ucEnabled;
            labelSmallBlkBytes.Enabled = ucEnabled;
            labelFreeRemainKB.Enabled = ucEnabled;
            labelHeapFile.Enabled = filePathEnabled;
            _bmpSlnSettings.RunSettings.RunStressHeap = checkBoxStressHeap.Checked;
            _runSettingsChanged = true;
        }

        /// <summary>
        /// Only radioButtonCustomValues has a handler. Checking radioButtonHeapFile unchecks it, so
        /// this also runs for that switch and stores HeapFile in the else branch. Every mode switch
        /// marks the settings changed.
        /// </summary>
        private void radioButtonCustomValues_CheckedChanged(object sender, EventArgs e)
        {
            bool ucEnabled = (radioButtonCustomValues.Checked);
            bool filePathEnabled = !(ucEnabled);
            if (!checkBoxStressHeap.Checked)
            {
                ucEnabled = false;
                filePathEnabled = false;
            }
            if (radioButtonCustomValues.Checked)
            {
                _bmpSlnSettings.RunSettings.StressHeapMode = StressHeapMode.UserValues;
                _runSettingsChanged = true;
            }
            else
            {
                _bmpSlnSettings.RunSettings.StressHeapMode = StressHeapMode.HeapFile;
                _runSettingsChanged = true;
            }
            textBoxHeapLargeBlk.Enabled = ucEnabled;
            textBoxHeapSmallBlk.Enabled = ucEnabled;
            textBoxTotalFree.Enabled = ucEnabled;
            textBoxHeapFilePath.Enabled = filePathEnabled;
            radioButtonCustomValues.Enabled = (ucEnabled || filePathEnabled);
            radioButtonHeapFile.Enabled = (ucEnabled || filePathEnabled);
            labelHeapLargeBlk.Enabled = ucEnabled;
            labelHeapSmallBlk.Enabled = ucEnabled;
            labelHeapFree.Enabled = ucEnabled;
            labelLargeBlkBytes.Enabled = ucEnabled;
            labelSmallBlkBytes.Enabled = ucEnabled;
            labelFreeRemainKB.Enabled = ucEnabled;
            labelHeapFile.Enabled = filePathEnabled;
        }

        private void textBoxHeapLargeBlk_KeyDown(object sender, KeyEventArgs e)
        {
            IntegerTextBox_KeyDown(e);
        }

        private void textBoxHeapSmallBlk_KeyDown(object sender, KeyEventArgs e)
        {
            IntegerTextBox_KeyDown(e);
        }

        private void textBoxTotalFree_KeyDown(object sender, KeyEventArgs e)
        {
            IntegerTextBox_KeyDown(e);
        }

        /// <summary>
        /// Each heap box follows the parse-or-keep rule: only Int32 text is stored, and otherwise
        /// the previous size is kept.
        /// </summary>
        private void textBoxHeapLargeBlk_TextChanged(object sender, EventArgs e)
        {
            int large = _bmpSlnSettings.RunSettings.LargeBlockSize;
            if (Int32.TryParse(textBoxHeapLargeBlk.Text, out large))
            {
                _bmpSlnSettings.RunSettings.LargeBlockSize = large;
                _runSettingsChanged = true;
            }
        }

        private void textBoxHeapSmallBlk_TextChanged(object sender, EventArgs e)
        {
            int small = _bmpSlnSettings.RunSettings.SmallBlockSize;
            if (Int32.TryParse(textBoxHeapSmallBlk.Text, out small))
            {
                _bmpSlnSettings.RunSettings.SmallBlockSize = small;
                _runSettingsChanged = true;
            }
        }

        private void textBoxTotalFree_TextChanged(object sender, EventArgs e)
        {
            int total = _bmpSlnSettings.RunSettings.HeapMemoryFree;
            if (Int32.TryParse(textBoxTotalFree.Text, out total))
            {
                _bmpSlnSettings.RunSettings.HeapMemoryFree = total;
                _runSettingsChanged = true;
            }
        }

        /// <summary>
        /// The path is stored with surrounding spaces trimmed, while the box keeps the text as
        /// typed. Every edit marks the settings changed.
        /// </summary>
        private void textBoxHeapFilePath_TextChanged(object sender, EventArgs e)
        {
            _bmpSlnSettings.RunSettings.HeapFilePath = textBoxHeapFilePath.Text.Trim();
            _runSettingsChanged = true;
        }

        private void textBoxHeapLargeBlk_Leave(object sender, EventArgs e)
        {
            IntegerTextBox_Leave(textBoxHeapLargeBlk);
        }

        private void textBoxHeapSmallBlk_Leave(object sender, EventArgs e)
        {
            IntegerTextBox_Leave(textBoxHeapSmallBlk);
        }

        private void textBoxTotalFree_Leave(object sender, EventArgs e)
        {
            IntegerTextBox_Leave(textBoxTotalFree);
        }

        #endregion Heap Memory Stress Events

        #region Monkey Tester Events

        /// <summary>
        /// Keeps node 3's icon, the monkey controls and RunMonkeyTest in step with the check box,
        /// using the same all-off rule as the heap section.
        /// </summary>
        private void checkBoxMonkeyTest_CheckedChanged(object sender, EventArgs e)
        {
            bool appEnabled = (radioButtonMonkeyRunApp.Checked);
            bool customIDEnabled = !(appEnabled);
            if (checkBoxMonkeyTest.Checked) {
                treeViewStressApps.Nodes[3].StateImageIndex = 1;
            } else {
                treeViewStressApps.Nodes[3].StateImageIndex = 0;
                appEnabled = false;
                customIDEnabled = false;
            }
            comboBoxMonkeyAppID.Enabled = appEnabled;
            maskedTextBoxMonkeyCustomID.Enabled = customIDEnabled;
            radioButtonMonkeyRunApp.Enabled = (appEnabled || customIDEnabled);
            radioButtonMonkeyRunCustom.Enabled = (appEnabled || customIDEnabled);
            textBoxMonkeyDurationTime.Enabled = (appEnabled || customIDEnabled);
            comboBoxMonkeyDurationUnit.Enabled = (appEnabled || customIDEnabled);
            labelMonkeyDuration.Enabled = (appEnabled || customIDEnabled);
            _bmpSlnSettings.RunSettings.RunMonkeyTest = checkBoxMonkeyTest.Checked;
            _runSettingsChanged = true;
        }

        /// <summary>
        /// Handles both directions. Checked selects the applet combo and RunApplet. Unchecked is
        /// raised when radioButtonMonkeyRunCustom, which has no handler of its own, is checked, and
        /// selects the mask box and RunCustomID.
        /// </summary>
        private void radioButtonMonkeyRunApp_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMonkeyRunApp.Checked)
            {
                comboBoxMonkeyAppID.Enabled = true;
                maskedTextBoxMonkeyCustomID.Enabled = false;
                _bmpSlnSettings.RunSettings.ActiveMonkeySetting = RunSetting.RunApplet;
                _runSettingsChanged = true;
            }
            else
            {
                comboBoxMonkeyAppID.Enabled = false;
                maskedTextBoxMonkeyCustomID.Enabled = true;
                _bmpSlnSettings.RunSettings.ActiveMonkeySetting = RunSetting.RunCustomID;
                _runSettingsChanged = true;
            }
        }

        /// <summary>
        /// Same early return as the startup applet combo when the stored monkey ID is picked again.
        /// </summary>
        private void comboBoxMonkeyAppID_SelectionChangeCommitted(object sender, EventArgs e)
        {
            string newValue = comboBoxMonkeyAppID.SelectedItem.ToString();
            if (_bmpSlnSettings.RunSettings.MonkeyAppletID == newValue)
            {
                return;
            }
            _bmpSlnSettings.RunSettings.MonkeyAppletID = newValue;
            _runSettingsChanged = true;
        }

        /// <summary>
        /// Mirrors comboBoxApplets_DropDown for the monkey list: resets the italic font and removes
        /// the single NotFound entry.
        /// </summary>
        private void comboBoxMonkeyAppID_DropDown(object sender, EventArgs e)
        {
            // Cleanup the "Not Found" if we had it.
            comboBoxMonkeyAppID.Font = new Font(comboBoxMonkeyAppID.Font, FontStyle.Regular);
            for (int i = 0; i < comboBoxMonkeyAppID.Items.Count; i++)
            {
                if (comboBoxMonkeyAppID.Items[i].ToString().Contains(Talvavan.BREWMPVsPkg.Resources.NotFound))
                {
                    comboBoxMonkeyAppID.Items.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Mirrors comboBoxApplets_DropDownClosed, falling back to the first non-empty item when
        /// nothing is selected.
        /// </summary>
        private void comboBoxMonkeyAppID_DropDownClosed(object sender, EventArgs e)
        {
            string newAppletID = "";
            if (comboBoxMonkeyAppID.SelectedItem != null)
            {
                newAppletID = comboBoxMonkeyAppID.SelectedItem.ToString();
            }
            if (String.IsNullOrEmpty(newAppletID))
            {
                // Select the first non-empty entry
                for (int i = 0; i < comboBoxMonkeyAppID.Items.Count; i++)
                {
                    string str = comboBoxMonkeyAppID.Items[i].ToString();
                    if (!String.IsNullOrEmpty(str))
                    {
                        newAppletID = str;
                        comboBoxMonkeyAppID.SelectedItem = str;
                        break;
                    }
                }
            }

            if (_bmpSlnSettings.RunSettings.MonkeyAppletID == newAppletID)
            {
                return;
            }
            _bmpSlnSettings.RunSettings.MonkeyAppletID = newAppletID;
            _runSettingsChanged = true;
        }

        private void textBoxMonkeyDurationTime_KeyDown(object sender, KeyEventArgs e)
        {
            IntegerTextBox_KeyDown(e);
        }

        /// <summary>
        /// Does nothing when the unit is unchanged. VerifyAndFixMonkeyDuration runs before the new
        /// unit is stored, so at that point RunSettings still holds the old unit while the combo
        /// already shows the new one.
        /// </summary>
        private void comboBoxMonkeyDurationUnit_SelectionChangeCommitted(object sender, EventArgs e)
        {
            string newValue = comboBoxMonkeyDurationUnit.SelectedItem.ToString();
            MonkeyTestDurationUnits newUnit = BrewRunSlnSettings.GetMonkeyDurationUnitFromString(newValue);
            if (_bmpSlnSettings.RunSettings.MonkeyDurationUnits == newUnit)
            {
                return;
            }
            // Convert from the current value to a new one
            VerifyAndFixMonkeyDuration();

            _bmpSlnSettings.RunSettings.MonkeyDurationUnits = newUnit;
            _runSettingsChanged = true;
        }

        /// <summary>
        /// Parse-or-keep rule for MonkeyDuration: only Int32 text is stored.
        /// </summary>
        private void textBoxMonkeyDurationTime_TextChanged(object sender, EventArgs e)
        {
            int duration = _bmpSlnSettings.RunSettings.MonkeyDuration;
            if (Int32.TryParse(textBoxMonkeyDurationTime.Text, out duration))
            {
                _bmpSlnSettings.RunSettings.MonkeyDuration = duration;
                _runSettingsChanged = true;
            }
        }

        /// <summary>
        /// The mask's A positions accept any letter or digit, so Space and G to Z are suppressed,
        /// leaving only 0-9 and A-F; the mask's '&gt;' turns a-f into upper case. Return moves
        /// focus to the duration box.
        /// </summary>
        private void maskedTextBoxMonkeyCustomID_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    textBoxMonkeyDurationTime.Focus();
                    break;
                case Keys.Space:
                case Keys.G:
                case Keys.H:
                case Keys.I:
                case Keys.J:
                case Keys.K:
                case Keys.L:
                case Keys.M:
                case Keys.N:
                case Keys.O:
                case Keys.P:
                case Keys.Q:
                case Keys.R:
                case Keys.S:
                case Keys.T:
                case Keys.U:
                case Keys.V:
                case Keys.W:
                case Keys.X:
                case Keys.Y:
                case Keys.Z:
                    e.SuppressKeyPress = true;
                    break;
            }
        }

        private void maskedTextBoxMonkeyCustomID_Leave(object sender, EventArgs e)
        {
            RefreshMaskedTextBoxHexString(maskedTextBoxMonkeyCustomID);
        }

        private void maskedTextBoxMonkeyCustomID_TextChanged(object sender, EventArgs e)
        {
            _bmpSlnSettings.RunSettings.MonkeyCustomID = maskedTextBoxMonkeyCustomID.Text;
            _runSettingsChanged = true;
        }

        /// <summary>
        /// Same hex filter for the startup class ID; Return moves focus to the attach-debugger
        /// check box.
        /// </summary>
        private void maskedTextBoxCustomClassID_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    checkBoxAttachDebugStartup.Focus();
                    break;
                case Keys.Space:
                case Keys.G:
                case Keys.H:
                case Keys.I:
                case Keys.J:
                case Keys.K:
                case Keys.L:
                case Keys.M:
                case Keys.N:
                case Keys.O:
                case Keys.P:
                case Keys.Q:
                case Keys.R:
                case Keys.S:
                case Keys.T:
                case Keys.U:
                case Keys.V:
                case Keys.W:
                case Keys.X:
                case Keys.Y:
                case Keys.Z:
                    e.SuppressKeyPress = true;
                    break;
            }
        }

        /// <summary>
        /// Leaving either duration field, the number or the unit, runs VerifyAndFixMonkeyDuration.
        /// </summary>
        private void textBoxMonkeyDurationTime_Leave(object sender, EventArgs e)
        {
            VerifyAndFixMonkeyDuration();
        }

        private void comboBoxMonkeyDurationUnit_Leave(object sender, EventArgs e)
        {
            VerifyAndFixMonkeyDuration();
        }

        #endregion Monkey Tester Events
    }
}
