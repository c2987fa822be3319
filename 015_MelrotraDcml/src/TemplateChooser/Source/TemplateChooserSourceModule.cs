/*
 * Registers the Ninject bindings for the source pane: the view model and view in command scope,
 * the presenter as transient. The presenter and view are registered with the event broker when
 * Ninject activates them and unregistered on deactivation, so their published events and handlers
 * are connected by the broker.
 */
namespace Melrotra.Dcml.TemplateChooser.Source
{
    using Ninject;
    using Ninject.Modules;
    using Appccelerate.EventBroker;
    using Command;

    public class TemplateChooserSourceModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<ITemplateChooserSourceViewModel>().To<TemplateChooserSourceViewModel>().InCommandScope();
            // Transient means each resolution yields a new presenter, and each one is registered
            // with the broker separately.
            this.Bind<ITemplateChooserSourcePresenter>().To<TemplateChooserSourcePresenter>().InTransientScope()
                .OnActivation((context, instance) =>
                                  {
                                      // The broker is fetched from the kernel at activation time,
                                      // not when the module loads.
                                      var broker = context.Kernel.Get<IEventBroker>();
                                      broker.Register(instance);
                                  })
                .OnDeactivation((context, instance) =>
                                    {
                                        var broker = context.Kernel.Get<IEventBroker>();
                                        broker.Unregister(instance);
                                    });
            this.Bind<ITemplateChooserSourceView>().To<TemplateChooserSourceView>().InCommandScope()
                .OnActivation((context, instance) =>
                              {
                                  var broker = context.Kernel.Get<IEventBroker>();
                                  broker.Register(instance);
                              })
                .OnDeactivation((context, instance) =>
                                {
                                    var broker = context.Kernel.Get<IEventBroker>();
                                    broker.Unregister(instance);
                                });
        }
    }
}
