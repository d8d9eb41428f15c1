/*
 * A list of items, either grouped under tabs (categories) or standing on their own, drawn with
 * GDI+ in one scrollable control. Items without a tab come first, then each tab with its items
 * below it. One item at a time is selected: a left click or Item.Select in code moves the
 * selection, and every change of the selected item raises SelectItem, whoever made it. Selecting
 * the item that is already selected raises nothing. The tabs and the items are plain objects;
 * adding or removing them redraws the control.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace REX.Controls.Forms.CREXToolbox
{
    /// <summary>
    /// Toolbox: tabs with items, or items alone, one of which is selected.
    /// </summary>
    public class Toolbox : ScrollableControl
    {
        #region Nested types

        /// <summary>
        /// How a tab's background is painted.
        /// </summary>
        public enum ColorStyle
        {
            /// <summary>
            /// Nothing is painted.
            /// </summary>
            None,
            /// <summary>
            /// A vertical gradient from the control's back color down to the bottom color.
            /// </summary>
            ColorBottomGradient
        }

        /// <summary>
        /// An entry of the toolbox; it belongs to the toolbox's Items or to a tab's Items.
        /// </summary>
        public class Item
        {
            internal ItemCollection Owner;

            /// <summary>
            /// The text drawn beside the image.
            /// </summary>
            public string Text { get; set; }

            /// <summary>
            /// The name the item is looked up by; it is not drawn.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// The image drawn at the left of the item; without one the place stays blank.
            /// </summary>
            public Image Image { get; set; }

            public object Tag { get; set; }

            /// <summary>
            /// The toolbox the item is in, through its tab if it has one; null while it is in none.
            /// </summary>
            public Toolbox Toolbox
            {
                get { return Owner == null ? null : Owner.Toolbox; }
            }

            /// <summary>
            /// Makes this the toolbox's selected item and, if it was not already, raises the
            /// toolbox's SelectItem event. Throws InvalidOperationException while the item is in no
            /// toolbox.
            /// </summary>
            public void Select()
            {
                Toolbox toolbox = Toolbox;
                if (toolbox == null)
                    throw new InvalidOperationException("The item is in no toolbox.");
                toolbox.ChangeSelection(this);
            }
        }

        /// <summary>
        /// A category: a header drawn across the toolbox with its items below it.
        /// </summary>
        public class Tab
        {
            public Tab()
            {
                Items = new ItemCollection(null, this);
            }

            /// <summary>
            /// The caption of the header.
            /// </summary>
            public string Text { get; set; }

            public string Name { get; set; }

            public object Tag { get; set; }

            /// <summary>
            /// Set by REXLayout; the toolbox offers no Delete.
            /// </summary>
            public bool AllowDelete { get; set; }

            /// <summary>
            /// Set by REXLayout; the toolbox always shows a tab's items.
            /// </summary>
            public bool Opened { get; set; } = true;

            public Collection<Item> Items { get; private set; }

            /// <summary>
            /// The toolbox whose Categories hold the tab; null while it is in none.
            /// </summary>
            internal Toolbox Toolbox { get; set; }
        }

        /// <summary>
        /// The items of a toolbox or of a tab. An item can be in one collection at a time.
        /// </summary>
        internal class ItemCollection : Collection<Item>
        {
            readonly Toolbox toolbox;

            internal ItemCollection(Toolbox toolbox, Tab tab)
            {
                this.toolbox = toolbox;
                Tab = tab;
            }

            internal Tab Tab { get; private set; }

            internal Toolbox Toolbox
            {
                get { return Tab != null ? Tab.Toolbox : toolbox; }
            }

            protected override void InsertItem(int index, Item item)
            {
                Attach(item);
                base.InsertItem(index, item);
                Changed();
            }

            protected override void SetItem(int index, Item item)
            {
                if (this[index] == item)
                    return;
                Attach(item);
                this[index].Owner = null;
                base.SetItem(index, item);
                Changed();
            }

            protected override void RemoveItem(int index)
            {
                this[index].Owner = null;
                base.RemoveItem(index);
                Changed();
            }

            protected override void ClearItems()
            {
                foreach (Item item in this)
                    item.Owner = null;
                base.ClearItems();
                Changed();
            }

            void Attach(Item item)
            {
                if (item == null)
                    throw new ArgumentNullException("item");
                if (item.Owner != null)
                    throw new ArgumentException("The item is already in a toolbox or a tab.", "item");
                item.Owner = this;
            }

            void Changed()
            {
                if (Toolbox != null)
                    Toolbox.ContentChanged();
            }
        }

        /// <summary>
        /// The tabs of a toolbox. A tab can be in one toolbox at a time.
        /// </summary>
        internal class TabCollection : Collection<Tab>
        {
            readonly Toolbox toolbox;

            internal TabCollection(Toolbox toolbox)
            {
                this.toolbox = toolbox;
            }

            protected override void InsertItem(int index, Tab tab)
            {
                Attach(tab);
                base.InsertItem(index, tab);
                toolbox.ContentChanged();
            }

            protected override void SetItem(int index, Tab tab)
            {
                if (this[index] == tab)
                    return;
                Attach(tab);
                this[index].Toolbox = null;
                base.SetItem(index, tab);
                toolbox.ContentChanged();
            }

            protected override void RemoveItem(int index)
            {
                this[index].Toolbox = null;
                base.RemoveItem(index);
                toolbox.ContentChanged();
            }

            protected override void ClearItems()
            {
                foreach (Tab tab in this)
                    tab.Toolbox = null;
                base.ClearItems();
                toolbox.ContentChanged();
            }

            void Attach(Tab tab)
            {
                if (tab == null)
                    throw new ArgumentNullException("tab");
                if (tab.Toolbox != null)
                    throw new ArgumentException("The tab is already in a toolbox.", "tab");
                tab.Toolbox = toolbox;
            }
        }

        /// <summary>
        /// One drawn line: a tab header (Tab set) or an item (Item set); Top is in content
        /// coordinates.
        /// </summary>
        struct Row
        {
            public Tab Tab;
            public Item Item;
            public int Top;
            public int Height;
        }

        #endregion

        Item selectedItem;
        int itemHeight = 24;
        int tabHeight = 24;

        public Toolbox()
        {
            // Selectable: REXLayout focuses the toolbox when a layout is selected.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            AutoScroll = true;
            Categories = new TabCollection(this);
            Items = new ItemCollection(this, null);
        }

        /// <summary>
        /// Raised whenever the selected item changes, by the mouse or Item.Select.
        /// </summary>
        public event EventHandler<ItemSelectionEventArgs> SelectItem;

        #region Content

        /// <summary>
        /// The tabs, drawn below the items that have no tab.
        /// </summary>
        public Collection<Tab> Categories { get; private set; }

        /// <summary>
        /// The items that belong to no tab, drawn at the top.
        /// </summary>
        public Collection<Item> Items { get; private set; }

        #endregion

        #region Appearance

        // REXLayout sets these, always to the values they start with; the toolbox does not read
        // them and always behaves so: empty tabs are shown, no pointer, no tab actions, items
        // are selectable, no collapsed icon, no tab level indent, no tab underline.
        public bool ShowAll { get; set; } = true;
        public bool ShowPointer { get; set; }
        public bool AllowTabsActions { get; set; }
        public bool AllowToolboxItems { get; set; } = true;
        public bool DrawCollapsedIcon { get; set; }
        public bool DrawTabLevel { get; set; }
        public ColorStyle DrawTabUnderline { get; set; }

        public int ItemHeight { get { return itemHeight; } set { itemHeight = value; ContentChanged(); } }

        public int TabHeight { get { return tabHeight; } set { tabHeight = value; ContentChanged(); } }

        // The font and the colours are read when the control paints, so setting them does not
        // redraw; REXLayout sets them before it fills the toolbox, and filling redraws.

        /// <summary>
        /// The font of the tab headers; when not set, the control's font.
        /// </summary>
        public Font TabFont { get; set; }

        /// <summary>
        /// The background of the tab headers: None leaves the control's background,
        /// ColorBottomGradient fades down to Control, or to TabSelectColorBottom for the tab of
        /// the selected item.
        /// </summary>
        public ColorStyle TabColorStyle { get; set; } = ColorStyle.ColorBottomGradient;

        // The control's background fades from BackColorGradientStart down to BackColorGradientEnd.
        public Color BackColorGradientStart { get; set; } = SystemColors.Window;
        public Color BackColorGradientEnd { get; set; } = SystemColors.Window;

        // The selected item fades from ItemSelectColor down to ItemSelectColorBottom, framed in
        // ItemSelectBorderColor.
        public Color ItemSelectColor { get; set; } = Color.FromArgb(225, 235, 250);
        public Color ItemSelectColorBottom { get; set; } = Color.FromArgb(185, 205, 240);
        public Color ItemSelectBorderColor { get; set; } = SystemColors.Highlight;

        // Set by REXLayout but not read: the item under the mouse is not highlighted.
        public Color ItemHoverColor { get; set; }
        public Color ItemHoverColorBottom { get; set; }
        public Color ItemSelectHoverColor { get; set; }
        public Color ItemSelectHoverColorBottom { get; set; }

        public Color TabSelectColorBottom { get; set; } = SystemColors.ControlLight;

        /// <summary>
        /// The frame of the control.
        /// </summary>
        public Color BorderColor { get; set; } = SystemColors.ControlDark;

        #endregion

        #region Selection

        /// <summary>
        /// Selects the item, scrolls it into view and raises SelectItem; nothing happens when it
        /// is selected already.
        /// </summary>
        internal void ChangeSelection(Item item)
        {
            if (item == selectedItem)
                return;
            selectedItem = item;
            ScrollIntoView(item);
            Invalidate();
            SelectItem?.Invoke(this, new ItemSelectionEventArgs(item));
        }

        /// <summary>
        /// Called on every change of the tabs or items: forgets a selected item that has left
        /// the toolbox and sets the scrollable height.
        /// </summary>
        internal void ContentChanged()
        {
            if (selectedItem != null && selectedItem.Toolbox != this)
                selectedItem = null;
            List<Row> rows = BuildRows();
            int height = rows.Count == 0 ? 0 : rows[rows.Count - 1].Top + rows[rows.Count - 1].Height;
            AutoScrollMinSize = new Size(0, height);
            Invalidate();
        }

        void ScrollIntoView(Item item)
        {
            foreach (Row row in BuildRows())
            {
                if (row.Item != item)
                    continue;
                int top = row.Top + AutoScrollPosition.Y;
                if (top < 0)
                    AutoScrollPosition = new Point(0, row.Top);
                else if (top + row.Height > ClientSize.Height)
                    AutoScrollPosition = new Point(0, row.Top + row.Height - ClientSize.Height);
                return;
            }
        }

        #endregion

        #region Layout and mouse

        List<Row> BuildRows()
        {
            List<Row> rows = new List<Row>();
            int top = 0;
            foreach (Item item in Items)
            {
                rows.Add(new Row { Item = item, Top = top, Height = itemHeight });
                top += itemHeight;
            }
            foreach (Tab tab in Categories)
            {
                rows.Add(new Row { Tab = tab, Top = top, Height = tabHeight });
                top += tabHeight;
                foreach (Item item in tab.Items)
                {
                    rows.Add(new Row { Item = item, Top = top, Height = itemHeight });
                    top += itemHeight;
                }
            }
            return rows;
        }

        Rectangle RowBounds(Row row)
        {
            return new Rectangle(0, row.Top + AutoScrollPosition.Y, ClientSize.Width, row.Height);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            foreach (Row row in BuildRows())
            {
                if (row.Item != null && RowBounds(row).Contains(e.Location))
                {
                    ChangeSelection(row.Item);
                    return;
                }
            }
        }

        // The frame is drawn at the client edges, so a scroll repaints everything.
        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            FillGradient(g, ClientRectangle, BackColorGradientStart, BackColorGradientEnd);
            foreach (Row row in BuildRows())
            {
                Rectangle bounds = RowBounds(row);
                if (!bounds.IntersectsWith(e.ClipRectangle))
                    continue;
                if (row.Item == null)
                    PaintTab(g, bounds, row.Tab);
                else
                    PaintItem(g, bounds, row.Item);
            }
            using (Pen pen = new Pen(BorderColor))
                g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        void PaintTab(Graphics g, Rectangle bounds, Tab tab)
        {
            if (TabColorStyle == ColorStyle.ColorBottomGradient)
            {
                bool holdsSelection = selectedItem != null && selectedItem.Owner == tab.Items;
                FillGradient(g, bounds, BackColor, holdsSelection ? TabSelectColorBottom : SystemColors.Control);
            }
            Rectangle textBounds = new Rectangle(bounds.Left + 4, bounds.Top, Math.Max(bounds.Width - 8, 0), bounds.Height);
            TextRenderer.DrawText(g, tab.Text, TabFont ?? Font, textBounds, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

        void PaintItem(Graphics g, Rectangle bounds, Item item)
        {
            Rectangle box = new Rectangle(bounds.Left + 2, bounds.Top + 1, bounds.Width - 4, bounds.Height - 2);
            if (item == selectedItem && box.Width > 1 && box.Height > 1)
            {
                FillGradient(g, box, ItemSelectColor, ItemSelectColorBottom);
                using (Pen pen = new Pen(ItemSelectBorderColor))
                    g.DrawRectangle(pen, box.Left, box.Top, box.Width - 1, box.Height - 1);
            }
            int imageSize = Math.Max(box.Height - 4, 0);
            Rectangle imageBounds = new Rectangle(box.Left + 3, box.Top + (box.Height - imageSize) / 2, imageSize, imageSize);
            if (item.Image != null && imageSize > 0)
                g.DrawImage(item.Image, imageBounds);
            int textLeft = imageBounds.Right + 4;
            Rectangle textBounds = new Rectangle(textLeft, box.Top, Math.Max(box.Right - textLeft - 2, 0), box.Height);
            TextRenderer.DrawText(g, item.Text, Font, textBounds, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

        static void FillGradient(Graphics g, Rectangle bounds, Color top, Color bottom)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, top, bottom, LinearGradientMode.Vertical))
                g.FillRectangle(brush, bounds);
        }

        #endregion
    }
}
