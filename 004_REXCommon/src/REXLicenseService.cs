/*
 * The licence service REXLocalCommon hands out. It answers as a licence server that grants nothing:
 * every module gets the lowest level, so any check that needs more refuses.
 */
using Autodesk.REX.Framework;

namespace REX.Common
{
    /// <summary>
    /// Class that answers licence queries on the local PC
    /// </summary>
    public class REXLicenseService : IREXLicenseService
    {
        /// <summary>
        /// Licence level of a module
        /// </summary>
        /// <param name="Module">Module identification</param>
        /// <returns>The lowest level: no licence is granted</returns>
        public REXLevel Level(string Module)
        {
            return REXLevel.Low;
        }
    }
}
