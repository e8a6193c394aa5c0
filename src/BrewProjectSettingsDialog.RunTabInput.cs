using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Talvavan.BREWMPVsPkg
{
    public partial class BrewProjectSettingsDialog : Form
    {
        // -------------------------------------------------------
        // Monkey Duration limit: depends on the selected unit:
        // Hour   - limit is 48 hours
        // Minute - limit is 2880 minutes
        // Second - limit is 172,800 seconds
        // -------------------------------------------------------
        private void VerifyAndFixMonkeyDuration()
        {
            int limitMaxHours = 48; // if unit = hours, this is the limit: 48 hours
            int limitMaxMinutes = limitMaxHours * 60; // if unit = minutes, this is the limit: 2880 minutes
            // Each limit is derived from limitMaxHours, so changing that one value rescales all
            // three to the same span.
            int limitMaxSeconds = limitMaxMinutes * 60; // if unit = seconds, this is the limit: 172,800 seconds

            string monkeyDurationText = textBoxMonkeyDurationTime.Text;

            // Remove leading zeros
            string textNoLeadingZeros = monkeyDurationText.TrimStart(new char[] { '0' });
            // An all-zero or empty entry becomes 1, not 0, because a duration of zero is never
            // kept.
            if (textNoLeadingZeros == "")
            {
                textNoLeadingZeros = "1";
            }
            int valueNoLeadingZeros = 0;
            // If parsing fails, including text beyond the int range, the value stays 0 and the
            // check below raises it to 1.
            int.TryParse(textNoLeadingZeros, out valueNoLeadingZeros);
            if (valueNoLeadingZeros <= 0) // Ensure we never have a value <= 0.
            {
                valueNoLeadingZeros = 1;
            }

            // Check the units
            switch (comboBoxMonkeyDurationUnit.SelectedItem.ToString())
            {
                case "seconds":
                    // Limit is 172,800 seconds
                    if (valueNoLeadingZeros > limitMaxSeconds)
                    {
                        valueNoLeadingZeros = limitMaxSeconds;
                    }
                    break;
                case "minutes":
                    // Limit is 2880 minutes
                    if (valueNoLeadingZeros > limitMaxMinutes)
                    {
                        valueNoLeadingZeros = limitMaxMinutes;
                    }
                    break;
                case "hours":
                    // Limit is 48 hours
                    if (valueNoLeadingZeros > limitMaxHours)
                    {
                        valueNoLeadingZeros = limitMaxHours;
                    }
                    break;
                // Any other unit text leaves the value unclamped. It is only floored at 1.
                default:
                    break;
            }

            // Fix the display text
            textNoLeadingZeros = valueNoLeadingZeros.ToString();
            textBoxMonkeyDurationTime.Text = textNoLeadingZeros;
        }

        // This function prepares us to accept and display only the keys that correspond to using an integer display box.
        private void IntegerTextBox_KeyDown(KeyEventArgs e)
        {
            // Only delete, backspace, enter and digit keys get through. Every other key is
            // suppressed before it reaches the box.
            if ((e.KeyCode != Keys.Delete) && (e.KeyCode != Keys.Back) && (e.KeyCode != Keys.Enter) 
                && (e.KeyCode != Keys.Return)
                && (!IsKeyInteger(e)))
            {
                // Throw away all non-integer key presses...
                e.SuppressKeyPress = true;
            }
        }

        // This function strips off leading zeros for an integer text box.
        private void IntegerTextBox_Leave(TextBox textBox)
        {
            string textNoLeadingZeros = textBox.Text.TrimStart(new char[] { '0' });
            if (textNoLeadingZeros == "")
            {
                // Unlike the monkey duration, an all-zero integer box keeps "0" here.
                textNoLeadingZeros = "0";
            }
            textBox.Text = textNoLeadingZeros;
        }

        // This function checks if the KeyEventArgs is a digit 0 through 9.
        private bool IsKeyInteger(KeyEventArgs e)
        {
            bool isInteger = true;

            // Determines if the key combination has the dreaded "Shift" in it. If it does then it is not an integer.
            // Modifiers only works on the last key code stroke.
            int keyNumber = e.KeyValue;
            // Only Shift by itself is rejected here. Any other modifier combination falls through
            // to the digit-range check.
            if (e.Modifiers == Keys.Shift)
            {
                isInteger = false;
            }
            else
            {
                // Check if the key combination includes a digit 0-9.
                // KeyCode returns 0-9, but we also need a check for the nummeric pad, whose numbers return a weird value.
                if (((keyNumber < (int)Keys.D0) || (keyNumber > (int)Keys.D9)) && ((keyNumber < (int)Keys.NumPad0) || (keyNumber > (int)Keys.NumPad9)))
                {
                    // The top-row keys D0 to D9 and the keypad keys NumPad0 to NumPad9 are two
                    // separate ranges. A key counts as a digit if it lies in either one.
                    isInteger = false;
                }
                else
                {
                    isInteger = true;
                }
            }
            
            return isInteger;
        }

        // This function checks if the KeyEventArgs is a hex digit 0-9 or A-F.
        private bool IsKeyHexDigit(KeyEventArgs e)
        {
            bool isHex = false;

            // A to F are matched on KeyCode alone, so Shift is allowed for letters. Digits still
            // go through IsKeyInteger, which rejects them when Shift alone is held.
            if (IsKeyInteger(e) || (e.KeyCode == Keys.A) || (e.KeyCode == Keys.B) || (e.KeyCode == Keys.C) || (e.KeyCode == Keys.D) || (e.KeyCode == Keys.E) || (e.KeyCode == Keys.F))
            {
                isHex = true;
            }

            return isHex;
        }

        private void hiddenTabControlStressTests_KeyDown(object sender, KeyEventArgs e)
        {

        }

        // Refreshes display text for the masked text boxes Stress Test Dependency Class ID ("Class ID") and Stress Test Setup Class ID ("Setup Class ID").
        // Guaranteed to return a legal 8 digit hexadecimal number preceeded by "0x".
        private void RefreshMaskedTextBoxHexString(MaskedTextBox maskedTextBox)
        {
            // Show "0x" followed by 8 digit hexadecimal number. Values that are all 0s or that do not convert from a Hex String to an UInt32 will show "0x00000000".
            maskedTextBox.Text = "0x" + GetClassIDFromHexString(maskedTextBox.Text).ToString("X8");
        }

        // This function checks a Hex String to see if it will convert to an UInt32, then returns it at type UInt32. Will return 0 if the conversion fails or the String is empty.
        private UInt32 GetClassIDFromHexString(String hexString)
        {
            UInt32 hexNumber = 0;
            try
            {
                // Convert.ToUInt32 with base 16 accepts an optional "0x" prefix, so text this
                // method wrote earlier parses again. Any failure, such as an empty string or a
                // value above 0xFFFFFFFF, is swallowed and leaves 0. For example, "0x1A" gives 26,
                // which is shown as "0x0000001A".
                hexNumber = System.Convert.ToUInt32(hexString, 16);
            }
            catch (Exception)
            {
            }

            return hexNumber;
        }

        // -------------------------------------------------------------
        // Advanced Tab - Elf File (Image) (.ELF extension) search path
        // -------------------------------------------------------------
        private void textBoxElfFilePaths_MouseHover(object sender, EventArgs e)
        {
            toolTipAdvancedTabFields.SetToolTip(this.textBoxElfFilePaths, this.textBoxElfFilePaths.Text);
        }
        private void textBoxElfFilePaths_TextChanged(object sender, EventArgs e)
        {
            string newText = this.textBoxElfFilePaths.Text;
            // Comparing before assigning marks run settings as changed only when the text really
            // differs. The value is stored either way.
            if (newText != this._bmpSlnSettings.RunSettings.ElfSearchPaths)
            {
                this._runSettingsChanged = true;
            }
            this._bmpSlnSettings.RunSettings.ElfSearchPaths = this.textBoxElfFilePaths.Text;
        }

        private void buttonElfFilePaths_Click(object sender, EventArgs e)
        {
            MultiPathDialog multiPathDialog = new MultiPathDialog(false, this.textBoxElfFilePaths.Text, Resources.AddRemoveElfPaths, this._vcProject.ProjectDirectory, this._vcProject.ProjectDirectory);
            System.Windows.Forms.DialogResult multiPathDialogResult = multiPathDialog.ShowDialog();
            // On cancel, the text box and the stored paths are left as they were.
            if (multiPathDialogResult == System.Windows.Forms.DialogResult.OK)
            {
                string newText = multiPathDialog.SelectedPaths;
                if (this.textBoxElfFilePaths.Text != newText)
                {
                    this.textBoxElfFilePaths.Text = newText;
                }
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // after its result has been read.
            multiPathDialog.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
