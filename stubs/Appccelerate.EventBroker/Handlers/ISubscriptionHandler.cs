// Stand-in for the Appccelerate.EventBroker library, which no package registry serves: only the members this project calls.
namespace Appccelerate.EventBroker.Handlers;

using System;

/// <summary>Decides on which thread a subscriber is called. One instance is made per subscription, when it is registered.</summary>
internal interface ISubscriptionHandler
{
    void Handle(Action<object, EventArgs> subscriber, object sender, EventArgs e);
}
