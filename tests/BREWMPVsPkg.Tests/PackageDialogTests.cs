/*
 * Drives the new-package dialog's name box and checks that OK is enabled only for a non-blank name
 * that, trimmed and compared without regard to case, is not already in the list. PackageName
 * returns the trimmed text.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using Talvavan.BREWMPVsPkg;

namespace BREWMPVsPkg.Tests
{
    public class PackageDialogTests
    {
        [Fact]
        public void NewPackageNameMustBeGivenAndUnique()
        {
            using (NewPackageDialog dlg = new NewPackageDialog(NewPackageDialog.DialogType.NewPackage, new List<string> { "Default" }))
            {
                TextBox name = (TextBox)dlg.Controls.Find("textBoxPackageName", true)[0];
                Button ok = (Button)dlg.Controls.Find("buttonOK", true)[0];
                Assert.False(ok.Enabled);
                // Disabled because, once trimmed and compared without regard to case, this matches
                // the existing "Default".
                name.Text = " default ";
                Assert.False(ok.Enabled);
                name.Text = "  ";
                Assert.False(ok.Enabled);
                name.Text = " Release ";
                Assert.True(ok.Enabled);
                Assert.Equal("Release", dlg.PackageName);
            }
        }
    }
}
