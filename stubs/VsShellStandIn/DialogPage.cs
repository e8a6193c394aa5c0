// Stand-in for Visual Studio's managed package framework (Microsoft.VisualStudio.Shell),
// which cannot run on Mono. Only the members the package calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Microsoft.VisualStudio.Shell
{
    /// <summary>
    /// A Tools > Options page. Visual Studio takes the page's window through its handle
    /// (IWin32Window.Handle; a host here gets the control with Control.FromHandle) and keeps the
    /// page's public properties in the user registry, under DialogPage\(page type) of its root.
    /// </summary>
    public class DialogPage : Component, IWin32Window
    {
        private const string SettingsRoot = @"Software\Microsoft\VisualStudio\10.0\DialogPage\";
        private IWin32Window _window;

        protected virtual IWin32Window Window
        {
            get { return null; }
        }

        IntPtr IWin32Window.Handle
        {
            get
            {
                Control control = _window as Control;
                if (_window == null || (control != null && control.IsDisposed))
                    _window = Window;
                return _window.Handle;
            }
        }

        public virtual void LoadSettingsFromStorage()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsRoot + GetType().FullName))
            {
                if (key == null)
                    return;
                foreach (PropertyDescriptor property in StoredProperties())
                {
                    object value = key.GetValue(property.Name);
                    if (value != null)
                        property.SetValue(this, property.Converter.ConvertFromInvariantString(value.ToString()));
                }
            }
        }

        public virtual void SaveSettingsToStorage()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsRoot + GetType().FullName))
            {
                foreach (PropertyDescriptor property in StoredProperties())
                {
                    object value = property.GetValue(this);
                    if (value == null)
                        key.DeleteValue(property.Name, false);
                    else
                        key.SetValue(property.Name, property.Converter.ConvertToInvariantString(value));
                }
            }
        }

        private IEnumerable<PropertyDescriptor> StoredProperties()
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this))
                if (!property.IsReadOnly && property.SerializationVisibility != DesignerSerializationVisibility.Hidden
                    && property.Converter.CanConvertFrom(typeof(string)))
                    yield return property;
        }
    }
}
