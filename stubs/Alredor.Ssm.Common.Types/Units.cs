// Stand-in for the SSM host's common types (Alredor.Ssm.Common.Types), which can't be had here:
// only the members that this repo's code uses.
namespace Alredor.Ssm.Common.Types.Units
{
    using System;

    /// <summary>
    /// A unit known to the SSM server: a site, a device or a camera.
    /// </summary>
    public class SsmUnit
    {
        /// <summary>
        /// Gets or sets the id of the unit.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the unit.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// A site.
    /// </summary>
    public class SsmSite : SsmUnit
    {
    }

    /// <summary>
    /// A device of a site.
    /// </summary>
    public class SsmDevice : SsmUnit
    {
    }

    /// <summary>
    /// A camera of a device in a site.
    /// </summary>
    public class SsmCamera : SsmUnit
    {
        /// <summary>
        /// Gets or sets the id of the site that holds the camera.
        /// </summary>
        public Guid SiteId { get; set; }

        /// <summary>
        /// Gets or sets the id of the device that holds the camera.
        /// </summary>
        public Guid DeviceId { get; set; }
    }

    /// <summary>
    /// An alarm input.
    /// </summary>
    public class SsmAlarmIn
    {
    }

    /// <summary>
    /// An alarm output.
    /// </summary>
    public class SsmAlarmOut
    {
    }

    /// <summary>
    /// A transaction server.
    /// </summary>
    public class SsmTransactionServer
    {
    }
}
