// Stand-in for the Appccelerate.EventBroker library, which no package registry serves: only the members this project calls.
namespace Appccelerate.EventBroker.Handlers;

using System;

/// <summary>Calls the subscriber synchronously on the publisher's thread; its exceptions reach the publisher.</summary>
public sealed class OnPublisher : ISubscriptionHandler
{
    void ISubscriptionHandler.Handle(Action<object, EventArgs> subscriber, object sender, EventArgs e)
    {
        subscriber(sender, e);
    }
}
