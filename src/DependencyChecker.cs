using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Diagnostics;
using Process = System.Diagnostics.Process;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Reads a make-based project file without running the build. It collects source files and
    /// VPATH and INCDIRS directories, following include lines and expanding $(...) macros through
    /// cs-make.
    /// </summary>
    internal class DependencyChecker
    {
        internal enum Mode
        {
            DirectoriesOnly,    // Only returns the dependency directories
            FilesOnly,          // Only returns the dependency files
            FilesAndDirectories // Returns both the dependency files and directories
        }

        private string _makeOutputString = "";
        private string _makeErrorString = "";

        public DependencyChecker()
        {
            _makeOutputString = "";
            _makeErrorString = "";
        }

        /// <summary>
        /// Parses the makefile and returns the list of all the dependencies.
        /// </summary>
        /// <param name="makefile">The makefile</param>
        /// <param name="isOriginalMakefile">True for the original makefile; included makefiles
        /// are processed recursively with false.</param>
        /// <returns>List of dependencies</returns>
        internal List<string> GetDependencyList(string makefile, bool isOriginalMakefile, Mode returnMode)
        {
            List<string> dependencyList = new List<string>();
            List<string> vpathPaths = new List<string>();
            List<string> incdirsPaths = new List<string>();
            List<string> sources = new List<string>();

            // Read all the lines in the makefile.
            string[] makefileContents = File.ReadAllLines(makefile);

            // sourceIndices store the index of the string 'CPP_SRCS' or 'C_SRCS'.
            List<int> sourceIndices = new List<int>();

            // vpathIndices store the indices of the string 'VPATH'.
            List<int> vpathIndices = new List<int>();

            // incdirsIndices store the indices of the string 'INCDIRS'.
            List<int> incdirsIndices = new List<int>();

            // includeIndices store the indices of the string 'include'.
            List<int> includeIndices = new List<int>();

            string dirPath = Path.GetDirectoryName(makefile);

            int i;
            for (i = 0; i < makefileContents.Length; i++)
            {
                // Each line is put in at most one list, checked in this order. A line that
                // mentions both VPATH and INCDIRS is read only as VPATH, and any line with a
                // source variable is read only as sources.
                if (makefileContents[i].Contains("_C_SRCS") || makefileContents[i].Contains("_CPP_SRCS"))
                {
                    sourceIndices.Add(i);
                    continue;
                }
                if (makefileContents[i].Contains("VPATH"))
                {
                    vpathIndices.Add(i);
                    continue;
                }
                if (makefileContents[i].Contains("INCDIRS"))
                {
                    incdirsIndices.Add(i);
                    continue;
                }
                if (makefileContents[i].Contains("include "))
                {
                    includeIndices.Add(i);
                    continue;
                }
            }

            // Fill VPATH paths
            if (vpathIndices.Count > 0)
            {
                // Iterate through all the VPATH lines in the makefiles.
                // Lines continue to the next line with the '\' character.
                // Add these dependency directory paths to the dependency list.
                foreach (int k in vpathIndices)
                {
                    for (i = k; i < makefileContents.Length; i++)
                    {
                        string input = makefileContents[i].Trim();
                        if (input.Contains("VPATH"))
                        {
                            // IndexOf returns -1 when there is no '=', so the whole line is kept.
                            // "VPATH += a b" gives "a b".
                            input = input.Substring(input.IndexOf("=") + 1).Trim();
                        }
                        AddDependenciesToList(input, makefile, dirPath, vpathPaths);
                        // Continuation is tested on the untrimmed line, so any whitespace after a
                        // trailing backslash ends the statement.
                        if (!makefileContents[i].EndsWith("\\"))
                            break;
                    }
                }
            }

            // Fill INCDIRS paths
            if (incdirsIndices.Count > 0)
            {
                // Iterate through all the INCDIRS lines in the makefiles.
                // Lines continue to the next line with the '\' character.
                // Add these dependency directory paths to the dependency list.
                foreach (int k in incdirsIndices)
                {
                    for (i = k; i < makefileContents.Length; i++)
                    {
                        string input = makefileContents[i].Trim();
                        if (input.Contains("INCDIRS"))
                        {
                            input = input.Substring(input.IndexOf("=") + 1).Trim();
                        }
                        AddDependenciesToList(input, makefile, dirPath, incdirsPaths);
                        if (!makefileContents[i].EndsWith("\\"))
                            break;
                    }
                }
            }
            
            // Add dependency paths from other makefiles to the list.
            if (includeIndices.Count > 0)
            {
                // Iterate through all the INCLUDE lines in the makefiles.
                foreach (int k in includeIndices)
                {
                    string line = makefileContents[k].Trim();

                    // Only get the PATH after the "include " string.
                    string includeKeyword = @"include ";
                    // The include keyword is stripped only when it starts the trimmed line.
                    // Otherwise the whole line is treated as the path.
                    if (line.StartsWith(includeKeyword))
                    {
                        int stringLen = includeKeyword.Length;
                        line = line.Substring(stringLen).Trim();
                    }

                    line = ExpandMacros(line, makefile);
                    if (!Path.IsPathRooted(line))
                    {
                        // Relative include paths are resolved against this makefile's directory.
                        // Includes that don't exist are skipped without error.
                        line = Path.GetDirectoryName(makefile) + "\\" + line.Replace("/", "\\");
                    }
                    if (File.Exists(line))
                    {
                        // Dependencies of included makefiles go ahead of this file's own entries
                        // in the returned list. They are not deduplicated against them.
                        dependencyList.AddRange(GetDependencyList(line, false, returnMode));
                    }
                }
            }

            // Get the list of all the dependencies of the sources in the makefile(s)
            if (returnMode != Mode.DirectoriesOnly)
            {
                if (sourceIndices.Count > 0)
                {
                    // Iterate through all the CPP_SRCS/C_SRCS lines in the makefiles.
                    // Lines continue to the next line with the '\' character.
                    // Add these dependency directory paths to the dependency list.
                    foreach (int k in sourceIndices)
                    {
                        for (i = k; i < makefileContents.Length; i++)
                        {
                            string input = makefileContents[i].Trim();

                            // Determine whether these are c++ sources or c sources.
                            bool isCpp = makefileContents[k].Contains("_CPP_SRCS");
                            if ((input.Contains("_C_SRCS")) || (input.Contains("_CPP_SRCS")))
                            {
                                // Strip non-source things that might be on the line.
                                input = input.Substring(input.IndexOf("=") + 1).Trim();
                            }

                            // Expand any path macros that are there.
                            input = ExpandMacros(input, makefile);

                            // Resolve each entry to its full path to find the source file.
                            List<string> sourcelist = GetListOfDependencies(input, true);
                            if (sourcelist.Count > 0)
                            {
                                for (int j=0; j < sourcelist.Count; j++)
                                {
                                    string sourcepath = sourcelist[j];
                                
                                    // Append the file extension, depending on whether
                                    // the sources are C++ or plain C sources.
                                    if (isCpp)
                                        sourcepath = sourcepath + ".cpp";
                                    else
                                        sourcepath = sourcepath + ".c";

                                    // The VPATH directories are already full paths, so the rooted
                                    // branch of ResolveFilePath applies to them.
                                    sourcepath = ResolveFilePath(sourcepath, dirPath, vpathPaths);

                                    if (!string.IsNullOrEmpty(sourcepath))
                                    {
                                        if (!sources.Contains(sourcepath))
                                            sources.Add(sourcepath);
                                    }
                                }
                            }

                            if (!makefileContents[i].EndsWith("\\"))
                                break;
                        }
                    }
                }
            }

            // The output order is included-makefile entries, then VPATH directories, then INCDIRS
            // directories, then source files.
            if (returnMode != Mode.FilesOnly)
            {
                dependencyList.AddRange(vpathPaths);
                dependencyList.AddRange(incdirsPaths);
            }
            
            if (returnMode != Mode.DirectoriesOnly)
            {
                dependencyList.AddRange(sources);
            }

            return dependencyList;
        }

        /// <summary>
        /// Returns the absolute path when given any file
        /// path as long as the file is in one of the search paths.
        /// Handles cases when filepath already is a valid path.
        /// </summary>
        /// <param name="filepath">File path</param>
        /// <param name="makefileDirPath">Path of the dir containing makefile</param>
        /// <param name="searchPaths">Path that make searches</param>
        /// <returns>Absolute file path</returns>
        private static string ResolveFilePath(string filepath, string makefileDirPath, List<string> searchPaths)
        {
            // An empty result means the file was not found, and callers skip it.
            string resolvedPath = "";

            // Handle the case when the file path is already an absolute path to an existing file.
            if ((Path.IsPathRooted(filepath)) && (File.Exists(filepath)))
            {
                resolvedPath = Path.GetFullPath(filepath);
            }
            else if (Directory.Exists(makefileDirPath))
            {
                if (File.Exists(makefileDirPath + "\\" + filepath))
                {
                    resolvedPath = Path.GetFullPath(makefileDirPath + "\\" + filepath);
                }
                else
                {
                    // Search paths are tried in list order, and the first existing match wins. The
                    // loop stops once resolvedPath is no longer empty.
                    for (int i = 0; i < searchPaths.Count && resolvedPath == ""; i++)
                    {
                        if (Path.IsPathRooted(searchPaths[i]))
                        {
                            if (File.Exists(searchPaths[i] + "\\" + filepath))
                            {
                                resolvedPath = Path.GetFullPath(searchPaths[i] + "\\" + filepath);
                            }
                        }
                        else
                        {
                            if (File.Exists(makefileDirPath + "\\" + searchPaths[i] + "\\" + filepath))
                            {
                                resolvedPath = Path.GetFullPath(makefileDirPath + "\\" + searchPaths[i] + "\\" + filepath);
                            }
                        }
                    }
                }
            }
            return resolvedPath;
        }

        /// <summary>
        /// Add C_SRCS, CPP_SRCS, INCDIRS and VPATH to the dependency list when found in the
        /// makefile.
        /// </summary>
        /// <param name="dependency">Dependency found in makefile</param>
        /// <param name="makefile">The makefile</param>
        /// <param name="makefileDirPath">Path of directory that contains the makefile</param>
        /// <param name="dependencyList">List to which the dependencies must be added to</param>
        private void AddDependenciesToList(string dependency, string makefile, string makefileDirPath, List<string> dependencyList)
        {
            dependency = ExpandMacros(dependency, makefile);

            // Add the dependency to the dependency list
            List<string> dependencies = GetListOfDependencies(dependency, false);
            if (dependencies.Count > 0)
            {
                for (int i = 0; i < dependencies.Count; i++)
                {
                    string depPath = dependencies[i];
                    if (!Path.IsPathRooted(depPath))
                    {
                        depPath = makefileDirPath + "\\" + depPath;
                    }
                    try
                    {
                        // Directory entries are stored as full, lower-cased paths, so duplicates
                        // that differ only in case or relative form collapse to one. Entries that
                        // GetFullPath rejects are silently dropped.
                        depPath = Path.GetFullPath(depPath).ToLower();
                        if (!dependencyList.Contains(depPath))
                        {
                            dependencyList.Add(depPath);
                        }
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Expand a path with a macro
        /// </summary>
        /// <param name="path">Path that contains a macro</param>
        /// <param name="makefile">Path of the makefile</param>
        /// <returns></returns>
        private string ExpandMacros(string path, string makefile)
        {
            // Every macro match starts a separate make process, so lines without "$(" skip the
            // regex entirely.
            if (path.Contains("$("))
            {
                Regex macroPattern = new Regex(@"\$\((\S*?)\)", RegexOptions.Compiled);
                string macro = "";
                MatchCollection matches = macroPattern.Matches(path);
                if (matches.Count > 0)
                {
                    for (int i = 0; i < matches.Count; i++)
                    {
                        string capture = matches[i].Value;
                        macro = capture.Substring(2);
                        macro = macro.Substring(0, macro.LastIndexOf(")"));

                        // Get the expansion of this macro.
                        string expansion = GetMacroExpansion(makefile, macro);

                        if (!string.IsNullOrEmpty(expansion))
                        {
                            // Replace swaps every copy of the capture, so a later match of the
                            // same macro finds nothing left to replace and leaves the path
                            // unchanged.
                            path = path.Replace(capture, expansion);
                        }
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// Runs make with the helper target for the macro and captures
        /// the output of the expanded macro for return.
        /// </summary>
        /// <param name="makefile">Makefile to process.</param>
        /// <param name="macro">The variable to expand.</param>
        /// <returns>The expanded value.</returns>
        private string GetMacroExpansion(string makefile, string macro)
        {
            string dirpath = Path.GetDirectoryName(makefile);

            // This relies on the makefile defining an echo_<macro> target that prints "<macro> =
            // '<value>'". Without it, make fails and the macro is left unexpanded.
            string targetname = "echo_" + macro;

            string expansion = "";
            string filenameLower = Path.GetFileName(makefile).ToLower();
            // make reads a file named "makefile" from the working directory by default, so -f is
            // added only for other names. The comparison ignores case.
            if (filenameLower != "makefile")
            {
                targetname = "-f \"" + makefile + "\" " + targetname;
            }

            // Output is kept per instance and reset per run, so one checker must not expand macros
            // from two threads at once.
            _makeOutputString = "";
            Process make = new Process();
            make.StartInfo.FileName = "cs-make.exe";
            make.StartInfo.Arguments = targetname;
            make.StartInfo.WorkingDirectory = dirpath;
            make.StartInfo.RedirectStandardError = true;
            make.StartInfo.RedirectStandardOutput = true;
            make.StartInfo.RedirectStandardInput = true;
            make.StartInfo.UseShellExecute = false;
            make.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            make.StartInfo.CreateNoWindow = true;
            make.ErrorDataReceived += new DataReceivedEventHandler(make_ErrorDataReceived);
            make.OutputDataReceived += new DataReceivedEventHandler(make_OutputDataReceived);
            make.Start();
            make.BeginOutputReadLine();
            make.BeginErrorReadLine();
            // The parameterless WaitForExit also waits for the redirected output handlers to
            // finish, so _makeOutputString is complete when it is read below.
            make.WaitForExit();

            int exitCode = make.ExitCode;
            make.Dispose();
            // A failed make run counts as no expansion, and the caller then keeps the original
            // "$(...)" text.
            if (exitCode != 0)
            {
                return "";
            }

            string expected = macro + " = '";
            if (_makeOutputString.Contains(expected))
            {
                // The make output is searched from its last "<macro> = '" occurrence, so the final
                // echo wins. The text after the first "= " up to the newline is kept, with quotes
                // trimmed. For example, "CFLAGS = '-O2 -g'" yields -O2 -g.
                expansion = _makeOutputString.Substring(_makeOutputString.LastIndexOf(expected));
                expansion = expansion.Substring(expansion.IndexOf("= ") + 2).Split('\n')[0];
                expansion = expansion.Trim(new char[] { '\'', '"' });
            }

            return expansion;
        }
       
        private void make_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                // Each line gets a trailing newline so the expansion can be cut at the end of its
                // line. Empty lines are not recorded.
                _makeOutputString = _makeOutputString + e.Data + "\n";
            }
        }

        private void make_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                _makeErrorString = _makeErrorString + e.Data;
            }
        }

        /// <summary>
        /// Returns the different files and directories appearing in the dependency string.
        /// </summary>
        /// <param name="dependency">The string that contains the dependency path.</param>
        /// <param name="isFilePaths">True, if the dependency is a file string,
        /// false, if the dependency is actually a directory string.</param>
        /// <returns></returns>
        private static List<string> GetListOfDependencies(string dependency, bool isFilePaths)
        {
            List<string> returnList = new List<string>();

            if (!string.IsNullOrEmpty(dependency) && dependency != @"\")
            {
                // Removes the line-continuation backslash. A lone "\" was excluded above, so the
                // result is never cut to nothing here.
                if (dependency.EndsWith(@"\"))
                    dependency = dependency.Substring(0, dependency.Length - 1);

                // Entries are split on spaces only, so a path containing a space becomes two
                // entries.
                string[] files = dependency.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string file in files)
                {
                    string tmpFile = file.Trim();
                    tmpFile = tmpFile.Replace("/", @"\");
                    // Tokens that still start with "$(" could not be expanded and are dropped
                    // rather than treated as paths.
                    if (!tmpFile.StartsWith("$("))
                    {
                        if (isFilePaths)
                        {
                            int dot = tmpFile.LastIndexOf('.');
                            // An extension is removed only if the last dot comes after the last
                            // backslash. "a.d\b" is kept whole, while "a\b.c" becomes "a\b".
                            string withoutExtension = dot > tmpFile.LastIndexOf(@"\") ? tmpFile.Substring(0, dot) : tmpFile;
                            if (!returnList.Contains(withoutExtension))
                                returnList.Add(withoutExtension);
                        }
                        else
                        {
                            if (!returnList.Contains(tmpFile))
                                returnList.Add(tmpFile);
                        }
                    }
                }
            }

            return returnList;
        }
    }
}
