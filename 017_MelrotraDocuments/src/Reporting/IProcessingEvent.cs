/*
 * Processing events report their state as a string, and States defines the strings Ok, Warning and
 * Error.
 */
using System;

namespace Melrotra.Documents.Reporting
{
    public interface IProcessingEvent
	{
        String State { get; }
	}

    public static class States
    {
        public const String Ok = "Ok";
        public const String Warning = "Warning";
        public const String Error = "Error";
    }
}
