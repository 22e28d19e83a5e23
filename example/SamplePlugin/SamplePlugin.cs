/*
 * Demonstrates a plugin built on Plugin. The host's SetData fills the connection label,
 * StartPlugin and StopPlugin change the state label, each event's description is appended to a
 * list, and each media frame raises a counter. A dropped camera opens its video into the black
 * panel through the imported media service. A dropped site or device lists its cameras from the
 * imported data service. The open video's id is kept in one field, so a later camera drop or
 * Dispose can close that video first.
 */
namespace Alredor.Ssm.Samples
{
    using System;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows.Forms;

    using Alredor.Ssm.Common.Types.Events;
    using Alredor.Ssm.Common.Types.Media;
    using Alredor.Ssm.Common.Types.Units;
    using Alredor.Ssm.Sdk.Extension;
    using Alredor.Ssm.Sdk.Extension.Services;

    /// <summary>
    /// A plugin as a plugin author writes it: shows its connection and state, lists the events,
    /// counts the frames, and shows what is dropped onto it.
    /// </summary>
    public class SamplePlugin : Plugin
    {
        /// <summary>
        /// All the labels dock to the top with white text; the order in which the constructor adds
        /// them decides how they stack.
        /// </summary>
        private readonly Label connection = new Label { Dock = DockStyle.Top, ForeColor = System.Drawing.Color.White };
        private readonly Label state = new Label { Dock = DockStyle.Top, ForeColor = System.Drawing.Color.White, Text = "Stopped" };
        private readonly Label frames = new Label { Dock = DockStyle.Top, ForeColor = System.Drawing.Color.White, Text = "Frames: 0" };
        /// <summary>
        /// Fixed at 40 pixels with AutoSize off, so a long camera list wraps inside the label
        /// instead of widening it.
        /// </summary>
        private readonly Label selection = new Label { Dock = DockStyle.Top, ForeColor = System.Drawing.Color.White, AutoSize = false, Height = 40, Text = "Drop a site, device or camera here" };
        private readonly ListBox events = new ListBox { Dock = DockStyle.Left, Width = 250 };
        private readonly Panel video = new Panel { Dock = DockStyle.Fill, BackColor = System.Drawing.Color.Black };
        private string id;
        private string password;
        private string ip;
        private string port;
        private string customizingText;
        private int frameCount;
        /// <summary>
        /// Zero means no video is open; CloseVideo relies on that.
        /// </summary>
        private uint mediaId;

        /// <summary>
        /// Initializes a new instance of the <see cref="SamplePlugin"/> class.
        /// </summary>
        public SamplePlugin()
        {
            // Docking lays controls out from the last one added to the first. So connection takes
            // the top edge, with state, frames and selection below it, the list docks left, and
            // the video, added first, fills what remains.
            this.Controls.AddRange(new Control[] { this.video, this.events, this.selection, this.frames, this.state, this.connection });
        }

        /// <summary>
        /// Gets or sets the host's data service.
        /// </summary>
        [Import]
        public ExtensionDataService DataService { get; set; }

        /// <summary>
        /// Gets or sets the host's media service.
        /// </summary>
        [Import]
        public ExtensionMediaService MediaService { get; set; }

        /// <inheritdoc/>
        public override PluginDescriptor Descriptor
        {
            get
            {
                var vendor = new PluginVendor { Name = "SDK team", Company = "Alredor" };
                return new PluginDescriptor("Sample Plugin", new Version(1, 0), vendor, "The SDK's example plugin");
            }
        }

        /// <inheritdoc/>
        public override void SetData(string id, string password, string ip, string port, string customizingText)
        {
            this.id = id;
            this.password = password;
            this.ip = ip;
            this.port = port;
            this.customizingText = customizingText;
            this.connection.Text = string.Format("{0}@{1}:{2}", this.id, this.ip, this.port);
        }

        /// <inheritdoc/>
        protected override void StartPlugin()
        {
            this.state.Text = "Started";
        }

        /// <inheritdoc/>
        protected override void StopPlugin()
        {
            this.state.Text = "Stopped";
        }

        /// <inheritdoc/>
        protected override void OnEventReceived(SsmEvent ssmEvent)
        {
            this.events.Items.Add(ssmEvent.Description);
        }

        /// <inheritdoc/>
        protected override void OnMediaReceived(SsmMedia ssmMedia)
        {
            // Pre-increment, so the first frame shows Frames: 1; nothing resets the count on stop.
            this.frames.Text = "Frames: " + ++this.frameCount;
        }

        /// <inheritdoc/>
        protected override void OnSsmUnitSelected(SsmUnit ssmUnit)
        {
            if (ssmUnit is SsmCamera)
            {
                // Closing before opening keeps at most one video per plugin: after a first camera
                // drop yields id 1, a second drop closes 1 and then opens 2.
                this.CloseVideo();
                this.mediaId = this.MediaService.ShowVideo(this.video.Handle, ssmUnit.Id, true);
                this.selection.Text = string.Format("{0}: media id {1}", ssmUnit.Name, this.mediaId);
                return;
            }

            // Any unit that is not a site is looked up as a device; with the host's data, Recorder
            // B lists Lobby, Dock, and a unit with no cameras shows its name and a bare colon.
            var cameras = ssmUnit is SsmSite ? this.DataService.GetCamerasBySite(ssmUnit.Id) : this.DataService.GetCamerasByDevice(ssmUnit.Id);
            this.selection.Text = string.Format("{0}: {1}", ssmUnit.Name, string.Join(", ", cameras.Select(c => c.Name)));
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // Only explicit disposal closes the video, so a finalizer never calls the media
            // service.
            if (disposing)
            {
                this.CloseVideo();
            }

            base.Dispose(disposing);
        }

        private void CloseVideo()
        {
            if (this.mediaId != 0)
            {
                this.MediaService.CloseVideo(this.mediaId);
                // Reset so that a later Dispose or camera drop does not close the same id a second
                // time.
                this.mediaId = 0;
            }
        }
    }
}
