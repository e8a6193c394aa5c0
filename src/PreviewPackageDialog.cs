using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.VCProjectEngine;

namespace Talvavan.BREWMPVsPkg
{
    /// <summary>
    /// Shows the files of a project's active package as they will be installed (under the applet
    /// directory, when one is set) and the file each comes from; a missing source is shown in red.
    /// </summary>
    public partial class PreviewPackageDialog : Form
    {
        public PreviewPackageDialog(VCProject vcProject, BrewProjectSettings projSettings, BrewSolutionSettings slnSettings, string appletDir)
        {
            InitializeComponent();
            this.Text = Resources.Preview;
            labelPackages.Text = Resources.BrewMPpkgPreviewLabel_KA;
            columnHeaderDestination.Text = Resources.Package;
            columnHeaderSource.Text = Resources.SourceLocation;
            buttonOK.Text = Resources.OK_KA;

            BrewPkgProjSettings pkgSettings = projSettings.PackageSettings;
            labelProject.Text = vcProject.Name + " (" + pkgSettings.ActivePackage.PackageName + ")";
            if (slnSettings.PackageSettings.ProjectsToInstall.Contains(vcProject.Name))
            {
                InstallationLocation location = pkgSettings.InstallLocation;
                labelProject.Text += ": " + Resources.PackagesWillBeInstalledToTarget + ", " +
                    (location == InstallationLocation.SysMods ? Resources.SysMods_KA :
                     location == InstallationLocation.BDSMods ? Resources.BDSMods_KA : Resources.UserMods_KA);
            }

            // $(BuildDir) is resolved by the package's own rule: modules from the ARM build, the rest
            // from the Win32 build (the simulator's). The ARM build of the options page is not known here.
            CommandHandler handler = new BuildCmdHandler(((Project)vcProject.Object).DTE, null, null);
            bool armGlobal = projSettings.BuildSettings.ActiveBuildChoice == ARMBuildChoice.Global;
            foreach (BrewPackageItem item in pkgSettings.ActivePackage.PackageItems)
            {
                string destination = item.DestinationPath;
                if (destination.StartsWith(@"\package\"))
                    destination = destination.Substring(@"\package\".Length);
                if (!string.IsNullOrEmpty(appletDir))
                    destination = appletDir.TrimEnd('\\') + "\\" + destination.TrimStart('\\');

                string ext = Path.GetExtension(item.SourcePath).ToLower();
                bool arm = ext == ".mod" || ext == ".mod1";
                string source = item.SourcePath;
                if (!(arm && armGlobal && source.Contains("$(BuildDir)")))
                    source = handler.GetPackageSourceFilePath(vcProject, item, !arm, null);
                if (source.Contains("$(BuildDir)"))
                    source = item.SourcePath;

                ListViewItem row = new ListViewItem(new string[] { destination, source });
                if (!File.Exists(source))
                    row.ForeColor = Color.Red;
                listViewFiles.Items.Add(row);
            }
        }
    }
}
