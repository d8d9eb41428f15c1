// Replacement for the outside grid control library (Syncfusion.*) over DataGridView, written from its callers
// in 016_DALVITIX: the grid's Find dialog. It searches the data cells' texts from the current cell on, in the
// whole table or in the current column only, and moves the current cell to the next match.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>Connects the Find dialog to one grid.</summary>
    public class GridFindReplaceDialogSink
    {
        private readonly GridControlBase grid;

        public GridFindReplaceDialogSink(GridControlBase grid)
        {
            this.grid = grid;
        }

        /// <summary>Moves to the next data cell after the current one whose text holds the given text (any case),
        /// wrapping round once. Returns false when no cell matches.</summary>
        internal bool FindNext(string text, bool columnOnly)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            int first = grid.Rows.HeaderCount + 1, lastRow = grid.RowCount, lastCol = grid.ColCount;
            int row = Math.Max(grid.CurrentCell.RowIndex, first), col = Math.Max(grid.CurrentCell.ColIndex, 1);
            if (grid.CurrentCell.RowIndex < first)
                col = 0;
            int left = columnOnly ? col : 1, right = columnOnly ? col : lastCol;
            int cells = (lastRow - first + 1) * (right - left + 1);
            CompareInfo compare = CultureInfo.CurrentCulture.CompareInfo;
            for (int step = 0; step < cells; step++)
            {
                if (++col > right)
                {
                    col = left;
                    if (++row > lastRow)
                        row = first;
                }
                if (grid.Rows.Hidden[row] || grid.HideCols[col])
                    continue;
                if (compare.IndexOf(grid[row, col].Text, text, CompareOptions.IgnoreCase) >= 0)
                {
                    grid.CurrentCell.MoveTo(row, col, GridSetCurrentCellOptions.SetFocus);
                    grid.ScrollCellInView(GridRangeInfo.Row(row));
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>The one Find dialog: a text, a scope list (comboBoxSelection: whole table or column only),
    /// Find Next and Close.</summary>
    public class GridFindReplaceDialog : Form
    {
        private static GridFindReplaceDialog instance;
        private readonly TextBox findText = new TextBox { Name = "textBoxFind", Location = new Point(90, 12), Width = 200 };
        private readonly ComboBox selection = new ComboBox { Name = "comboBoxSelection", Location = new Point(90, 42), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
        private GridFindReplaceDialogSink sink;

        private GridFindReplaceDialog()
        {
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 80);
            selection.Items.AddRange(new object[] { "Whole Table", "Column Only" });
            selection.SelectedIndex = 0;
            var findNext = new Button { Name = "buttonFindNext", Text = "Find Next", Location = new Point(305, 10), Width = 85 };
            var close = new Button { Name = "buttonClose", Text = "Close", Location = new Point(305, 40), Width = 85, DialogResult = DialogResult.Cancel };
            findNext.Click += (s, e) =>
            {
                bool columnOnly = selection.SelectedIndex == 1;
                if (sink != null && !sink.FindNext(findText.Text, columnOnly))
                    MessageBox.Show(this, string.Format("'{0}' was not found.", findText.Text), Text);
            };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Find what:", Location = new Point(10, 15), AutoSize = true },
                findText,
                new Label { Text = "Search in:", Location = new Point(10, 45), AutoSize = true },
                selection,
                findNext,
                close,
            });
            AcceptButton = findNext;
            CancelButton = close;
        }

        public static GridFindReplaceDialog Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                    instance = new GridFindReplaceDialog();
                return instance;
            }
        }

        /// <summary>Sets the grid to search and the text to start with.</summary>
        public void SetState(GridFindReplaceDialogSink sink, string text, bool replace)
        {
            this.sink = sink;
            findText.Text = text ?? string.Empty;
        }
    }
}
