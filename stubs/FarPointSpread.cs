// Stand-in for FarPoint Spread for ASP.NET (FarPoint.Web.Spread), which can't be had here: only the
// members the page calls. The grid keeps its sheet in view state, renders it as an HTML table, posts
// its button cells back as ButtonCommand and its checkbox cells' state back into Cells[r,c].Value.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FarPoint.Web.Spread
{
    public enum ButtonType { PushButton, LinkButton }

    public abstract class BaseCellType { }

    public class TextCellType : BaseCellType { }

    public class CheckBoxCellType : BaseCellType
    {
        public bool AutoPostBack { get; set; }
    }

    public class ButtonCellType : BaseCellType
    {
        public ButtonCellType() { ButtonType = ButtonType.PushButton; }
        public ButtonCellType(string commandName, ButtonType buttonType, string text)
        {
            CommandName = commandName; ButtonType = buttonType; Text = text;
        }
        public string Text { get; set; }
        public string CommandName { get; set; }
        public string Command { get { return CommandName; } set { CommandName = value; } }
        public ButtonType ButtonType { get; set; }
    }

    public class StyleInfo
    {
        readonly Style style = new Style();
        public FontInfo Font { get { return style.Font; } }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public HorizontalAlign HorizontalAlign { get; set; }
    }

    public class Cell
    {
        readonly Style style = new Style();
        internal Cell(Column column) { Column = column; }
        string text;
        public string Text { get { return text ?? ""; } set { text = value; } }
        public object Value { get; set; }
        public object Tag { get; set; }
        public FontInfo Font { get { return style.Font; } }
        public HorizontalAlign HorizontalAlign { get; set; }
        public Color BackColor { get; set; }
        public BaseCellType CellType { get; set; }
        /// <summary>
        /// Locked is kept but never saved in view state and has no effect here. In Spread, a locked
        /// cell is read-only.
        /// </summary>
        public bool Locked { get; set; }
        public Column Column { get; private set; }

        internal object Save()
        {
            return new object[] { text, Value, Tag, (int)HorizontalAlign, BackColor.ToArgb(), CellTypeState.Save(CellType), Font.Bold, Font.Name };
        }

        internal void Load(object state)
        {
            var s = (object[])state;
            text = (string)s[0]; Value = s[1]; Tag = s[2]; HorizontalAlign = (HorizontalAlign)(int)s[3];
            BackColor = ColorOf((int)s[4]); CellType = CellTypeState.Load((string)s[5]); Font.Bold = (bool)s[6]; Font.Name = (string)s[7];
        }

        static Color ColorOf(int argb) { return argb == 0 ? Color.Empty : Color.FromArgb(argb); }
    }

    static class CellTypeState
    {
        internal static string Save(BaseCellType type)
        {
            var button = type as ButtonCellType;
            if (button != null) return "B" + (int)button.ButtonType + "|" + button.CommandName + "|" + button.Text;
            var check = type as CheckBoxCellType;
            if (check != null) return check.AutoPostBack ? "C1" : "C0";
            return type is TextCellType ? "T" : "";
        }

        internal static BaseCellType Load(string state)
        {
            if (state.StartsWith("B"))
            {
                string[] parts = state.Substring(1).Split(new[] { '|' }, 3);
                return new ButtonCellType(parts[1] == "" ? null : parts[1], (ButtonType)int.Parse(parts[0]), parts[2] == "" ? null : parts[2]);
            }
            if (state.StartsWith("C")) return new CheckBoxCellType { AutoPostBack = state == "C1" };
            return state == "T" ? new TextCellType() : null;
        }
    }

    public class Column
    {
        public int Width { get; set; }
        public BaseCellType CellType { get; set; }
        public bool Locked { get; set; }
    }

    public class ColumnCollection
    {
        readonly Dictionary<int, Column> columns = new Dictionary<int, Column>();
        public Column this[int index]
        {
            get
            {
                Column column;
                if (!columns.TryGetValue(index, out column)) columns[index] = column = new Column();
                return column;
            }
        }
        internal object Save()
        {
            var list = new List<object>();
            foreach (var pair in columns)
                list.Add(new object[] { pair.Key, pair.Value.Width, CellTypeState.Save(pair.Value.CellType) });
            return list.ToArray();
        }
        internal void Load(object state)
        {
            columns.Clear();
            foreach (object[] s in (object[])state)
            {
                var column = this[(int)s[0]];
                column.Width = (int)s[1]; column.CellType = CellTypeState.Load((string)s[2]);
            }
        }
    }

    public class CellCollection
    {
        readonly Dictionary<long, Cell> cells = new Dictionary<long, Cell>();
        readonly ColumnCollection columns;
        internal CellCollection(ColumnCollection columns) { this.columns = columns; }
        public Cell this[int row, int column]
        {
            get
            {
                long key = ((long)row << 32) | (uint)column;
                Cell cell;
                if (!cells.TryGetValue(key, out cell)) cells[key] = cell = new Cell(columns[column]);
                return cell;
            }
        }
        internal bool TryGet(int row, int column, out Cell cell)
        {
            return cells.TryGetValue(((long)row << 32) | (uint)column, out cell);
        }
        internal void Trim(int rowCount, int columnCount)
        {
            var gone = new List<long>();
            foreach (var key in cells.Keys)
                if ((int)(key >> 32) >= rowCount || (int)(key & 0xffffffff) >= columnCount) gone.Add(key);
            foreach (var key in gone) cells.Remove(key);
        }
        internal object Save()
        {
            var list = new List<object>();
            foreach (var pair in cells)
                list.Add(new object[] { (int)(pair.Key >> 32), (int)(pair.Key & 0xffffffff), pair.Value.Save() });
            return list.ToArray();
        }
        internal void Load(object state)
        {
            cells.Clear();
            foreach (object[] s in (object[])state) this[(int)s[0], (int)s[1]].Load(s[2]);
        }
    }

    public class SpanModel
    {
        internal readonly List<int[]> spans = new List<int[]>();
        public void Add(int row, int column, int rowCount, int columnCount)
        {
            spans.RemoveAll(s => s[0] == row && s[1] == column);
            spans.Add(new[] { row, column, rowCount, columnCount });
        }
        internal int[] Find(int row, int column) { return spans.Find(s => s[0] == row && s[1] == column); }
        internal bool Covers(int row, int column)
        {
            return spans.Exists(s => row >= s[0] && row < s[0] + s[2] && column >= s[1] && column < s[1] + s[3] && !(row == s[0] && column == s[1]));
        }
        internal object Save() { return spans.ToArray(); }
        internal void Load(object state) { spans.Clear(); foreach (int[] s in (object[])state) spans.Add(s); }
    }

    public class ColumnHeader
    {
        readonly SheetView sheet;
        internal ColumnHeader(SheetView sheet) { this.sheet = sheet; Cells = new CellCollection(sheet.Columns); RowCount = 1; }
        public CellCollection Cells { get; private set; }
        public ColumnCollection Columns { get { return sheet.Columns; } }
        public int RowCount { get; set; }
        public StyleInfo DefaultStyle { get; set; }
    }

    public class RowHeader
    {
        public bool Visible { get; set; } = true;
    }

    public class SheetView
    {
        int rowCount, columnCount;
        public SheetView()
        {
            Cells = new CellCollection(Columns);
            ColumnHeader = new ColumnHeader(this);
            Visible = true;
            PageSize = 10;
        }
        public CellCollection Cells { get; private set; }
        public ColumnCollection Columns { get; } = new ColumnCollection();
        public ColumnHeader ColumnHeader { get; private set; }
        public RowHeader RowHeader { get; } = new RowHeader();
        public SpanModel SpanModel { get; } = new SpanModel();
        public SpanModel ColumnHeaderSpanModel { get; } = new SpanModel();
        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = value; Cells.Trim(rowCount, int.MaxValue); }
        }
        public int ColumnCount
        {
            get { return columnCount; }
            set { columnCount = value; Cells.Trim(int.MaxValue, columnCount); ColumnHeader.Cells.Trim(int.MaxValue, columnCount); }
        }
        public bool AutoPostBack { get; set; }
        /// <summary>
        /// PageSize is stored but unused, since every row is rendered; Spread shows PageSize rows
        /// per page with paging links.
        /// </summary>
        public int PageSize { get; set; }
        public int ActiveRow { get; set; }
        public int ActiveColumn { get; set; }
        public bool Visible { get; set; }

        internal object Save()
        {
            return new object[] { rowCount, columnCount, Cells.Save(), Columns.Save(), ColumnHeader.Cells.Save(), ColumnHeader.RowCount,
                RowHeader.Visible, SpanModel.Save(), ColumnHeaderSpanModel.Save(), ActiveRow, ActiveColumn, Visible };
        }

        internal void Load(object state)
        {
            var s = (object[])state;
            rowCount = (int)s[0]; columnCount = (int)s[1]; Cells.Load(s[2]); Columns.Load(s[3]); ColumnHeader.Cells.Load(s[4]);
            ColumnHeader.RowCount = (int)s[5]; RowHeader.Visible = (bool)s[6];
            SpanModel.Load(s[7]); ColumnHeaderSpanModel.Load(s[8]); ActiveRow = (int)s[9]; ActiveColumn = (int)s[10]; Visible = (bool)s[11];
        }
    }

    public class SheetViewCollection
    {
        readonly List<SheetView> sheets = new List<SheetView> { new SheetView() };
        public SheetView this[int index] { get { return sheets[index]; } }
        internal object Save() { return sheets.ConvertAll(s => s.Save()).ToArray(); }
        internal void Load(object state)
        {
            var s = (object[])state;
            for (int i = 0; i < s.Length; i++) { if (i >= sheets.Count) sheets.Add(new SheetView()); sheets[i].Load(s[i]); }
        }
    }

    public class CommandBarInfo
    {
        /// <summary>
        /// Visible changes nothing here because no command bar is ever rendered; Spread draws its
        /// command bar when this is true.
        /// </summary>
        public bool Visible { get; set; } = true;
    }

    public class SpreadCommandEventArgs : CommandEventArgs
    {
        public SpreadCommandEventArgs(SheetView sheet, string commandName, object argument) : base(commandName, argument)
        {
            SheetView = sheet;
        }
        public SheetView SheetView { get; private set; }
    }

    public delegate void SpreadCommandEventHandler(object sender, SpreadCommandEventArgs e);

    public class FpSpread : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        public FpSpread() : base(HtmlTextWriterTag.Div) { }

        public SheetViewCollection Sheets { get; } = new SheetViewCollection();
        /// <summary>
        /// Always the first sheet here, whereas in Spread it is the sheet at ActiveSheetViewIndex.
        /// </summary>
        public SheetView ActiveSheetView { get { return Sheets[0]; } }
        public ColumnCollection Columns { get { return ActiveSheetView.Columns; } }
        public CommandBarInfo CommandBar { get; } = new CommandBarInfo();

        public event SpreadCommandEventHandler ButtonCommand;
        public event EventHandler CellClick;

        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), Sheets.Save());
        }

        protected override void LoadViewState(object savedState)
        {
            var pair = (Pair)savedState;
            base.LoadViewState(pair.First);
            Sheets.Load(pair.Second);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null) Page.RegisterRequiresPostBack(this);
        }

        string CheckBoxName(int row, int column) { return UniqueID + "$c" + row + "_" + column; }

        static BaseCellType TypeOf(SheetView sheet, Cell cell, int column)
        {
            return cell != null && cell.CellType != null ? cell.CellType : sheet.Columns[column].CellType;
        }

        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            if (postCollection[UniqueID + "$shown"] == null) return false;
            SheetView sheet = ActiveSheetView;
            for (int r = 0; r < sheet.RowCount; r++)
                for (int c = 0; c < sheet.ColumnCount; c++)
                {
                    Cell cell;
                    sheet.Cells.TryGet(r, c, out cell);
                    if (TypeOf(sheet, cell, c) is CheckBoxCellType)
                        sheet.Cells[r, c].Value = postCollection[CheckBoxName(r, c)] != null ? 1 : 0;
                }
            return false;
        }

        public void RaisePostDataChangedEvent() { }

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] parts = (eventArgument ?? "").Split(',');
            int row, column;
            if (parts.Length != 2 || !int.TryParse(parts[0], out row) || !int.TryParse(parts[1], out column)) return;
            SheetView sheet = ActiveSheetView;
            sheet.ActiveRow = row;
            sheet.ActiveColumn = column;
            if (CellClick != null) CellClick(this, EventArgs.Empty);
            var button = TypeOf(sheet, sheet.Cells[row, column], column) as ButtonCellType;
            if (button != null && ButtonCommand != null)
                ButtonCommand(this, new SpreadCommandEventArgs(sheet, button.CommandName, row + "," + column));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            SheetView sheet = ActiveSheetView;
            if (!sheet.Visible) return;
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$shown");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "3");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            for (int r = 0; r < sheet.ColumnHeader.RowCount; r++)
                RenderRow(writer, sheet, sheet.ColumnHeader.Cells, sheet.ColumnHeaderSpanModel, r, true);
            for (int r = 0; r < sheet.RowCount; r++)
                RenderRow(writer, sheet, sheet.Cells, sheet.SpanModel, r, false);
            writer.RenderEndTag();
        }

        void RenderRow(HtmlTextWriter writer, SheetView sheet, CellCollection cells, SpanModel spans, int row, bool header)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            if (sheet.RowHeader.Visible)
            {
                writer.RenderBeginTag(header ? HtmlTextWriterTag.Th : HtmlTextWriterTag.Td);
                if (!header) writer.Write(row + 1);
                writer.RenderEndTag();
            }
            StyleInfo headerStyle = header ? sheet.ColumnHeader.DefaultStyle : null;
            for (int c = 0; c < sheet.ColumnCount; c++)
            {
                if (spans.Covers(row, c)) continue;
                int[] span = spans.Find(row, c);
                if (span != null && span[2] > 1) writer.AddAttribute(HtmlTextWriterAttribute.Rowspan, span[2].ToString());
                if (span != null && span[3] > 1) writer.AddAttribute(HtmlTextWriterAttribute.Colspan, span[3].ToString());
                Cell cell;
                cells.TryGet(row, c, out cell);
                Color back = cell != null && !cell.BackColor.IsEmpty ? cell.BackColor : headerStyle != null ? headerStyle.BackColor : Color.Empty;
                Color fore = headerStyle != null ? headerStyle.ForeColor : Color.Empty;
                HorizontalAlign align = cell != null && cell.HorizontalAlign != HorizontalAlign.NotSet ? cell.HorizontalAlign
                    : headerStyle != null ? headerStyle.HorizontalAlign : HorizontalAlign.NotSet;
                if (!back.IsEmpty) writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, Hex(back));
                if (!fore.IsEmpty) writer.AddStyleAttribute(HtmlTextWriterStyle.Color, Hex(fore));
                if (align != HorizontalAlign.NotSet) writer.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, align.ToString().ToLowerInvariant());
                if (header && sheet.Columns[c].Width > 0) writer.AddStyleAttribute(HtmlTextWriterStyle.Width, sheet.Columns[c].Width + "px");
                FontInfo font = cell != null && (cell.Font.Bold || cell.Font.Name != "") ? cell.Font : headerStyle != null ? headerStyle.Font : null;
                if (font != null && font.Bold) writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
                if (font != null && font.Name != "") writer.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, font.Name);
                writer.RenderBeginTag(header ? HtmlTextWriterTag.Th : HtmlTextWriterTag.Td);
                // A header cell without text renders empty here, whereas Spread labels unnamed
                // columns A, B, C by default.
                if (header) writer.WriteEncodedText(cell != null ? cell.Text : "");
                else RenderCell(writer, sheet, cell, row, c);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        static string Hex(Color color) { return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2"); }

        void RenderCell(HtmlTextWriter writer, SheetView sheet, Cell cell, int row, int column)
        {
            // Text cells are written as plain encoded text with no editor, so only checkbox state
            // comes back on postback. Spread lets the user edit cells in the browser and posts
            // those edits back.
            BaseCellType type = TypeOf(sheet, cell, column);
            string text = cell == null ? "" : cell.Text != "" ? cell.Text : Convert.ToString(cell.Value);
            var button = type as ButtonCellType;
            var check = type as CheckBoxCellType;
            string postBack = Page == null ? "" : Page.ClientScript.GetPostBackEventReference(this, row + "," + column);
            if (button != null)
            {
                string label = button.Text ?? text;
                if (button.ButtonType == ButtonType.LinkButton)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:" + postBack);
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.WriteEncodedText(label);
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, label);
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, postBack);
                    writer.RenderBeginTag(HtmlTextWriterTag.Input);
                }
                writer.RenderEndTag();
            }
            else if (check != null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                writer.AddAttribute(HtmlTextWriterAttribute.Name, CheckBoxName(row, column));
                if (cell != null && Convert.ToString(cell.Value) == "1") writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                if (check.AutoPostBack && Page != null)
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, Page.ClientScript.GetPostBackEventReference(this, "check"));
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
            }
            else writer.WriteEncodedText(text);
        }
    }
}
