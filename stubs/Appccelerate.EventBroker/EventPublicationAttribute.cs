// Stand-in for the Appccelerate.EventBroker library, which no package registry serves: only the members this project calls.
namespace Appccelerate.EventBroker;

using System;

/// <summary>
/// Marks a public event whose firings the event broker passes on to every subscriber of <see cref="Topic"/>.
/// The event's delegate must have the form <c>void (object sender, TArgs e)</c> with an <see cref="EventArgs"/> type,
/// e.g. <see cref="EventHandler"/> or <see cref="EventHandler{TEventArgs}"/>.
/// </summary>
[AttributeUsage(AttributeTargets.Event, AllowMultiple = true, Inherited = true)]
public sealed class EventPublicationAttribute : Attribute
{
    public EventPublicationAttribute(string topic)
    {
        if (string.IsNullOrEmpty(topic))
        {
            throw new ArgumentException("An event publication needs a topic.", nameof(topic));
        }

        this.Topic = topic;
    }

    public string Topic { get; }
}
