using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.REX.Framework.Engine;

namespace Autodesk.REX.Framework.Interface
{
    /// <summary>
    /// The errors dialog: a list of the errors; selecting one tells ErrorSelected.
    /// </summary>
    public class REXErrorsForm : Form
    {
        private readonly ListBox list = new ListBox();
        private readonly List<REXErrorsEventArgs> errors;

        public event EventHandler<REXErrorsEventArgs> ErrorSelected;

        public REXErrorsForm(List<REXErrorsEventArgs> Errors)
        {
            errors = Errors;
            Text = "Errors";
            ClientSize = new Size(420, 220);
            StartPosition = FormStartPosition.CenterParent;
            Button close = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            list.Dock = DockStyle.Fill;
            foreach (REXErrorsEventArgs error in errors)
                list.Items.Add(error.Text);
            list.SelectedIndexChanged += (sender, e) =>
            {
                if (list.SelectedIndex >= 0)
                    ErrorSelected?.Invoke(this, errors[list.SelectedIndex]);
            };
            Controls.Add(list);
            Controls.Add(close);
            AcceptButton = close;
        }
    }

    /// <summary>
    /// The progress window: a header, a text and a bar.
    /// </summary>
    public class REXProgressForm : Form
    {
        private readonly Label header = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly Label text = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Top, Height = 20 };

        public REXProgressForm()
        {
            Text = "Progress";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(360, 64);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(bar);
            Controls.Add(text);
            Controls.Add(header);
        }

        public void Set(string Header, string Text, int Position, int Steps)
        {
            header.Text = Header;
            text.Text = Text;
            bar.Maximum = Math.Max(1, Steps);
            bar.Value = Math.Min(Position, bar.Maximum);
            Refresh();
        }
    }

    /// <summary>
    /// The regional settings dialog: the user picks a regional; OK selects it. Event tells how the
    /// dialog was closed.
    /// </summary>
    public class REXRegionalSettingsForm : IREXRegionalSettingsForm
    {
        private readonly REXRegionalSettingsEngine settings;
        private readonly List<REXRegional> regionals;

        public event REXRegionalSettingsFormEventHandler Event;

        public REXRegionalSettingsForm(REXRegionalSettingsEngine Settings, List<REXRegional> Regionals)
        {
            settings = Settings;
            regionals = Regionals;
        }

        public DialogResult ShowDialog(IWin32Window Owner)
        {
            using (Form form = new Form())
            {
                form.Text = "Regional settings";
                form.ClientSize = new Size(320, 90);
                form.StartPosition = FormStartPosition.CenterParent;
                ComboBox choice = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
                foreach (REXRegional regional in regionals)
                    choice.Items.Add(regional.Country + " (" + regional.Name + ")");
                choice.SelectedIndex = Math.Max(0, regionals.IndexOf(settings.Selected));
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
                form.Controls.Add(choice);
                form.Controls.Add(cancel);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                DialogResult result = form.ShowDialog(Owner);
                if (result == DialogResult.OK && choice.SelectedIndex >= 0 && choice.SelectedIndex < regionals.Count)
                    settings.Choose(regionals[choice.SelectedIndex]);
                Event?.Invoke(this, new REXRegionalSettingsFormEventArgs
                {
                    DialogResult = result == DialogResult.OK ? REXDialogResult.rxDialogResultOK : REXDialogResult.rxDialogResultCancel
                });
                return result;
            }
        }
    }
}
