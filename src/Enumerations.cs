using System;
using System.IO;

using EnvDTE;
using EnvDTE80;
using Microsoft.Win32;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;

namespace Talvavan.BREWMPVsPkg
{
    #region Enumerations
    /// <summary>
    /// This enumeration defines client choices of their ARM Compiler.
    /// This determines what compiler to use and in turn what makes
    /// file generator to use. At this point we anticipate to have more
    /// than one makes (three to be exact. One for Windows Mob, one for 
    /// ARM ADS and one for RVCT 2.2)
    /// </summary>
    public enum ARMCompiler
    {
        /// <summary>
        /// None is 0, which makes it the value of any field that was never assigned.
        /// </summary>
        None,
        ADS12,      
        CodeSourcery,
        RVCT22,
        RVCT30
    }
    /// <summary>
    /// This enumeration defines client choices of their ARM Processor.
    /// This determines what Libraries to use etc. Currently
    /// we have only ARM9 and ARM11. so only two choices.
    /// </summary>
    public enum ARMProcessor
    {
        /// <summary>
        /// None is 0, so an unassigned processor field reads as None.
        /// </summary>
        None,
        ARM9,
        ARM11
    }
    /// <summary>
    /// This enumeration defines client choices of their ARM Compilation
    /// If no manual option is chosen aka "Default" then we will use the "-o modname.mod
    /// defaults as THE project name for mod name. Client is free to specify there own mod name
    /// by chossing "ProjectSpecific".
    /// The other option is to use the Output Path specified in the Property Tab for the Project.
    /// If there is no output path specified then we add an entry along the lines of
    /// -o $(ConfigurationDirectory)/$(ProjectName).mod into the makefile.
    /// 
    /// One of the Mod's that is created after the makefile.mk runs will always be 
    /// $(ConfigurationDirectory)\$(ProjectName)_Stripped\$(ProjectName).mod since we want the build
    /// to natively Strip the mod.
    /// 
    /// This Mod is the the "Post Build Event" Mod, aka the last Mod in the build process.
    /// The "8. Additional Options"  property of "Custom Build Tab" in fed to all the ARM libraries
    /// specified in the "Library Assosciation Tab".
    /// 
    /// Everything is finally linked to the Mod in the last line of the makefile.mk, at that point the
    /// project output i.e. target of the project can be anywhere.
    /// </summary>
    public enum ARMBuildChoice
    {
        Default,            ///In this case the makefile.mk will contain -o modname.mod 
        /// <summary>
        /// Global has the same value as Default, so the two compare equal. Which name ToString
        /// returns for that value is not guaranteed.
        /// </summary>
        Global = Default,
        ProjectSpecific,    ///In this case we generate -o projectname.mod if specified.
        CustomBuildCmd    ///In this case the 8. Additional option will be fed.
    }
    /// <summary>
    /// We define Binary format to be used during the build
    /// </summary>
    internal enum BinaryFormat
    {
        MOD,        ///Dynamic Mod         
        MOD1        ///Dynamic ModSh
    }

    /// <summary>
    /// We define IDE Version + 1 to be used during the build
    /// </summary>
    internal enum IDEVersion
    {
        VS2005,        
        VS2008,        
        VS2010
    }

    /// <summary>
    /// We define import type to be used during the build
    /// </summary>
    internal enum ImportType
    {
        VCProject,
        MakefileProject,
        SourceOnly,
        UnDefined        
    }

    /// <summary>
    /// Build Type choice
    /// </summary>
    public enum BuildType
    {
        /// <summary>
        /// UNKNOWN is 0, which makes it the value of any build type that was never assigned.
        /// </summary>
        UNKNOWN,       
        DLL,
        DLL1,
        MOD,
        MOD1
    }

    /// <summary>
    /// Location where the module gets installed
    /// </summary>
    public enum InstallationLocation
    {
        /// <summary>
        /// UserMods is 0, so it is the location used when none has been assigned.
        /// </summary>
        UserMods,
        SysMods,
        BDSMods
    }

    /// <summary>
    /// Kind of module being built
    /// </summary>
    internal enum ModuleType
    {
        Application,
        Extension,
        OAT,
        CTF,
        CTFA,
        UITF
    }

    /// <summary>
    /// Units of the monkey test duration
    /// </summary>
    public enum MonkeyTestDurationUnits
    {
        /// <summary>
        /// Values follow declaration order, 0 to 2. Inserting a member shifts the numbers of those
        /// after it.
        /// </summary>
        Seconds,
        Minutes,
        Hours
    }

    public enum Result
    {
        /// <summary>
        /// Success is 0, so any non-zero result means Failure or Unknown. Only Failure is negative.
        /// </summary>
        Success = 0,
        Failure = -1,
        Unknown = 1
    }

    /// <summary>
    /// What to run after the build
    /// </summary>
    public enum RunSetting
    {
        DontRunApplet,
        RunApplet,
        RunCustomID
    }
    #endregion
}
