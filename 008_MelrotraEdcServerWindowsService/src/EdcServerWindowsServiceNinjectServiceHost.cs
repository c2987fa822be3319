/*
 * Hosts the WCF service through Ninject with one base address read from the
 * WindowsService.ServiceUrl app setting; a missing setting makes the Uri constructor throw.
 */
using System;
using System.Configuration;
using System.ServiceModel.Description;
using Ninject.Extensions.Wcf;

namespace Melrotra.EdcServer.WindowsService
{
    public class EdcServerWindowsServiceNinjectServiceHost<T> : NinjectAbstractServiceHost<T>
    {
        public EdcServerWindowsServiceNinjectServiceHost(IServiceBehavior serviceBehavior, T instance) 
            : base(serviceBehavior, instance, new[] { new Uri(ConfigurationManager.AppSettings["WindowsService.ServiceUrl"]) })
        {
        }
    }
}
