// Stand-in for the SSM host's common types (Alredor.Ssm.Common.Types), which can't be had here:
// only the members that this repo's code uses.
namespace Alredor.Ssm.Common.Types.Media
{
    /// <summary>
    /// A real-time media frame from the SSM server.
    /// </summary>
    public class SsmMedia
    {
    }
}
