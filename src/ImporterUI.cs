/*
 * Defines how the importer asks the user questions and reports progress, with a Windows Forms
 * version that builds its own message box and a console version. Both answer DisplayMessage with
 * one of the choices passed in, so callers must pass a non-empty list. The graphical box falls
 * back to the last choice when it is closed, and the console falls back to the first when it does
 * not or cannot ask.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Talvavan.BREWMPVsPkg
{
    /* The importer's front end: asks the user and shows the progress of the import */
    abstract class ImporterUI
    {
        public enum UserChoice { OK, Yes, No, YesAll, Cancel }
        public enum MessageType { Error, Warning, Information }

        /* Shows the message and returns the choice the user made among the given choices */
        public abstract UserChoice DisplayMessage(string text, string caption, List<UserChoice> choices, MessageType type);

        /* Shows a step of the import, in progressControl if the front end has one */
        public abstract void DisplayStatus(string text, Object progressControl);
    }

    /* Front end of the import wizard: message boxes over the wizard, status in its progress text box */
    class ImporterGraphicalUI : ImporterUI
    {
        private IWin32Window _parentWindow;

        public ImporterGraphicalUI(Object parentWindow)
        {
            _parentWindow = parentWindow as IWin32Window;
        }

        public override UserChoice DisplayMessage(string text, string caption, List<UserChoice> choices, MessageType type)
        {
            using (Form box = new Form())
            {
                box.Text = caption;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.MinimizeBox = box.MaximizeBox = box.ShowInTaskbar = false;
                // With no owner window the box is centered on the screen, because CenterParent
                // needs a parent.
                box.StartPosition = _parentWindow != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                Icon icon = type == MessageType.Error ? SystemIcons.Error : type == MessageType.Warning ? SystemIcons.Warning : SystemIcons.Information;
                box.Controls.Add(new PictureBox { Image = icon.ToBitmap(), Location = new Point(12, 12), Size = new Size(32, 32) });
                /* the whole text, wrapped at 420 pixels */
                Size textSize = TextRenderer.MeasureText(text, box.Font, new Size(420, 0), TextFormatFlags.WordBreak);
                box.Controls.Add(new Label { Text = text, Size = textSize, Location = new Point(56, 12) });
                // The buttons go below the icon or the text, whichever is taller, plus a 12-pixel
                // gap: text 30 pixels high gives max(44, 42) + 12 = 56.
                int top = Math.Max(44, 12 + textSize.Height) + 12, left = 12;

                /* closing the box answers the last choice (Cancel, No or OK) */
                UserChoice result = choices[choices.Count - 1];
                foreach (UserChoice choice in choices)
                {
                    Button button = new Button { Text = ChoiceText(choice), Location = new Point(left, top), Size = new Size(85, 23) };
                    UserChoice thisChoice = choice;
                    // The copy in thisChoice gives each handler its own choice. The handler stores
                    // that choice and sets DialogResult, which closes the box.
                    button.Click += delegate { result = thisChoice; box.DialogResult = DialogResult.OK; };
                    box.Controls.Add(button);
                    // The first button becomes the Enter default, and each later button overwrites
                    // CancelButton, so Escape clicks the last one, the same answer as closing the
                    // box.
                    if (box.AcceptButton == null)
                        box.AcceptButton = button;
                    box.CancelButton = button;
                    left += 91;
                }
                // The width fits both the button row and the text, which starts 56 pixels in:
                // three buttons leave left at 285, so the box is at least 291 wide.
                box.ClientSize = new Size(Math.Max(left + 6, 68 + textSize.Width), top + 35);
                box.ShowDialog(_parentWindow);
                return result;
            }
        }

        public override void DisplayStatus(string text, Object progressControl)
        {
            // Only a Control passed as progressControl is updated, and anything else, including
            // null, is ignored. Refresh repaints the control at once instead of waiting for the
            // message loop.
            Control control = progressControl as Control;
            if (control != null)
            {
                control.Text = text;
                control.Refresh();
            }
        }

        private static string ChoiceText(UserChoice choice)
        {
            switch (choice)
            {
                case UserChoice.Yes: return Resources.Yes_KA;
                case UserChoice.No: return Resources.No_KA;
                case UserChoice.YesAll: return Resources.YesToAll_KA;
                case UserChoice.Cancel: return Resources.Cancel_KA;
            }
            // OK, and any value not listed above, gets the OK text.
            return Resources.OK_KA;
        }
    }

    /* Front end of the command-line import: prints, and asks on the console only in interactive mode */
    class ImporterCommandLineUI : ImporterUI
    {
        private bool _interactiveMode;

        public ImporterCommandLineUI(bool interactiveMode)
        {
            _interactiveMode = interactiveMode;
        }

        public override UserChoice DisplayMessage(string text, string caption, List<UserChoice> choices, MessageType type)
        {
            Console.WriteLine(type + ": " + caption + Environment.NewLine + text);
            // Asks only in interactive mode and only when there is more than one choice. An empty
            // line or end of input (null) picks the first choice, and an answer that matches no
            // choice repeats the prompt.
            while (_interactiveMode && choices.Count > 1)
            {
                Console.Write("[" + string.Join("/", choices) + "] (Enter: " + choices[0] + ")? ");
                string answer = Console.ReadLine();
                if (string.IsNullOrEmpty(answer))
                    break;
                foreach (UserChoice choice in choices)
                {
                    // Answers are trimmed and matched to the enum names ignoring case, so "yesall"
                    // selects YesAll.
                    if (string.Equals(answer.Trim(), choice.ToString(), StringComparison.OrdinalIgnoreCase))
                        return choice;
                }
            }
            return choices[0];
        }

        public override void DisplayStatus(string text, Object progressControl)
        {
            Console.WriteLine(text);
        }
    }
}
