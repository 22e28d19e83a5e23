// Stand-in for the SSM host's data and media services, which can't be had here: a few units held
// in memory, and video ids handed out without a server or a renderer.
namespace Alredor.Ssm.Host
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;

    using Alredor.Ssm.Common.Types;
    using Alredor.Ssm.Common.Types.Units;
    using Alredor.Ssm.Sdk.Extension.Services;

    /// <summary>
    /// Answers from the host's sites, devices and cameras held in memory.
    /// </summary>
    public class HostDataService : ExtensionDataService
    {
        private readonly List<SsmSite> sites = new List<SsmSite>
        {
            new SsmSite { Id = Guid.NewGuid(), Name = "North site" },
            new SsmSite { Id = Guid.NewGuid(), Name = "South site" },
        };

        private readonly List<SsmDevice> devices = new List<SsmDevice>
        {
            new SsmDevice { Id = Guid.NewGuid(), Name = "Recorder A" },
            new SsmDevice { Id = Guid.NewGuid(), Name = "Recorder B" },
        };

        private readonly List<SsmCamera> cameras = new List<SsmCamera>();

        /// <summary>
        /// Initializes a new instance of the <see cref="HostDataService"/> class.
        /// </summary>
        public HostDataService()
        {
            this.AddCamera("Gate", 0, 0);
            this.AddCamera("Lobby", 0, 1);
            this.AddCamera("Dock", 1, 1);
        }

        /// <inheritdoc/>
        public override List<SsmSite> GetSites() { return this.sites.ToList(); }

        /// <inheritdoc/>
        public override List<SsmCamera> GetCameras() { return this.cameras.ToList(); }

        /// <inheritdoc/>
        public override List<SsmCamera> GetCamerasBySite(Guid siteId) { return this.cameras.Where(c => c.SiteId == siteId).ToList(); }

        /// <inheritdoc/>
        public override List<SsmDevice> GetDevices() { return this.devices.ToList(); }

        /// <inheritdoc/>
        public override List<SsmCamera> GetCamerasByDevice(Guid deviceId) { return this.cameras.Where(c => c.DeviceId == deviceId).ToList(); }

        /// <inheritdoc/>
        public override List<SsmAlarmIn> GetAlarmIns() { return new List<SsmAlarmIn>(); }

        /// <inheritdoc/>
        public override List<SsmAlarmOut> GetAlarmOuts() { return new List<SsmAlarmOut>(); }

        /// <inheritdoc/>
        public override List<SsmTransactionServer> GetTransactionServers() { return new List<SsmTransactionServer>(); }

        /// <inheritdoc/>
        public override LANGUAGE_TYPE GetCurrentLanguage() { return LANGUAGE_TYPE.ENGLISH; }

        private void AddCamera(string name, int site, int device)
        {
            this.cameras.Add(new SsmCamera { Id = Guid.NewGuid(), Name = name, SiteId = this.sites[site].Id, DeviceId = this.devices[device].Id });
        }
    }

    /// <summary>
    /// Opens and closes videos of the known cameras; renders nothing and controls no camera.
    /// </summary>
    public class HostMediaService : ExtensionMediaService
    {
        private readonly Dictionary<uint, Guid> videos = new Dictionary<uint, Guid>();
        private uint lastMediaId;

        /// <summary>
        /// Gets or sets the data service that knows the cameras.
        /// </summary>
        [Import]
        public ExtensionDataService DataService { get; set; }

        /// <inheritdoc/>
        public override uint ShowVideo(IntPtr pRenderControl, Guid cameraID, bool isHighProfile)
        {
            if (!this.DataService.GetCameras().Any(c => c.Id == cameraID))
            {
                return 0;
            }

            this.videos.Add(++this.lastMediaId, cameraID);
            Console.WriteLine("[Host] ShowVideo {0}", this.lastMediaId);
            return this.lastMediaId;
        }

        /// <inheritdoc/>
        public override uint ShowVideo(Guid cameraID, bool isHighProfile) { return this.ShowVideo(IntPtr.Zero, cameraID, isHighProfile); }

        /// <inheritdoc/>
        public override RES_CODE CloseVideo(uint mediaID)
        {
            var result = this.videos.Remove(mediaID) ? RES_CODE.SUCCESS : RES_CODE.FAILURE;
            Console.WriteLine("[Host] CloseVideo {0}: {1}", mediaID, result);
            return result;
        }

        /// <inheritdoc/>
        public override RES_CODE PerformPtzAction(Guid cameraID, PTZ_COMMAND command, PTZ_ACTION action, int param) { return RES_CODE.FAILURE; }

        /// <inheritdoc/>
        public override RES_CODE RequestThumbnail(Guid cameraID, DateTime thumbnailTime) { return RES_CODE.FAILURE; }

        /// <inheritdoc/>
        public override RES_CODE GetThumbnailImage(out Guid cameraID, out DateTime thumbnailTime, out byte[] thumbnailImage)
        {
            cameraID = Guid.Empty;
            thumbnailTime = DateTime.MinValue;
            thumbnailImage = null;
            return RES_CODE.FAILURE;
        }
    }
}
