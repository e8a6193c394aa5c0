// Stand-in for Visual Studio's managed package framework (Microsoft.VisualStudio.Shell),
// which cannot run on Mono. Only the members the package calls.
namespace Microsoft.VisualStudio
{
    public static class VSConstants
    {
        public const int S_OK = 0;
    }
}
