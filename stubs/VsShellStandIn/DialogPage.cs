// Stand-in for Visual Studio's managed package framework (Microsoft.VisualStudio.Shell),
// which cannot run on Mono. Only the members the package calls.
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Shell
{
    public class DialogPage : Component
    {
        protected virtual IWin32Window Window
        {
            get { return null; }
        }
    }
}
