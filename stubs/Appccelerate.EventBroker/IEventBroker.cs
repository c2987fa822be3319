// Stand-in for the Appccelerate.EventBroker library, which no package registry serves: only the members this project calls.
namespace Appccelerate.EventBroker;

/// <summary>
/// Connects the events marked with <see cref="EventPublicationAttribute"/> to the methods marked with
/// <see cref="EventSubscriptionAttribute"/> of all registered objects, matched by topic.
/// </summary>
public interface IEventBroker
{
    /// <summary>Hooks the item's publications and adds its subscriptions. Registering an item twice has no further effect.</summary>
    void Register(object item);

    /// <summary>Unhooks the item's publications and removes its subscriptions. Unknown items are ignored.</summary>
    void Unregister(object item);
}
