/*
 * Exposes the current time through an interface rather than a direct DateTime.Now call.
 */
using System;

namespace Melrotra
{
    public interface IDateTimeProvider
    {
        DateTime Now { get; }
    }
}
