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

        public override REXExtension GetExtension()
        {
            if (extension == null)
                extension = new Extension(this);
            return extension;
        }
    }
}
