namespace Alredor.Ssm.Sdk.Extension
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Contains the Extension classes that are used for developing plugins
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
