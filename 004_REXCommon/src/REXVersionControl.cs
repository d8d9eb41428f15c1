/*
 * Resolves version names, platform codes and connection names from the REXConfiguration for the
 * executing assembly, and falls back to fixed defaults when the configuration lacks a value. The
 * product-specific getters look up a REXConfigurationProduct by interface type through
 * GetConfigurationProduct. They return the default when that entry is missing or the field they
 * test is empty. Each getter that reads configuration calls REXConfiguration.Initialize first and
 * nothing here caches the result, so values are read again on every access. The plural version
 * properties split the semicolon-separated version strings into lists.
 */
using Autodesk.REX.Framework;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace REX.Common
{
    public static class REXVersionControl
    {
        private static DateTime? validity = null;
        /// <summary>
        /// Format text: {0} takes the expiry and {1} the version name.
        /// </summary>
        public const string ENG_ValidityText = "The Beta version of Extensions {1} has expired on {0}";
        /// <summary>
        /// True when pointers are 8 bytes, that is, when the current process runs as 64-bit.
        /// </summary>
        public static bool IsX64Architecture => IntPtr.Size == 8;
        /// <summary>
        /// Always yields null in this code, whatever the configuration holds.
        /// </summary>
        public static DateTime? ENG_Validity { get { return null; } }
        public static string ENG_DedicatedCompatibileVersionName 
        {
            get
            {
                REXConfiguration.Initialize(Assembly.GetExecutingAssembly());
                // A null or empty configured name falls back to "2020".
                if (string.IsNullOrEmpty(REXConfiguration.Control.CompatibileVersionName))
                    return "2020";
                else
                    return REXConfiguration.Control.CompatibileVersionName;
            }
        }
        public static string ENG_DedicatedVersionName
        {
            get
            {
                REXConfiguration.Initialize(Assembly.GetExecutingAssembly());
                // A null or empty configured name falls back to "2021"; REX_Civil3DConnection
                // builds on this value.
                if (string.IsNullOrEmpty(REXConfiguration.Control.VersionName))
                    return "2021";
                else
                    return REXConfiguration.Control.VersionName;
            }
        }

        public static string REX_ACadVersion
        {
            get
            {
                REXConfigurationProduct configurationProduct = GetConfigurationProduct(REXInterfaceType.IntACad);
                // The value may hold several versions separated by semicolons, as the default
                // "20.0;21.0" does.
                if (configurationProduct == null || string.IsNullOrEmpty(configurationProduct.Versions))
                    return "20.0;21.0";
                else
                    return configurationProduct.Versions;
            }
        }
        public static List<string> REX_ACadVersions
        {
            get
            {
                string acadVersion = REX_ACadVersion;

                List<string> rsaVersions = new List<string>();
                
                // A string without ';' becomes a one-item list, for example "29.3" gives ["29.3"].
                if (acadVersion.IndexOf(';') == -1)
                {
                    rsaVersions.Add(acadVersion);
                    return rsaVersions;
                }

                // Split keeps empty entries, so "20.0;21.0" gives ["20.0","21.0"] but "20.0;"
                // gives ["20.0",""].
                string[] rsaArray = acadVersion.Split(';');
                if (rsaArray != null)
                {
                    if (rsaArray.Length > 0)
                        foreach (string value in rsaArray)
                            rsaVersions.Add(value);
                }

                return rsaVersions;
            }
        }
        public static string REX_RSAVersion
        {
            get
            {
                REXConfigurationProduct configurationProduct = GetConfigurationProduct(REXInterfaceType.IntRSA);
                if (configurationProduct == null || string.IsNullOrEmpty(configurationProduct.Versions))
                    return "29.3";
                else
                    return configurationProduct.Versions;
            }
        }
        public static List<string> REX_RSAVersions
        {
            get
            {
                // Same splitting as REX_ACadVersions, applied to the RSA version string.
                string rsaVersion = REX_RSAVersion;

                List<string> rsaVersions = new List<string>();
                
                if (rsaVersion.IndexOf(';') == -1)
                {
                    rsaVersions.Add(rsaVersion);
                    return rsaVersions;
                }

                string[] rsaArray = rsaVersion.Split(';');
                if (rsaArray != null)
                {
                    if (rsaArray.Length > 0)
                        foreach (string value in rsaArray)
                            rsaVersions.Add(value);
                }

                return rsaVersions;
            }
        }
        public static string REX_ACadProductASD
        {
            get
            {
                REXConfigurationProduct configurationProduct = GetConfigurationProduct(REXInterfaceType.IntACad);
                // Returns the configured Platform code, or "9030" when the AutoCAD entry is absent
                // or its Platform is empty.
                if (configurationProduct == null || string.IsNullOrEmpty(configurationProduct.Platform))
                    return "9030";
                else
                    return configurationProduct.Platform;
            }
        }
        public static string REX_ACadProductCivil3D
        {
            get
            {
                REXConfigurationProduct configurationProduct = GetConfigurationProduct(REXInterfaceType.IntCivil3D);
                if (configurationProduct == null || string.IsNullOrEmpty(configurationProduct.Platform))
                    return "9000";
                else
                    return configurationProduct.Platform;
            }
        }
        public static string REX_RCadConnection
        {
            get
            {
                // The fallback is chosen by testing Platform, so when Platform is set, whatever
                // Connection holds is returned.
                REXConfigurationProduct configurationProduct = GetConfigurationProduct(REXInterfaceType.IntACad);
                if (configurationProduct == null || string.IsNullOrEmpty(configurationProduct.Platform))
                    return "RCad2";
                else
                    return configurationProduct.Connection;
            }
        }
        public static string REX_Civil3DConnection
        {
            get
            {
                REXConfigurationProduct configurationProduct = GetConfigurationProduct(REXInterfaceType.IntCivil3D);
                // With no configured Platform, the name is built from the dedicated version, for
                // example "Civil3D2021" when no VersionName is configured.
                if (configurationProduct == null || string.IsNullOrEmpty(configurationProduct.Platform))
                    return "Civil3D" + ENG_DedicatedVersionName;
                else
                    return configurationProduct.Connection;
            }
        }

        /// <summary>
        /// The dictionary key is the lowercased enum name, for example IntACad looks up "intacad".
        /// On a miss TryGetValue leaves null, which callers read as "use the default".
        /// </summary>
        public static REXConfigurationProduct GetConfigurationProduct(REXInterfaceType interfaceType)
        {
            REXConfigurationProduct configurationProduct = null;            
            REXConfiguration.Initialize(Assembly.GetExecutingAssembly());
            REXConfiguration.Control.Products.TryGetValue(interfaceType.ToString().ToLower(), out configurationProduct);
            return configurationProduct;
        }


    }
}
