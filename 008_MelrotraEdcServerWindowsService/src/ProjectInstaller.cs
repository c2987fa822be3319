/*
 * Installer found by installation tooling through RunInstaller(true). It installs the service to
 * run as LocalSystem, so no user name or password is needed, and to start automatically.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Melrotra.EdcServer.WindowsService;

[RunInstaller(true)]
public class ProjectInstaller : Installer
{
    private IContainer components;
    private ServiceProcessInstaller serviceProcessInstaller;
    private ServiceInstaller serviceInstaller;

    public ProjectInstaller()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        serviceProcessInstaller = new ServiceProcessInstaller();
        serviceInstaller = new ServiceInstaller();

        // serviceProcessInstaller
        serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
        serviceProcessInstaller.Password = null;
        serviceProcessInstaller.Username = null;

        // serviceInstaller
        serviceInstaller.Description = "Runs long running tasks of the melrotra EDC server.";
        serviceInstaller.DisplayName = "melrotra EDC server windows service";
        serviceInstaller.ServiceName = "melrotraEDCServerWindowsService";
        serviceInstaller.StartType = ServiceStartMode.Automatic;

        Installers.AddRange(new Installer[] { serviceProcessInstaller, serviceInstaller });
    }
}
