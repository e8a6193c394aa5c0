using System.Windows.Forms;
using Microsoft.VisualStudio;
using EnvDTE;
using EnvDTE80;
using System.Xml.Serialization;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// The description of the stress heap setting.
    /// </summary>
    public enum StressHeapMode
    {
        UserValues, ///< Stress heap with user-defined failure function.      
        HeapFile  ///< Dump heap to a file instead of testing failures.      
    }
}
