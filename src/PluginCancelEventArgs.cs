/*
 * Pairs a plugin descriptor with the inherited Cancel flag, so a handler can see which plugin is
 * affected and veto the step.
 */
namespace Alredor.Ssm.Sdk.Extension
{
    using System.ComponentModel;

    public class PluginCancelEventArgs : CancelEventArgs
    {
        #region property

        public PluginDescriptor Descriptor { get; private set; }

        #endregion

        public PluginCancelEventArgs(PluginDescriptor descriptor)
        {
           Descriptor = descriptor;
        }
    }         
}
