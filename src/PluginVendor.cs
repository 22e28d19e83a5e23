/*
 * Holds a plugin vendor's contact details as settable strings, each null until assigned.
 */
namespace Alredor.Ssm.Sdk.Extension
{
    public class PluginVendor
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
        public string Contact { get; set; }        
        public string Url { get; set; }
    }
}
