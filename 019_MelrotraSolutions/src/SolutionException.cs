/*
 * Exception type derived from System.Exception, and the base of SolutionConfigurationException;
 * all four constructors forward their arguments unchanged to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Melrotra.Solutions
{
   public class SolutionException : Exception
   {
      public SolutionException()
         : base()
      {
      }

      public SolutionException(string message)
         : base(message)
      {
      }

      public SolutionException(string message, Exception innerException)
         : base(message, innerException)
      {
      }

      /// <summary>
      /// SolutionConfigurationException's serialization constructor chains to this one.
      /// </summary>
      protected SolutionException(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
      }
   }
}
