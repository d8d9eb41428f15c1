using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using Autodesk.REX.Framework;
using REX.Common;
using REX.Common.Events.Revit;
using REX.Common.Forms;
using REX.Controls.Forms;

namespace REX.Example
{
    /// <summary>
    /// The extension's logic: two pages in the toolbox (the beam and the result); a run totals the beams' length.
    /// </summary>
    public class Extension : REXExtension
    {
        private Data data;
        private Results results;
        private MainForm form;
        private MainControl control;
        private readonly TextBox name = new TextBox { Name = "BeamName" };
        private readonly REXUnitEditBox span = new REXUnitEditBox { Name = "Span" };
        private readonly NumericUpDown count = new NumericUpDown { Name = "Count", Maximum = 1000 };
        private readonly Label total = new Label { Name = "Total", AutoSize = true };

        public Extension(REXApplication App) : base(App)
        {
        }

        public override REXData GetData() => data;
        public override REXResults GetResults() => results;
        public override REXExtensionForm GetForm() => form;
        public override REXExtensionControl GetControl() => control;

        public override bool OnInitialize()
        {
            data = new Data(this);
            results = new Results(this);
            if (ExtensionContext.Control.UserInterface)
            {
                form = new MainForm(this);
                control = new MainControl(this);
            }
            return base.OnInitialize();
        }

        public override void OnCreateLayout()
        {
            REXUI.SetupOptions options = REXUI.SetupOptions.List | REXUI.SetupOptions.TabDialog | REXUI.SetupOptions.Menu
                | REXUI.SetupOptions.ToolBar | REXUI.SetupOptions.Status;
            Layout.AddLayout(new REXLayoutItem(REXLayoutItem.LayoutType.Group, "Input", "", "Input"));
            Layout.AddLayout(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, "Beam", "Input", "Beam", options,
                Page(new Label { Text = "Name" }, name, new Label { Text = "Span" }, span, new Label { Text = "Count" }, count)));
            Layout.AddLayout(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, "Result", "Input", "Result", options, Page(total)));
            span.UnitType = EUnitType.UT_Length;
            span.UnitEngine = ThisContext.Engine.Units;
            span.RememberCorrect = true;
        }

        public override void OnSetDialogs()
        {
            name.Text = data.Name;
            span.SetDataBaseValue(data.Span);
            count.Value = data.Count;
            total.Text = "Total length: " + System.Units.DisplayTextFromBase(results.TotalLength, EUnitType.UT_Length, true);
        }

        public override void OnSetData()
        {
            if (form == null)
                return;
            data.Name = name.Text;
            data.Span = span.GetDataBaseValue();
            data.Count = (int)count.Value;
        }

        /// <summary>
        /// The element picked in the host, which holds the extension's data.
        /// </summary>
        private Element Picked()
        {
            ElementId id = Revit.Selection?.GetElementIds().FirstOrDefault();
            return id == null ? null : Revit.ActiveDocument.GetElement(id);
        }

        /// <summary>
        /// Says the host's language and length unit; the data that the picked element holds replace the defaults.
        /// </summary>
        public override void OnCreate()
        {
            Console.WriteLine("language " + ThisContext.Control.CultureInfoName + ", lengths in " + System.Units.DisplayName(EUnitType.UT_Length));
            Element element = Picked();
            Element host = null;
            if (element != null && Revit.Parameters.LoadFromHost(element))
                Console.WriteLine("loaded from element " + element.Id + " (extension " + Revit.Parameters.GetExtensionIdFromElement(element, ref host) + ")");
            foreach (REXEventType type in new[] { REXEventType.RevitElementModified, REXEventType.RevitDocumentSavingAs, REXEventType.RevitDocumentSavedAs })
                Revit.EventService?.AddEventOn(type);
        }

        /// <summary>
        /// The host's events that the extension asked for, until its form closes.
        /// </summary>
        public override object OnEvent(ref REXEvent EventStruct)
        {
            Console.WriteLine("event " + EventStruct.Event + (EventStruct is REXRevitElementChangedEvent changed ? " " + changed.Id : ""));
            return null;
        }

        /// <summary>
        /// Totals the beams' length and stores the data in the picked element.
        /// </summary>
        public override void OnRun()
        {
            results.TotalLength = data.Span * data.Count;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1} x {2} m = {3} m", data.Name, data.Count, data.Span, results.TotalLength));
            Element element = Picked();
            if (element == null)
                return;
            using (var transaction = new Transaction(Revit.ActiveDocument, "Beam example"))
            {
                transaction.Start();
                Revit.Parameters.SaveToHost(element);
                transaction.Commit();
            }
            Console.WriteLine("saved to element " + element.Id);
        }

        /// <summary>
        /// The clear run context removes the data of the picked element.
        /// </summary>
        public override bool OnClear(out bool Implemented)
        {
            Implemented = true;
            Element element = Picked();
            if (element == null)
                return false;
            using (var transaction = new Transaction(Revit.ActiveDocument, "Beam example"))
            {
                transaction.Start();
                Revit.Parameters.ClearHost(element);
                transaction.Commit();
            }
            return true;
        }

        public override void OnShowResults()
        {
            if (form != null)
                OnSetDialogs();
        }

        /// <summary>
        /// A loaded file (opened, or the template being edited) shows in the dialogs; a file that was not loaded gets
        /// the engine's message: newer data, or not a file of this extension.
        /// </summary>
        public override void OnDataLoaded(bool Result)
        {
            if (Result)
                OnSetDialogs();
            else
                ShowMessageBox(data.Status == REXExtensionData.OperationStatus.OperationStatusNewExtension
                    ? System.SystemMessage(REXSystem.SystemMesageType.NewerExtensionData)
                    : REXTexts.GetSystemText(System.SystemBase, REXTexts.REXErrorFileFilter));
        }

        public override string OnGetText(string Name)
        {
            return ThisApplication.GetText(Name);
        }

        /// <summary>
        /// A page of the form: its controls one under the other.
        /// </summary>
        private static Control Page(params Control[] controls)
        {
            var page = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, Size = new Size(240, 200) };
            page.Controls.AddRange(controls);
            return page;
        }
    }
}
