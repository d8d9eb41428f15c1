/*
 * A list of items, either grouped under tabs (categories) or standing on their own, drawn with
 * GDI+ in one scrollable control. Items without a tab come first, then each tab with its items
 * below it while the tab is open. One item at a time is selected: a mouse click, Up/Down or
 * Item.Select in code moves the selection, and every change of the selected item raises
 * SelectItem, whoever made it. Selecting the item that is already selected raises nothing. The
 * tabs and the items are plain objects; adding, removing or editing them redraws the control.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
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
        /// How a tab's background, or its underline, is painted.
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
            string text = "";
            Image image;

            internal ItemCollection Owner;

            /// <summary>
            /// The text drawn beside the image.
            /// </summary>
            public string Text
            {
                get { return text; }
                set { text = value ?? ""; Redraw(); }
            }

            /// <summary>
            /// The name the item is looked up by; it is not drawn.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// The image drawn at the left of the item; without one the place stays blank.
            /// </summary>
            public Image Image
            {
                get { return image; }
                set { image = value; Redraw(); }
            }

            public object Tag { get; set; }

            /// <summary>
            /// The toolbox the item is in, through its tab if it has one; null while it is in none.
            /// </summary>
            public Toolbox Toolbox
            {
                get { return Owner == null ? null : Owner.Toolbox; }
            }

            /// <summary>
            /// The tab the item is in; null for an item of the toolbox's own Items.
            /// </summary>
            internal Tab Tab
            {
                get { return Owner == null ? null : Owner.Tab; }
            }

            public bool Selected
            {
                get
                {
                    Toolbox toolbox = Toolbox;
                    return toolbox != null && toolbox.selectedItem == this;
                }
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

            void Redraw()
            {
                Toolbox toolbox = Toolbox;
                if (toolbox != null)
                    toolbox.Invalidate();
            }
        }

        /// <summary>
        /// A category: a header drawn across the toolbox with its items below it while it is open.
        /// </summary>
        public class Tab
        {
            string text = "";
            bool opened = true;

            public Tab()
            {
                Items = new ItemCollection(null, this);
            }

            /// <summary>
            /// The caption of the header.
            /// </summary>
            public string Text
            {
                get { return text; }
                set { text = value ?? ""; Redraw(); }
            }

            public string Name { get; set; }

            public object Tag { get; set; }

            /// <summary>
            /// Whether the tab offers Delete on a right click; it does so only when the toolbox's
            /// AllowTabsActions is on.
            /// </summary>
            public bool AllowDelete { get; set; }

            /// <summary>
            /// Whether the tab's items are shown. Selecting one of its items opens it.
            /// </summary>
            public bool Opened
            {
                get { return opened; }
                set
                {
                    if (opened == value)
                        return;
                    opened = value;
                    if (Toolbox != null)
                        Toolbox.ContentChanged();
                }
            }

            public Collection<Item> Items { get; private set; }

            /// <summary>
            /// The toolbox whose Categories hold the tab; null while it is in none.
            /// </summary>
            internal Toolbox Toolbox { get; set; }

            void Redraw()
            {
                if (Toolbox != null)
                    Toolbox.Invalidate();
            }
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
        /// One drawn line: a tab header (Item null) or an item; Top is in content coordinates.
        /// </summary>
        struct Row
        {
            public Tab Tab;
            public Item Item;
            public int Top;
            public int Height;
        }

        #endregion

        const int TabLevelIndent = 16;

        Item selectedItem;
        Item hoveredItem;
        bool showAll = true;
        bool showPointer;
        bool drawCollapsedIcon = true;
        bool drawTabLevel = true;
        int itemHeight = 24;
        int tabHeight = 24;
        Font tabFont;
        ColorStyle drawTabUnderline = ColorStyle.ColorBottomGradient;
        ColorStyle tabColorStyle = ColorStyle.ColorBottomGradient;
        Color backColorGradientStart = SystemColors.Window;
        Color backColorGradientEnd = SystemColors.Window;
        Color itemHoverColor = Color.FromArgb(235, 241, 250);
        Color itemHoverColorBottom = Color.FromArgb(205, 220, 245);
        Color itemSelectColor = Color.FromArgb(225, 235, 250);
        Color itemSelectColorBottom = Color.FromArgb(185, 205, 240);
        Color itemSelectHoverColor = Color.FromArgb(225, 235, 250);
        Color itemSelectHoverColorBottom = Color.FromArgb(185, 205, 240);
        Color itemSelectBorderColor = SystemColors.Highlight;
        Color tabSelectColorBottom = SystemColors.ControlLight;
        Color borderColor = SystemColors.ControlDark;

        public Toolbox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            TabStop = true;
            AutoScroll = true;
            Categories = new TabCollection(this);
            Items = new ItemCollection(this, null);
        }

        /// <summary>
        /// Raised whenever the selected item changes, by the mouse, the keyboard or Item.Select.
        /// </summary>
        public event EventHandler<ItemSelectionEventArgs> SelectItem;

        #region Content

        /// <summary>
        /// The tabs, drawn below the items that have no tab.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Collection<Tab> Categories { get; private set; }

        /// <summary>
        /// The items that belong to no tab, drawn at the top.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Collection<Item> Items { get; private set; }

        #endregion

        #region Behaviour and appearance

        /// <summary>
        /// Whether tabs that hold no item are shown; when off they are left out.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowAll { get { return showAll; } set { Set(ref showAll, value, true); } }

        /// <summary>
        /// Whether a small arrow at the right edge of the selected item points at what it shows.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowPointer { get { return showPointer; } set { Set(ref showPointer, value, false); } }

        /// <summary>
        /// Whether the user may act on tabs: a click on a header opens or closes the tab, and a
        /// right click on a tab that allows it offers Delete.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowTabsActions { get; set; }

        /// <summary>
        /// Whether the user may select items with the mouse and the keyboard; Item.Select works
        /// either way.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowToolboxItems { get; set; } = true;

        /// <summary>
        /// Whether each tab header shows an arrow telling whether the tab is open.
        /// </summary>
        [DefaultValue(true)]
        public bool DrawCollapsedIcon { get { return drawCollapsedIcon; } set { Set(ref drawCollapsedIcon, value, false); } }

        /// <summary>
        /// Whether the items of a tab are indented under its header.
        /// </summary>
        [DefaultValue(true)]
        public bool DrawTabLevel { get { return drawTabLevel; } set { Set(ref drawTabLevel, value, false); } }

        /// <summary>
        /// The line under each tab header: None draws none, ColorBottomGradient a line in
        /// BorderColor that fades out to the right.
        /// </summary>
        public ColorStyle DrawTabUnderline { get { return drawTabUnderline; } set { Set(ref drawTabUnderline, value, false); } }

        /// <summary>
        /// The background of the tab headers: None leaves the control's background,
        /// ColorBottomGradient fades down to Control, or to TabSelectColorBottom for the tab of
        /// the selected item.
        /// </summary>
        public ColorStyle TabColorStyle { get { return tabColorStyle; } set { Set(ref tabColorStyle, value, false); } }

        [DefaultValue(24)]
        public int ItemHeight { get { return itemHeight; } set { Set(ref itemHeight, Math.Max(value, 1), true); } }

        [DefaultValue(24)]
        public int TabHeight { get { return tabHeight; } set { Set(ref tabHeight, Math.Max(value, 1), true); } }

        /// <summary>
        /// The font of the tab headers; when not set, the control's font.
        /// </summary>
        public Font TabFont
        {
            get { return tabFont ?? Font; }
            set { Set(ref tabFont, value, false); }
        }

        /// <summary>
        /// The top color of the control's background gradient.
        /// </summary>
        public Color BackColorGradientStart { get { return backColorGradientStart; } set { Set(ref backColorGradientStart, value, false); } }

        /// <summary>
        /// The bottom color of the control's background gradient.
        /// </summary>
        public Color BackColorGradientEnd { get { return backColorGradientEnd; } set { Set(ref backColorGradientEnd, value, false); } }

        /// <summary>
        /// The item under the mouse fades from this color down to ItemHoverColorBottom.
        /// </summary>
        public Color ItemHoverColor { get { return itemHoverColor; } set { Set(ref itemHoverColor, value, false); } }

        public Color ItemHoverColorBottom { get { return itemHoverColorBottom; } set { Set(ref itemHoverColorBottom, value, false); } }

        /// <summary>
        /// The selected item fades from this color down to ItemSelectColorBottom.
        /// </summary>
        public Color ItemSelectColor { get { return itemSelectColor; } set { Set(ref itemSelectColor, value, false); } }

        public Color ItemSelectColorBottom { get { return itemSelectColorBottom; } set { Set(ref itemSelectColorBottom, value, false); } }

        /// <summary>
        /// The selected item under the mouse fades from this color down to
        /// ItemSelectHoverColorBottom.
        /// </summary>
        public Color ItemSelectHoverColor { get { return itemSelectHoverColor; } set { Set(ref itemSelectHoverColor, value, false); } }

        public Color ItemSelectHoverColorBottom { get { return itemSelectHoverColorBottom; } set { Set(ref itemSelectHoverColorBottom, value, false); } }

        /// <summary>
        /// The frame of the selected item; Color.Empty draws none.
        /// </summary>
        public Color ItemSelectBorderColor { get { return itemSelectBorderColor; } set { Set(ref itemSelectBorderColor, value, false); } }

        public Color TabSelectColorBottom { get { return tabSelectColorBottom; } set { Set(ref tabSelectColorBottom, value, false); } }

        /// <summary>
        /// The frame of the control and the tab underline; Color.Empty draws no frame.
        /// </summary>
        public Color BorderColor { get { return borderColor; } set { Set(ref borderColor, value, false); } }

        void Set<T>(ref T field, T value, bool relayout)
        {
            field = value;
            if (relayout)
                ContentChanged();
            else
                Invalidate();
        }

        #endregion

        #region Selection

        protected virtual void OnSelectItem(ItemSelectionEventArgs e)
        {
            EventHandler<ItemSelectionEventArgs> handler = SelectItem;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Selects the item, opens its tab, scrolls it into view and raises SelectItem; nothing
        /// happens when it is selected already.
        /// </summary>
        internal void ChangeSelection(Item item)
        {
            if (item == selectedItem)
                return;
            selectedItem = item;
            if (item.Tab != null)
                item.Tab.Opened = true;
            ScrollIntoView(item);
            Invalidate();
            OnSelectItem(new ItemSelectionEventArgs(item));
        }

        /// <summary>
        /// Called on every change of the tabs or items: forgets a selected or hovered item that
        /// has left the toolbox and sets the scrollable height.
        /// </summary>
        internal void ContentChanged()
        {
            if (selectedItem != null && selectedItem.Toolbox != this)
                selectedItem = null;
            if (hoveredItem != null && hoveredItem.Toolbox != this)
                hoveredItem = null;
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

        #region Layout and hit test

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
                if (!showAll && tab.Items.Count == 0)
                    continue;
                rows.Add(new Row { Tab = tab, Top = top, Height = tabHeight });
                top += tabHeight;
                if (!tab.Opened)
                    continue;
                foreach (Item item in tab.Items)
                {
                    rows.Add(new Row { Tab = tab, Item = item, Top = top, Height = itemHeight });
                    top += itemHeight;
                }
            }
            return rows;
        }

        Rectangle RowBounds(Row row)
        {
            return new Rectangle(0, row.Top + AutoScrollPosition.Y, ClientSize.Width, row.Height);
        }

        bool HitTest(Point location, out Row hit)
        {
            foreach (Row row in BuildRows())
            {
                if (RowBounds(row).Contains(location))
                {
                    hit = row;
                    return true;
                }
            }
            hit = new Row();
            return false;
        }

        #endregion

        #region Mouse and keyboard

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Row row;
            if (!HitTest(e.Location, out row))
                return;
            if (row.Item != null)
            {
                if (!AllowToolboxItems || e.Button != MouseButtons.Left)
                    return;
                Focus();
                ChangeSelection(row.Item);
            }
            else if (AllowTabsActions)
            {
                if (e.Button == MouseButtons.Left)
                    row.Tab.Opened = !row.Tab.Opened;
                else if (e.Button == MouseButtons.Right && row.Tab.AllowDelete)
                    OfferDelete(row.Tab, e.Location);
            }
        }

        void OfferDelete(Tab tab, Point location)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("Delete", null, delegate { Categories.Remove(tab); });
            menu.Closed += delegate { BeginInvoke((MethodInvoker)menu.Dispose); };
            menu.Show(this, location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Row row;
            SetHovered(HitTest(e.Location, out row) ? row.Item : null);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetHovered(null);
        }

        void SetHovered(Item item)
        {
            if (item == hoveredItem)
                return;
            hoveredItem = item;
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Up || keyData == Keys.Down)
                return true;
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Up and Down select the previous and the next shown item.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!AllowToolboxItems || (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down))
                return;
            List<Item> shown = new List<Item>();
            foreach (Row row in BuildRows())
            {
                if (row.Item != null)
                    shown.Add(row.Item);
            }
            if (shown.Count == 0)
                return;
            int index = shown.IndexOf(selectedItem);
            if (index < 0)
                index = e.KeyCode == Keys.Down ? 0 : shown.Count - 1;
            else
                index = Math.Max(0, Math.Min(shown.Count - 1, index + (e.KeyCode == Keys.Down ? 1 : -1)));
            ChangeSelection(shown[index]);
            e.Handled = true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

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
            FillGradient(g, ClientRectangle, backColorGradientStart, backColorGradientEnd);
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
            if (borderColor != Color.Empty)
            {
                using (Pen pen = new Pen(borderColor))
                    g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }

        void PaintTab(Graphics g, Rectangle bounds, Tab tab)
        {
            if (tabColorStyle == ColorStyle.ColorBottomGradient)
            {
                bool holdsSelection = selectedItem != null && selectedItem.Tab == tab;
                FillGradient(g, bounds, BackColor, holdsSelection ? tabSelectColorBottom : SystemColors.Control);
            }
            int x = bounds.Left + 4;
            if (drawCollapsedIcon)
            {
                int cx = x + 4;
                int cy = bounds.Top + bounds.Height / 2;
                Point[] arrow = tab.Opened
                    ? new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) }
                    : new[] { new Point(cx - 2, cy - 4), new Point(cx - 2, cy + 4), new Point(cx + 3, cy) };
                using (SolidBrush brush = new SolidBrush(ForeColor))
                    g.FillPolygon(brush, arrow);
                x += 14;
            }
            Rectangle textBounds = new Rectangle(x, bounds.Top, Math.Max(bounds.Right - x - 4, 0), bounds.Height);
            TextRenderer.DrawText(g, tab.Text, TabFont, textBounds, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            if (drawTabUnderline == ColorStyle.ColorBottomGradient && bounds.Width > 8)
            {
                Rectangle line = new Rectangle(bounds.Left + 4, bounds.Bottom - 2, bounds.Width - 8, 1);
                using (LinearGradientBrush brush = new LinearGradientBrush(line, borderColor, Color.FromArgb(0, borderColor), LinearGradientMode.Horizontal))
                    g.FillRectangle(brush, line);
            }
        }

        void PaintItem(Graphics g, Rectangle bounds, Item item)
        {
            bool selected = item == selectedItem;
            bool hovered = item == hoveredItem;
            int indent = item.Tab != null && drawTabLevel ? TabLevelIndent : 0;
            Rectangle box = new Rectangle(bounds.Left + 2 + indent, bounds.Top + 1, bounds.Width - 4 - indent, bounds.Height - 2);
            if (selected || hovered)
            {
                Color top = selected ? (hovered ? itemSelectHoverColor : itemSelectColor) : itemHoverColor;
                Color bottom = selected ? (hovered ? itemSelectHoverColorBottom : itemSelectColorBottom) : itemHoverColorBottom;
                FillGradient(g, box, top, bottom);
                if (selected && itemSelectBorderColor != Color.Empty && box.Width > 1 && box.Height > 1)
                {
                    using (Pen pen = new Pen(itemSelectBorderColor))
                        g.DrawRectangle(pen, box.Left, box.Top, box.Width - 1, box.Height - 1);
                }
            }
            int imageSize = Math.Max(box.Height - 4, 0);
            Rectangle imageBounds = new Rectangle(box.Left + 3, box.Top + (box.Height - imageSize) / 2, imageSize, imageSize);
            if (item.Image != null && imageSize > 0)
                g.DrawImage(item.Image, imageBounds);
            int textLeft = imageBounds.Right + 4;
            int pointerWidth = selected && showPointer ? 10 : 0;
            Rectangle textBounds = new Rectangle(textLeft, box.Top, Math.Max(box.Right - textLeft - 2 - pointerWidth, 0), box.Height);
            TextRenderer.DrawText(g, item.Text, Font, textBounds, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            if (pointerWidth > 0)
            {
                int cy = box.Top + box.Height / 2;
                int right = box.Right - 3;
                using (SolidBrush brush = new SolidBrush(ForeColor))
                    g.FillPolygon(brush, new[] { new Point(right - 5, cy - 5), new Point(right, cy), new Point(right - 5, cy + 5) });
            }
            if (selected && Focused && ShowFocusCues)
                ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(box, -2, -2));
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
