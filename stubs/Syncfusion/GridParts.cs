// Replacement for the outside grid control library (Syncfusion.*) over DataGridView, written from its callers
// in 016_DALVITIX: ranges, the grid's collections (column styles and widths, rows, covered ranges, base
// styles, cell models, selections), the current cell and its renderers, and the option enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridCellActivateAction
    {
        None,
        DblClickOnCell,
    }

    [Flags]
    public enum GridSelectionFlags
    {
        Row = 1,
        Column = 2,
        Table = 4,
        Cell = 8,
        Shift = 16,
        AlphaBlend = 32,
    }

    public enum GridScrollbarMode
    {
        Enabled,
        Enhanced,
    }

    [Flags]
    public enum GridSetCurrentCellOptions
    {
        SetFocus = 1,
        Edit = 2,
    }

    public enum GridResizeCellsReason
    {
        DoubleClick,
    }

    [Flags]
    public enum GridClipboardFlags
    {
        /// <summary>Copying puts the last header row's texts above the copied cells.</summary>
        ColumnHeaderText = 1,
    }

    /// <summary>A block of cells, whole rows or a whole column, by inclusive indexes.</summary>
    public class GridRangeInfo
    {
        private GridRangeInfo(int top, int left, int bottom, int right, bool rows)
        {
            Top = Math.Min(top, bottom);
            Bottom = Math.Max(top, bottom);
            Left = Math.Min(left, right);
            Right = Math.Max(left, right);
            IsRows = rows;
        }

        public int Top { get; }
        public int Bottom { get; }
        public int Left { get; }
        internal int Right { get; }
        internal bool IsRows { get; }

        public static GridRangeInfo Cells(int top, int left, int bottom, int right)
        {
            return new GridRangeInfo(top, left, bottom, right, false);
        }

        public static GridRangeInfo Row(int rowIndex)
        {
            return Rows(rowIndex, rowIndex);
        }

        public static GridRangeInfo Rows(int top, int bottom)
        {
            return new GridRangeInfo(top, 0, bottom, int.MaxValue, true);
        }

        public static GridRangeInfo Col(int colIndex)
        {
            return new GridRangeInfo(0, colIndex, int.MaxValue, colIndex, false);
        }

        internal bool Contains(int row, int col)
        {
            return row >= Top && row <= Bottom && col >= Left && col <= Right;
        }
    }

    /// <summary>A list of ranges; the active one is the last added unless set otherwise.</summary>
    public class GridRangeInfoList : IEnumerable<GridRangeInfo>
    {
        private readonly List<GridRangeInfo> items = new List<GridRangeInfo>();
        private int active = -1;

        public int Count => items.Count;
        public GridRangeInfo this[int index] => items[index];
        public GridRangeInfo ActiveRange => active >= 0 && active < items.Count ? items[active] : null;

        internal void Add(GridRangeInfo range)
        {
            items.Add(range);
            active = items.Count - 1;
        }

        internal void Remove(Predicate<GridRangeInfo> match)
        {
            items.RemoveAll(match);
            active = items.Count - 1;
        }

        internal void Clear()
        {
            items.Clear();
            active = -1;
        }

        internal void SetActive(int index)
        {
            active = index;
        }

        public IEnumerator<GridRangeInfo> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class GridColWidth
    {
        public GridColWidth(int index, int width)
        {
            Index = index;
            Width = width;
        }

        internal int Index { get; }
        internal int Width { get; }
    }

    public class GridRowHeight
    {
        public GridRowHeight(int index, int height)
        {
            Index = index;
            Height = height;
        }

        internal int Index { get; }
        internal int Height { get; }
    }

    public class GridColWidthEntries
    {
        private readonly GridControlBase grid;

        internal GridColWidthEntries(GridControlBase grid)
        {
            this.grid = grid;
        }

        public void AddRange(GridColWidth[] entries)
        {
            foreach (GridColWidth w in entries)
                grid.ColWidths[w.Index] = w.Width;
        }
    }

    public class GridRowHeightEntries
    {
        private readonly GridControlBase grid;

        internal GridRowHeightEntries(GridControlBase grid)
        {
            this.grid = grid;
        }

        public void AddRange(GridRowHeight[] entries)
        {
            foreach (GridRowHeight h in entries)
                grid.RowHeights[h.Index] = h.Height;
            grid.OnStyleChanged();
        }
    }

    /// <summary>One style per column; data cells take the properties they do not set from it.</summary>
    public class GridColStyles
    {
        private readonly GridControlBase grid;
        private readonly Dictionary<int, GridStyleInfo> styles = new Dictionary<int, GridStyleInfo>();

        internal GridColStyles(GridControlBase grid)
        {
            this.grid = grid;
        }

        public GridStyleInfo this[int colIndex]
        {
            get
            {
                GridStyleInfo s;
                if (!styles.TryGetValue(colIndex, out s))
                    styles[colIndex] = s = new GridStyleInfo { Owner = grid, Col = colIndex };
                return s;
            }
        }

        internal GridStyleInfo Find(int colIndex)
        {
            GridStyleInfo s;
            return styles.TryGetValue(colIndex, out s) ? s : null;
        }
    }

    public class GridColWidths
    {
        internal const int DefaultWidth = 65;
        private readonly GridControlBase grid;
        private readonly Dictionary<int, int> widths = new Dictionary<int, int>();

        internal GridColWidths(GridControlBase grid)
        {
            this.grid = grid;
        }

        public int this[int colIndex]
        {
            get
            {
                int w;
                return widths.TryGetValue(colIndex, out w) ? w : DefaultWidth;
            }
            set
            {
                widths[colIndex] = value;
                grid.OnStyleChanged();
            }
        }

        /// <summary>Sets each column of the range as wide as its widest text.</summary>
        public void ResizeToFit(GridRangeInfo range)
        {
            int last = Math.Min(range.Right, grid.ColCount);
            for (int c = range.Left; c <= last; c++)
                this[c] = grid.MeasureColumn(c);
        }

        /// <summary>Keeps a width the user dragged without redrawing.</summary>
        internal void Store(int colIndex, int width)
        {
            widths[colIndex] = width;
        }
    }

    /// <summary>Hidden rows or columns by index.</summary>
    public class GridHiddenCollection
    {
        private readonly GridControlBase grid;
        private HashSet<int> hidden = new HashSet<int>();

        internal GridHiddenCollection(GridControlBase grid)
        {
            this.grid = grid;
        }

        public bool this[int index]
        {
            get { return hidden.Contains(index); }
            set
            {
                if (value ? hidden.Add(index) : hidden.Remove(index))
                    grid.OnStyleChanged();
            }
        }

        /// <summary>Follows the removal of count entries from index top on.</summary>
        internal void Remove(int top, int count)
        {
            var moved = new HashSet<int>();
            foreach (int i in hidden)
            {
                if (i < top)
                    moved.Add(i);
                else if (i >= top + count)
                    moved.Add(i - count);
            }
            hidden = moved;
        }
    }

    /// <summary>
    /// The grid's rows: rows 0 to HeaderCount are headers, data rows follow them, and rows 0 to the larger of
    /// HeaderCount and FrozenCount stay in view when scrolling.
    /// </summary>
    public class GridRows
    {
        private readonly GridControlBase grid;
        private int headerCount;
        private int frozenCount;

        internal GridRows(GridControlBase grid)
        {
            this.grid = grid;
            Hidden = new GridHiddenCollection(grid);
        }

        public int HeaderCount
        {
            get { return headerCount; }
            set
            {
                headerCount = value;
                grid.OnStyleChanged();
            }
        }

        public int FrozenCount
        {
            get { return frozenCount; }
            set
            {
                frozenCount = value;
                grid.OnStyleChanged();
            }
        }

        public GridHiddenCollection Hidden { get; }

        /// <summary>Removes the rows from top to bottom (inclusive); the rows below move up.</summary>
        public void RemoveRange(int top, int bottom)
        {
            if (bottom < top)
                return;
            grid.RemoveRows(top, bottom - top + 1);
            Hidden.Remove(top, bottom - top + 1);
        }
    }

    /// <summary>Merged blocks: the top-left cell of a block is shown across it, the others stay blank.</summary>
    public class GridCoveredRanges
    {
        private readonly GridControlBase grid;
        private readonly List<GridRangeInfo> ranges = new List<GridRangeInfo>();

        internal GridCoveredRanges(GridControlBase grid)
        {
            this.grid = grid;
        }

        public void Add(GridRangeInfo range)
        {
            ranges.Add(range);
            grid.OnStyleChanged();
        }

        internal GridRangeInfo Find(int row, int col)
        {
            return ranges.Find(r => r.Contains(row, col));
        }
    }

    /// <summary>The named base styles: "Standard" for data cells, "Column Header" and "Row Header" (both built
    /// on "Header") for header cells. AddRange replaces a style of the same name.</summary>
    public class GridBaseStylesMap
    {
        private readonly GridControlBase grid;
        private readonly Dictionary<string, GridBaseStyle> styles = new Dictionary<string, GridBaseStyle>();

        internal GridBaseStylesMap(GridControlBase grid)
        {
            this.grid = grid;
            var header = new GridBaseStyle("Header", null);
            header.StyleInfo.Font.Bold = true;
            header.StyleInfo.BackColor = SystemColors.Control;
            var columnHeader = new GridBaseStyle("Column Header", "Header");
            columnHeader.StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
            AddRange(new[] { new GridBaseStyle("Standard", null), header, columnHeader, new GridBaseStyle("Row Header", "Header") });
        }

        public GridBaseStyle this[string name] => styles[name];

        public void AddRange(GridBaseStyle[] baseStyles)
        {
            foreach (GridBaseStyle s in baseStyles)
            {
                s.StyleInfo.Owner = grid;
                styles[s.Name] = s;
            }
            grid.OnStyleChanged();
        }

        /// <summary>A property along a base style and the styles it builds on, or null.</summary>
        internal object Lookup(string name, string key)
        {
            for (int depth = 0; name != null && depth < 8; depth++)
            {
                GridBaseStyle s;
                object v;
                if (!styles.TryGetValue(name, out s))
                    break;
                if (s.StyleInfo.TryGetOwn(key, out v))
                    return v;
                name = s.StyleInfo.TryGetOwn(nameof(GridStyleInfo.BaseStyle), out v) ? v as string : null;
            }
            return null;
        }
    }

    public class GridCellModelBase
    {
    }

    public class GridComboBoxCellModel : GridCellModelBase
    {
        /// <summary>Kept for the callers; the drop-down cells here never step on a double-click.</summary>
        public bool AllowDoubleClickChangeSelectedIndex { get; set; } = true;
    }

    /// <summary>The grid's cell models by cell type name.</summary>
    public class GridCellModels
    {
        private readonly Dictionary<string, GridCellModelBase> models = new Dictionary<string, GridCellModelBase>
        {
            { GridCellTypeName.TextBox, new GridCellModelBase() },
            { GridCellTypeName.ComboBox, new GridComboBoxCellModel() },
            { GridCellTypeName.CheckBox, new GridCellModelBase() },
            { GridCellTypeName.PushButton, new GridCellModelBase() },
        };

        internal GridCellModels()
        {
        }

        public GridCellModelBase this[string cellType] => models[cellType];
    }

    public class GridCutPaste
    {
        internal GridCutPaste()
        {
        }

        public GridClipboardFlags ClipboardFlags { get; set; } = GridClipboardFlags.ColumnHeaderText;
    }

    /// <summary>Undo is not kept here; Enabled is kept for the callers.</summary>
    public class GridCommandStack
    {
        internal GridCommandStack()
        {
        }

        public bool Enabled { get; set; } = true;
    }

    /// <summary>The selected ranges. The user's selection in the grid and SelectRange both set them.</summary>
    public class GridSelections
    {
        private readonly GridControlBase grid;

        internal GridSelections(GridControlBase grid)
        {
            this.grid = grid;
        }

        public GridRangeInfoList Ranges { get; } = new GridRangeInfoList();

        public void Clear()
        {
            Ranges.Clear();
            grid.ShowSelection();
        }

        public void SelectRange(GridRangeInfo range, bool select)
        {
            if (select)
                Ranges.Add(range);
            else
                Ranges.Remove(r => r.Top == range.Top && r.Bottom == range.Bottom && r.Left == range.Left);
            grid.ShowSelection();
        }

        /// <summary>The selected ranges as whole rows; with none selected and includeCurrentCell, the current
        /// cell's row. With expandToRows false only ranges that are whole rows are given.</summary>
        public GridRangeInfoList GetSelectedRows(bool expandToRows, bool includeCurrentCell)
        {
            var list = new GridRangeInfoList();
            foreach (GridRangeInfo r in Ranges)
            {
                if (expandToRows || r.IsRows)
                    list.Add(GridRangeInfo.Rows(r.Top, r.Bottom));
            }
            if (list.Count == 0 && includeCurrentCell && grid.CurrentCell.RowIndex >= 0)
                list.Add(GridRangeInfo.Row(grid.CurrentCell.RowIndex));
            return list;
        }
    }

    /// <summary>The cell that has the focus, and the editor it shows while it is being edited.</summary>
    public class GridCurrentCell
    {
        private readonly GridControlBase grid;

        internal GridCurrentCell(GridControlBase grid)
        {
            this.grid = grid;
        }

        public int RowIndex { get; internal set; } = -1;
        public int ColIndex { get; internal set; } = -1;
        public bool IsVisible => grid.IsCurrentCellShown();
        public GridCellRendererBase Renderer => grid.RendererOf(RowIndex, ColIndex);

        public void MoveTo(int rowIndex, int colIndex)
        {
            grid.MoveCurrentCell(rowIndex, colIndex, 0);
        }

        public void MoveTo(int rowIndex, int colIndex, GridSetCurrentCellOptions options)
        {
            grid.MoveCurrentCell(rowIndex, colIndex, options);
        }

        /// <summary>Stores the text being edited in the cell and closes the editor.</summary>
        public void EndEdit()
        {
            grid.EndEdit();
        }
    }

    /// <summary>Draws and edits the current cell: while it is edited the values come from the editor.</summary>
    public class GridCellRendererBase
    {
        internal GridCellRendererBase(GridControlBase grid)
        {
            Grid = grid;
        }

        internal GridControlBase Grid { get; }

        /// <summary>The value in the editor, or the cell's value when it is not being edited.</summary>
        public object GetCellValue()
        {
            string text = Grid.EditorText();
            return text ?? Grid.CurrentStyle().CellValue;
        }

        public string ControlText => Grid.EditorText() ?? Grid.CurrentStyle().Text;
    }

    public class GridComboBoxCellRenderer : GridCellRendererBase
    {
        internal GridComboBoxCellRenderer(GridControlBase grid) : base(grid)
        {
        }

        public GridComboBoxListBoxPart ListBoxPart { get; } = new GridComboBoxListBoxPart();
    }

    /// <summary>The list part of a drop-down: the number of rows it shows.</summary>
    public class GridComboBoxListBoxPart
    {
        internal GridComboBoxListBoxPart()
        {
        }

        public int DropDownRows { get; set; } = 8;
    }
}
