/*
 * Describes a plugin by a required name plus an optional version, vendor and description, each set
 * once by a constructor and read-only afterwards.
 */
namespace Alredor.Ssm.Sdk.Extension
{
    using System;
    using System.Drawing;

    public class PluginDescriptor
    {
        /// <summary>
        /// Chains to the full constructor with a null version and vendor and an empty description.
        /// </summary>
        public PluginDescriptor(string name)
            :this(name, null, null, string.Empty)
        {
        }

        public PluginDescriptor(string name, Version version, PluginVendor vendor, string description)
        {
            // A null, empty or whitespace-only name throws ArgumentException before any property
            // is set.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Invalid PluginDescriptor!!. Name is invalid. Name must not be empty");
            }

            this.Name = name;
            this.Version = version;
            this.Vendor = vendor;
            this.Description = description;
        }

        #region Properties

        public string Name { get; private set; }

        public Version Version { get; private set; }

        public PluginVendor Vendor { get; private set; }

        public string Description { get; private set; }

        public Bitmap Image { get; private set; }

        #endregion
    }
}
