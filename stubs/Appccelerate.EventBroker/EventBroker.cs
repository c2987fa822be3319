// Stand-in for the Appccelerate.EventBroker library, which no package registry serves: only the members this project calls.
namespace Appccelerate.EventBroker;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Appccelerate.EventBroker.Handlers;

/// <summary>
/// Passes the firings of registered publishers' events on to the registered subscribers of the same topic.
/// Publishers and subscribers can be registered in any order; a topic can have many publishers and many subscribers.
/// Subscribers are held strongly until they are unregistered; publishers are not held by the broker
/// (it only hooks a handler onto their events), so publishers that are never unregistered can still be collected.
/// </summary>
public class EventBroker : IEventBroker
{
    private static readonly MethodInfo FireMethod =
        typeof(Publication).GetMethod(nameof(Publication.Fire), BindingFlags.Instance | BindingFlags.Public);

    private static readonly MethodInfo CreateInvokerWithSenderMethod =
        typeof(EventBroker).GetMethod(nameof(CreateInvokerWithSender), BindingFlags.Static | BindingFlags.NonPublic);

    private static readonly MethodInfo CreateInvokerWithoutSenderMethod =
        typeof(EventBroker).GetMethod(nameof(CreateInvokerWithoutSender), BindingFlags.Static | BindingFlags.NonPublic);

    private readonly object gate = new object();

    /// <summary>
    /// Each subscription keeps an invoker bound to its subscriber, so a subscriber stays reachable
    /// until it is unregistered; Appccelerate's own broker holds publishers and subscribers only
    /// through weak references, so there even subscribers that are never unregistered can be
    /// collected.
    /// </summary>
    private readonly Dictionary<string, List<Subscription>> subscriptionsByTopic =
        new Dictionary<string, List<Subscription>>(StringComparer.Ordinal);

    private readonly ConditionalWeakTable<object, Registration> registrations =
        new ConditionalWeakTable<object, Registration>();

    public void Register(object item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(nameof(item));
        }

        // Inspect everything first, so that an invalid item is rejected before anything is hooked.
        var registration = new Registration(
            this.FindPublications(item).ToList(),
            FindSubscriptions(item).ToList());

