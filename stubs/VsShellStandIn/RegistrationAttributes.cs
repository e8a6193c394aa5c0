// Stand-in for Visual Studio's managed package framework (Microsoft.VisualStudio.Shell),
// which cannot run on Mono. Only the members the package calls.
using System;

namespace Microsoft.VisualStudio.Shell
{
    // Read by Visual Studio's registration tool (regpkg/pkgdef) to register the package, its menus
    // and its options pages; a host here may read ProvideOptionPage to find the page type.

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class PackageRegistrationAttribute : Attribute
    {
        public bool UseManagedResourcesOnly { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ProvideMenuResourceAttribute : Attribute
    {
        public ProvideMenuResourceAttribute(string resourceID, int version)
        {
            ResourceID = resourceID;
            Version = version;
        }

        public string ResourceID { get; private set; }
        public int Version { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class ProvideOptionPageAttribute : Attribute
    {
        public ProvideOptionPageAttribute(Type pageType, string categoryName, string pageName,
            short categoryResourceID, short pageNameResourceID, bool supportsAutomation)
        {
            PageType = pageType;
            CategoryName = categoryName;
            PageName = pageName;
        }

        public Type PageType { get; private set; }
        public string CategoryName { get; private set; }
        public string PageName { get; private set; }
    }
}
