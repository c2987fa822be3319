using System;

namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// An order, instruction, file, report or solution named in a request does not exist.
    /// </summary>
    public class ResourceNotFoundException : Exception
    {
        public ResourceNotFoundException(string message)
            : base(message)
        {
        }
    }
}
