/*
 * Drives a stress utility on a Brew MP simulator or USB device. It installs the utility's module,
 * launches the applet through TargetCmdHandler, then launches a separate Utility Console process
 * and waits for it to report readiness. Whether TargetCmdHandler reports a simulation or physical
 * target decides the module file, target string and console argument at each step.
 * CreateUtilityConsoleProcess must run before StartUtilityConsole or StartAndWaitForReady, which
 * only start the process it built. The console's output and error lines arrive on background
 * threads, are parsed as XML status lines, and set the ready and failure flags that the wait loop
 * polls.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Process = System.Diagnostics.Process;
using System.Threading;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Holds per-target state for one stress utility run; the constructor or the public properties
    /// fill the fields, and the install, start, stop and polling methods read them.
    /// </summary>
    internal class StressHandler
    {
        /// <summary>
        /// Set from the console's status line by UpdateStatus and polled by StartAndWaitForReady;
        /// both false means no decisive status has arrived yet.
        /// </summary>
        private bool _isReady;
        private bool _failure;
        /// <summary>
        /// When true, a console that exits or throws during the wait is rebuilt and restarted while
        /// RetryAttempts is above zero.
        /// </summary>
        private bool _retry;
        /// <summary>
        /// Simulator process ID, used to build the "sim N" target string and the console's
        /// simulator display name.
        /// </summary>
        private int _processID;
        /// <summary>
        /// Each restart in StartAndWaitForReady counts this down and nothing restores it; with 5
        /// and Retry set, the console can launch up to six times in one wait.
        /// </summary>
        private uint _retryAttempts = 5;
        /// <summary>
        /// One budget for the whole wait, including every restart, since the stopwatch is started
        /// only once.
        /// </summary>
        private int _readyTimeout = 60000;  // ms the Utility Console has to report a status
        private uint _appletID;
        private string _targetName = "";
        /// <summary>
        /// Last non-empty line from the console's output or error stream; CloseStressApp clears it.
        /// </summary>
        private string _statusXml = "";
        /// <summary>
        /// Extra arguments handed to the applet when it starts; empty unless set, for example by
        /// MonkeyTestHandler.
        /// </summary>
        private string _arguments = "";
        private Process _utilityConsole;
        private string _utilityName = "";
        private string _utilityFriendlyName = "";
        private TargetCmdHandler _targetHandler = null;
        /// <summary>
        /// Serializes the two read handlers so that each line's assignment and parse happen
        /// together.
        /// </summary>
        private readonly object _statusLock = new object();
        public StressHandler(
                                TargetCmdHandler targetCmdHandler,
                                string targetName,
                                int processID,
                                string utilityName,
                                string utilityFriendlyName,
                                uint appletID)
        {
            _targetName = targetName;
            _targetHandler = targetCmdHandler;
            _processID = processID;
            _utilityName = utilityName;
            _utilityFriendlyName = utilityFriendlyName;
            _appletID = appletID;
        }

        /// <summary>
        /// Stops any running copy, then installs the build that matches the target into the user
        /// modules location and returns TargetCmdHandler's result; a target of neither kind returns
        /// Success with empty output.
        /// </summary>
        public Result InstallUtilityIfMissing(out string outputText)
        {
            Result retVal = Result.Success;
            outputText = "";
            CloseStressApp();
            PrintStatus(DateTime.Now.ToLongTimeString() + " Installing " + _utilityFriendlyName + "...");


            //This is either a sim or a usb device
            string targetNumber, utilityMpFilePath;
            // Simulator modules are addressed as "sim <process ID>" and use the Win32 release
            // build; e.g. utility "monkeytest" with process 1234 gives target "sim 1234" and file
            // <utilities>\monkeytest\monkeytest_Win32_Release.brewmp.
            if(_targetHandler.IsSimulationTarget())
            {

                targetNumber = "sim " + _processID;
                utilityMpFilePath = _targetHandler.ConfigReader.GetValue("utilities") + 
                    "\\" + _utilityName + "\\" + _utilityName + "_Win32_" + "Release.brewmp";
                retVal = _targetHandler.InstallModule(targetNumber, utilityMpFilePath, InstallationLocation.UserMods, out outputText);
            }
            else if (_targetHandler.IsPhysicalTarget())
            {
                // Devices take the ARM GCC release build, installed under the stored target name
                // as given.
                utilityMpFilePath = _targetHandler.ConfigReader.GetValue("utilities") +
                    "\\" + _utilityName + "\\" + _utilityName + "_" + "armgcc_Release.brewmp";
                retVal = _targetHandler.InstallModule(_targetName, utilityMpFilePath, InstallationLocation.UserMods, out outputText);
            }
  
            return retVal;
        }

        /// <summary>
        /// Builds, but does not start, a hidden Utility Console process with redirected streams
        /// wired to the status handlers; StartUtilityConsole starts it.
        /// </summary>
        internal void CreateUtilityConsoleProcess()
        {
            string utilityConsolePath = Resources.EmptyPath;
            string targetArgument = "";
                    
            // The console identifies its target by a display name: process 1234 gives "Brew MP
            // Simulator (Process 1234)" and target "usb 2" gives "Brew MP USB Device: 2"; any
            // other target leaves the name empty.
            if(_targetHandler.IsSimulationTarget()) 
            {
                targetArgument = "Brew MP Simulator (Process " + _processID + ")";
            }
            else if(_targetHandler.IsPhysicalTarget())
            {
                if (_targetName.StartsWith("usb "))
                {
                    // Takes the text after the last space, so "usb 2" yields "2".
                    string deviceNumber = _targetName.Substring(_targetName.LastIndexOf(" ") + 1);
                    targetArgument = "Brew MP USB Device: " + deviceNumber;
                }
            }

            utilityConsolePath = _targetHandler.ConfigReader.GetValue("UtilityConsole");

            // Disposing the earlier Process releases its handle before the field is overwritten.
            if (_utilityConsole != null)
                _utilityConsole.Dispose();  // the one a retry replaces
            _utilityConsole = new Process();

            _utilityConsole.StartInfo.FileName = utilityConsolePath;
            // The display name is quoted because it contains spaces; e.g. applet ID 42 gives "Brew
            // MP Simulator (Process 1234)" in quotes, a space, then 42.
            _utilityConsole.StartInfo.Arguments = "\"" + targetArgument + "\" " + _appletID.ToString();
            _utilityConsole.StartInfo.CreateNoWindow = true;
            // Redirection requires UseShellExecute to be false, and the line events fire only
            // after StartUtilityConsole begins the asynchronous reads.
            _utilityConsole.StartInfo.RedirectStandardOutput = true;
            _utilityConsole.StartInfo.RedirectStandardError = true;
            _utilityConsole.StartInfo.UseShellExecute = false;
            _utilityConsole.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            _utilityConsole.OutputDataReceived += new
DataReceivedEventHandler(utilityConsole_OutputDataReceived);
            _utilityConsole.ErrorDataReceived += new
DataReceivedEventHandler(utilityConsole_ErrorDataReceived);
        }

        /// <summary>
        /// Each non-empty stdout line replaces the stored status and is parsed at once; a line that
        /// is not XML makes UpdateStatus throw, which is swallowed, so the flags keep their values
        /// while StatusXml still holds that line.
        /// </summary>
        private void utilityConsole_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(e.Data))
                {
                    lock (_statusLock)  // output and error lines come on their own threads
                    {
                        _statusXml = e.Data;
                    
                        UpdateStatus();
                    }
                }
            }
            catch (Exception)
            { }
            
        }

        /// <summary>
        /// Handles stderr the same way as stdout, so a status line counts on either stream.
        /// </summary>
        private void utilityConsole_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(e.Data))
                {
                    lock (_statusLock)  // output and error lines come on their own threads
                    {
                        _statusXml = e.Data;
                    
                        UpdateStatus();
                    }
                }
            }
            catch (Exception)
            { }
            
        }

        /// <summary>
        /// Launches the stress applet with Arguments and returns TargetCmdHandler's result; a
        /// target of neither kind returns Success without starting anything.
        /// </summary>
        public Result StartStressApp(out string outputText)
        {
            Result retVal = Result.Success;
            outputText = "";
            // The simulator launch is addressed by the stored target name and runs from the
            // current working directory.
            if(_targetHandler.IsSimulationTarget())
            {
                retVal = _targetHandler.StartAppOnSim(
                                            _targetName,
                                            Environment.CurrentDirectory,
                                            _appletID,
                                            _arguments,
                                            true,
                                            out outputText
                                            );


            }
            else if(_targetHandler.IsPhysicalTarget())
            {
                retVal = _targetHandler.StartAppOnDevice(_targetName, 
                                                        _appletID,
                                                        _arguments,
                                                        out outputText);
            }
            
            if(retVal != Result.Success)
            {
                return retVal;
            }

            return retVal;
        }

        /// <summary>
        /// Stops the applet and ignores StopApp's result and output, so it can run before every
        /// install or start even when nothing is running; it clears StatusXml but leaves IsReady
        /// and Failure unchanged.
        /// </summary>
        public void CloseStressApp()
        {
            string cmdOutput = "";

            
            string targetNumber = _targetName;
            if (_targetHandler.IsSimulationTarget())
            {
                targetNumber = "sim " + _processID;

            }

            _targetHandler.StopApp(targetNumber, _appletID, out cmdOutput);
            _statusXml = "";
                  
        }

        /// <summary>
        /// Virtual, so a subclass can read its own status format. Parse throws on empty or
        /// malformed text, which the read handlers catch; a missing state attribute casts to null
        /// and leaves both flags false, as does any state other than ready or failed, so the wait
        /// continues.
        /// </summary>
        internal virtual void UpdateStatus()
        {
            // the Utility Console's status line: <status state="ready"/> or <status state="failed"/>
            string state = (string)System.Xml.Linq.XElement.Parse(_statusXml).Attribute("state");
            _isReady = state == "ready";
            _failure = state == "failed";
        }

        /// <summary>
        /// Appends a newline and writes to TargetCmdHandler's output pane.
        /// </summary>
        internal void PrintStatus(string statusText)
        {
            _targetHandler.WriteToOutputWindow(_targetHandler.Windowpane, statusText + Environment.NewLine, false);
        }

        /// <summary>
        /// Starts the process built by CreateUtilityConsoleProcess and begins asynchronous reads of
        /// both streams; it reports failure through Result and a message rather than throwing.
        /// </summary>
        internal Result StartUtilityConsole(out string outputText)
        {
            Result retVal = Result.Success;
            outputText = "";
            try
            {
                // Cancelling reads on a process whose reads never began throws; that is ignored,
                // so a retry can call this on a freshly built process.
                if (_retry)
                {
                    if (_utilityConsole != null)
                    {
                        try
                        {
                            _utilityConsole.CancelOutputRead();
                            _utilityConsole.CancelErrorRead();
                        }
                        catch (Exception)
                        { }
                    }
                }
                _utilityConsole.Start();
                _utilityConsole.BeginOutputReadLine();
                _utilityConsole.BeginErrorReadLine();

                
            }
            catch (NullReferenceException)
            {
                // Reached mainly when CreateUtilityConsoleProcess was never called, in which case
                // the message shows no file name; it is also shown in a modal box.
                string errMsg = "Unable to find UtilityConsole tool: " + (_utilityConsole == null ? "" : _utilityConsole.StartInfo.FileName);
                MessageBox.Show(
                                            errMsg,
                                            Resources.Error,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error,
                                            MessageBoxDefaultButton.Button1);
                
                outputText = errMsg;
                retVal = Result.Failure;
            }
            catch (Exception ex)
            {
                // Other failures, such as a path that cannot be launched, only return the
                // exception message.
                outputText = ex.Message;
                retVal = Result.Failure;
            }
           
            return retVal;
        }

        /// <summary>
        /// Restarts the applet, starts the console, then blocks the calling thread, polling every
        /// 500 ms until a status marks ready or failed, restarts run out, or the timeout passes.
        /// CreateUtilityConsoleProcess must have run first, and IsReady and Failure must be false
        /// on entry or the loop is skipped.
        /// </summary>
        public void StartAndWaitForReady()
        {
            string cmdOutput = "";
            CloseStressApp();
            
            PrintStatus(DateTime.Now.ToLongTimeString() + " Starting " + _utilityFriendlyName + "...");

            // Each failed step prints its output and returns early, leaving the flags unchanged.
            if (Result.Success != StartStressApp(out cmdOutput))
            {
                PrintStatus(DateTime.Now.ToLongTimeString() + " Error starting " + _utilityFriendlyName);
                PrintStatus(cmdOutput);
                return;
            }

            PrintStatus(DateTime.Now.ToLongTimeString() + " Starting Utility Console...");
          
            if (Result.Success != StartUtilityConsole(out cmdOutput))
            {
                PrintStatus(DateTime.Now.ToLongTimeString() + " Error starting Utility Console");
                PrintStatus(cmdOutput); 
                return;
            }
            
            // Started once, so the timeout spans all restarts; with the 60000 ms default, a
            // restart at 50 s leaves only 10 s.
            Stopwatch waiting = Stopwatch.StartNew();
            while (_isReady == false && _failure == false)
            {
                try
                {

                    // An exited console is rebuilt and restarted while Retry is set and attempts
                    // remain; the start result is ignored because a failed start makes the next
                    // HasExited throw, which the catch below handles.
                    if (_utilityConsole.HasExited == true)
                    {
                        if (_retryAttempts > 0 && _retry)
                        {
                     
                            _retryAttempts--;
                            CreateUtilityConsoleProcess();
                            Thread.Sleep(500);
                            StartUtilityConsole(out cmdOutput);
                        }
                        else
                        {
                            _failure = true;
                        }
                    }
                    else if (waiting.ElapsedMilliseconds > _readyTimeout)
                    {
                        _failure = true;    // still running, but no status line
                    }
                    else
                    {
                        Thread.Sleep(500);
                    }

                }
                catch (Exception)
                {
                    // HasExited throws for a process that never started; this path spends an
                    // attempt the same way, so a console that keeps failing ends in failure once
                    // attempts run out.
                    if (_retryAttempts > 0 && _retry)
                    {
                    
                        _retryAttempts--;
                        
                        CreateUtilityConsoleProcess();

                        StartUtilityConsole(out cmdOutput);
                        Thread.Sleep(500);
                    }
                    else
                    {
                        _failure = true;
                    }
                }
            }
            


            // Stops the reads and detaches the handlers so late lines cannot change the flags
            // after the outcome is decided; a new delegate instance still unsubscribes because
            // delegates compare by target and method. Errors here are ignored.
            try
            {
                if (_utilityConsole != null)
                {
                    _utilityConsole.CancelOutputRead();
                    _utilityConsole.OutputDataReceived -= new DataReceivedEventHandler(utilityConsole_OutputDataReceived);
                    _utilityConsole.CancelErrorRead();
                    _utilityConsole.ErrorDataReceived -= new DataReceivedEventHandler(utilityConsole_ErrorDataReceived);
                }
            }
            catch (Exception)
            {
            }


            // Ready counts only without failure; a timeout, exhausted restarts and a failed status
            // all print the same message.
            if (_isReady == true && _failure == false)
            {

                PrintStatus(DateTime.Now.ToLongTimeString() + " " + 
                    _utilityFriendlyName + " ready");
            }
            else 
            {
                
                PrintStatus(DateTime.Now.ToLongTimeString() + " Unable to get status of " 
                    + _utilityFriendlyName);
            }
        }
        
        /// <summary>
        /// Clearing this together with Failure lets StartAndWaitForReady poll again.
        /// </summary>
        public bool IsReady
        {
            get { return _isReady; }
            set { _isReady = value; }
        }

        public bool Failure
        {
            get { return _failure; }
            set { _failure = value; }
        }

        public bool Retry
        {
            get { return _retry; }
            set { _retry = value; }
        }

        public int ProcessID
        {
            get { return _processID; }
            set { _processID = value; }
        }

        /// <summary>
        /// Restarts count this down; set it again before another wait if a full budget is needed.
        /// </summary>
        public uint RetryAttempts
        {
            get { return _retryAttempts; }
            set { _retryAttempts = value; }
        }

        public uint AppletID
        {
            get { return _appletID; }
            set { _appletID = value; }
        }


        public string TargetName
        {
            get { return _targetName; }
            set { _targetName = value; }
        }

        /// <summary>
        /// Setting this does not parse it; the flags change only through UpdateStatus or their own
        /// setters.
        /// </summary>
        public string StatusXml
        {
            get { return _statusXml; }
            set { _statusXml = value; }
        }

        public string Arguments
        {
            get { return _arguments; }
            set { _arguments = value; }
        }

        public string UtilityName
        {
            get { return _utilityName; }
            set { _utilityName = value; }
        }

        public string UtilityFriendlyName
        {
            get { return _utilityFriendlyName; }
            set { _utilityFriendlyName = value; }
        }
       
        /// <summary>
        /// A process assigned here lacks the handler wiring done by CreateUtilityConsoleProcess.
        /// </summary>
        public System.Diagnostics.Process UtilityConsole
        {
            get { return _utilityConsole; }
            set { _utilityConsole = value; }
        }

        public TargetCmdHandler TargetHandler
        {
            get { return _targetHandler; }
            set { _targetHandler = value; }
        }
    }

    /// <summary>
    /// Monkey test variant with a fixed utility name, friendly name and applet ID, whose settings
    /// are packed into Arguments; it starts the applet but no Utility Console.
    /// </summary>
    internal class MonkeyTestHandler : StressHandler
    {
        private bool _randomMode = false;
        private string _appletIDToTest = "";
        private bool _autoStartApp = false;
        private int _timeOut = 0;
        /// <summary>
        /// Applet ID handed to the base and used for install, start, stop and the console argument.
        /// </summary>
        private const uint MonkeyTestID = 0x10757AB;

        public MonkeyTestHandler(
                                TargetCmdHandler targetCmdHandler,
                                string targetName,
                                bool randomMode,
                                string appletIDToTest,
                                int timeOut,
                                bool autoStartApp,
                                int processID)
            : base(
                targetCmdHandler,
                targetName,
                processID,
                "monkeytest",
                "Monkey Test",
                MonkeyTestID)
        {

            _randomMode = randomMode;
            _appletIDToTest = appletIDToTest;
            _timeOut = timeOut;
            _autoStartApp = autoStartApp;

            // Booleans are sent as 1 or 0, in the order random mode, applet under test, timeout,
            // auto start; e.g. true, "A", 30, false gives "1 A 30 0", and an empty applet ID gives
            // "1  30 0" with two spaces.
            string randomModeArg = "";
            string autoStartAppArg = "";
            if (_randomMode == true)
            {
                randomModeArg = "1";
            }
            else
            {
                randomModeArg = "0";
            }

            if (_autoStartApp == true)
            {
                autoStartAppArg = "1";
            }
            else
            {
                autoStartAppArg = "0";
            }
           
            Arguments = (randomModeArg) + " " + _appletIDToTest + " "
                + _timeOut + " " + autoStartAppArg;
        }

        /// <summary>
        /// Stops any running copy and starts the applet with the built arguments, printing any
        /// error; unlike StartAndWaitForReady it neither starts the Utility Console nor waits, and
        /// its messages carry no time.
        /// </summary>
        public void Start()
        {
            string cmdOutput = "";
            CloseStressApp();
               
            PrintStatus("Starting Monkey Test...");

            if (Result.Success != StartStressApp(out cmdOutput))
            {
                PrintStatus("Error starting Monkey Test");
                PrintStatus(cmdOutput);
                
            }
        }
    }
}
