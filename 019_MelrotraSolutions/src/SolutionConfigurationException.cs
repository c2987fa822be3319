/*
 * Exception type derived from SolutionException, so handlers that catch SolutionException also
 * receive it; every constructor passes its arguments unchanged to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Melrotra.Solutions
{
   public class SolutionConfigurationException : SolutionException
   {
      public SolutionConfigurationException()
         : base()
      {
      }

      public SolutionConfigurationException(string message)
         : base(message)
      {
      }

      public SolutionConfigurationException(string message, Exception innerException)
         : base(message, innerException)
      {
      }

      /// <summary>
      /// Serialization constructor; the base chain restores the stored state.
      /// </summary>
      protected SolutionConfigurationException(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
      }
   }
}
