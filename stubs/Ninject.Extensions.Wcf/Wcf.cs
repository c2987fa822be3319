// Stand-in for Ninject.Extensions.Wcf, which no package registry serves: only the members this project calls.
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Web.Compilation;
using Ninject.Modules;
using Ninject.Web.Common;

namespace Ninject.Extensions.Wcf
{
    /// <summary>Binds the service behavior that lets the kernel create the service instances.</summary>
    public class WcfModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IServiceBehavior>().To<NinjectServiceBehavior>();
        }
    }

    /// <summary>Gives every endpoint of the service (not the system ones, such as metadata) an instance provider on the kernel.</summary>
    public class NinjectServiceBehavior : IServiceBehavior
    {
        private readonly IKernel kernel;

        public NinjectServiceBehavior(IKernel kernel) => this.kernel = kernel;

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers)
            {
                foreach (var endpointDispatcher in channelDispatcher.Endpoints)
                {
                    if (!endpointDispatcher.IsSystemEndpoint)
                    {
                        endpointDispatcher.DispatchRuntime.InstanceProvider = new NinjectInstanceProvider(kernel, serviceDescription.ServiceType);
                    }
                }
            }
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }

    /// <summary>Gets each service instance from the kernel and releases it there.</summary>
    public class NinjectInstanceProvider : IInstanceProvider
    {
        private readonly IKernel kernel;
        private readonly Type serviceType;

        public NinjectInstanceProvider(IKernel kernel, Type serviceType)
        {
            this.kernel = kernel;
            this.serviceType = serviceType;
        }

        public object GetInstance(InstanceContext instanceContext) => GetInstance(instanceContext, null);

        public object GetInstance(InstanceContext instanceContext, Message message) => kernel.Get(serviceType);

        public void ReleaseInstance(InstanceContext instanceContext, object instance) => kernel.Release(instance);
    }

    /// <summary>A self-hosted service of type <typeparamref name="T"/> whose instances the kernel creates through the behavior.</summary>
    public abstract class NinjectAbstractServiceHost<T> : ServiceHost
    {
        protected NinjectAbstractServiceHost(IServiceBehavior serviceBehavior, T instance, Uri[] baseAddresses)
            : base(typeof(T), baseAddresses)
        {
            Description.Behaviors.Add(serviceBehavior);
        }
    }

    /// <summary>The factory that a .svc file names: a host of the service type (endpoints from Web.config) on the web application's kernel.</summary>
    public class NinjectServiceHostFactory : ServiceHostFactory
    {
        // .NET resolves the .svc's service name in the application's assemblies and calls the overload below; Mono leaves
        // this overload unimplemented, so it is written out here.
        public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses) =>
            CreateServiceHost(BuildManager.GetType(constructorString, true), baseAddresses);

        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            var host = new ServiceHost(serviceType, baseAddresses);
            host.Description.Behaviors.Add(new Bootstrapper().Kernel.Get<IServiceBehavior>());
            return host;
        }
    }
}
