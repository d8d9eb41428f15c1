/*
 * Builds GUIDs whose first eight hex digits carry packed data while the rest stays random. NewGuid
 * clears that first group, SetDataToGuid writes type, major, minor and version into it, and
 * GetDataFromGuid reads them back from the same positions.
 */
using System;

namespace REX.Common
{
    public enum REXGuidType
    {
        Extensions = 1,
        ExtensionHeader = 2,
        ExtensionData = 3,
        ExtensionHost = 4,
    }

    public static class REXGuid
    {
        public const long BaseGuid = 0;
        public const long ExtensibleStorageGuid = 1;

        /// <summary>
        /// Type fields reserved for the data an extension stores.
        /// </summary>
        public enum ReservedGuidEntry : long
        {
            REXStorageExtensionData_Application = (long)REXGuidType.ExtensionData,
        }

        /// <summary>
        /// Version fields reserved for stored data: the vendor's storage is the extensible storage.
        /// </summary>
        public enum ReservedGuidData : long
        {
            RESGuidVendor = ExtensibleStorageGuid,
        }

        public static Guid NewGuid()
        {
            Guid guid = Guid.NewGuid();
            return NewGuid(guid);
        }

        /// <summary>
        /// Substring(9) keeps everything after the first dash of the 36-character text form, so
        /// only the first group of eight digits is replaced with zeros.
        /// </summary>
        public static Guid NewGuid(Guid guid)
        {
            return new Guid("00000000-" + guid.ToString().Substring(9));
        }

        public static Guid SetDataToGuid(Guid guid, long type, long majorInfo, long minorInfo, long version)
        {
            // Each limit matches the hex digits the field gets: one for type, two each for major
            // and minor, three for version, which together fill the eight digits of the first
            // group.
            if (type > 0xF)
            {
                throw (new Exception("type has to be smaller than 16"));
            }
            if (majorInfo > 0xFF)
            {
                throw (new Exception("majorInfo has to be smaller than 256"));
            }
            if (minorInfo > 0xFF)
            {
                throw (new Exception("minorInfo has to be smaller than 256"));
            }
            if (version > 0xFFF)
            {
                throw (new Exception("version has to be smaller than 4095"));
            }

            string type_s = string.Format("{0:X1}", type);
            string major_s = string.Format("{0:X2}", majorInfo);
            string minor_s = string.Format("{0:X2}", minorInfo);
            string version_s = string.Format("{0:X3}", version);
            // Example: type 2, major 26, minor 3, version 5 give "2", "1A", "03", "005", so the
            // GUID starts with 21A03005.
            return new Guid(type_s + major_s + minor_s + version_s + "-" + guid.ToString().Substring(9));
        }

        public static void GetDataFromGuid(Guid guid, out long type, out long majorInfo, out long minorInfo, out long version)
        {
            // Guid.ToString gives lowercase digits such as 21a03005, which Convert.ToInt64 with
            // base 16 accepts; digit 0 is type, digits 1 to 2 major, 3 to 4 minor and 5 to 7
            // version, reversing SetDataToGuid.
            string strGuid = guid.ToString();
            string type_s = strGuid.Substring(0, 1);
            string major_s = strGuid.Substring(1, 2);
            string minor_s = strGuid.Substring(3, 2);
            string version_s = strGuid.Substring(5, 3);
            type = Convert.ToInt64(type_s, 16);
            majorInfo = Convert.ToInt64(major_s, 16);
            minorInfo = Convert.ToInt64(minor_s, 16);
            version = Convert.ToInt64(version_s, 16);
        }
    }
}
