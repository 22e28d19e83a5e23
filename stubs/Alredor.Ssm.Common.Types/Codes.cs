// Stand-in for the SSM host's common types (Alredor.Ssm.Common.Types), which can't be had here:
// only the members that this repo's code uses.
namespace Alredor.Ssm.Common.Types
{
    /// <summary>
    /// The language of the host's user interface.
    /// </summary>
    public enum LANGUAGE_TYPE
    {
        ENGLISH,
    }

    /// <summary>
    /// The result of a call to the host's media service.
    /// </summary>
    public enum RES_CODE
    {
        SUCCESS,
        FAILURE,
    }

    /// <summary>
    /// A PTZ command.
    /// </summary>
    public enum PTZ_COMMAND
    {
    }

    /// <summary>
    /// The action of a PTZ command.
    /// </summary>
    public enum PTZ_ACTION
    {
    }
}
