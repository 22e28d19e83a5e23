/*
 * Carries the descriptor of the plugin an event concerns, fixed at construction.
 */
namespace Alredor.Ssm.Sdk.Extension
{
    using System;

    public class PluginEventArgs : EventArgs
    {
        public PluginDescriptor Descriptor { get; private set; }

        public PluginEventArgs(PluginDescriptor descriptor)
        {
            Descriptor = descriptor;
        }
    }
}
