/*
 * Opens external tools, help pages and web links from a Visual Studio command handler, taking each
 * target from the configuration reader held by the base class. The single-key launchers read one
 * configuration entry and start the resolved path or address as a new process. If that fails, they
 * show a stop message box over the Visual Studio window and return Result.Failure instead of
 * throwing. LaunchApiRef also finds the selected text or the identifier under the caret. It
 * searches the documentation directory for a matching .htm page through GetSelectedWord and
 * FindMatch, and falls back to the general API reference when nothing matches.
 */
using System;
using System.Diagnostics;
using Process = System.Diagnostics.Process;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// The DTE and ConfigReader used by every method come from the base class. The only state of
    /// its own is the comparison settings used by FindMatch.
    /// </summary>
    public class StandardCmdHandler : CommandHandler
    {

        /// <summary>
        /// Culture-invariant comparison and culture, so the upper-casing and suffix test in
        /// FindMatch do not depend on the user's locale.
        /// </summary>
        StringComparison _stringComparison = StringComparison.InvariantCulture;
        System.Globalization.CultureInfo _cultureInfo = System.Globalization.CultureInfo.InvariantCulture;

        public StandardCmdHandler(DTE dte, IVsOutputWindowPane windowpane, ConfigurationReader configReader)
            : base(dte, windowpane, configReader)
        {
        }

        /// <summary>
        /// A missing key and a failed start both land in the same catch. The message then shows the
        /// value that was read, or Resources.EmptyPath if the lookup itself failed. The launchers
        /// below follow this pattern, each with its own key and message.
        /// </summary>
        public Result LaunchSDKMgr()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                path = ConfigReader.GetValue("SDKMgr");
                // The process object stays local and is neither kept nor waited on, so the call
                // returns as soon as the start succeeds.
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindSDKMgr + path,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;
        }
        public Result LaunchResMgr()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                path = ConfigReader.GetValue("ResMgr");
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindResMgr + path, 
                    Resources.Error,
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Stop, 
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;
        }
        public Result LaunchSimulator()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                path = ConfigReader.GetValue("Simulator");
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindSimulator + path,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;
        }
        public Result LaunchSimulator6()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                // Same as LaunchSimulator except for the Simulator6 key; it reuses that method's
                // not-found message.
                path = ConfigReader.GetValue("Simulator6");
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindSimulator + path,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;
        }
        public Result LaunchTargetMgr()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                path = ConfigReader.GetValue("targetMgrUI");
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindTargetMgr + path,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;
        }
        public Result LaunchLoader()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                path = ConfigReader.GetValue("Loader");
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindLoader + path,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;
        }
        public Result LaunchLogger()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                path = ConfigReader.GetValue("Logger");
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindLogger + path,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;
        }

        public Result LaunchPlugInHelp()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                path = ConfigReader.GetValue("VSPluginHelp");
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindPluginHelp + path,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;
        }

        public Result LaunchResourceRef()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                path = ConfigReader.GetValue("ResourceRef");
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindResReference+ path,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;
        }

        /// <summary>
        /// Opens the API reference page for the word at the caret or in the selection. A failed
        /// docDir lookup sets Failure but still continues, and res is never reset to Success
        /// afterwards. In that case the search runs against Resources.EmptyPath.
        /// </summary>
        public Result LaunchApiRef()
        {
            Result res = Result.Success;
            string searchWord = "";
            string APIDir = Resources.EmptyPath;
            try
            {
                // The directory that FindMatch searches for per-identifier .htm pages.
                APIDir = ConfigReader.GetValue("docDir");
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindDocDir + APIDir,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }


            // After the next block this array has no elements when there is no text selection, and
            // one element when text is selected. It has two elements, the text left of the caret
            // and the text from the caret on, when nothing is selected.
            string[] selectedWord = new string[0];
            // ActiveDocument is null when no document is open, and Selection is not a
            // TextSelection in non-text editors. Both cases leave the array empty.
            TextSelection selectionObject = DTE.ActiveDocument == null ? null : DTE.ActiveDocument.Selection as TextSelection;
            if (selectionObject != null)    // a text document (a designer's selection is no text)
            {
                EditPoint caretPoint = selectionObject.ActivePoint.CreateEditPoint(); 
                string curSelWord = "";
                // Selected text is used as it is, without trimming it to identifier characters.
                if (selectionObject.Text.Length > 0)
                {
                    curSelWord = selectionObject.Text;
                    selectedWord = new string[] { curSelWord };
                }
                else
                {
                    // A copy of the caret point is moved to column 1 of the caret line, so that
                    // the text left of the caret can be read forwards.
                    EditPoint lineStartPoint = caretPoint.CreateEditPoint();
                    lineStartPoint.MoveToLineAndOffset(caretPoint.Line, 1);
                    // LineCharOffset is 1-based. For the line "  foo(bar_x);" (length 13) with the
                    // caret at offset 9, startOfText is "  foo(ba" (8 chars) and endOfText is
                    // "r_x);" (13 - 9 + 1 = 5 chars).
                    string startOfText = lineStartPoint.GetText(caretPoint.LineCharOffset - 1);
                    string endOfText = caretPoint.GetText(caretPoint.LineLength - caretPoint.LineCharOffset + 1);
                    selectedWord = new string[] { startOfText, endOfText };
                }
            }     
         
            // With no text document there is no word to look up, so the general APIRef entry is
            // opened directly.
            if ((selectedWord.Length == 0) || selectedWord.Length > 2)
            {
                string path = Resources.EmptyPath;
                try
                {
                    path = ConfigReader.GetValue("APIRef");
                    Process proc = new Process();
                    proc.StartInfo = new ProcessStartInfo(path);
                    proc.Start();
                }
                catch (Exception)
                {
                    MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                        Resources.E_UnableToFindAPIRef + path,
                        Resources.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Stop,
                        MessageBoxDefaultButton.Button1);
                    res = Result.Failure;
                }
                return res;

            }

            if (selectedWord.Length == 2)
            {
                // GetSelectedWord joins the identifier parts on both sides of the caret, so "
                // foo(ba" and "r_x);" give "bar_x".
                searchWord = GetSelectedWord(selectedWord[0], selectedWord[1]);
            }
            else
            {
                searchWord = selectedWord[0];
            }
            // An empty word or no matching page yields an empty string here.
            string file = FindMatch(searchWord, APIDir);

            if (!String.IsNullOrEmpty(file))
            {
                // Opens the page that matched the word instead of the general reference.
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(file);
                proc.Start();
            }
            else
            {
                // No page matches the word, so this falls back to the general APIRef entry, the
                // same as when no text document is open.
                string path = Resources.EmptyPath;
                try
                {
                    path = ConfigReader.GetValue("APIRef");
                    Process proc = new Process();
                    proc.StartInfo = new ProcessStartInfo(path);
                    proc.Start();
                }
                catch (Exception)
                {
                    MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                        Resources.E_UnableToFindAPIRef + path,
                        Resources.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Stop,
                        MessageBoxDefaultButton.Button1);
                    res = Result.Failure;
                }
                return res;
            }
            return res;
        }

        /// <summary>
        /// The BMPOnline, GettingStarted, TechnologyGuide, Forums and Support entries are passed to
        /// Process.Start exactly like the tool paths. Nothing here checks whether a value is a file
        /// or an address.
        /// </summary>
        public Result LaunchBrewMPOnline()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                path = ConfigReader.GetValue("BMPOnline");
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindHomePageLink + path,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;
        }

        public Result LaunchGetStartedSite()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                path = ConfigReader.GetValue("GettingStarted");
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindGettingStartedLink + path,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;
        }

        public Result LaunchTechGuideSite()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                path = ConfigReader.GetValue("TechnologyGuide");
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindTechGuidesLink + path,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;

        }

        public Result LaunchForumSite()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                path = ConfigReader.GetValue("Forums");
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindForumsLink + path,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;
        }

        public Result LaunchSupportSite()
        {
            Result res = Result.Success;
            string path = Resources.EmptyPath;
            try
            {
                path = ConfigReader.GetValue("Support");
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(path);
                proc.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(BrewProjectCommon.GetVSWindow(DTE),
                    Resources.E_UnableToFindSupportLink + path,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop,
                    MessageBoxDefaultButton.Button1);
                res = Result.Failure;
            }
            return res;
        }

        /// <summary>
        /// Rebuilds the identifier that spans the caret. It is the run of letters, digits and
        /// underscores at the end of startOfText plus the run at the start of endOfText. Either
        /// part may be empty, so a caret between two spaces returns an empty string.
        /// </summary>
        internal string GetSelectedWord(string startOfText, string endOfText)
        {
            string selectedWord = "";

            // Only tabs and line breaks are trimmed from the outer ends. Spaces are kept, and
            // because they are not identifier characters they end the scans below.
            char[] charsToTrim = { '\t', '\n', '\r' };
            string wordHead = startOfText.TrimStart(charsToTrim);
            string wordTail = endOfText.TrimEnd(charsToTrim);

            if (wordHead.Length > 0)
            {
                // Scans backwards from the caret. If no separator is found the whole head is kept,
                // as for "foo" at the start of a line.
                for (int i = wordHead.Length - 1; i >= 0; i--)
                {
                    if (!char.IsLetterOrDigit(wordHead[i]) && (wordHead[i] != '_'))
                    {
                        // A separator right before the caret means no identifier precedes it, so
                        // the head becomes empty.
                        if (i == wordHead.Length - 1)
                            wordHead = "";
                        else
                            wordHead = wordHead.Substring(i + 1);
                        break;
                    }
                }
            }
            if (wordTail.Length > 0)
            {
                // Scans forwards from the caret and keeps everything before the first separator;
                // if there is none, the whole tail is kept.
                for (int i = 0; i < wordTail.Length; i++)
                {
                    if (!Char.IsLetterOrDigit(wordTail[i]) && (wordTail[i] != '_'))
                    {
                        if (i == 0)
                            wordTail = "";
                        else
                            wordTail = wordTail.Substring(0, i);

                        wordTail = wordTail.Replace(" ", "");
                        break;
                    }
                }
            }
            selectedWord = wordHead + wordTail;
            return selectedWord;
        }


        /// <summary>
        /// Returns the first listed file whose full path, after upper-casing, ends with the
        /// upper-cased word plus ".HTM". So "foo" matches "FOO.htm", and it also matches
        /// "IFOO.htm". When several files match, the list order decides. ".html" files do not
        /// match.
        /// </summary>
        internal string FindMatch(string searchWord, string APIDir)
        {
            System.Collections.ArrayList fileList = new System.Collections.ArrayList();
            fileList = BrewProjectCommon.GetAllFiles(APIDir, fileList);
            string filepath = "";
            // An empty search word returns the empty path, which makes LaunchApiRef fall back to
            // the general reference.
            if (String.IsNullOrEmpty(searchWord))
            {
                return filepath;
            }
            foreach (string file in fileList)
            {
                if (file.ToUpper(_cultureInfo).EndsWith(searchWord.ToUpper(_cultureInfo) + ".HTM",_stringComparison))
                {
                    filepath = file;
                    break;
                }
            }
            return filepath;
        }
    }
}
