namespace Alredor.Ssm.Sdk.Extension.Services
{
    using System;
    using System.ComponentModel.Composition;
    using Alredor.Ssm.Common.Types;

    /// <summary>
    /// Provides and interface to receive real time video and send commands 
    /// to sites / devices / cameras connected in SSM. 
    /// </summary>
    [InheritedExport]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public abstract class ExtensionMediaService
    {
        /// <summary>
        /// Opens a Live Video window inside the extension.
        /// </summary>
        /// <param name="pRenderControl">
        /// This Parameter identifies where to open the Video window.
        /// Please provide Control Handle if you need to render the video outside the extension</param>
        /// <param name="cameraID">The id of the camera from which to watch the video.</param>
        /// <param name="isHighProfile">Denotes whether high profile or mobile profile to be used.</param>
        /// <returns>
        /// Returns the MediaId of the opened Video
        /// </returns>
        public abstract UInt32 ShowVideo(IntPtr pRenderControl, Guid cameraID, bool isHighProfile);

        /// <summary>
        /// Opens a Live Video window inside the extension. 
        /// The provided extension should be an UserControl inside MainForm.
        /// </summary>
        /// <param name="cameraID">The id of the camera from which to watch the video.</param>
        /// <param name="isHighProfile">Denotes whether high profile or mobile profile to be used.</param>
        /// <returns>
        /// Returns the MediaId of the opened Video
        /// </returns>
        public abstract UInt32 ShowVideo(Guid cameraID, bool isHighProfile);

        /// <summary>
        /// Closes the video window.
        /// </summary>
        /// <param name="mediaID">The video window handle.</param>
        /// <returns>
        /// Returns RES_CODE indicating success or failure.
        /// </returns>
        public abstract RES_CODE CloseVideo(UInt32 mediaID);

        /// <summary>
        /// Sends PTZ command to a camera.
        /// </summary>
        /// <param name="cameraID">The id of the camera to control.</param>
        /// <param name="command">The command to be sent to the camera.</param>
        /// <param name="action">The action of the PTZ command sent.</param>
        /// <param name="param">The parameter to determine the speed of the PTZ action.</param>
        /// <returns>
        /// Returns RES_CODE indicating success or failure.
        /// </returns>
        public abstract RES_CODE PerformPtzAction(Guid cameraID, PTZ_COMMAND command, PTZ_ACTION action, int param);

        /// <summary>
        /// Sends thumbnail request to server.
        /// </summary>
        /// <param name="cameraID">The id of the camera to request thumbnail.</param>
        /// <param name="thumbnailTime">The timestamp of the thumbnail to request.</param>
        /// <returns>
        /// Returns RES_CODE indicating success or failure.
        /// </returns>
        public abstract RES_CODE RequestThumbnail(Guid cameraID, DateTime thumbnailTime);

        /// <summary>
        /// Retrieves the first thumbnail image received from SSM.
        /// </summary>
        /// <param name="cameraID">The id of the camera to request thumbnail.</param>
        /// <param name="thumbnailTime">The timestamp of the thumbnail to request.</param>
        /// <param name="thumbnailImage">The thumbnail in raw pixel data</param>
        /// <returns>
        /// Returns RES_CODE indicating success or failure.
        /// </returns>
        public abstract RES_CODE GetThumbnailImage(out Guid cameraID, out DateTime thumbnailTime, out byte[] thumbnailImage);
    }
}
