// Stand-in for Visual Studio's managed package framework (Microsoft.VisualStudio.Shell),
// which cannot run on Mono. Only the members the package calls.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.Shell
{
    /// <summary>
    /// The package Visual Studio sites through IVsPackage.SetSite. Like the real MPF it answers
    /// IMenuCommandService itself and hands the commands Visual Studio executes on the package
    /// (IOleCommandTarget) to that service; other services come from the site.
    /// </summary>
    public abstract class Package : IVsPackage, IOleCommandTarget, System.IServiceProvider
    {
        private const int E_NOTIMPL = unchecked((int)0x80004001);
        private const int OLECMDERR_E_NOTSUPPORTED = unchecked((int)0x80040100);

        private ServiceProvider _site;
        private OleMenuCommandService _menuService;
        private readonly Dictionary<Type, DialogPage> _pages = new Dictionary<Type, DialogPage>();

        protected virtual void Initialize()
        {
        }

        protected virtual object GetService(Type serviceType)
        {
            if (serviceType == typeof(IMenuCommandService) || serviceType == typeof(OleMenuCommandService))
                return _menuService ?? (_menuService = new OleMenuCommandService(this));
            return _site == null ? null : _site.GetService(serviceType);
        }

        object System.IServiceProvider.GetService(Type serviceType)
        {
            return GetService(serviceType);
        }

        /// <summary>The page of this type, made once and loaded from the user registry</summary>
        public DialogPage GetDialogPage(Type dialogPageType)
        {
            DialogPage page;
            if (!_pages.TryGetValue(dialogPageType, out page))
            {
                page = (DialogPage)Activator.CreateInstance(dialogPageType);
                page.LoadSettingsFromStorage();
                _pages[dialogPageType] = page;
            }
            return page;
        }

        #region IVsPackage
        int IVsPackage.SetSite(IOleServiceProvider psp)
        {
            _site = psp == null ? null : new ServiceProvider(psp);
            if (_site != null)
                Initialize();
            return VSConstants.S_OK;
        }

        int IVsPackage.QueryClose(out int pfCanClose)
        {
            pfCanClose = 1;
            return VSConstants.S_OK;
        }

        int IVsPackage.Close()
        {
            _site = null;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Always gives E_NOTIMPL here. The MPF Package instead returns the automation object of an
        /// options page registered with automation support, so the name of such a page gets nothing
        /// in this stub.
        /// </summary>
        int IVsPackage.GetAutomationObject(string pszPropName, out object ppDisp)
        {
            ppDisp = null;
            return E_NOTIMPL;
        }

        /// <summary>
        /// Always gives E_NOTIMPL here, where the MPF Package creates a tool window registered on
        /// the package.
        /// </summary>
        int IVsPackage.CreateTool(ref Guid rguidPersistenceSlot)
        {
            return E_NOTIMPL;
        }

        int IVsPackage.ResetDefaults(uint grfFlags)
        {
            return E_NOTIMPL;
        }

        int IVsPackage.GetPropertyPage(ref Guid rguidPage, VSPROPSHEETPAGE[] ppage)
        {
            return E_NOTIMPL;
        }
        #endregion

        #region IOleCommandTarget
        int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            IOleCommandTarget target = _menuService;
            return target == null ? OLECMDERR_E_NOTSUPPORTED : target.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
        }

        int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            IOleCommandTarget target = _menuService;
            return target == null ? OLECMDERR_E_NOTSUPPORTED : target.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
        }
        #endregion
    }
}
