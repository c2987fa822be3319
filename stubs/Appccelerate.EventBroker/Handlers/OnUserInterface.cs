// Stand-in for the Appccelerate.EventBroker library, which no package registry serves: only the members this project calls.
namespace Appccelerate.EventBroker.Handlers;

using System;
using System.Runtime.ExceptionServices;
using System.Threading;

/// <summary>
/// Calls the subscriber through the <see cref="SynchronizationContext"/> that was current when the subscriber was
/// registered (the UI thread's), waiting for it to finish; its exceptions reach the publisher.
/// Without such a context, or when the publisher already runs in it, the subscriber is called directly.
/// </summary>
public sealed class OnUserInterface : ISubscriptionHandler
{
    private readonly SynchronizationContext context = SynchronizationContext.Current;

    void ISubscriptionHandler.Handle(Action<object, EventArgs> subscriber, object sender, EventArgs e)
    {
        if (this.context == null || ReferenceEquals(this.context, SynchronizationContext.Current))
        {
            subscriber(sender, e);
            return;
        }

        ExceptionDispatchInfo failure = null;
        this.context.Send(
            _ =>
            {
                try
                {
                    subscriber(sender, e);
                }
                catch (Exception exception)
                {
                    failure = ExceptionDispatchInfo.Capture(exception);
                }
            },
            null);
        failure?.Throw();
    }
}
