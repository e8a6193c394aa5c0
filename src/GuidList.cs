/*
 * Holds fixed identifiers in two forms: string constants, and Guid values parsed from those same
 * strings so each identifier is written only once.
 */
using System;

namespace Talvavan.BREWMPVsPkg
{
    static class GuidList
    {
        /// <summary>
        /// Kept as const strings because attribute arguments and other constant contexts accept
        /// strings but not Guid values.
        /// </summary>
        public const string guidBREWMPVsPkgPkgString = "e2586b45-efd1-4c6e-a5e2-e6eea0dbf7e4";
        public const string guidBREWMPVsPkgCmdSetString = "b73748a4-259d-4f0a-8547-50e916942c0e";
        public const string guidToolWindowPersistanceString = "24c5ceda-0609-4207-b638-bd2cbc66f576";
        public const string guidBREWMPVsPkgEditorFactoryString = "a831c1d5-69c7-42dd-a835-284e35185fc1";
        /// <summary>
        /// Guid parsing ignores case, so the uppercase hex digits here parse the same way as the
        /// lowercase ones above.
        /// </summary>
        public const string guidBREWMPVsPkgBREWOptionsGuidString = "3BCDA43E-6B07-4daa-8D70-E8C002D05475";
        public const string guidBREWARMCompileOptionsString = "B3294E0C-E79C-477c-8CC1-97983D164327"; 
        
        /// <summary>
        /// Parsed once during static initialization. A malformed string would throw here, so the
        /// first use of the class would fail with TypeInitializationException.
        /// </summary>
        public static readonly Guid guidBREWMPVsPkgPkg = new Guid(guidBREWMPVsPkgPkgString);
        public static readonly Guid guidBREWMPVsPkgCmdSet = new Guid(guidBREWMPVsPkgCmdSetString);
        public static readonly Guid guidToolWindowPersistance = new Guid(guidToolWindowPersistanceString);
        public static readonly Guid guidBREWMPVsPkgEditorFactory = new Guid(guidBREWMPVsPkgEditorFactoryString);
        public static readonly Guid guidBREWMPVsPkgBREWOptions = new Guid(guidBREWMPVsPkgBREWOptionsGuidString);
        public static readonly Guid guidBREWARMCompileOptions = new Guid(guidBREWARMCompileOptionsString);
    };
}
