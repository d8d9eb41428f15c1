using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Autodesk.REX.Framework.Extension
{
    /// <summary>
    /// The modules (extensions) as a loaded engine knows them: their licence level, help and about box.
    /// </summary>
    public class REXModules : IREXModules
    {
        private readonly REXEnvironment environment;

        public REXModules(REXEnvironment Environment)
        {
            environment = Environment;
        }

        /// <summary>
        /// The licence level of a module ("id\tname", or "@\tid\t" for an analysis-host module). The answer
        /// is the licence server's: no server grants a licence here, so every module gets the lowest level
        /// (Low), and checks that need more refuse.
        /// </summary>
        public REXLevel Level(string Module)
        {
            return REXLevel.Low;
        }

        /// <summary>
        /// Opens the module's help file (Engine/Help/&lt;module&gt;.html) when the engine has one.
        /// </summary>
        public void Help(string Module, long Context)
        {
            string file = Path.Combine(Path.Combine(environment.GetPath(REXEnvironment.PathType.Engine), "Help"), Module + ".html");
            if (!File.Exists(file))
                return;
            try
            {
                Process.Start(file);
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
        }

        /// <summary>
        /// Shows the about box: name, level, description and version (tab-separated fields), over the window
        /// whose handle is the fifth field.
        /// </summary>
        public void About(string AboutText)
        {
            string[] fields = (AboutText ?? "").Split('\t');
            string name = fields.Length > 0 ? fields[0] : "";
            string text = string.Join(Environment.NewLine, new[]
            {
                fields.Length > 2 ? fields[2] : name,
                fields.Length > 3 ? "Version " + fields[3] : "",
                fields.Length > 1 ? "Level: " + fields[1] : "",
            }).Trim();
            long handle;
            IWin32Window owner = fields.Length > 4 && long.TryParse(fields[4], out handle) ? NativeWindow.FromHandle(new IntPtr(handle)) : null;
            MessageBox.Show(owner, text, name, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
