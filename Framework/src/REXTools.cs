using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Autodesk.REX.Framework
{
    /// <summary>
    /// Base64 text of binary data (extension data saved as text).
    /// </summary>
    public class Base64Encoder
    {
        private readonly byte[] source;

        public Base64Encoder(byte[] Input)
        {
            source = Input ?? new byte[0];
        }

        public char[] GetEncoded()
        {
            return Convert.ToBase64String(source).ToCharArray();
        }
    }

    /// <summary>
    /// Binary data of Base64 text; text that is no Base64 throws FormatException.
    /// </summary>
    public class Base64Decoder
    {
        private readonly char[] source;

        public Base64Decoder(char[] Input)
        {
            source = Input ?? new char[0];
        }

        public byte[] GetDecoded()
        {
            return Convert.FromBase64CharArray(source, 0, source.Length);
        }
    }

    /// <summary>
    /// Reads attributes of the engine's and extensions' XML files; a missing attribute gives "" or false.
    /// </summary>
    public class REXXMLHelper
    {
        public static bool IsAttribute(XmlNode Node, string Name)
        {
            return Node.Attributes != null && Node.Attributes[Name] != null;
        }

        public static string GetAttributeAsString(XmlNode Node, string Name)
        {
            return IsAttribute(Node, Name) ? Node.Attributes[Name].Value : "";
        }

        /// <summary>
        /// True for "true" and "1" (any case).
        /// </summary>
        public static bool GetAttributeAsBool(XmlNode Node, string Name)
        {
            string value = GetAttributeAsString(Node, Name).Trim();
            return string.Compare(value, "true", StringComparison.OrdinalIgnoreCase) == 0 || value == "1";
        }
    }

    /// <summary>
    /// The engine's part of an extension's design data (created for the extension that owns it).
    /// </summary>
    public class REXDFM
    {
        public REXDFM(object Owner)
        {
        }
    }

    /// <summary>
    /// The configuration of the program's assemblies: the version names it is built for and, per product,
    /// the product versions, platform, connection and program id it talks to. Read from the
    /// Configuration/REX.xml file beside an assembly (control: versionname, compatibileversionname;
    /// products/product: name, versions, platform, connection, progid); without that file it is empty
    /// and callers use their defaults.
    /// </summary>
    public static class REXConfiguration
    {
        private static string loadedFrom;

        public static REXConfigurationControl Control = new REXConfigurationControl();

        public static void Initialize(Assembly Assembly)
        {
            string file = Path.Combine(Path.Combine(Path.GetDirectoryName(Assembly.Location), "Configuration"), "REX.xml");
            if (file == loadedFrom)
                return;
            loadedFrom = file;
            Control = new REXConfigurationControl();
            if (!File.Exists(file))
                return;
            XmlDocument document = new XmlDocument();
            document.Load(file);
            XmlNode control = document.DocumentElement.SelectSingleNode("control");
            if (control != null)
            {
                Control.VersionName = REXXMLHelper.GetAttributeAsString(control, "versionname");
                Control.CompatibileVersionName = REXXMLHelper.GetAttributeAsString(control, "compatibileversionname");
            }
            foreach (XmlNode node in document.DocumentElement.SelectNodes("products/product"))
            {
                REXConfigurationProduct product = new REXConfigurationProduct
                {
                    Versions = REXXMLHelper.GetAttributeAsString(node, "versions"),
                    Platform = REXXMLHelper.GetAttributeAsString(node, "platform"),
                    Connection = REXXMLHelper.GetAttributeAsString(node, "connection"),
                    ProgId = REXXMLHelper.GetAttributeAsString(node, "progid"),
                };
                Control.Products[REXXMLHelper.GetAttributeAsString(node, "name").ToLower()] = product;
            }
        }
    }

    public class REXConfigurationControl
    {
        public string VersionName = "";
        public string CompatibileVersionName = "";
        public Dictionary<string, REXConfigurationProduct> Products = new Dictionary<string, REXConfigurationProduct>();
    }

    public class REXConfigurationProduct
    {
        public string Versions = "";
        public string Platform = "";
        public string Connection = "";
        public string ProgId = "";
    }
}
