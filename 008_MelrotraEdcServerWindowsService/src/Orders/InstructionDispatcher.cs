using System.Threading.Tasks;

namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// Runs each new instruction on a dispatcher of its own in the background, so that the
    /// CreateInstruction call returns at once.
    /// </summary>
    public class InstructionDispatcher
    {
        private readonly IOrderDispatcherFactory orderDispatcherFactory;

        public InstructionDispatcher(IOrderDispatcherFactory orderDispatcherFactory)
        {
            this.orderDispatcherFactory = orderDispatcherFactory;
        }

        public void Dispatch(string orderToken, string instructionToken, string format, string instruction)
        {
            Task.Run(() => this.orderDispatcherFactory.Create().Dispatch(orderToken, instructionToken, format, instruction));
        }
    }
}
