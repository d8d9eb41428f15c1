using System.IO;
using System.Xml;

namespace REX.ContentGenerator.Converters
{
    /// <summary>
    /// Class used to write or read xml file using CompositeLevel class
    /// </summary>
    class XMLCompositeLevel
    {
        /// <summary>
        /// Recursive method used to read XmlNode and populate CompositeLevel tree
        /// </summary>
        /// <param name="node"></param>
        /// <param name="parent"></param>
        private static void ReadNode(XmlNode node, CompositeLevel parent)
        {
            CompositeLevel CONTENT = parent;
            if (node.NodeType == XmlNodeType.Element)
            {
                string el = node.Name;
                XmlNode name = node.Attributes.GetNamedItem(CompositeLevel.xmlName);
                string cName = "";
                if (name != null)
                    cName = name.Value.ToString();

                // Adding a node
                CompositeLevel cNew = new CompositeLevel(parent, el, cName);

                foreach (XmlAttribute attribute in node.Attributes)
                    if (attribute.Name != CompositeLevel.xmlName)
                        cNew.AddAttribute(attribute.Name, attribute.Value);

                if (parent == null)
                    parent = cNew;
                else
                    parent.AddChild(cNew);

                CONTENT = cNew;
            }
            else if (node.NodeType == XmlNodeType.Text)
                if (parent != null)
                    parent.value = node.Value;
            // Loop on others children
            foreach (XmlNode xn in node.ChildNodes)
                ReadNode(xn, CONTENT);
        }

        /// <summary>
        /// Method used to read an xml used to define CompositeLevel tree
        /// </summary>
        /// <param name="path"></param>
        public static CompositeLevel ReadXml(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            CompositeLevel cl = new CompositeLevel(null, "", "");
            if (File.Exists(path))
            {
                // Load xml located at path
                doc.Load(path);
                //READING DATA
                ReadNode(doc, cl);
                if (cl != null)
                    if (cl.Count == 1)
                    {
                        cl[0].parent = null;
                        cl = cl[0];
                    }
                    else
                        return null;
            }
            return cl;
        }

        public static void WriteXML(string path, CompositeLevel cl)
        {
            XmlDocument doc = new XmlDocument();

            //(1) the xml declaration is recommended, but not mandatory
            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.InsertBefore(xmldecl, doc.DocumentElement);

            WriteNode(doc, doc, cl);

            //(6) save the output
            doc.Save(path);
        }

        private static void WriteNode(XmlDocument doc, XmlNode parentnode, CompositeLevel cl)
        {
            XmlElement node = doc.CreateElement(cl.level);
            if (cl.name != "")
                node.SetAttribute(CompositeLevel.xmlName, cl.name);
            if (cl.value != null)
                node.InnerText = GeneralFunctions.FormatValue(cl.value);
            foreach (string key in cl.Attributes.Keys)
                node.SetAttribute(key, cl.Attributes[key]);
            parentnode.AppendChild(node);
            foreach (CompositeLevel cln in cl)
                WriteNode(doc, node, cln);
        }
    }
}
