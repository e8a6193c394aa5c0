/*
 * Holds three string settings for ARM builds (compiler, processor and applet directory) as a
 * Visual Studio options page. The page builds its editing control from BrewOptionsCtrlGeneral and
 * passes itself to it, so the control has a reference to the page that owns these properties.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.VisualStudio.Shell;

namespace Talvavan.BREWMPVsPkg
{
    [Guid(GuidList.guidBREWMPVsPkgBREWOptionsGuidString)]
    public class BrewOptionsGeneral : DialogPage
    {
        #region Fields
        private string _ARMCompiler;
        private string _ARMProcessor;
        private string _AppletDir;
        #endregion

        #region Properties
        /// <summary>
        /// Visible serialization marks this property for saving by the DialogPage settings
        /// mechanism.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ARMCompiler
        {
            get { return _ARMCompiler; }
            set { _ARMCompiler = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ARMProcessor
        {
            get { return _ARMProcessor; }
            set { _ARMProcessor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string AppletDir
        {
            get { return _AppletDir; }
            set { _AppletDir = value; }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Hidden and non-browsable keep the Window property out of the saved settings and out of
        /// the property grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected override IWin32Window Window
        {
            get
            {
                // Each read of Window builds a new control and hands it this page.
                return new BrewOptionsCtrlGeneral(this);
            }
        }
        #endregion
    }
}
