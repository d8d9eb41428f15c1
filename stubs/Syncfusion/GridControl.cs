// Replacement for the outside grid control library (Syncfusion.*) over DataGridView, written from its callers
// in 016_DALVITIX: the grid control. The grid's model (cells by row and column, column styles, counts, covered
// ranges, selections) is the truth; a DataGridView inside the control shows it and passes the user's edits,
// clicks and keys back. Rows 0 to Rows.HeaderCount and column 0 are headers, shown as frozen grey cells; data
// rows follow. RowCount and ColCount are the indexes of the last row and column, and the QueryRowCount and
// QueryColCount handlers may answer them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
    public class GridControlBase : Control
    {
        private readonly GridView view;
        private readonly List<Dictionary<int, GridStyleInfo>> cells = new List<Dictionary<int, GridStyleInfo>>();
        private readonly GridComboBoxCellRenderer comboRenderer;
        private readonly GridCellRendererBase textRenderer;
        private readonly HashSet<Control> hookedEditors = new HashSet<Control>();
        private int rowCount;
        private int colCount;
        private int defaultRowHeight = 20;
        private int updateDepth;
        private bool syncing;
        private bool syncPending;
        private bool selecting;
        private bool validating;
        private bool dropOnEdit;
        private bool moveRequested;
        private GridSetCurrentCellOptions moveOptions;
        private Font boldFont;

        public GridControlBase()
        {
            ColStyles = new GridColStyles(this);
            ColWidths = new GridColWidths(this);
            ColWidthEntries = new GridColWidthEntries(this);
            RowHeightEntries = new GridRowHeightEntries(this);
            HideCols = new GridHiddenCollection(this);
            Rows = new GridRows(this);
            CoveredRanges = new GridCoveredRanges(this);
            BaseStylesMap = new GridBaseStylesMap(this);
            CellModels = new GridCellModels();
            CutPaste = new GridCutPaste();
            CommandStack = new GridCommandStack();
            Selections = new GridSelections(this);
            CurrentCell = new GridCurrentCell(this);
            comboRenderer = new GridComboBoxCellRenderer(this);
            textRenderer = new GridCellRendererBase(this);

            view = new GridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
                ColumnHeadersHeight = 6,
                SelectionMode = DataGridViewSelectionMode.CellSelect,
                MultiSelect = true,
                EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2,
                BackgroundColor = SystemColors.Window,
            };
            view.CellClick += View_CellClick;
            view.CellDoubleClick += View_CellDoubleClick;
            view.CellValueChanged += View_CellValueChanged;
            view.CellValidating += View_CellValidating;
            view.CurrentCellChanged += View_CurrentCellChanged;
            view.SelectionChanged += View_SelectionChanged;
            view.EditingControlShowing += View_EditingControlShowing;
            view.KeyDown += View_KeyDown;
            view.ColumnDividerDoubleClick += View_ColumnDividerDoubleClick;
            view.ColumnWidthChanged += View_ColumnWidthChanged;
            view.DataError += (s, e) => e.ThrowException = false;
            Controls.Add(view);
        }

        public event GridRowColCountEventHandler QueryRowCount;
        public event GridRowColCountEventHandler QueryColCount;
        public event GridResizingColumnsEventHandler ResizingColumns;
        public event GridCellClickEventHandler CellClick;
        public event GridCellClickEventHandler CheckBoxClick;
        public event GridCellPushButtonClickEventHandler PushButtonClick;
        public event KeyEventHandler CurrentCellKeyDown;
        public event CancelEventHandler CurrentCellValidating;
        public event Syncfusion.Windows.Forms.PopupClosedEventHandler CurrentCellCloseDropDown;
        public event GridCurrentCellShowingDropDownEventHandler CurrentCellShowingDropDown;
        public event GridCutPasteEventHandler ClipboardCanPaste;
        public event GridPasteCellTextEventHandler PasteCellText;

        public GridColStyles ColStyles { get; }
        public GridColWidths ColWidths { get; }
        public GridColWidthEntries ColWidthEntries { get; }
        public GridRowHeightEntries RowHeightEntries { get; }
        public GridHiddenCollection HideCols { get; }
        public GridRows Rows { get; }
        public GridCoveredRanges CoveredRanges { get; }
        public GridBaseStylesMap BaseStylesMap { get; }
        public GridCellModels CellModels { get; }
        public GridCutPaste CutPaste { get; }
        public GridCommandStack CommandStack { get; }
        public GridSelections Selections { get; }
        public GridCurrentCell CurrentCell { get; }

        /// <summary>None: a click starts editing the clicked cell; DblClickOnCell: a double-click does.</summary>
        public GridCellActivateAction ActivateCurrentCellBehavior { get; set; } = GridCellActivateAction.DblClickOnCell;
        public GridSelectionFlags AllowSelection { get; set; } = GridSelectionFlags.Cell;
        public bool SmartSizeBox { get; set; }
        public bool HorizontalThumbTrack { get; set; }
        public bool VerticalThumbTrack { get; set; }
        public GridScrollbarMode VScrollBehavior { get; set; }
        public bool WantKeys { get; set; } = true;
        public bool WantEscapeKey { get; set; } = true;

        public bool VScroll
        {
            get { return view.ScrollBars == ScrollBars.Both || view.ScrollBars == ScrollBars.Vertical; }
            set { view.ScrollBars = value ? ScrollBars.Both : ScrollBars.Horizontal; }
        }

        public int DefaultRowHeight
        {
            get { return defaultRowHeight; }
            set
            {
                defaultRowHeight = value;
                OnStyleChanged();
            }
        }

        /// <summary>The index of the last row; a QueryRowCount handler that sets Handled answers it.</summary>
        public int RowCount
        {
            get { return Query(QueryRowCount, rowCount); }
            set
            {
                rowCount = value;
                OnStyleChanged();
            }
        }

        /// <summary>The index of the last column; a QueryColCount handler that sets Handled answers it.</summary>
        public int ColCount
        {
            get { return Query(QueryColCount, colCount); }
            set
            {
                colCount = value;
                OnStyleChanged();
            }
        }

        /// <summary>The style of a cell; setting its properties changes the cell.</summary>
        public GridStyleInfo this[int rowIndex, int colIndex] => Cell(rowIndex, colIndex);

        internal Dictionary<int, int> RowHeights { get; } = new Dictionary<int, int>();

        public void BeginUpdate()
        {
            updateDepth++;
        }

        public void EndUpdate()
        {
            if (updateDepth > 0 && --updateDepth == 0)
                OnStyleChanged();
        }

        /// <summary>Stores the text being edited in the current cell and closes the editor.</summary>
        public void EndEdit()
        {
            if (!view.IsCurrentCellInEditMode || view.CurrentCell == null)
                return;
            string text = EditorText();
            int r = view.CurrentCell.RowIndex, c = view.CurrentCell.ColumnIndex;
            if (view.EndEdit() && text != null)
                Cell(r, c).CellValue = text;
        }

        public void ScrollCellInView(GridRangeInfo range)
        {
            SyncNow();
            int r = range.Top;
            if (r < 0 || r >= view.RowCount || !view.Rows[r].Visible || view.Rows[r].Frozen)
                return;
            try
            {
                view.FirstDisplayedScrollingRowIndex = r;
            }
            catch (InvalidOperationException)
            {
                // the view has no room to scroll yet
            }
        }

        /// <summary>Shows the model's present state at once, then redraws.</summary>
        public override void Refresh()
        {
            SyncNow();
            base.Refresh();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ScheduleSync();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            view.Focus();
        }

        internal GridStyleInfo Cell(int r, int c)
        {
            if (r < 0 || c < 0)
                throw new ArgumentOutOfRangeException(r < 0 ? nameof(r) : nameof(c));
            while (cells.Count <= r)
                cells.Add(new Dictionary<int, GridStyleInfo>());
            GridStyleInfo s;
            if (!cells[r].TryGetValue(c, out s))
                cells[r][c] = s = new GridStyleInfo { Owner = this, Row = r, Col = c };
            return s;
        }

        /// <summary>A data cell's column style, which gives the properties the cell does not set.</summary>
        internal GridStyleInfo ParentStyle(GridStyleInfo s)
        {
            return s.Row > Rows.HeaderCount && s.Col >= 0 ? ColStyles.Find(s.Col) : null;
        }

        internal void OnStyleChanged()
        {
            if (view != null)
                ScheduleSync();
        }

        internal void RemoveRows(int top, int count)
        {
            if (top >= 0 && top < cells.Count)
            {
                cells.RemoveRange(top, Math.Min(count, cells.Count - top));
                for (int r = top; r < cells.Count; r++)
                {
                    foreach (GridStyleInfo s in cells[r].Values)
                        s.Row = r;
                }
            }
            Selections.Ranges.Clear();
            OnStyleChanged();
        }

        /// <summary>The width of the widest text in a column.</summary>
        internal int MeasureColumn(int c)
        {
            int width = 20, last = RowCount;
            for (int r = 0; r <= last; r++)
            {
                if (Rows.Hidden[r])
                    continue;
                GridStyleInfo st = Cell(r, c);
                string type = ViewType(r, c, st);
                if (type == null || type == GridCellTypeName.CheckBox)
                    continue;
                string text = type == GridCellTypeName.PushButton ? st.Description ?? st.Text : st.Text;
                int extra = type == GridCellTypeName.ComboBox ? 22 : 0;
                width = Math.Max(width, TextRenderer.MeasureText(text, Font).Width + extra + 8);
            }
            return width;
        }

        internal bool IsCurrentCellShown()
        {
            DataGridViewCell vc = view.CurrentCell;
            // the row's and column's Displayed: Mono does not keep a cell's own
            return vc != null && !moveRequested && vc.RowIndex == CurrentCell.RowIndex
                && vc.ColumnIndex == CurrentCell.ColIndex && view.Rows[vc.RowIndex].Displayed
                && view.Columns[vc.ColumnIndex].Displayed;
        }

        internal GridCellRendererBase RendererOf(int r, int c)
        {
            if (r < 0 || c < 0)
                return textRenderer;
            return ViewType(r, c, Cell(r, c)) == GridCellTypeName.ComboBox ? comboRenderer : textRenderer;
        }

        /// <summary>The text in the current cell's editor, or null when it is not being edited.</summary>
        internal string EditorText()
        {
            DataGridViewCell vc = view.CurrentCell;
            if (!view.IsCurrentCellInEditMode || vc == null || view.EditingControl == null)
                return null;
            if (vc.RowIndex != CurrentCell.RowIndex || vc.ColumnIndex != CurrentCell.ColIndex)
                return null;
            return view.EditingControl.Text;
        }

        internal GridStyleInfo CurrentStyle()
        {
            int r = CurrentCell.RowIndex, c = CurrentCell.ColIndex;
            return r >= 0 && c >= 0 ? Cell(r, c) : new GridStyleInfo();
        }

        internal void MoveCurrentCell(int r, int c, GridSetCurrentCellOptions options)
        {
            // A CurrentCellValidating handler may not move the cell: the editor keeps the focus.
            if (validating)
                return;
            CurrentCell.RowIndex = r;
            CurrentCell.ColIndex = c;
            moveRequested = true;
            moveOptions = options;
            SyncNow();
            if (moveRequested)
                ScheduleSync();
        }

        /// <summary>Shows the model's selection in the view.</summary>
        internal void ShowSelection()
        {
            if (view.RowCount == 0 || syncing)
                return;
            selecting = true;
            try
            {
                view.ClearSelection();
                foreach (GridRangeInfo g in Selections.Ranges)
                {
                    int bottom = Math.Min(g.Bottom, view.RowCount - 1);
                    int right = Math.Min(g.Right, view.ColumnCount - 1);
                    for (int r = Math.Max(g.Top, 0); r <= bottom; r++)
                    {
                        if (!view.Rows[r].Visible)
                            continue;
                        for (int c = Math.Max(g.Left, 0); c <= right; c++)
                        {
                            if (view.Columns[c].Visible)
                                view[c, r].Selected = true;
                        }
                    }
                }
            }
            finally
            {
                selecting = false;
            }
        }

        private int Query(GridRowColCountEventHandler handler, int count)
        {
            if (handler == null)
                return count;
            var e = new GridRowColCountEventArgs(count);
            handler(this, e);
            return e.Handled ? e.Count : count;
        }

        private void ScheduleSync()
        {
            if (syncPending || updateDepth > 0 || !IsHandleCreated || IsDisposed)
                return;
            syncPending = true;
            BeginInvoke(new MethodInvoker(() =>
            {
                syncPending = false;
                SyncNow();
            }));
        }

        private bool IsHeader(int r, int c)
        {
            return r <= Rows.HeaderCount || c == 0;
        }

        /// <summary>How a cell shows: its cell type, "Header" for a header cell that sets none, and null for a
        /// cell that a covered range hides.</summary>
        private string ViewType(int r, int c, GridStyleInfo st)
        {
            GridRangeInfo cover = CoveredRanges.Find(r, c);
            if (cover != null && (cover.Top != r || cover.Left != c))
                return null;
            object own;
            if (IsHeader(r, c))
                return st.TryGetOwn(nameof(GridStyleInfo.CellType), out own) ? own as string : "Header";
            return st.CellType;
        }

        private static bool IsChecked(GridStyleInfo st)
        {
            return st.Text == st.CheckBoxOptions.CheckedValue;
        }

        /// <summary>Brings the view up to the model: counts, widths, heights, then every cell.</summary>
        private void SyncNow()
        {
            if (syncing || updateDepth > 0 || IsDisposed || !IsHandleCreated)
                return;
            syncing = true;
            try
            {
                int nCols = Math.Max(ColCount, 0) + 1, nRows = Math.Max(RowCount, 0) + 1;
                int header = Rows.HeaderCount, frozen = Math.Max(header, Rows.FrozenCount);
                if (view.ColumnCount != nCols)
                {
                    view.ColumnCount = nCols;
                    foreach (DataGridViewColumn col in view.Columns)
                        col.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
                if (view.RowCount != nRows)
                    view.RowCount = nRows;
                for (int c = 0; c < nCols; c++)
                {
                    DataGridViewColumn col = view.Columns[c];
                    if (col.Width != ColWidths[c])
                        col.Width = Math.Max(ColWidths[c], 2);
                    if (col.Frozen != (c == 0))
                        col.Frozen = c == 0;
                    bool visible = !HideCols[c];
                    if (col.Visible != visible)
                    {
                        if (!visible && view.CurrentCell?.ColumnIndex == c)
                            view.CurrentCell = null;
                        col.Visible = visible;
                    }
                }
                for (int r = 0; r < nRows; r++)
                {
                    DataGridViewRow row = view.Rows[r];
                    int height;
                    if (!RowHeights.TryGetValue(r, out height))
                        height = defaultRowHeight;
                    if (row.Height != height)
                        row.Height = Math.Max(height, 2);
                    if (row.Frozen != (r <= frozen))
                        row.Frozen = r <= frozen;
                    bool visible = !Rows.Hidden[r];
                    if (row.Visible != visible)
                    {
                        if (!visible && view.CurrentCell?.RowIndex == r)
                            view.CurrentCell = null;
                        row.Visible = visible;
                    }
                    for (int c = 0; c < nCols; c++)
                        SyncCell(row, r, c, header);
                }
                if (moveRequested)
                    ApplyMove();
            }
            finally
            {
                syncing = false;
            }
            ShowSelection();
        }

        private void SyncCell(DataGridViewRow row, int r, int c, int header)
        {
            DataGridViewCell cell = row.Cells[c];
            if (view.IsCurrentCellInEditMode && view.CurrentCell == cell)
                return;
            GridStyleInfo st = Cell(r, c);
            bool isHeader = IsHeader(r, c);
            string type = ViewType(r, c, st);
            Type want = type == GridCellTypeName.CheckBox ? typeof(DataGridViewCheckBoxCell)
                : type == GridCellTypeName.ComboBox ? typeof(DataGridViewComboBoxCell)
                : type == GridCellTypeName.PushButton ? typeof(DataGridViewButtonCell)
                : typeof(DataGridViewTextBoxCell);
            if (cell.GetType() != want)
            {
                cell = (DataGridViewCell)Activator.CreateInstance(want);
                row.Cells[c] = cell;
            }

            bool active = st.Enabled && !st.ReadOnly;
            bool editable = false;
            object value;
            if (type == null)
            {
                value = string.Empty;
            }
            else if (type == GridCellTypeName.CheckBox)
            {
                value = IsChecked(st);
            }
            else if (type == GridCellTypeName.PushButton)
            {
                value = st.Description ?? st.Text;
            }
            else if (type == GridCellTypeName.ComboBox)
            {
                var combo = (DataGridViewComboBoxCell)cell;
                List<string> items = st.Choices();
                string text = st.Text;
                if (text.Length > 0 && !items.Contains(text))
                    items.Add(text);
                if (!combo.Items.Cast<object>().Select(o => o as string).SequenceEqual(items))
                {
                    combo.Items.Clear();
                    combo.Items.AddRange(items.ToArray());
                }
                value = text.Length > 0 ? text : null;
                editable = !isHeader && active;
                var display = editable ? DataGridViewComboBoxDisplayStyle.DropDownButton : DataGridViewComboBoxDisplayStyle.Nothing;
                if (combo.DisplayStyle != display)
                    combo.DisplayStyle = display;
            }
            else
            {
                value = st.Text;
                if (isHeader && c == 0 && r > header && st.Text.Length == 0)
                    value = (r - header).ToString();
                editable = !isHeader && active;
            }
            if (!Equals(cell.Value, value))
                cell.Value = value;
            if (cell.ReadOnly == editable)
                cell.ReadOnly = !editable;

            string baseName = r <= header ? "Column Header" : c == 0 ? "Row Header" : "Standard";
            DataGridViewCellStyle style = cell.Style;
            Color back = BackOf(st, baseName, isHeader);
            if (style.BackColor != back)
                style.BackColor = back;
            object fore = st.Get(nameof(GridStyleInfo.TextColor)) ?? BaseStylesMap.Lookup(baseName, nameof(GridStyleInfo.TextColor));
            Color foreColor = !active && !isHeader ? SystemColors.GrayText
                : fore is Color && !((Color)fore).IsEmpty ? (Color)fore : SystemColors.ControlText;
            if (style.ForeColor != foreColor)
                style.ForeColor = foreColor;
            object align = st.Get(nameof(GridStyleInfo.HorizontalAlignment))
                ?? BaseStylesMap.Lookup(baseName, nameof(GridStyleInfo.HorizontalAlignment));
            DataGridViewContentAlignment alignment = !(align is GridHorizontalAlignment) ? DataGridViewContentAlignment.MiddleLeft
                : (GridHorizontalAlignment)align == GridHorizontalAlignment.Center ? DataGridViewContentAlignment.MiddleCenter
                : (GridHorizontalAlignment)align == GridHorizontalAlignment.Right ? DataGridViewContentAlignment.MiddleRight
                : DataGridViewContentAlignment.MiddleLeft;
            if (style.Alignment != alignment)
                style.Alignment = alignment;
            var font = (st.Get(nameof(GridStyleInfo.Font)) ?? BaseStylesMap.Lookup(baseName, nameof(GridStyleInfo.Font))) as GridFontInfo;
            Font want2 = font != null && font.Bold ? BoldFont() : null;
            if (style.Font != want2)
                style.Font = want2;
        }

        private Color BackOf(GridStyleInfo st, string baseName, bool isHeader)
        {
            object back = st.Get(nameof(GridStyleInfo.BackColor));
            if (back is Color && !((Color)back).IsEmpty)
                return (Color)back;
            var interior = st.Get(nameof(GridStyleInfo.Interior)) as BrushInfo;
            if (interior != null)
                return interior.BackColor;
            back = BaseStylesMap.Lookup(baseName, nameof(GridStyleInfo.BackColor));
            if (back is Color && !((Color)back).IsEmpty)
                return (Color)back;
            interior = BaseStylesMap.Lookup(baseName, nameof(GridStyleInfo.Interior)) as BrushInfo;
            if (interior != null)
                return interior.BackColor;
            return isHeader ? SystemColors.Control : SystemColors.Window;
        }

        private Font BoldFont()
        {
            if (boldFont == null || boldFont.FontFamily.Name != Font.FontFamily.Name || boldFont.Size != Font.Size)
                boldFont = new Font(Font, FontStyle.Bold);
            return boldFont;
        }

        private void ApplyMove()
        {
            moveRequested = false;
            int r = CurrentCell.RowIndex, c = CurrentCell.ColIndex;
            if (r < 0 || c < 0 || r >= view.RowCount || c >= view.ColumnCount || !view.Rows[r].Visible || !view.Columns[c].Visible)
                return;
            try
            {
                view.CurrentCell = view[c, r];
            }
            catch (InvalidOperationException)
            {
                return;
            }
            if ((moveOptions & (GridSetCurrentCellOptions.SetFocus | GridSetCurrentCellOptions.Edit)) != 0)
                view.Focus();
            if ((moveOptions & GridSetCurrentCellOptions.Edit) != 0 && !view.CurrentCell.ReadOnly)
                view.BeginEdit(true);
        }

        private void StartEdit(int r, int c)
        {
            DataGridViewCell vc = view.CurrentCell;
            if (vc == null || vc.RowIndex != r || vc.ColumnIndex != c || vc.ReadOnly || view.IsCurrentCellInEditMode)
                return;
            dropOnEdit = true;
            view.BeginEdit(true);
            dropOnEdit = false;
        }

        /// <summary>A click or the space key on a cell: a check box toggles after CheckBoxClick, a push button
        /// raises PushButtonClick. Returns whether the cell was one of those.</summary>
        private bool PressCell(int r, int c)
        {
            GridStyleInfo st = Cell(r, c);
            string type = ViewType(r, c, st);
            if (!st.Enabled || st.ReadOnly)
                return false;
            if (type == GridCellTypeName.CheckBox)
            {
                CheckBoxClick?.Invoke(this, new GridCellClickEventArgs(r, c));
                GridCheckBoxCellInfo options = st.CheckBoxOptions;
                st.CellValue = IsChecked(st) ? options.UncheckedValue : options.CheckedValue;
                return true;
            }
            if (type == GridCellTypeName.PushButton)
            {
                PushButtonClick?.Invoke(this, new GridCellPushButtonClickEventArgs(r, c));
                return true;
            }
            return false;
        }

        private void View_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (syncing || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            CellClick?.Invoke(this, new GridCellClickEventArgs(e.RowIndex, e.ColumnIndex));
            if (!PressCell(e.RowIndex, e.ColumnIndex) && ActivateCurrentCellBehavior == GridCellActivateAction.None)
                StartEdit(e.RowIndex, e.ColumnIndex);
        }

        private void View_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && ActivateCurrentCellBehavior == GridCellActivateAction.DblClickOnCell)
                StartEdit(e.RowIndex, e.ColumnIndex);
        }

        /// <summary>The user's edit reaches the model.</summary>
        private void View_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (syncing || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            DataGridViewCell vc = view[e.ColumnIndex, e.RowIndex];
            if (!(vc is DataGridViewTextBoxCell) && !(vc is DataGridViewComboBoxCell))
                return;
            string text = Convert.ToString(vc.Value) ?? string.Empty;
            GridStyleInfo st = Cell(e.RowIndex, e.ColumnIndex);
            if (st.Text != text)
                st.CellValue = text;
        }

        private void View_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (syncing || !view.IsCurrentCellInEditMode || CurrentCellValidating == null)
                return;
            var ce = new CancelEventArgs();
            validating = true;
            try
            {
                CurrentCellValidating(this, ce);
            }
            finally
            {
                validating = false;
            }
            if (ce.Cancel)
                e.Cancel = true;
        }

        private void View_CurrentCellChanged(object sender, EventArgs e)
        {
            if (moveRequested || view.CurrentCell == null)
                return;
            CurrentCell.RowIndex = view.CurrentCell.RowIndex;
            CurrentCell.ColIndex = view.CurrentCell.ColumnIndex;
        }

        /// <summary>The user's selection becomes the model's: one range of cells per run of rows.</summary>
        private void View_SelectionChanged(object sender, EventArgs e)
        {
            if (syncing || selecting)
                return;
            var byRow = new SortedDictionary<int, int[]>();
            foreach (DataGridViewCell vc in view.SelectedCells)
            {
                int[] span;
                if (byRow.TryGetValue(vc.RowIndex, out span))
                {
                    span[0] = Math.Min(span[0], vc.ColumnIndex);
                    span[1] = Math.Max(span[1], vc.ColumnIndex);
                }
                else
                {
                    byRow[vc.RowIndex] = new[] { vc.ColumnIndex, vc.ColumnIndex };
                }
            }
            GridRangeInfoList ranges = Selections.Ranges;
            ranges.Clear();
            int top = -1, last = -1, left = 0, right = 0, active = -1;
            foreach (KeyValuePair<int, int[]> kv in byRow.Concat(new[] { new KeyValuePair<int, int[]>(int.MaxValue, null) }))
            {
                if (top >= 0 && kv.Key != last + 1)
                {
                    ranges.Add(GridRangeInfo.Cells(top, left, last, right));
                    if (view.CurrentCell != null && view.CurrentCell.RowIndex >= top && view.CurrentCell.RowIndex <= last)
                        active = ranges.Count - 1;
                    top = -1;
                }
                if (kv.Value == null)
                    break;
                if (top < 0)
                {
                    top = kv.Key;
                    left = kv.Value[0];
                    right = kv.Value[1];
                }
                left = Math.Min(left, kv.Value[0]);
                right = Math.Max(right, kv.Value[1]);
                last = kv.Key;
            }
            if (active >= 0)
                ranges.SetActive(active);
        }

        private void View_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var combo = e.Control as ComboBox;
            if (combo != null)
            {
                if (hookedEditors.Add(combo))
                {
                    combo.DropDown += (s, a) =>
                    {
                        CurrentCellShowingDropDown?.Invoke(this, new GridCurrentCellShowingDropDownEventArgs());
                        combo.MaxDropDownItems = Math.Max(1, Math.Min(100, comboRenderer.ListBoxPart.DropDownRows));
                    };
                    combo.DropDownClosed += (s, a) => CurrentCellCloseDropDown?.Invoke(this, new Syncfusion.Windows.Forms.PopupClosedEventArgs());
                }
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                if (dropOnEdit)
                {
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        if (view.EditingControl == combo && !combo.DroppedDown)
                            combo.DroppedDown = true;
                    }));
                }
            }
        }

        private void View_KeyDown(object sender, KeyEventArgs e)
        {
            CurrentCellKeyDown?.Invoke(this, e);
            if (e.Handled)
                return;
            if (e.Control && e.KeyCode == Keys.V)
            {
                Paste();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.C)
            {
                Copy();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Space && view.CurrentCell != null)
            {
                e.Handled = PressCell(view.CurrentCell.RowIndex, view.CurrentCell.ColumnIndex);
            }
        }

        private void View_ColumnDividerDoubleClick(object sender, DataGridViewColumnDividerDoubleClickEventArgs e)
        {
            var args = new GridResizingColumnsEventArgs(GridResizeCellsReason.DoubleClick, GridRangeInfo.Col(e.ColumnIndex));
            ResizingColumns?.Invoke(this, args);
            if (!args.Cancel)
                ColWidths.ResizeToFit(args.Columns);
            e.Handled = true;
        }

        private void View_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (!syncing)
                ColWidths.Store(e.Column.Index, e.Column.Width);
        }

        /// <summary>Pastes tab- and line-separated text at the active range's top-left cell (or the current
        /// cell) after ClipboardCanPaste allowed it; column 0 takes no text. Each cell raises PasteCellText.</summary>
        private void Paste()
        {
            string text = Clipboard.ContainsText() ? Clipboard.GetText() : null;
            if (string.IsNullOrEmpty(text))
                return;
            var args = new GridCutPasteEventArgs(Selections.Ranges);
            ClipboardCanPaste?.Invoke(this, args);
            if (!args.Result)
                return;
            GridRangeInfo active = Selections.Ranges.ActiveRange;
            int top = active?.Top ?? CurrentCell.RowIndex, left = active?.Left ?? CurrentCell.ColIndex;
            List<string> lines = text.Replace("\r\n", "\n").Split('\n').ToList();
            if (lines.Count > 0 && lines[lines.Count - 1].Length == 0)
                lines.RemoveAt(lines.Count - 1);
            int lastRow = RowCount, lastCol = ColCount;
            for (int i = 0; i < lines.Count; i++)
            {
                int r = top + i, c = left;
                if (r <= Rows.HeaderCount || r > lastRow)
                    continue;
                foreach (string value in lines[i].Split('\t'))
                {
                    if (c == 0)
                        c++;
                    if (c > lastCol)
                        break;
                    GridStyleInfo st = Cell(r, c);
                    if (st.Enabled && !st.ReadOnly)
                    {
                        PasteCellText?.Invoke(this, new GridPasteCellTextEventArgs(r, c, value));
                        st.CellValue = value;
                    }
                    c++;
                }
            }
        }

        /// <summary>Copies the selected cells (or the current cell) as tab- and line-separated text, under
        /// the last header row's texts when ClipboardFlags holds ColumnHeaderText.</summary>
        private void Copy()
        {
            GridRangeInfo g = Selections.Ranges.ActiveRange;
            if (g == null && CurrentCell.RowIndex >= 0)
                g = GridRangeInfo.Cells(CurrentCell.RowIndex, CurrentCell.ColIndex, CurrentCell.RowIndex, CurrentCell.ColIndex);
            if (g == null)
                return;
            int left = Math.Max(g.Left, 1), right = Math.Min(g.Right, ColCount), bottom = Math.Min(g.Bottom, RowCount);
            var text = new StringBuilder();
            Func<int, string> line = r => string.Join("\t", Enumerable.Range(left, Math.Max(right - left + 1, 0)).Select(c => Cell(r, c).Text));
            if ((CutPaste.ClipboardFlags & GridClipboardFlags.ColumnHeaderText) != 0)
                text.Append(line(Rows.HeaderCount)).Append("\r\n");
            for (int r = Math.Max(g.Top, 0); r <= bottom; r++)
            {
                if (!Rows.Hidden[r])
                    text.Append(line(r)).Append("\r\n");
            }
            if (text.Length > 0)
                Clipboard.SetText(text.ToString());
        }

        private class GridView : DataGridView
        {
            public GridView()
            {
                DoubleBuffered = true;
            }
        }
    }

    /// <summary>The grid control the dialogs place on their forms.</summary>
    public class GridControl : GridControlBase, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
