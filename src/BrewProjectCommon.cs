using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;               //For Regex.Replace
using System.IO;                                    //For IO operations
using System.Windows.Forms;

using System.Diagnostics;                           //Debug
using System.Collections;                           //ArrayList
using EnvDTE;                                       //Properties, PropertiesAttributesConstants
using Marshal = System.Runtime.InteropServices.Marshal;
using EnvDTE80;
using Microsoft.VisualStudio.VCProjectEngine;
using Microsoft.VisualStudio.OLE.Interop;
using System.Collections.Generic;
using System.Globalization;

using Microsoft.VisualStudio.Shell;                 //For TS properties
using Microsoft.VisualStudio.Shell.Interop;         //For TS properties

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Static helpers that detect Brew MP projects and read CIF, BID and C sources to find applet
    /// class IDs and include files.
    /// </summary>
    internal static class BrewProjectCommon
    {
        /// <summary>
        /// This api fetches the short path(8.3 format) of the long path name
        /// </summary>
        /// <param name="path">long path i.e path not following 8.3 naming convention</param>
        /// <param name="shortPath">String buffer to hold short path</param>
        /// <param name="shortPathLength">size of shortpath buffer</param>
        /// <returns>length of shortpath name string</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetShortPathName
            ([MarshalAs(UnmanagedType.LPWStr)] string path,
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder shortPath,
            int shortPathLength);

        /// <summary>
        /// This api fetches the long path i.e path not following 8.3 naming convention, 
        /// </summary>
        /// <param name="path">path underfollowing 8.3 naming convention</param>
        /// <param name="longPath">String buffer to hold long path</param>
        /// <param name="longPathLength">size of longpath buffer</param>
        /// <returns>length of longpath name string</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetLongPathName(
            [MarshalAs(UnmanagedType.LPTStr)] string path,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder longPath,
            int longPathLength);

        /// <summary>
        /// Returns an owner window for showing dialogs on top of Visual Studio
        /// </summary>
        public static IWin32Window GetVSWindow(DTE dte)
        {
            return new VSWindow(dte);
        }

        /// <summary>
        /// Constructs an arraylist containing all of the files from a directory.
        /// </summary>
        /// <param name="dir">full path of the directory to locate files in.</param>
        /// <param name="list">arraylist object to contain names of the files </param>
        /// <returns>the list with all files of the directory added</returns>
        public static ArrayList GetAllFiles(string dir, ArrayList list)
        {
            string[] l_filesInThisDir = Directory.GetFiles(dir);
            foreach (string file in l_filesInThisDir)
            {
                // Forward slashes are normalized so every entry uses backslashes.
                list.Add(file.Replace("/", "\\"));
            }

            // Now, recursively call me on each subdirectory
            string[] l_cDirs = Directory.GetDirectories(dir);
            foreach (string cDir in l_cDirs)
            {
                // The same list instance is filled through every level of recursion and returned.
                list = GetAllFiles(cDir, list);
            }
            return list;
        }

        /// <summary>
        /// This function will create full path for specified directory provided as input.
        /// </summary>
        /// <param name="directory">full path of directory to create</param>
        public static void CreateDirectory(string directory)
        {
            try
            {              
                // A path with no backslash makes LastIndexOf return -1, and Substring then throws
                // ArgumentOutOfRangeException. The catch below swallows it, which ends the
                // recursion at a bare drive such as "C:". A bare name with no backslash creates
                // nothing, because that same exception also skips Directory.CreateDirectory.
                string sParentDirectory = directory.Substring(0, directory.LastIndexOf("\\"));
                if (!Directory.Exists(sParentDirectory))
                {
                    CreateDirectory(sParentDirectory);
                }
                Directory.CreateDirectory(directory);

            }
            catch (ArgumentOutOfRangeException)//All cases are handled
            { }

        }
        

        public static bool IsBrewMPProject(VCProject vcProj)
        {
            //default: not a brew mp project
            bool rc = false;            
            //In case the project keyword names Brew MP 1.0, it is a brew mp project.
            if (!string.IsNullOrEmpty(vcProj.keyword))
            {   
                if (vcProj.keyword.Contains("Brew MP 1.0"))
                {
                    return true;
                }
            }
            // Check if BREW MP project
            // Only way to detect if project is of BREW MP type is by looking into files inside project
            // BREW project will include Cif file, or generated source code(AEEModGen.c or AEEAppGen.c)
            try
            {
                // A Files collection that cannot be cast leaves the result false.
                IVCCollection collect = (IVCCollection)vcProj.Files;
                
                foreach (VCFile file in collect)
                {
                    string name = file.Name;
                    string ext = file.Extension;
                    // The extension and the bare file name are compared case-insensitively.
                    if (ext.ToUpper(CultureInfo.InvariantCulture) == ".CIF" || 
                        name.ToUpper(CultureInfo.InvariantCulture) == @"AEEAPPGEN.C" || 
                        name.ToUpper(CultureInfo.InvariantCulture) == @"AEEMODGEN.C")
                    {
                        return true;
                    }
                }
            }
            catch (InvalidCastException)//All cases are handled
            {
                rc = false;
            }
            return rc;
        }

        /// <summary>
        /// This function will tell whether project type is BrewMPProject or not 
        /// </summary>
        /// <param name="project">project to check</param>
        /// <returns>true if it is a Brew MP project</returns>
        public static bool IsBrewMPProject(Project project)
        {
            // Kind is tested first so that Object is cast to VCProject only for VC projects. The
            // && short-circuit skips the cast otherwise.
            return ((project.Kind == VCPROJECT_GUID) &&
                     IsBrewMPProject((VCProject)project.Object));
        }

        /// <summary>
        /// This function will tell whether the module main project file has been inactivated by 
        /// removing/renaming the main project files of a module, that is ".mod1"
        /// </summary>
        /// <param name="vcProj">VCProject parameter</param>
        /// <returns>whether module qualified or not</returns>
        public static bool IsMod1Project(VCProject vcProj)
        {         
            if (IsBrewMPProject(vcProj))//must be a brewmp project
            {
                if (!string.IsNullOrEmpty(vcProj.keyword))
                {
                    // A non-empty keyword decides alone: if it lacks "Brew MP " or "MOD1" the
                    // result is false, and the primary output is checked only when the keyword is
                    // empty.
                    if (vcProj.keyword.Contains("Brew MP ") && vcProj.keyword.Contains("MOD1"))
                    {
                        return true;
                    }
                }
                // study the primary output, to check the .mod1
                else
                {
                    try
                    {
                        IVCCollection configs = (IVCCollection)vcProj.Configurations;
                        // COM collections are one-based, so Item(1) is the first configuration,
                        // not necessarily the active one.
                        VCConfiguration currentConfig = (VCConfiguration)configs.Item(1);
                        string strPrimaryOutput = currentConfig.PrimaryOutput;
                        if (!string.IsNullOrEmpty(strPrimaryOutput))
                        {
                            if (strPrimaryOutput.ToLower().EndsWith(".dll1") || strPrimaryOutput.ToLower().EndsWith(".mod1"))
                            {
                                return true;
                            }
                        }
                    }
                    catch (Exception)//All cases are handled
                    { return false;}

                }
            }
            return false;
        }

        /// <summary>
        /// This function will tell whether the module main project is a makefile project or not
        /// </summary>
        /// <param name="vcProj">VCProject parameter</param>
        /// <returns>true--makefile; otherwise, default non-makefile</returns>
        public static bool IsMakefileProject(VCProject vcProj)
        {
            if (IsBrewMPProject(vcProj))
            {
                try
                {
                    IVCCollection configs = (IVCCollection)vcProj.Configurations;
                    VCConfiguration currentConfig = (VCConfiguration)configs.Item(1);
                    // Generic and unknown configuration types are both counted as makefile
                    // projects.
                    if (currentConfig.ConfigurationType == ConfigurationTypes.typeGeneric ||
                        currentConfig.ConfigurationType == ConfigurationTypes.typeUnknown)
                    {
                        return true;
                    }
                }
                catch (Exception)//All cases are handled
                { return false;}
            }
            return false;
        }

        /// <summary>
        /// This function will tell whether project type is Test Module(OAT Module/CTF) Project or not 
        /// </summary>
        /// <param name="vcProj">VCProject parameter</param>
        /// <returns>true if it is a test module project</returns>
        public static bool IsTestModuleProject(VCProject vcProj)
        {
            // Unlike IsMod1Project, this does not call IsBrewMPProject. The keyword alone decides.
            if (!string.IsNullOrEmpty(vcProj.keyword))
            {
                if (vcProj.keyword.Contains("Brew MP "))
                {
                    if (vcProj.keyword.Contains("OAT Module") || vcProj.keyword.Contains("CTF Module") || 
                        vcProj.keyword.Contains("UITF Module") || vcProj.keyword.Contains("CTFA Module"))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// To remove ".." or ".", etc. when converting an absolute path to the relative one
        /// </summary>
        /// <param name="pathRelativeTo">base path</param>
        /// <param name="pathToConvert">path to make relative to the base path</param>
        /// <returns>relative path, or pathToConvert when nothing is in common</returns>
        public static string GetRelativePath(string pathRelativeTo, string pathToConvert)
        {
            string pathToParent = pathRelativeTo;
            // Trimming separators first keeps a leading or trailing backslash from adding an empty
            // segment that would break the prefix count.
            string[] baseDirs = pathToParent.Trim(System.IO.Path.DirectorySeparatorChar).Split(System.IO.Path.DirectorySeparatorChar);
            string[] relativeDirs = pathToConvert.Trim(System.IO.Path.DirectorySeparatorChar).Split(System.IO.Path.DirectorySeparatorChar);
            int noOfCommonDirectories = 0;
            int len = 0;
            int i;
            string outPath;
            outPath = "";
            if (baseDirs.Length <= relativeDirs.Length)
            {
                len = baseDirs.Length;
            }
            else
            {
                len = relativeDirs.Length;
            }
            for (i = 0; i < len; i++)
            {
                // Segments are compared case-insensitively, matching Windows paths.
                if (!(baseDirs[i].ToUpper() == relativeDirs[i].ToUpper()))
                {
                    break;
                }
                noOfCommonDirectories = noOfCommonDirectories + 1;
            }

            if (noOfCommonDirectories > 0)
            {
                // Each base segment past the common prefix adds one "..". Example: base "C:\a\b"
                // and "C:\a\c\d.txt" share two segments, giving "..\c\d.txt".
                for (i = noOfCommonDirectories; i < baseDirs.Length; i++)
                {
                    if (i > noOfCommonDirectories)
                    {
                        outPath = outPath + System.IO.Path.DirectorySeparatorChar;
                    }
                    outPath = outPath + "..";
                }

                // When the base is itself the common prefix the result starts with ".". Example:
                // base "C:\a" and "C:\a\x" give ".\x".
                if (outPath.Length == 0)
                {
                    outPath = ".";
                }

                for (i = noOfCommonDirectories; i < relativeDirs.Length; i++)
                {
                    outPath = outPath + System.IO.Path.DirectorySeparatorChar;
                    outPath = outPath + relativeDirs[i];
                }
            }
            else
            {
                // With no common first segment, as on different drives, the input comes back
                // unchanged and absolute.
                outPath = pathToConvert;
            }
            return outPath;
        }

        /// <summary>
        /// This API will search preprocess directives in a given file for given symbolic names 
        /// and return its value.
        /// </summary>
        /// <param name="sFilePath">File where preprocess directive is defined</param>
        /// <param name="sSymbolicName">Preprocess symbolic name to search</param>
        /// <returns>value of the symbol, or empty string if not found</returns>
        public static string GetSymbolValue(string sFilePath, string sSymbolicName)
        {
            string sDefinedValue = "";

            if (File.Exists(sFilePath) && sSymbolicName != "")
            {
                // Any preprocess directive can be defined in brew build system 
                // using #define or <sSymbolicName> = <value>;
                // CIF file can have such variables defined anywhere in file.
                string sFileContent = File.ReadAllText(sFilePath);
                //Remove commented sections before search
                if (sFilePath.Contains("."))
                {
                    // The extension includes the dot and is taken after the last '.' in the whole
                    // path, e.g. "app.cif" gives ".cif".
                    sFileContent = GetStringWithoutComments(sFileContent, sFilePath.Substring(sFilePath.LastIndexOf(".")));
                }
                else
                {
                    sFileContent = GetStringWithoutComments(sFileContent, "");
                }
                // [^\S\n] is whitespace other than newline, so the name and value must share one
                // line with the #define. The value is taken lazily up to the first '\n', so a
                // #define on the last line with no trailing newline is not matched. A #define
                // match always wins over the "name = value" form below.
                Regex regXDefine = new Regex(@"(#define)[^\S\n]+(" + Regex.Escape(sSymbolicName) + @")[^\S\n]+(.*?)(\n)", RegexOptions.Compiled);
                // \b keeps the name from matching as the tail of a longer identifier. The value
                // runs to the first ';' or newline, so only a single-line value is read. Example:
                // "appletid = 0x1234;" matched on "appletid" leaves "0x1234;" once the left-hand
                // side is removed.
                Regex regXVariable = new Regex(@"\b(" + Regex.Escape(sSymbolicName) + @")(\s*?)=(\s*?)(.*?)(;|\n)", RegexOptions.Compiled);

                Match matchDefine = regXDefine.Match(sFileContent);
                Match matchVariable;

                if (matchDefine.Success)
                {
                    //Replace LHS string and get value to check
                    Regex regXReplaceLHS = new Regex(@"(#define)[^\S\n]+(" + Regex.Escape(sSymbolicName) + @")[^\S\n]+", RegexOptions.Compiled);
                    sDefinedValue = matchDefine.Value;
                    Match matchLHS = regXReplaceLHS.Match(sDefinedValue);
                    sDefinedValue = sDefinedValue.Replace(matchLHS.Value, "").Trim();
                }
                else
                {
                    matchVariable = regXVariable.Match(sFileContent);
                    if (matchVariable.Success)
                    {
                        //Replace LHS string and get value to check
                        Regex regXReplaceLHS = new Regex(@"(" + Regex.Escape(sSymbolicName) + @")(\s*?)=(\s*?)", RegexOptions.Compiled);
                        sDefinedValue = matchVariable.Value;
                        Match matchLHS = regXReplaceLHS.Match(sDefinedValue);
                        sDefinedValue = sDefinedValue.Replace(matchLHS.Value, "").Trim();

                        // A value of one character or less gives "". Example: "x = 7;" leaves "7;"
                        // and passes, becoming "7" once the ';' is cut. "x = 7\n" trims to "7" and
                        // returns "".
                        if (sDefinedValue.Length > 1)
                        {
                            //Remove ; and ,
                            if (sDefinedValue.EndsWith(";") || sDefinedValue.EndsWith(","))
                            {
                                sDefinedValue = sDefinedValue.Substring(0, sDefinedValue.Length - 1);
                            }
                        }
                        else
                        {
                            return "";
                        }

                    }
                    else
                    {
                        return "";
                    }
                }
            }
            return sDefinedValue;
        }



        /// <summary>
        /// This API will remove commented sections from given string.
        /// <para>Passed string can be referred from C file or CIF, so pass valid file extension so 
        /// comments will be removed based on file content appropriately</para>
        /// </summary>
        /// <param name="sContent">String to remove comments from</param>
        /// <param name="sFileExt">File extension (string) of which this content belong to</param>
        /// <returns>String without comments</returns>
        public static string GetStringWithoutComments(string sContent, string sFileExt)
        {
            string sRetString = sContent;
            string sSingleLineCommentStart = @"--";
            string sMultineLineCommentStart = @"--\[";
            string sMultineLineCommentEnd = @"\]";

            string sCPPSingleLineCommentStart = @"//";
            string sCPPMultineLineCommentStart = @"/\*";
            string sCPPMultineLineCommentEnd = @"\*/";

            // Extensions are compared case-insensitively. Any extension not listed, including "",
            // returns the content unchanged.
            if (sFileExt.ToLower() == ".cif")
            {
                //Defining regex to handle ( for cif file ) --[[....]] this type of comment
                if (sRetString.Contains(@"--["))
                {
                    // Building "[^" + "\]" + "]" gives the class [^\]], so a CIF block comment
                    // ends at its first ']' and its body cannot hold one. Example: "--[ note ]x"
                    // becomes "x". This pass must run before the "--" pass, which would otherwise
                    // cut only the first line of the block.
                    Regex regXMultiLineComment = new Regex(sMultineLineCommentStart + @"([^" + sMultineLineCommentEnd + @"]*?)" + sMultineLineCommentEnd, RegexOptions.Compiled);

                    // Remove commented sections
                    sRetString = regXMultiLineComment.Replace(sRetString, "");
                }

                //Defining regex to handle ( for cif file ) --........ this type of comment
                if (sRetString.Contains(@"--"))
                {
                    Regex regXSingleLineComment = new Regex(sSingleLineCommentStart + @"(.*?)\n", RegexOptions.Compiled);
                    Regex regXSingleLineComment2 = new Regex(sSingleLineCommentStart + @"(.*?)$", RegexOptions.Compiled);

                    // Remove commented sections
                    sRetString = regXSingleLineComment.Replace(sRetString, "\n");
                    // Without RegexOptions.Multiline, $ matches only at the end of the string, so
                    // this catches a comment on a last line with no newline.
                    sRetString = regXSingleLineComment2.Replace(sRetString, "");
                }

            }
            else if (sFileExt.ToLower() == ".c" || sFileExt.ToLower() == ".h" ||
                sFileExt.ToLower() == ".cpp" || sFileExt.ToLower() == ".idl" || sFileExt.ToLower() == ".bid")
            {
                //Defining regex to handle this type of comments /* ............... */ for c file
                if (sRetString.Contains(@"/*"))
                {
                    Regex regXCppMultiLineComment = new Regex(sCPPMultineLineCommentStart + @"([\s\S]*?)" + sCPPMultineLineCommentEnd, RegexOptions.Compiled);

                    // Remove commented sections
                    sRetString = regXCppMultiLineComment.Replace(sRetString, "");
                }

                //Defining regex to handle this type of comments // .................
                if (sRetString.Contains(@"//"))
                {
                    Regex regXSingleLineComment3 = new Regex(sCPPSingleLineCommentStart + @"(.*?)\n", RegexOptions.Compiled);
                    Regex regXSingleLineComment4 = new Regex(sCPPSingleLineCommentStart + @"(.*?)$", RegexOptions.Compiled);

                    // Remove commented sections
                    sRetString = regXSingleLineComment3.Replace(sRetString, "\n");
                    sRetString = regXSingleLineComment4.Replace(sRetString, "");
                }
            }
            return sRetString;
        }

        /// <summary>
        /// This api will return true and Unsigned 32 bit value of input string, in case if its
        /// not numeric. It will return false, and clsID will be zero
        /// </summary>
        /// <param name="sValue">String to Get Class ID for</param>
        /// <param name="clsID">Out variable to get Class ID value</param>
        /// <returns>True/False depending upon convertion status</returns>
        public static bool GetNumericValue(string sValue, out UInt32 clsID)
        {
            clsID = 0;
            if (sValue == null || sValue == "")
            {
                return false;
            }
            try
            {
                bool bRetValue = false;
                // Decimal is tried first, so "10" gives 10 rather than 16. Only a string that
                // fails decimal parsing is read as hex, where Convert accepts an optional "0x"
                // prefix: "0x1A" and "1A" both give 26. On every false return clsID is 0, because
                // TryParse zeroes it on failure and Convert throws before assigning. Too many
                // digits for 32 bits is an OverflowException and returns false.
                bRetValue = UInt32.TryParse(sValue, out clsID);
                if (bRetValue == false)
                {
                    clsID = Convert.ToUInt32(sValue, 16);
                    return true;
                }
                else
                {
                    return true;
                }
            }
            catch (FormatException)
            { return false; }
            catch (ArgumentException)
            { return false; }
            catch (OverflowException) // This would be the case for signed int to convert 
            { return false; }
        }

        /// <summary>
        /// This API will get all Applet ID's from solution
        /// </summary>
        /// <param name="solution">Solutoion to search Applet ID</param>
        /// <returns>List of Applet IDs</returns>
        public static List<string> GetSolutionAppletIDs(Solution solution)
        {
            List<string> lstAppletID = new List<string>();

            foreach (Project project in solution.Projects)
            {
                if (BrewProjectCommon.IsBrewMPProject(project))
                {
                    // IsBrewMPProject has already checked Kind, so Object is a VCProject here.
                    VCProject vcProj = (VCProject)project.Object;
                    IVCCollection vcFiles = (IVCCollection)vcProj.Files;
                    bool bCifFileExists = false;
                    foreach (VCFile vcFile in vcFiles)
                    {
                        if (vcFile.Extension.ToLower() == ".cif")
                        {
                            bCifFileExists = true;
                            // CIF entries add the raw appletid value text, which may be a number
                            // or a symbol name. BID entries below add the #define name, never its
                            // value.
                            List<string> lstAppletIDsInCif = GetAppletIDsInCif(vcFile.FullPath);
                            if (lstAppletIDsInCif.Count > 0)
                            {
                                foreach (string sAppletID in lstAppletIDsInCif)
                                {
                                    if (!lstAppletID.Contains(sAppletID))
                                    {
                                        lstAppletID.Add(sAppletID);
                                    }
                                }
                            }
                        }
                    }

                    //If No CIF file, then check in bid file preprocessor
                    if (!bCifFileExists)
                    {
                        foreach (VCFile vcFile in vcFiles)
                        {
                            if (vcProj.keyword != null && vcProj.keyword.Contains(@"App"))
                            {
                                if (vcFile.Extension.ToLower() == ".bid")
                                {
                                    string sFileContent = File.ReadAllText(vcFile.FullPath);
                                    if (sFileContent.Contains("#define"))
                                    {
                                        sFileContent = sFileContent.Substring(sFileContent.IndexOf("#define"));
                                        string[] listOfDefines = sFileContent.Split(new string[] { "#define" }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string sLine in listOfDefines)
                                        {
                                            string sTrimmedLine = sLine.Trim();
                                            //keep only the first line of the define
                                            if (sTrimmedLine.Contains("\n"))
                                            {
                                                sTrimmedLine = sTrimmedLine.Substring(0, sTrimmedLine.IndexOf("\n")).Trim();
                                            }

                                            //Check for commented lines
                                            sTrimmedLine = GetStringWithoutComments(sTrimmedLine, ".bid");

                                            string sLHS = "";
                                            string sRHS = "";
                                            // The text is split at the first space, but if a tab
                                            // is present the tab split below replaces it, even
                                            // when the space came first. Example: "AEECLSID_FOO
                                            // 0x01020304" gives LHS "AEECLSID_FOO" and RHS
                                            // "0x01020304". A define with no whitespace leaves
                                            // both empty, and GetNumericValue("") rejects it.
                                            if (sTrimmedLine.Contains(" "))
                                            {
                                                sLHS = sTrimmedLine.Substring(0, sTrimmedLine.IndexOf(" ")).Trim();
                                                sRHS = sTrimmedLine.Substring(sTrimmedLine.IndexOf(" ")).Trim();
                                            }
                                            if (sTrimmedLine.Contains("\t"))
                                            {
                                                sLHS = sTrimmedLine.Substring(0, sTrimmedLine.IndexOf("\t")).Trim();
                                                sRHS = sTrimmedLine.Substring(sTrimmedLine.IndexOf("\t")).Trim();
                                            }
                                            UInt32 unClassID = 0;
                                            if (GetNumericValue(sRHS, out unClassID))
                                            {
                                                if (!lstAppletID.Contains(sLHS))
                                                {
                                                    lstAppletID.Add(sLHS);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return lstAppletID;
        }

        /// <summary>
        /// Gets list of Applet IDs in cif file
        /// </summary>
        /// <param name="cifFilePath">cif file path</param>
        /// <returns>Applet IDs in cif file</returns>
        static internal List<string> GetAppletIDsInCif(string cifFilePath)
        {
            List<string> lstAppletID = new List<string>();

            if (File.Exists(cifFilePath))
            {
                // appletid is defined as appletid = <id>, in CIF file
                String sFileContent = File.ReadAllText(cifFilePath);
                //Remove comments before search
                sFileContent = GetStringWithoutComments(sFileContent, ".cif");
                // Only "appletid" in lower case matches. The value is the non-whitespace text
                // before the first following comma, and \s may span newlines, so a value on the
                // next line still matches if a comma ends it.
                Regex regXAppletName = new Regex(@"appletid(\s*?)=(\s*?)(\S*?)(\s*?),", RegexOptions.Compiled);

                MatchCollection matchResults = regXAppletName.Matches(sFileContent);
                // Iterate to result
                foreach (Match matchResult in matchResults)
                {
                    // A Match's Captures collection holds only the match itself, so each appletid
                    // assignment is handled once.
                    foreach (Capture c in matchResult.Captures)
                    {
                        // assign the value string to AppletID
                        string sAppletID = matchResult.Value;
                        //Replace LHS string and get value to check
                        Regex regXReplaceLHS = new Regex(@"appletid(\s*?)=(\s*?)", RegexOptions.Compiled);
                        Match matchLHS = regXReplaceLHS.Match(sAppletID);
                        sAppletID = sAppletID.Replace(matchLHS.Value, "");
                        // The comma is always there because the regex requires it. Length > 1
                        // rejects a match whose value is empty, as in "appletid=,".
                        if (sAppletID.EndsWith(",") && sAppletID.Length > 1)
                        {
                            sAppletID = sAppletID.Substring(0, sAppletID.Length - 1).Trim();

                            // include this result in list
                            lstAppletID.Add(sAppletID);
                        }
                    }
                }
            }
            return lstAppletID;
        }

        public static UInt32 GetStartupClassID(ArrayList files, string sProjectDir, ArrayList includeDirectories)
        {
            // 0 is returned when no source yields a number, so callers read 0 as "not found".
            UInt32 clsID = 0;
            string sAppletName = "";

            bool bIsBIDFile = false;
            //Check if file is cif file
            foreach (Object file in files)
            {
                // assign the value string to vdFilename
                string sFileName = file.ToString();
                //Applet name is defined only in cif file
                if (sFileName.ToLower(_cultureInfo).EndsWith(".cif", _stringComparison)&&File.Exists(sFileName))
                {
                    // appletid is defined as appletid = <id>, in CIF file
                    string sFileContent = File.ReadAllText(sFileName);
                    //Remove Comments
                    sFileContent = GetStringWithoutComments(sFileContent, ".cif");
                    // Only the first appletid in each CIF file is used.
                    Regex regXAppletName = new Regex(@"appletid(\s*?)=(\s*?)(\S*?)(\s*?),", RegexOptions.Compiled);
                    //Does not work for this case
                    //appletid = 
                    //     2125497058;

                    Match matchResult = regXAppletName.Match(sFileContent);
                    if (matchResult.Success)
                    {
                        // assign the value string to vdFilename
                        sAppletName = matchResult.Value;
                        //Replace LHS string and get value to check
                        Regex regXReplaceLHS = new Regex(@"appletid(\s*?)=(\s*?)", RegexOptions.Compiled);
                        Match matchLHS = regXReplaceLHS.Match(sAppletName);
                        sAppletName = sAppletName.Replace(matchLHS.Value, "");
                        if (sAppletName.EndsWith(",") && sAppletName.Length > 1)
                        {
                            sAppletName = sAppletName.Substring(0, sAppletName.Length - 1).Trim();
                        }
                    }

                    // check for numbers here
                    if (GetNumericValue(sAppletName, out clsID))
                    {
                        //No need to search any file, We got it in cif file
                        return clsID;
                    }

                    //Following algorithm will work when Applet is defined in CIF file
                    //Step1. Search in cif file for these applet names
                    //PreVal = <value for this in this cif file itself>
                    string sValue = BrewProjectCommon.GetSymbolValue(sFileName, sAppletName);
                    if (GetNumericValue(sValue, out clsID))
                    {
                        return clsID;
                    }

                    else
                    {
                        if (sAppletName != "")
                        {
                            // Step2. In above case value can be in include 
                            //#include "PreVals.h"
                            // PreVal = <value for this in PreVals.h> then search this file for 
                            // following preval
                            //PreVal = <value for this in PreVals.h>
                            ArrayList ListOfIncludeFiles = GetIncludeFiles(sFileName, sProjectDir, includeDirectories);
                            // The first include, in match order, whose symbol has a numeric value
                            // wins. Includes are read one level deep only, since GetIncludeFiles
                            // is not applied to the included files.
                            for (int itemp = 0; itemp < ListOfIncludeFiles.Count; itemp++)
                            {
                                sValue = BrewProjectCommon.GetSymbolValue(ListOfIncludeFiles[itemp].ToString(), sAppletName);
                                if (GetNumericValue(sValue, out clsID))
                                {
                                    return clsID;
                                }
                            }
                        }

                        //Step3 search in BID file
                        bIsBIDFile = true;
                        // Breaking here ends the scan after the first CIF file, whether or not an
                        // ID was found. Setting the flag first means the BID search below is
                        // skipped, so the method returns 0 when that CIF lookup failed, even if
                        // BID files are in the list.
                        break;
                    }
                }
            }
            //step4(In case there is no cif file, search for Applet ID in all the BID files)
            if (!bIsBIDFile)
            {
                //search in each Bid
                foreach (string sFileName in files)
                {
                    // This loop casts every element of files to string, while the loop above
                    // accepts any object through ToString. A non-string element throws
                    // InvalidCastException here.
                    if (sFileName.ToLower().EndsWith(".bid") && File.Exists(sFileName))
                    {
                        string sFileContent = File.ReadAllText(sFileName);
                        if (sFileContent.Contains("#define"))
                        {
                            sFileContent = sFileContent.Substring(sFileContent.IndexOf("#define"));
                            string[] listOfDefines = sFileContent.Split(new string[] { "#define" }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string sLine in listOfDefines)
                            {
                                string sTrimmedLine = sLine.Trim();
                                //keep only the first line of the define
                                if (sTrimmedLine.Contains("\n"))
                                {
                                    sTrimmedLine = sTrimmedLine.Substring(0, sTrimmedLine.IndexOf("\n")).Trim();
                                }

                                //Check for commented lines
                                sTrimmedLine = GetStringWithoutComments(sTrimmedLine, ".bid");

                                // This keeps the text after the first space, or after the first
                                // tab. The first #define in any BID file with a numeric value
                                // wins. Example: "#define AEECLSID_APP 0x0102" gives 258.
                                if (sTrimmedLine.Contains(" "))
                                {
                                    sTrimmedLine = sTrimmedLine.Substring(sTrimmedLine.IndexOf(" ")).Trim();
                                }
                                if (sTrimmedLine.Contains("\t"))
                                {
                                    sTrimmedLine = sTrimmedLine.Substring(sTrimmedLine.IndexOf("\t")).Trim();
                                }
                                if (GetNumericValue(sTrimmedLine, out clsID))
                                {
                                    return clsID;
                                }
                            }
                        }
                    }
                }
            }
            return clsID;
        }

        /// <summary>
        /// Get List of files which are included in file passed in argument
        /// </summary>
        /// <param name="sFilePath">File to parse</param>
        /// <returns>List of include file</returns>
        public static ArrayList GetIncludeFiles(string sFilePath, string sProjectDir, ArrayList includePaths)
        {
            ArrayList sListOfIncludeFiles = new ArrayList();

            if (File.Exists(sFilePath))
            {
                // Get File Content
                string sFileContent = File.ReadAllText(sFilePath);

                if (sFileContent.Contains("include"))
                {
                    string sDoubleQuotes = "\"";
                    // "include" is matched anywhere, not only after '#'. The file name between the
                    // quotes or angle brackets cannot contain whitespace.
                    Regex regXIncludeFiles = new Regex(@"include(\s*?)[" + sDoubleQuotes + @"<](\S*?)[" + sDoubleQuotes + @">]", RegexOptions.Compiled);
                    MatchCollection matchResults;

                    //Remove comments before search
                    if (sFilePath.Contains("."))
                    {
                        sFileContent = GetStringWithoutComments(sFileContent, sFilePath.Substring(sFilePath.LastIndexOf(".")));
                    }
                    else
                    {
                        sFileContent = GetStringWithoutComments(sFileContent, "");
                    }

                    matchResults = regXIncludeFiles.Matches(sFileContent);
                    // Iterate to result
                    foreach (Match matchResult in matchResults)
                    {
                        foreach (Capture c in matchResult.Captures)
                        {
                            // assign the value string to vdFilename
                            string sFileName = c.Value;
                            string projectDirName = System.IO.Path.GetDirectoryName(sFilePath);
                            //remove preprocessor commands
                            Regex regXIncludeFiles2 = new Regex(@"include(\s*?)[" + sDoubleQuotes + @"<]", RegexOptions.Compiled);
                            Regex regXIncludeFiles3 = new Regex(@"[" + sDoubleQuotes + @">]", RegexOptions.Compiled);
                            sFileName = regXIncludeFiles2.Replace(sFileName, "");
                            sFileName = regXIncludeFiles3.Replace(sFileName, "");

                            //make sure the directories end with a backslash
                            if (!projectDirName.EndsWith(@"\"))
                            {
                                projectDirName += @"\";
                            }
                            if (!sProjectDir.EndsWith(@"\"))
                            {
                                // This changes only the local copy. The caller's string is
                                // unchanged.
                                sProjectDir += @"\";
                            }
                            //file is directly referred either using absolute path or relative 
                            //path in header file then add it
                            if (File.Exists(sFileName))
                            {
                                sListOfIncludeFiles.Add(sFileName.Trim());
                            }
                            else if (File.Exists(projectDirName + sFileName))
                            {
                                sListOfIncludeFiles.Add(projectDirName + sFileName);
                            }
                            else
                            {
                                for (int itemp = 0; itemp < includePaths.Count; itemp++)
                                {
                                    string sPath = includePaths[itemp].ToString();

                                    sPath = sPath.Replace("\"", "");
                                    // "$(Name)" becomes "%Name%" so ExpandEnvironmentVariables can
                                    // fill it from the environment. Every ')' in the path is
                                    // replaced, and a macro with no matching environment variable
                                    // stays as "%Name%".
                                    if (sPath.Contains(@"$("))
                                    {
                                        sPath = sPath.Replace(@"$(", @"%");
                                        sPath = sPath.Replace(@")", @"%");
                                        sPath = System.Environment.ExpandEnvironmentVariables(sPath);
                                    }
                                    // Removing one trailing backslash stops the "\" joins below
                                    // from doubling it. Length > 1 keeps a lone "\".
                                    if (sPath.EndsWith(@"\") && sPath.Length > 1)
                                    {
                                        sPath = sPath.Substring(0, sPath.Length - 1);
                                    }
                                    if (File.Exists(sPath + @"\" + sFileName))
                                    {
                                        sListOfIncludeFiles.Add(sPath + @"\" + sFileName);
                                        break;
                                    }
                                    // sProjectDir ends with "\" from the checks above. Example:
                                    // "C:\p\" + "inc" + "\" + "a.h" gives "C:\p\inc\a.h". Each
                                    // include path is tried as given first, then relative to the
                                    // project, and the first existing file ends the loop.
                                    string finalPath = sProjectDir + sPath + @"\" + sFileName;
                                    if (File.Exists(finalPath))
                                    {
                                        sListOfIncludeFiles.Add(finalPath);
                                        break;
                                    }

                                }

                            }
                        }
                    }
                }
            }
            return sListOfIncludeFiles;
        }

        /// <summary>
        /// This function will fetch the short path(8.3 format) of the long path name,
        /// for eg: C:\DOCUME~1\USER~1\LOCALS~1\Temp
        /// </summary>
        /// <param name="longPath">long path i.e path not following 8.3 naming convention, for eg:C:\Documents and Settings</param>
        /// <returns>string buffer holding short path</returns>
        public static string GetShortPath(string longPath)
        {
            // The buffer holds up to 255 characters, and its capacity is passed as the size the
            // API may write.
            StringBuilder shortPath = new StringBuilder(255);
            GetShortPathName(longPath, shortPath, shortPath.Capacity);
            return shortPath.ToString();
        } //GetShortPath

        /// <summary>
        /// This function will fetch the long path i.e path not following 8.3 naming convention,
        /// for eg:C:\Documents and Settings
        /// </summary>
        /// <param name="shortPath">path underfollowing 8.3 naming convention, for eg: C:\DOCUME~1\USER~1\LOCALS~1\Temp</param>
        /// <returns>string buffer holding long path</returns>
        public static string GetLongPath(string shortPath)
        {
            StringBuilder longPath = new StringBuilder(255);
            GetLongPathName(shortPath, longPath, longPath.Capacity);
            return longPath.ToString();
        } //GetLongPath


        /// <summary>
        /// These are used only by the CIF extension test in GetStartupClassID.
        /// </summary>
        static StringComparison _stringComparison = StringComparison.InvariantCulture;
        static CultureInfo _cultureInfo = CultureInfo.InvariantCulture;

        /// <summary>
        /// Globally unique ID of the VCProject project type.
        /// </summary>
        static readonly string VCPROJECT_GUID = "{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}";
    }
}
