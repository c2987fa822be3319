/*
 * Windows service wrapper around a Ninject-built WCF host for IEdcServerWindowsService. On start
 * it adds the contract endpoint with a large-limit basic HTTP binding at the host's base address,
 * enables HTTP-GET metadata and a mex endpoint, and logs the installed version. Only then does it
 * open the host, because a WCF host's endpoints and behaviors must be set before Open. Stopping
 * closes the host. Start lets Program run the same startup sequence from a console.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceProcess;
using Ninject.Extensions.AssemblyVersionInformation;
using Melrotra.Logging;
using Melrotra.EdcServer.WindowsService.Contract;
using System.Text;

namespace Melrotra.EdcServer.WindowsService;

public class Service : ServiceBase
{
    private const string MetadataExchangeRelativeAddress = "mex";
    private const string WindowsServiceRelativeAddress = "";

    private readonly EdcServerWindowsServiceNinjectServiceHost<EdcServerWindowsService> host;
    private readonly ILogger logger;
    private readonly VersionInformation versionInformation;

    private IContainer components;

    public Service(EdcServerWindowsServiceNinjectServiceHost<EdcServerWindowsService> host,
                   ILogger logger,
                   VersionInformation versionInformation)
    {
        this.host = host;
        this.logger = logger;
        this.versionInformation = versionInformation;
        InitializeComponent();
    }

    internal void Start()
    {
        // Console mode has no service arguments, so an empty array is passed.
        this.OnStart(new string[0]);
    }

    protected override void OnStart(string[] args)
    {
        this.AddWindowsServiceEndpointWithBasicHttpBinding();
        var behavior = this.GetOrCreateBehaviorWithEnabledMetadataExchange();
        // Find may have returned a behavior already in the collection. The collection is keyed by
        // type, so adding a second ServiceMetadataBehavior would throw.
        if (!this.host.Description.Behaviors.Contains(behavior))
        {
            this.host.Description.Behaviors.Add(behavior);
        }
        this.AddMetadataExchangeEndPoint();
        this.logger.LogVersionInformation(this.versionInformation.ProductVersion);

        this.host.Open();
    }

    protected override void OnStop()
    {
        if (this.host != null)
        {
            this.host.Close();
        }
    }

    private void AddMetadataExchangeEndPoint()
    {
        // The metadata exchange endpoint sits at the base address plus "mex". WCF accepts the
        // IMetadataExchange contract only when a ServiceMetadataBehavior is present, which OnStart
        // ensures first.
        this.host.AddServiceEndpoint("IMetadataExchange", MetadataExchangeBindings.CreateMexHttpBinding(), MetadataExchangeRelativeAddress);
    }

    private void AddWindowsServiceEndpointWithBasicHttpBinding()
    {
        // Every timeout is 15 minutes. Message size, buffer and most reader quotas are raised to
        // Int32.MaxValue, while MaxBytesPerRead stays at 4096 and nesting depth at 64.
        var timeOut = TimeSpan.FromMinutes(15);
        BasicHttpBinding binding = new BasicHttpBinding
        {
            MaxReceivedMessageSize = Int32.MaxValue,
            MaxBufferPoolSize = Int32.MaxValue,
            MaxBufferSize = Int32.MaxValue,
            CloseTimeout = timeOut,
            OpenTimeout = timeOut,
            ReceiveTimeout = timeOut,
            SendTimeout = timeOut,
            TextEncoding = Encoding.UTF8,
            ReaderQuotas =
            {
                MaxArrayLength = int.MaxValue,
                MaxBytesPerRead = 4096,
                MaxDepth = 64,
                MaxNameTableCharCount = Int32.MaxValue,
                MaxStringContentLength = Int32.MaxValue,
            }
        };

        // The empty relative address places the endpoint at the host's base address itself.
        this.host.AddServiceEndpoint(typeof(IEdcServerWindowsService), binding, WindowsServiceRelativeAddress);
    }

    private ServiceMetadataBehavior GetOrCreateBehaviorWithEnabledMetadataExchange()
    {
        // Reuses a metadata behavior already present in the host description, such as one from
        // configuration, and otherwise creates a new one.
        var behavior = this.host.Description.Behaviors.Find<ServiceMetadataBehavior>() ?? new ServiceMetadataBehavior();
        behavior.HttpGetEnabled = true;
        // Mono's MetadataExporter has no PolicyVersion: set through reflection where it exists (.NET Framework).
        typeof(MetadataExporter).GetProperty("PolicyVersion")?.SetValue(behavior.MetadataExporter, PolicyVersion.Policy15);
        return behavior;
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
        components = new Container();
        ServiceName = "Service";
    }
}
