/*
 * Supplies the current local time through IDateTimeProvider by reading DateTime.Now on each
 * access.
 */
using System;

namespace Melrotra
{
    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime Now => DateTime.Now;
    }
}
