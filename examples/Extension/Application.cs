using System;
using Autodesk.REX.Framework;
using REX.Common;

namespace REX.Example
{
    /// <summary>
    /// The extension's entry object.
    /// </summary>
    public class Application : REXApplication
    {
        private Extension extension;

        public override string GetVersion(REXVersionType Version)
        {
            return GetType().Assembly.GetName().Version.ToString();
        }

        public override string GetText(string Name)
        {
            return Name == "REX_ModuleDescription" ? "Beam example" : "";
        }

        /// <summary>
        /// The extension's own identifier: its data in host elements are stored under it.
        /// </summary>
        public override Guid GetUniqueId()
        {
            return new Guid("6c1b2f0e-5a0d-4c61-9a2e-3f5b7d9e1a42");
        }

        public override REXExtension GetExtension()
        {
            if (extension == null)
                extension = new Extension(this);
            return extension;
        }
    }
}
