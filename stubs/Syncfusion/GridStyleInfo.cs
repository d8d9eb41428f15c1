// Replacement for the outside grid control library (Syncfusion.*) over DataGridView, written from its callers
// in 016_DALVITIX: the style of a cell, a column or a base style, and the small value types it holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using Syncfusion.Drawing;

namespace Syncfusion.Drawing
{
    public enum GradientStyle
    {
        Horizontal,
        Vertical,
    }

    /// <summary>A cell's fill: one colour, or a gradient of two (drawn here as their middle colour).</summary>
    public class BrushInfo
    {
        public BrushInfo(Color color)
        {
            BackColor = color;
        }

        public BrushInfo(GradientStyle style, Color from, Color to)
        {
            BackColor = Color.FromArgb((from.R + to.R) / 2, (from.G + to.G) / 2, (from.B + to.B) / 2);
        }

        internal Color BackColor { get; }
    }
}

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>The names of the cell types the dialogs use.</summary>
    public static class GridCellTypeName
    {
        public const string TextBox = "TextBox";
        public const string ComboBox = "ComboBox";
        public const string CheckBox = "CheckBox";
        public const string PushButton = "PushButton";
    }

    public enum GridDropDownStyle
    {
        Exclusive,
    }

    public enum GridHorizontalAlignment
    {
        Left,
        Center,
        Right,
    }

    public enum GridVerticalAlignment
    {
        Middle,
    }

    public enum GridBorderStyle
    {
        None,
        Solid,
    }

    public class GridBorder
    {
        public GridBorder(GridBorderStyle style)
        {
            Style = style;
        }

        internal GridBorderStyle Style { get; }
    }

    public class GridBordersInfo
    {
        public GridBorder Top { get; set; }
        public GridBorder Bottom { get; set; }
        public GridBorder Left { get; set; }
        public GridBorder Right { get; set; }
    }

    public class GridFontInfo
    {
        public bool Bold { get; set; }
        public string Facename { get; set; }
    }

    /// <summary>The values a check box cell holds when checked and unchecked.</summary>
    public class GridCheckBoxCellInfo
    {
        internal static readonly GridCheckBoxCellInfo Default = new GridCheckBoxCellInfo("1", "0", "", true);

        public GridCheckBoxCellInfo(string checkedValue, string uncheckedValue, string intermediateValue, bool flatLook)
        {
            CheckedValue = checkedValue;
            UncheckedValue = uncheckedValue;
        }

        internal string CheckedValue { get; }
        internal string UncheckedValue { get; }
    }

    /// <summary>
    /// The style of one cell, one column or a base style. A property that a cell does not set comes from its
    /// column's style (data rows only), else from the default. Setting a property tells the grid to redraw.
    /// </summary>
    public class GridStyleInfo
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal GridStyleInfo()
        {
        }

        internal GridControlBase Owner { get; set; }
        internal int Row { get; set; } = -1;
        internal int Col { get; set; } = -1;

        public object CellValue
        {
            get { return Get(nameof(CellValue)) ?? string.Empty; }
            set { Set(nameof(CellValue), value); }
        }

        public string Text
        {
            get
            {
                object v = CellValue;
                return v as string ?? Convert.ToString(v, CultureInfo.CurrentCulture) ?? string.Empty;
            }
        }

        public string CellType
        {
            get { return (string)Get(nameof(CellType)) ?? GridCellTypeName.TextBox; }
            set { Set(nameof(CellType), value); }
        }

        public StringCollection ChoiceList
        {
            get { return (StringCollection)Get(nameof(ChoiceList)); }
            set { Set(nameof(ChoiceList), value); }
        }

        public object DataSource
        {
            get { return Get(nameof(DataSource)); }
            set { Set(nameof(DataSource), value); }
        }

        public GridDropDownStyle DropDownStyle
        {
            get { return (GridDropDownStyle)(Get(nameof(DropDownStyle)) ?? GridDropDownStyle.Exclusive); }
            set { Set(nameof(DropDownStyle), value); }
        }

        public bool Enabled
        {
            get { return (bool)(Get(nameof(Enabled)) ?? true); }
            set { Set(nameof(Enabled), value); }
        }

        public bool ReadOnly
        {
            get { return (bool)(Get(nameof(ReadOnly)) ?? false); }
            set { Set(nameof(ReadOnly), value); }
        }

        public Color BackColor
        {
            get { return (Color)(Get(nameof(BackColor)) ?? Color.Empty); }
            set { Set(nameof(BackColor), value); }
        }

        public Color TextColor
        {
            get { return (Color)(Get(nameof(TextColor)) ?? Color.Empty); }
            set { Set(nameof(TextColor), value); }
        }

        public GridHorizontalAlignment HorizontalAlignment
        {
            get { return (GridHorizontalAlignment)(Get(nameof(HorizontalAlignment)) ?? GridHorizontalAlignment.Left); }
            set { Set(nameof(HorizontalAlignment), value); }
        }

        public GridVerticalAlignment VerticalAlignment
        {
            get { return (GridVerticalAlignment)(Get(nameof(VerticalAlignment)) ?? GridVerticalAlignment.Middle); }
            set { Set(nameof(VerticalAlignment), value); }
        }

        public GridCheckBoxCellInfo CheckBoxOptions
        {
            get { return (GridCheckBoxCellInfo)Get(nameof(CheckBoxOptions)) ?? GridCheckBoxCellInfo.Default; }
            set { Set(nameof(CheckBoxOptions), value); }
        }

        public Type CellValueType
        {
            get { return (Type)Get(nameof(CellValueType)); }
            set { Set(nameof(CellValueType), value); }
        }

        /// <summary>The caption of a push button cell.</summary>
        public string Description
        {
            get { return (string)Get(nameof(Description)); }
            set { Set(nameof(Description), value); }
        }

        public Syncfusion.Drawing.BrushInfo Interior
        {
            get { return (Syncfusion.Drawing.BrushInfo)Get(nameof(Interior)); }
            set { Set(nameof(Interior), value); }
        }

        /// <summary>The name of the base style this base style builds on.</summary>
        public string BaseStyle
        {
            get { return (string)Get(nameof(BaseStyle)); }
            set { Set(nameof(BaseStyle), value); }
        }

        public GridBordersInfo Borders
        {
            get { return Own(nameof(Borders), () => new GridBordersInfo()); }
        }

        public GridFontInfo Font
        {
            get { return Own(nameof(Font), () => new GridFontInfo()); }
        }

        /// <summary>The choices of a drop-down cell: its DataSource when that is a list, else its ChoiceList.</summary>
        internal List<string> Choices()
        {
            var list = new List<string>();
            IEnumerable source = DataSource as IEnumerable ?? ChoiceList;
            if (source != null && !(source is string))
            {
                foreach (object item in source)
                    list.Add(Convert.ToString(item, CultureInfo.CurrentCulture));
            }
            return list;
        }

        internal bool TryGetOwn(string key, out object value)
        {
            return values.TryGetValue(key, out value);
        }

        /// <summary>The cell's own value, else its column style's (for data rows), else null.</summary>
        internal object Get(string key)
        {
            object v;
            if (values.TryGetValue(key, out v))
                return v;
            GridStyleInfo parent = Owner?.ParentStyle(this);
            if (parent != null && parent.values.TryGetValue(key, out v))
                return v;
            return null;
        }

        private void Set(string key, object value)
        {
            values[key] = value;
            Owner?.OnStyleChanged();
        }

        private T Own<T>(string key, Func<T> create) where T : class
        {
            object v;
            if (!values.TryGetValue(key, out v))
                values[key] = v = create();
            return (T)v;
        }
    }

    /// <summary>A named style that header and standard cells take their look from.</summary>
    public class GridBaseStyle
    {
        public GridBaseStyle()
        {
        }

        internal GridBaseStyle(string name, string baseStyle)
        {
            Name = name;
            StyleInfo.BaseStyle = baseStyle;
        }

        public string Name { get; set; }
        public GridStyleInfo StyleInfo { get; } = new GridStyleInfo();
    }
}
