namespace Alredor.Ssm.Sdk.Extension.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Windows.Forms;

    using Alredor.Ssm.Common.Types;
    using Alredor.Ssm.Common.Types.Events;
    using Alredor.Ssm.Common.Types.Media;
    using Alredor.Ssm.Common.Types.Units;
    using Alredor.Ssm.Sdk.Extension.Services;

    /// <summary>
    /// The plugin author's part: records what the SDK calls.
    /// </summary>
    public class TestPlugin : Plugin
    {
        public readonly List<object> Calls = new List<object>();
        public Exception Failure;

        [Import]
        public ExtensionDataService DataService { get; set; }

        [Import]
        public ExtensionMediaService MediaService { get; set; }

        public override PluginDescriptor Descriptor
        {
            get { return new PluginDescriptor("Test", new Version(1, 2), new PluginVendor { Name = "Alredor" }, "Records calls"); }
        }

        protected override void StartPlugin() { this.Record("start"); }
        protected override void StopPlugin() { this.Record("stop"); }
        protected override void OnEventReceived(SsmEvent ssmEvent) { this.Record(ssmEvent); }
        protected override void OnMediaReceived(SsmMedia ssmMedia) { this.Record(ssmMedia); }
        protected override void OnSsmUnitSelected(SsmUnit ssmUnit) { this.Record(ssmUnit); }

        public override void SetData(string id, string password, string ip, string port, string customizingText)
        {
            this.Record(string.Join(" ", id, password, ip, port, customizingText));
        }

        public DragEventArgs Drag(object data)
        {
            var args = new DragEventArgs(data as IDataObject ?? new DataObject(data), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            this.OnDragOver(args);
            this.OnDragDrop(args);
            return args;
        }

        protected override void Dispose(bool disposing)
        {
            this.Calls.Add("dispose");
            base.Dispose(disposing);
        }

        private void Record(object call)
        {
            if (this.Failure != null)
            {
                throw this.Failure;
            }

            this.Calls.Add(call);
        }
    }

    /// <summary>
    /// The host's part: the two services, for composition only.
    /// </summary>
    public class TestDataService : ExtensionDataService
    {
        public override List<SsmSite> GetSites() { return null; }
        public override List<SsmCamera> GetCameras() { return null; }
        public override List<SsmCamera> GetCamerasBySite(Guid siteId) { return null; }
        public override List<SsmDevice> GetDevices() { return null; }
        public override List<SsmCamera> GetCamerasByDevice(Guid deviceId) { return null; }
        public override List<SsmAlarmIn> GetAlarmIns() { return null; }
        public override List<SsmAlarmOut> GetAlarmOuts() { return null; }
        public override List<SsmTransactionServer> GetTransactionServers() { return null; }
        public override LANGUAGE_TYPE GetCurrentLanguage() { return LANGUAGE_TYPE.ENGLISH; }
    }

    public class TestMediaService : ExtensionMediaService
    {
        public override uint ShowVideo(IntPtr pRenderControl, Guid cameraID, bool isHighProfile) { return 0; }
        public override uint ShowVideo(Guid cameraID, bool isHighProfile) { return 0; }
        public override RES_CODE CloseVideo(uint mediaID) { return RES_CODE.FAILURE; }
        public override RES_CODE PerformPtzAction(Guid cameraID, PTZ_COMMAND command, PTZ_ACTION action, int param) { return RES_CODE.FAILURE; }
        public override RES_CODE RequestThumbnail(Guid cameraID, DateTime thumbnailTime) { return RES_CODE.FAILURE; }

        public override RES_CODE GetThumbnailImage(out Guid cameraID, out DateTime thumbnailTime, out byte[] thumbnailImage)
        {
            cameraID = Guid.Empty;
            thumbnailTime = DateTime.MinValue;
            thumbnailImage = null;
            return RES_CODE.FAILURE;
        }
    }
}