        lock (this.gate)
        {
            if (this.registrations.TryGetValue(item, out _))
            {
                return;
            }

            foreach (var subscription in registration.Subscriptions)
            {
                if (!this.subscriptionsByTopic.TryGetValue(subscription.Topic, out var subscriptions))
                {
                    subscriptions = new List<Subscription>();
                    this.subscriptionsByTopic.Add(subscription.Topic, subscriptions);
                }

                subscriptions.Add(subscription);
            }

            foreach (var publication in registration.Publications)
            {
                publication.Event.AddEventHandler(item, publication.Handler);
            }

            this.registrations.Add(item, registration);
        }
    }

    public void Unregister(object item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(nameof(item));
        }

        lock (this.gate)
        {
            if (!this.registrations.TryGetValue(item, out var registration))
            {
                return;
            }

            this.registrations.Remove(item);

            foreach (var publication in registration.Publications)
            {
                publication.Event.RemoveEventHandler(item, publication.Handler);
            }

            foreach (var subscription in registration.Subscriptions)
            {
                subscription.IsRemoved = true;
                if (this.subscriptionsByTopic.TryGetValue(subscription.Topic, out var subscriptions))
                {
                    subscriptions.Remove(subscription);
                    if (subscriptions.Count == 0)
                    {
                        this.subscriptionsByTopic.Remove(subscription.Topic);
                    }
                }
            }
        }
    }

    private void Fire(string topic, object sender, EventArgs e)
    {
        Subscription[] subscriptions;
        lock (this.gate)
        {
            if (!this.subscriptionsByTopic.TryGetValue(topic, out var registered))
            {
                return;
            }

            subscriptions = registered.ToArray();
        }

        foreach (var subscription in subscriptions)
        {
            // A subscriber unregistered by an earlier subscriber of this firing is not called any more.
            if (subscription.IsRemoved)
            {
                continue;
            }

            if (e != null && !subscription.ArgsType.IsInstanceOfType(e))
            {
                throw new InvalidOperationException(
                    $"Topic '{topic}': the publisher fired {e.GetType().FullName}, but subscriber " +
                    $"{subscription.Method.DeclaringType?.FullName}.{subscription.Method.Name} takes {subscription.ArgsType.FullName}.");
            }

            subscription.Handler.Handle(subscription.Invoker, sender, e);
        }
    }

    private IEnumerable<Publication> FindPublications(object item)
    {
        foreach (var eventInfo in item.GetType().GetEvents(BindingFlags.Instance | BindingFlags.Public))
        {
            var attributes = (EventPublicationAttribute[])Attribute.GetCustomAttributes(eventInfo, typeof(EventPublicationAttribute), true);
            if (attributes.Length == 0)
            {
                continue;
            }

            var argsType = GetPublishedArgsType(eventInfo);
            foreach (var topic in attributes.Select(a => a.Topic).Distinct(StringComparer.Ordinal))
            {
                var publication = new Publication(this, topic, eventInfo);
                publication.Handler = Delegate.CreateDelegate(
                    eventInfo.EventHandlerType,
                    publication,
                    FireMethod.MakeGenericMethod(argsType));
                yield return publication;
            }
        }
    }

    private static Type GetPublishedArgsType(EventInfo eventInfo)
    {
        var invoke = eventInfo.EventHandlerType.GetMethod("Invoke");
        var parameters = invoke.GetParameters();
        if (invoke.ReturnType != typeof(void)
            || parameters.Length != 2
            || parameters[0].ParameterType != typeof(object)
            || !typeof(EventArgs).IsAssignableFrom(parameters[1].ParameterType))
        {
            throw new InvalidOperationException(
                $"Event publication {eventInfo.DeclaringType?.FullName}.{eventInfo.Name}: the event's type " +
                $"{eventInfo.EventHandlerType.FullName} must be a void (object sender, EventArgs-type e) delegate.");
        }

        return parameters[1].ParameterType;
    }

    private static IEnumerable<Subscription> FindSubscriptions(object item)
    {
        foreach (var method in item.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
        {
            var attributes = (EventSubscriptionAttribute[])Attribute.GetCustomAttributes(method, typeof(EventSubscriptionAttribute), true);
            if (attributes.Length == 0)
            {
                continue;
            }

            var parameters = method.GetParameters();
            var withSender = parameters.Length == 2 && parameters[0].ParameterType == typeof(object);
            var argsType = parameters.Length > 0 ? parameters[parameters.Length - 1].ParameterType : null;
            if (method.ReturnType != typeof(void)
                || method.IsGenericMethodDefinition
                || !(withSender || parameters.Length == 1)
                || !typeof(EventArgs).IsAssignableFrom(argsType))
            {
                throw new InvalidOperationException(
                    $"Event subscription {method.DeclaringType?.FullName}.{method.Name}: the method must be " +
                    "void (object sender, EventArgs-type e) or void (EventArgs-type e).");
            }

            var invoker = (Action<object, EventArgs>)(withSender ? CreateInvokerWithSenderMethod : CreateInvokerWithoutSenderMethod)
                .MakeGenericMethod(argsType)
                .Invoke(null, new[] { item, method });

            foreach (var attribute in attributes)
            {
                if (!typeof(ISubscriptionHandler).IsAssignableFrom(attribute.HandlerType) || attribute.HandlerType.IsAbstract)
                {
                    throw new InvalidOperationException(
                        $"Event subscription {method.DeclaringType?.FullName}.{method.Name}: {attribute.HandlerType.FullName} " +
                        $"is not a handler type; use {typeof(OnPublisher).FullName} or {typeof(OnUserInterface).FullName}.");
                }

                var handler = (ISubscriptionHandler)Activator.CreateInstance(attribute.HandlerType);
                yield return new Subscription(attribute.Topic, method, argsType, invoker, handler);
            }
        }
    }

    private static Action<object, EventArgs> CreateInvokerWithSender<TArgs>(object target, MethodInfo method)
        where TArgs : EventArgs
    {
        var call = (Action<object, TArgs>)Delegate.CreateDelegate(typeof(Action<object, TArgs>), target, method);
        return (sender, e) => call(sender, (TArgs)e);
    }

    private static Action<object, EventArgs> CreateInvokerWithoutSender<TArgs>(object target, MethodInfo method)
        where TArgs : EventArgs
    {
        var call = (Action<TArgs>)Delegate.CreateDelegate(typeof(Action<TArgs>), target, method);
        return (sender, e) => call((TArgs)e);
    }

    /// <summary>What one registered item contributes; kept to undo it on <see cref="Unregister"/>.</summary>
    private sealed class Registration
    {
        public Registration(IReadOnlyList<Publication> publications, IReadOnlyList<Subscription> subscriptions)
        {
            this.Publications = publications;
            this.Subscriptions = subscriptions;
        }

        public IReadOnlyList<Publication> Publications { get; }

        public IReadOnlyList<Subscription> Subscriptions { get; }
    }

    /// <summary>One event of a publisher, hooked with <see cref="Handler"/>; it holds the broker, not the publisher.</summary>
    private sealed class Publication
    {
        private readonly EventBroker broker;

        public Publication(EventBroker broker, string topic, EventInfo eventInfo)
        {
            this.broker = broker;
            this.Topic = topic;
            this.Event = eventInfo;
        }

        public string Topic { get; }

        public EventInfo Event { get; }

        public Delegate Handler { get; set; }

        public void Fire<TArgs>(object sender, TArgs e)
            where TArgs : EventArgs
        {
            this.broker.Fire(this.Topic, sender, e);
        }
    }

    /// <summary>One subscribing method of a subscriber, for one topic.</summary>
    private sealed class Subscription
    {
        public Subscription(string topic, MethodInfo method, Type argsType, Action<object, EventArgs> invoker, ISubscriptionHandler handler)
        {
            this.Topic = topic;
            this.Method = method;
            this.ArgsType = argsType;
            this.Invoker = invoker;
            this.Handler = handler;
        }

        public string Topic { get; }

        public MethodInfo Method { get; }

        public Type ArgsType { get; }

        public Action<object, EventArgs> Invoker { get; }

        public ISubscriptionHandler Handler { get; }

        public volatile bool IsRemoved;
    }
}
