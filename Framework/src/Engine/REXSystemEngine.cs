using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Autodesk.REX.Framework.Extension;
using Autodesk.REX.Framework.Interface;

namespace Autodesk.REX.Framework.Engine
{
    /// <summary>
    /// The system services of a loaded engine (REXContext.Engine.System).
    /// </summary>
    public class REXSystemEngine : IREXSystem
    {
        private readonly REXErrorsEngine errors = new REXErrorsEngine();
        private readonly REXToolsEngine tools = new REXToolsEngine();
        private readonly REXResourcesEngine resources;
        private readonly REXModules modules;

        public REXSystemEngine(REXEnvironment Environment, string CultureName)
        {
            resources = new REXResourcesEngine(Environment.GetPath(REXEnvironment.PathType.Resources), CultureName);
            modules = new REXModules(Environment);
        }

        public IREXSystemErrors Errors { get { return errors; } }
        public IREXTools Tools { get { return tools; } }
        public IREXResources Resources { get { return resources; } }
        public IREXModules Modules { get { return modules; } }
    }

    /// <summary>
    /// The errors of the running extension.
    /// </summary>
    public class REXErrorsEngine : IREXSystemErrors3
    {
        private readonly List<REXErrorsEventArgs> errors = new List<REXErrorsEventArgs>();
        private readonly List<REXErrorLevel> levels = new List<REXErrorLevel>();

        public event REXErrorsEventHandler ErrorsEventHandler;

        public REXErrorContext Context { get; set; }

        public bool Is
        {
            get { return errors.Count > 0; }
        }

        public void Clear()
        {
            errors.Clear();
            levels.Clear();
        }

        public void AddError(string Id, string Text, object ErrorObject)
        {
            AddError(Id, Text, ErrorObject, REXErrorLevel.rxErrorError);
        }

        public void AddError(string Id, string Text, object ErrorObject, REXErrorLevel Level)
        {
            errors.Add(new REXErrorsEventArgs { Id = Id ?? "", Text = Text ?? "", ErrorObject = ErrorObject });
            levels.Add(Level);
        }

        /// <summary>
        /// Lists the errors (critical ones first) in the errors dialog.
        /// </summary>
        public void Show(bool Modal, IWin32Window Owner)
        {
            List<REXErrorsEventArgs> shown = new List<REXErrorsEventArgs>();
            for (int i = 0; i < errors.Count; i++)
                if (levels[i] == REXErrorLevel.rxErrorCritical)
                    shown.Add(errors[i]);
            for (int i = 0; i < errors.Count; i++)
                if (levels[i] != REXErrorLevel.rxErrorCritical)
                    shown.Add(errors[i]);
            REXErrorsForm form = new REXErrorsForm(shown);
            form.ErrorSelected += (sender, e) => ErrorsEventHandler?.Invoke(this, e);
            if (Modal)
                form.ShowDialog(Owner);
            else
                form.Show(Owner);
        }
    }

    public class REXToolsEngine : IREXTools
    {
        private readonly REXProgressEngine progress = new REXProgressEngine();
        private readonly REXProgressEngine progressTask = new REXProgressEngine();

        public IREXProgress Progress { get { return progress; } }
        public IREXProgress ProgressTask { get { return progressTask; } }
    }

    /// <summary>
    /// A progress: shown in its own window, or in a status bar's controls once connected to them.
    /// </summary>
    public class REXProgressEngine : IREXProgress
    {
        private string header = "";
        private string text = "";
        private int steps;
        private int position;
        private REXProgressForm form;
        private ToolStripProgressBar externalBar;
        private ToolStripLabel externalHeader;
        private ToolStripLabel externalText;

        public string Header
        {
            get { return header; }
            set { header = value ?? ""; Update(); }
        }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; Update(); }
        }

        /// <summary>
        /// The number of steps to the end; setting it starts again from the first.
        /// </summary>
        public int Steps
        {
            get { return steps; }
            set { steps = Math.Max(0, value); position = 0; Update(); }
        }

        public void Show(IWin32Window Owner, int Steps)
        {
            this.Steps = Steps;
            if (externalBar != null)
            {
                externalBar.Visible = true;
                Update();
                return;
            }
            if (form == null || form.IsDisposed)
                form = new REXProgressForm();
            Update();
            form.Show(Owner);
            form.Refresh();
        }

        /// <summary>
        /// One step further, never past the last.
        /// </summary>
        public void Step()
        {
            if (position < steps)
                position++;
            Update();
        }

        public void Hide()
        {
            if (form != null && !form.IsDisposed)
                form.Hide();
            if (externalBar != null)
            {
                externalBar.Value = 0;
                externalBar.Visible = false;
                externalHeader.Text = "";
                externalText.Text = "";
            }
        }

        public void ConnectExternal(ToolStripProgressBar Bar, ToolStripLabel HeaderLabel, ToolStripLabel TextLabel)
        {
            externalBar = Bar;
            externalHeader = HeaderLabel;
            externalText = TextLabel;
        }

        private void Update()
        {
            if (externalBar != null)
            {
                externalBar.Maximum = Math.Max(1, steps);
                externalBar.Value = Math.Min(position, externalBar.Maximum);
                externalHeader.Text = header;
                externalText.Text = text;
            }
            if (form != null && !form.IsDisposed)
                form.Set(header, text, position, steps);
        }
    }

    /// <summary>
    /// The engine's texts (Engine/Resources/texts.xml, and texts.&lt;culture&gt;.xml over it) and icons
    /// (Engine/Resources/&lt;name&gt;.ico).
    /// </summary>
    public class REXResourcesEngine : IREXResources
    {
        private readonly string folder;
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public REXResourcesEngine(string Folder, string CultureName)
        {
            folder = Folder;
            ReadTexts(Path.Combine(folder, "texts.xml"));
            if (!string.IsNullOrEmpty(CultureName))
                ReadTexts(Path.Combine(folder, "texts." + CultureName + ".xml"));
        }

        private void ReadTexts(string file)
        {
            if (!File.Exists(file))
                return;
            XmlDocument document = new XmlDocument();
            document.Load(file);
            foreach (XmlNode node in document.DocumentElement.SelectNodes("text"))
                texts[node.Attributes["id"].Value] = node.InnerText;
        }

        /// <summary>
        /// The text of that id; the id itself when the engine has no such text.
        /// </summary>
        public string Text(string Id)
        {
            string text;
            return Id != null && texts.TryGetValue(Id, out text) ? text : Id;
        }

        public object EngineIcon()
        {
            return EngineIcon("REX");
        }

        /// <summary>
        /// The icon of that name, or null when the engine has none.
        /// </summary>
        public object EngineIcon(string Name)
        {
            string file = Path.Combine(folder, (Name ?? "") + ".ico");
            return File.Exists(file) ? new Icon(file) : null;
        }
    }

    /// <summary>
    /// The manager of a loaded engine (REXContext.Engine.Manager).
    /// </summary>
    public class REXManagerEngine : IREXManager
    {
    }
}
