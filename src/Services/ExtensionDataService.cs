namespace Alredor.Ssm.Sdk.Extension.Services
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using Alredor.Ssm.Common.Types;
    using Alredor.Ssm.Common.Types.Units;

    /// <summary>
    /// Provides an interface to get the details of the site / 
    /// devices / cameras connected in SSM
    /// </summary>
    [InheritedExport]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public abstract class ExtensionDataService
    {
        /// <summary>
        /// Gets the list of Sites.
        /// </summary>
        /// <returns>The list of Sites.</returns>
        public abstract List<SsmSite> GetSites();

        /// <summary>
        /// Gets the list of Cameras.
        /// </summary>
        /// <returns>The list of Cameras.</returns>
        public abstract List<SsmCamera> GetCameras();

        /// <summary>
        /// Gets the list of Cameras in a specified site.
        /// </summary>
        /// <param name="siteId">The id of the site to get cameras.</param>
        /// <returns>The list of Cameras.</returns>
        public abstract List<SsmCamera> GetCamerasBySite(Guid siteId);

        /// <summary>
        /// Gets the list of Devices.
        /// </summary>
        /// <returns>The list of Devices.</returns>
        public abstract List<SsmDevice> GetDevices();

        /// <summary>
        /// Gets the list of Cameras in a specified device.
        /// </summary>
        /// <param name="deviceId">The id of the device to get cameras.</param>
        /// <returns>The list of Cameras.</returns>
        public abstract List<SsmCamera> GetCamerasByDevice(Guid deviceId);
        
        /// <summary>
        /// Gets the list of Alarm Ins.
        /// </summary>
        /// <returns>The list of Alarm Ins.</returns>
        public abstract List<SsmAlarmIn> GetAlarmIns();

        /// <summary>
        /// Gets the list of Alarm Outs.
        /// </summary>
        /// <returns>The list of Alarm Outs.</returns>
        public abstract List<SsmAlarmOut> GetAlarmOuts();

        /// <summary>
        /// Gets the list of Transaction Servers.
        /// </summary>
        /// <returns>The list of Transaction Servers.</returns>
        public abstract List<SsmTransactionServer> GetTransactionServers();

        /// <summary>
        /// Gets the language currently set for GUI.
        /// </summary>
        /// <returns>The LANGUAGE_TYPE of currently set language.</returns>
        public abstract LANGUAGE_TYPE GetCurrentLanguage();
    }
}
