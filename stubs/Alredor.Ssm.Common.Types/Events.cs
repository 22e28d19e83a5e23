// Stand-in for the SSM host's common types (Alredor.Ssm.Common.Types), which can't be had here:
// only the members that this repo's code uses.
namespace Alredor.Ssm.Common.Types.Events
{
    /// <summary>
    /// A real-time event from the SSM server.
    /// </summary>
    public class SsmEvent
    {
        /// <summary>
        /// Gets or sets the text of the event.
        /// </summary>
        public string Description { get; set; }
    }
}
