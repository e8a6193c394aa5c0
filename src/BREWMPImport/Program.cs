using System;
using System.Collections.Generic;
using System.IO;
using EnvDTE80;

namespace Talvavan.BREWMPVsPkg
{
    /* Command-line import: BREWMPImport -source DIR [-source DIR ...] -target DIR -platform VERSION
     *   [-solution FILE.sln] [-vs 8.0|9.0|10.0] [-targetname NAME -targettype TYPE] [-launch] [-interactive] [-overwrite]
     * Imports into FILE.sln (opened if it exists, created otherwise; default TARGET\SOURCENAME.sln)
     * through a Visual Studio started by COM, then quits it or, with -launch, opens the solution in Visual Studio. */
    static class Program
    {
        /* The Visual Studio to import with, where a host stands in for the one COM starts (no message filter then) */
        static DTE2 VisualStudio;

        [STAThread] // COM message filters are registered on an STA thread
        static int Main(string[] args)
        {
            List<string> sources = new List<string>();
            string target = null, platform = null, solution = null, targetName = null, targetType = null, vs = "10.0";
            bool launch = false, interactive = false, overwrite = false;

            for (int i = 0; i < args.Length; i++)
            {
                string option = args[i].ToLower();
                if (option == "-launch") launch = true;
                else if (option == "-interactive") interactive = true;
                else if (option == "-overwrite") overwrite = true;
                else if (i + 1 == args.Length) return Usage();
                else if (option == "-source") sources.Add(args[++i]);
                else if (option == "-target") target = args[++i];
                else if (option == "-platform") platform = args[++i];
                else if (option == "-solution") solution = args[++i];
                else if (option == "-vs") vs = args[++i];
                else if (option == "-targetname") targetName = args[++i];
                else if (option == "-targettype") targetType = args[++i];
                else return Usage();
            }
            if (sources.Count == 0 || target == null || platform == null)
                return Usage();
            if (solution == null)
                solution = target.TrimEnd('\\', '/') + "\\" + Path.GetFileName(sources[0].TrimEnd('\\', '/')) + ".sln";
            bool createNewSolution = !File.Exists(solution);
            IDEVersion ideVersion = vs == "8.0" ? IDEVersion.VS2005 : vs == "9.0" ? IDEVersion.VS2008 : IDEVersion.VS2010;

            DTE2 dte = VisualStudio;
            bool com = dte == null;
            try
            {
                if (com)
                    dte = (DTE2)Activator.CreateInstance(Type.GetTypeFromProgID("VisualStudio.DTE." + vs, true), true);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Unable to start Visual Studio " + vs + ": " + ex.Message);
                return 1;
            }

            if (com)
                ImportMessageFilter.Register();
            Importer importer = null;
            try
            {
                if (!createNewSolution)
                    dte.Solution.Open(solution);
                importer = new Importer(sources, dte, launch, platform, target, createNewSolution,
                    Path.GetFileNameWithoutExtension(solution), solution, targetName, targetType, ideVersion, interactive, overwrite);
                importer.Import();
                importer.Cleanup(false);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                if (importer != null)
                    importer.Cleanup(true);
                else
                    dte.Quit();
                return 1;
            }
            finally
            {
                if (com)
                    ImportMessageFilter.Revoke();
            }
        }

        static int Usage()
        {
            Console.Error.WriteLine("usage: BREWMPImport -source DIR [-source DIR ...] -target DIR -platform VERSION [-solution FILE.sln]" +
                " [-vs 8.0|9.0|10.0] [-targetname NAME -targettype TYPE] [-launch] [-interactive] [-overwrite]");
            return 2;
        }
    }
}
