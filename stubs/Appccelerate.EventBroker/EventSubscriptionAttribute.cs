// Stand-in for the Appccelerate.EventBroker library, which no package registry serves: only the members this project calls.
namespace Appccelerate.EventBroker;

using System;

/// <summary>
/// Marks a public method that the event broker calls whenever an event of <see cref="Topic"/> is fired.
/// The method has the form <c>void (object sender, TArgs e)</c> or <c>void (TArgs e)</c>;
/// <see cref="HandlerType"/> (<see cref="Handlers.OnPublisher"/> or <see cref="Handlers.OnUserInterface"/>) decides the thread.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
public sealed class EventSubscriptionAttribute : Attribute
{
    public EventSubscriptionAttribute(string topic, Type handlerType)
    {
        if (string.IsNullOrEmpty(topic))
        {
            throw new ArgumentException("An event subscription needs a topic.", nameof(topic));
        }

        this.Topic = topic;
        this.HandlerType = handlerType ?? throw new ArgumentNullException(nameof(handlerType));
    }

    public string Topic { get; }

    public Type HandlerType { get; }
}
