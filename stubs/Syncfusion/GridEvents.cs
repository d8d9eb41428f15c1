// Replacement for the outside grid control library (Syncfusion.*) over DataGridView, written from its callers
// in 016_DALVITIX: the event arguments and handlers that the dialogs subscribe to.
using System;
using System.ComponentModel;

namespace Syncfusion.ComponentModel
{
    /// <summary>Event data that a handler marks as handled.</summary>
    public class SyncfusionHandledEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }
}

namespace Syncfusion.Windows.Forms
{
    /// <summary>Raised when the current cell's drop-down list closed.</summary>
    public class PopupClosedEventArgs : EventArgs
    {
    }

    public delegate void PopupClosedEventHandler(object sender, PopupClosedEventArgs e);
}

namespace Syncfusion.Windows.Forms.Grid
{
    using Syncfusion.ComponentModel;

    /// <summary>The grid asks its row or column count; a handler sets Count and Handled.</summary>
    public class GridRowColCountEventArgs : SyncfusionHandledEventArgs
    {
        internal GridRowColCountEventArgs(int count)
        {
            Count = count;
        }

        public int Count { get; set; }
    }

    public class GridCellClickEventArgs : EventArgs
    {
        internal GridCellClickEventArgs(int rowIndex, int colIndex)
        {
            RowIndex = rowIndex;
            ColIndex = colIndex;
        }

        public int RowIndex { get; }
        public int ColIndex { get; }
    }

    public class GridCellPushButtonClickEventArgs : EventArgs
    {
        public GridCellPushButtonClickEventArgs(int rowIndex, int colIndex)
        {
            RowIndex = rowIndex;
            ColIndex = colIndex;
        }

        public int RowIndex { get; }
        public int ColIndex { get; }
    }

    /// <summary>A column border was double-clicked; Cancel keeps the grid from sizing it itself.</summary>
    public class GridResizingColumnsEventArgs : CancelEventArgs
    {
        internal GridResizingColumnsEventArgs(GridResizeCellsReason reason, GridRangeInfo columns)
        {
            Reason = reason;
            Columns = columns;
        }

        public GridResizeCellsReason Reason { get; }
        public GridRangeInfo Columns { get; }
    }

    public class GridCurrentCellShowingDropDownEventArgs : EventArgs
    {
    }

    /// <summary>A paste is about to happen into RangeList; Handled with Result false refuses it.</summary>
    public class GridCutPasteEventArgs : SyncfusionHandledEventArgs
    {
        internal GridCutPasteEventArgs(GridRangeInfoList rangeList)
        {
            RangeList = rangeList;
            Result = true;
        }

        public GridRangeInfoList RangeList { get; }
        public bool Result { get; set; }
    }

    /// <summary>One pasted text is about to be written to a cell.</summary>
    public class GridPasteCellTextEventArgs : EventArgs
    {
        internal GridPasteCellTextEventArgs(int rowIndex, int colIndex, string text)
        {
            RowIndex = rowIndex;
            ColIndex = colIndex;
            Text = text;
        }

        public int RowIndex { get; }
        public int ColIndex { get; }
        public string Text { get; }
    }

    public delegate void GridRowColCountEventHandler(object sender, GridRowColCountEventArgs e);
    public delegate void GridCellClickEventHandler(object sender, GridCellClickEventArgs e);
    public delegate void GridCellPushButtonClickEventHandler(object sender, GridCellPushButtonClickEventArgs e);
    public delegate void GridResizingColumnsEventHandler(object sender, GridResizingColumnsEventArgs e);
    public delegate void GridCurrentCellShowingDropDownEventHandler(object sender, GridCurrentCellShowingDropDownEventArgs e);
    public delegate void GridCutPasteEventHandler(object sender, GridCutPasteEventArgs e);
    public delegate void GridPasteCellTextEventHandler(object sender, GridPasteCellTextEventArgs e);
}
