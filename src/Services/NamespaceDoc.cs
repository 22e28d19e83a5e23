namespace Alredor.Ssm.Sdk.Extension.Services
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Contains the Extension Services that are used for communicating with servers
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
