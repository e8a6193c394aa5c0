using Microsoft.VisualStudio;

namespace Talvavan.BREWMPVsPkg
{
    // This list comes from VsShellCommandList.h
    internal static class VSCmdIDList
    {
        // Debug menu commands
        public const int startWithoutDebug = 368;    // VSSTD98CMDID_STARTNODEBUG = 368
        public const int startDebug = 295;  // VSSTD97CMDID_F5 = 295

        public const int stopDebug = 179;           // VSSTD97CMDID_STOPDEBUGGING = 179
        public const int stepInto = 248;  // VSSTD97CMDID_F8 = 248
        public const int stepOver = 249;  // VSSTD97CMDID_F10 = 249

        public const int startInstance = 356;
        public const int stepIntoCtx = 357;

        // Project menu commands - for both IDE and the project context menu; VB, J#, VC++, C# all treat both context menu and IDE commands the same.
        public const int buildSln = 882;    // VSSTD97CMDID_BUILDSLN = 882
        public const int rebuildSln = 883;  // VSSTD97CMDID_REBUILDSLN = 883
        public const int cleanSln = 885;    // VSSTD97CMDID_CLEANSLN = 885
        public const int buildPrj = 886;    // VSSTD97CMDID_BUILDSEL = 886
        public const int rebuildPrj = 887;  // VSSTD97CMDID_REBUILDSEL = 887
        public const int cleanPrj = 889;    // VSSTD97CMDID_CLEANSEL = 889
        public const int buildPrjCtx = 892;    // VSSTD97CMDID_BUILD_CTX = 892
        public const int rebuildPrjCtx = 893;  // VSSTD97CMDID_REBUILD_CTX = 893
        public const int cleanPrjCtx = 895;    // VSSTD97CMDID_CLEAN_CTX = 895
        public const int batchBuild = 891;  // VSSTD97CMDID_DEFINEBATCHBUILD = 891

        public const int link = 353;   // VSSTD97CMDID_LINKMODE = 353
        public const int compile = 350; // VSSTD97CMDID_BUILDONLYMODE = 350

        // Project menu commands - for context menu only.
        public const int buildPrjOnly = 1603;  // VSSTD97CMDID_PRJ_ONLY_BUILD_CTX = 1603
        public const int rebuildPrjOnly = 1604;  // VSSTD97CMDID_PRJ_ONLY_REBUILD_CTX = 1604
        public const int cleanPrjOnly = 1605;  // VSSTD97CMDID_PRJ_ONLY_CLEAN_CTX = 1605

    };
}
