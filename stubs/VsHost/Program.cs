// Stand-in for Visual Studio as the host of the package: the command line of VisualStudioHost.
// Run it from / with MONO_IOMAP=all (see README.md). The steps run in the order given:
//   --solution FILE | --project FILE     open a solution, or a project (in the open solution or alone)
//   --select PROJECT | --startup PROJECT select a project in Solution Explorer / make it the startup project
//   --document FILE LINE COLUMN [LENGTH] open a document, caret there (and LENGTH characters selected)
//   --answer BUTTON                      the button to press in the next message box (else the default one)
//   --debugger-mode MODE                 the debugger's mode from now on (DBGMODE_Run, DBGMODE_Break; else DBGMODE_Design)
//   --options [COMPILER PROCESSOR DIR]   Tools > Options > Brew MP (changed to these values) OK'd; prints it
//   --commands                           prints the commands the package supports (QueryStatus)
//   NAME[=VALUE]                         execute the command PkgCmdIDList.NAME (a combo with VALUE); prints its value
//   --import-commandline ARGS...         the last step: BREWMPImport ARGS... on this Visual Studio; the host exits with its exit code
// At the end it prints the output pane, the message boxes, the Visual Studio calls, the debugger
// launches and what the Brew MP SDK stand-ins recorded ($BREWMP_STANDIN_LOG).
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;

namespace VsStandIn
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            VisualStudioHost host = new VisualStudioHost();
            host.Start();
            int exitCode = 0;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--solution": host.Vs.OpenSolution(args[++i]); break;
                    case "--project": host.Vs.OpenProject(args[++i]); break;
                    case "--select": host.Vs.SelectProjects(args[++i]); break;
                    case "--startup": host.Vs.StartupProject = args[++i]; break;
                    case "--answer": host.Answers.Enqueue(args[++i]); break;
                    case "--debugger-mode": host.Debugger.Mode = (DBGMODE)Enum.Parse(typeof(DBGMODE), args[++i]); break;
                    case "--import-commandline":
                        exitCode = host.ImportCommandLine(args.Skip(i + 1).ToArray());
                        i = args.Length;
                        break;
                    case "--commands": Console.WriteLine("Commands: " + string.Join(", ", host.Commands())); break;
                    case "--document":
                        int length = args.Length > i + 4 && !args[i + 4].StartsWith("-") && char.IsDigit(args[i + 4][0]) ? int.Parse(args[i + 4]) : 0;
                        host.Vs.OpenDocument(args[i + 1], int.Parse(args[i + 2]), int.Parse(args[i + 3]), length);
                        i += length > 0 ? 4 : 3;
                        break;
                    case "--options":
                        string[] values = null;
                        if (args.Length > i + 3 && !args[i + 1].StartsWith("-"))
                            values = new string[] { args[++i], args[++i], args[++i] };
                        object page = host.ShowOptionsPage(values == null ? delegate { } : (Action<Control>)(window =>
                        {
                            ((ComboBox)window.Controls.Find("comboBoxCompiler", true)[0]).SelectedItem = values[0];
                            ((ComboBox)window.Controls.Find("comboBoxARMCPU", true)[0]).SelectedItem = values[1];
                            window.Controls.Find("textBoxAppDir", true)[0].Text = values[2];
                        }));
                        foreach (string name in new string[] { "ARMCompiler", "ARMProcessor", "AppletDir" })
                            Console.WriteLine("Options > Brew MP > " + name + ": " + page.GetType().GetProperty(name).GetValue(page, null));
                        break;
                    default:
                        string[] command = args[i].Split(new char[] { '=' }, 2);
                        object result = host.Exec(command[0], command.Length > 1 ? command[1] : null);
                        Console.WriteLine(command[0] + ": " + (result is string[] ? string.Join(", ", (string[])result) : result));
                        break;
                }
            }
            Application.DoEvents();

            string pane = null;
            host.Vs.Pane.GetName(ref pane);
            Console.WriteLine("== Output pane " + pane + " ==" + Environment.NewLine + host.Vs.Pane.Text);
            foreach (string message in host.Messages)
                Console.WriteLine("== Message box == " + message);
            foreach (string call in host.Vs.Calls)
                Console.WriteLine("== Visual Studio == " + call);
            foreach (VsDebuggerStandIn.Launch launch in host.Debugger.Launches)
                Console.WriteLine("== Debugger == " + launch.Exe + " (" + launch.Engine + ")" + Environment.NewLine + launch.Options);
            string log = Environment.GetEnvironmentVariable("BREWMP_STANDIN_LOG");
            if (File.Exists(log))
                Console.Write("== Brew MP SDK stand-ins ==" + Environment.NewLine + File.ReadAllText(log));
            return exitCode;
        }
    }
}
