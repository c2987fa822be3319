/*
 * Exception that carries only a caller-supplied message and no inner exception.
 */
using System;

 namespace Melrotra.EdcServer.WindowsService;

 public class InvalidOrderFormatException : Exception
 {
    public InvalidOrderFormatException(string message)
        :base(message)
    {
    }
 }
