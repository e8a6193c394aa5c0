/*
 * Holds a flat table of integer identifiers, grouped by the section headers below into toolbar,
 * context menu, control group and command values. The class has no state or behavior, so other
 * code only reads these numbers.
 */
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio;
using System.Windows.Forms;
using System.Resources;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Static and internal, so it cannot be instantiated and is visible only inside its own
    /// assembly. Because every member is const, each value is copied into calling code at compile
    /// time, so changing a number means rebuilding every caller that uses it.
    /// </summary>
    internal static class PkgCmdIDList
    {
        //----------//
        // TOOLBARS //
        //----------//
        public const int BREW_TOOLBAR = 0x0001;

        //------------------//
        // CONTEXT MENUS    //
        //------------------//
        public const int BREW_CTX = 0x0002;
        /// <summary>
        /// No two constants in the whole class share a value, so each number leads back to a single
        /// name.
        /// </summary>
        public const int BREW_TARGET_MENU = 0x0003;
        public const int BREW_LAUNCH_MENU = 0x0004;
        public const int BREW_VIEW_MENU_IDE = 0x0005;
        public const int BREW_HELP_MENU = 0x0006;
        public const int BREW_HELP_MENU_IDE = 0x0007;
        public const int BREW_ONLINERES_MENU = 0x0008;
        public const int BREW_COMM_MENU_IDE = 0x0009;
        public const int BREW_SETTINGS_MENU = 0x000A;

        /// <summary>
        /// 0x2000 stands apart from the run of values above and from every group and command value
        /// below.
        /// </summary>
        public const int BREW_CTX_PROJ = 0x2000;
        
        //---------------//
        // CONTROL GROUPS
        //---------------//
        public const int BREW_TARGETS_GRP = 0x01000;
        /// <summary>
        /// The leading zero in 0x01000 above does not change its value: it equals 0x1000, or 4096,
        /// one less than this value.
        /// </summary>
        public const int BREW_DEVICE_GRP = 0x1001;
        /// <summary>
        /// The uppercase 0X prefix means the same as 0x, so this value is 0x1002.
        /// </summary>
        public const int BREW_TOOL_GRP = 0X1002;
        public const int BREW_HELP_GRP = 0X1003;
        public const int BREW_TARGET_CMD_GRP = 0x1004;        
        /// <summary>
        /// 0x1112 falls outside the 0x1000 to 0x1012 run that the other groups use.
        /// </summary>
        public const int BREW_SDK_CMD_GRP = 0x1112;
        public const int BREW_APPLICATION_CMD_GRP = 0x1006;
        public const int BREW_DEVICE_CMD_GRP = 0x1007;
        public const int BREW_HELP_CMD_GRP = 0x1008;
        public const int BREW_REFERENCE_CMD_GRP = 0x1009;
        public const int BREW_ONLINE_CMD_GRP = 0x100A;
        public const int BREW_ONLINERES_CMD_GRP = 0x100E;
        public const int BREW_IDE_PROJ_CMD_GRP = 0x1011;

        /// <summary>
        /// These header groups fill gaps in the run above, so declaration order does not follow
        /// numeric order. For example, 0x1005 sits between 0x1004 and 0x1006.
        /// </summary>
        public const int BREW_TOOL_HDR_GRP = 0x1005;  // most are hidden
        public const int BREW_HELP_HDR_GRP = 0x100F;  // hidden
        public const int BREW_ONLINERES_HDR_GRP = 0X1010;  // hidden
        public const int BREW_SETTINGS_HDR_GRP = 0x1012;    // hidden
        public const int BREW_IDE_VIEW_MENU_GRP = 0x100B;
        public const int BREW_IDE_COMM_MENU_GRP = 0x100C;
        public const int BREW_IDE_HELP_MENU_GRP = 0x100D;

        //---------//
        // TOOLBAR //
        //---------//
        public const int cmdidBuildMif = 0x200;
        public const int cmdidBuildBar = 0x0201;
        /// <summary>
        /// 0x010E lies inside the 0x102 to 0x120 range of the commands further down, not in the
        /// 0x200 run, but no other constant uses it.
        /// </summary>
        public const int cmdidRun = 0x010E;
        public const int comboIdBrewTarget = 0x202;
        public const int cmdidTargetFilterHandler = 0x203;
        public const int cmdidBuild = 0x204;
        public const int comboIdBrewTargetType = 0x205;
        public const int cmdidTargetTypeFilterHandler = 0x206;
        public const int cmdidDebug = 0x207;

        //------------//
        // FORMER MENU/COMMANDS SECTION
        //------------//
        public const int cmdidConnectDevice = 0x102;
        /// <summary>
        /// Command values are not declared in numeric order. For example, 0x11A, 0x11D and 0x11B
        /// appear among 0x103 to 0x10B, and no constant uses 0x110 or 0x11F.
        /// </summary>
        public const int cmdidResetDevice = 0x103;
        public const int cmdidOptions = 0x104; //BrewSetttings in RC
        public const int cmdidSnippetMngr = 0x105;
        public const int cmdidResManager = 0x106;
        public const int cmdidSimulator = 0x107;
        public const int cmdidSimulator6 = 0x11A;
        public const int cmdidSDKManager = 0x11D;// for BM6 SDK manager   
        public const int cmdidTargetManager = 0x11B;
        public const int cmdidAppCreator = 0x108;
        public const int cmdidLauncher = 0x109;
        public const int cmdidLoader = 0x10A;
        public const int cmdidLogger = 0x10B;
        public const int cmdidBMPProperties = 0x119;        
        public const int cmdidSettings = 0x11C;
        
        public const int cmdidLaunchTool = 0x115;
        public const int cmdidHelp = 0x116;
        public const int cmdidPluginHelp = 0x10F;

        public const int cmdidBMPOnline = 0x11E;

        public const int cmdidAPIRef = 0x10C;
        public const int cmdidResourceRef = 0x111;
        public const int cmdidCIFRef = 0x112;
        public const int cmdidGetStarted = 0x113;
        public const int cmdidTechGuides = 0x114;

        //-Online resources
        public const int cmdidOnlineResources = 0x10D;
        public const int cmdidForums = 0x117;
        public const int cmdidDevSupport = 0x118;

        //command for import project
        public  const int cmdidImportBREW = 0x120;   
    }
}
