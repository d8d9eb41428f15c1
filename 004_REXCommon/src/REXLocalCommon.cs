/*
 * Gathers the machine-level services behind one object: a regional settings instance and a license
 * service, each created once with it and returned through its interface.
 */
using Microsoft.Win32;

using Autodesk.REX.Framework;

namespace REX.Common
{
    /// <summary>
    /// Class that contain local PC parameters
    /// </summary>
    public class REXLocalCommon : IREXLocalCommon2
    {
        /// <summary>
        /// Contains parameters for regional settings
        /// </summary>
        public IREXLocalRegionalSettings RegionalSettings
        {
            get { return regionalSettings; }
        }

        /// <summary>
        /// Contains parameters for licenses settings
        /// </summary>
        public IREXLicenseService LicenseService
        {
            get { return licenseService; }
        }

        /// <summary>
        /// Created once per REXLocalCommon, so the Sysn state it builds on first use persists
        /// across calls made through RegionalSettings.
        /// </summary>
        private REXLocalRegionalSettings regionalSettings = new REXLocalRegionalSettings();
        private REXLicenseService licenseService = new REXLicenseService();
    }
}
