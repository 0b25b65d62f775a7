// Stand-in for the grproLib report engine (Grid++Report), written from the callers in src/.
// A template is plain text, one object a line: "StaticBox <name>", "MemoBox <name>", "SubReport <name>",
// "Column <name>", "Parameter <name>" (blank lines and lines starting with '#' are ignored).
// Generate() renders the report as text; Print appends that text to <GRPP_PRINT_DIR or temp>/<printer>.txt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace grproLib
{
    public delegate void _IGridppReportEvents_InitializeEventHandler();
    public delegate void _IGridppReportEvents_FetchRecordEventHandler();

    public interface GridppReport
    {
        void LoadFromFile(string path);
        IGRControl ControlByName(string name);
        IGRColumn ColumnByName(string name);
        IGRParameter ParameterByName(string name);
        IGRParameters Parameters { get; }
        IGRDetailGrid DetailGrid { get; }
        IGRPrinter Printer { get; }
        string QuerySQL { get; set; }
        string ConnectionString { get; set; }
        void Print(bool showPrintDialog);
        /// <summary>生成报表：触发 Initialize，清空明细记录，触发 FetchRecord，返回渲染的文本。</summary>
        string Generate();
        event _IGridppReportEvents_InitializeEventHandler Initialize;
        event _IGridppReportEvents_FetchRecordEventHandler FetchRecord;
    }

    public interface IGRControl
    {
        bool Visible { get; set; }
        /// <summary>非 StaticBox 时为 null。</summary>
        IGRStaticBox AsStaticBox { get; }
        /// <summary>非 MemoBox 时为 null。</summary>
        IGRMemoBox AsMemoBox { get; }
        /// <summary>非 SubReport 时为 null。</summary>
        IGRSubReport AsSubReport { get; }
    }

    public interface IGRStaticBox { string Text { get; set; } }
    public interface IGRMemoBox { string Text { get; set; } }
    public interface IGRSubReport { GridppReport Report { get; set; } }
    public interface IGRColumn { bool Visible { get; set; } float Width { get; set; } }
    public interface IGRParameters { int IndexByName(string name); }
    public interface IGRParameter { object Value { get; set; } }
    public interface IGRPrinter { string PrinterName { get; set; } }
    public interface IGRDetailGrid { IGRRecordset Recordset { get; } }

    public interface IGRRecordset
    {
        string ConnectionString { get; set; }
        string QuerySQL { get; set; }
        /// <summary>开始一条新记录（各字段为 null）。</summary>
        void Append();
        /// <summary>把当前记录加入明细。</summary>
        void Post();
        IGRFields Fields { get; }
    }

    /// <summary>明细字段，每个 Column 一个，可逐个列举。</summary>
    public interface IGRFields : IEnumerable
    {
    }

    /// <summary>当前记录的一个字段。</summary>
    public interface IGRField
    {
        string Name { get; }
        object Value { get; set; }
    }

    public class GridppReportClass : GridppReport, IGRParameters, IGRPrinter, IGRDetailGrid
    {
        private readonly List<Item> items = new List<Item>();
        private Recordset recordset;

        public event _IGridppReportEvents_InitializeEventHandler Initialize;
        public event _IGridppReportEvents_FetchRecordEventHandler FetchRecord;

        /// <summary>
        /// QuerySQL and ConnectionString are only stored and no database is opened, so detail
        /// records come solely from FetchRecord handlers. Grid++Report itself fetches them with
        /// this query.
        /// </summary>
        public string QuerySQL { get; set; }
        public string ConnectionString { get; set; }
        string IGRPrinter.PrinterName { get; set; }
        public IGRParameters Parameters { get { return this; } }
        public IGRPrinter Printer { get { return this; } }
        public IGRDetailGrid DetailGrid { get { return recordset == null ? null : this; } }
        IGRRecordset IGRDetailGrid.Recordset { get { return recordset; } }

        /// <summary>
        /// Accepts only the plain line format described above and throws FormatException on
        /// anything else, so a template file in Grid++Report's own format fails to load here.
        /// </summary>
        public void LoadFromFile(string path)
        {
            items.Clear();
            foreach (string raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                int sp = line.IndexOfAny(new[] { ' ', '\t' });
                string kind = sp < 0 ? line : line.Substring(0, sp);
                if (sp < 0 || Array.IndexOf(Item.Kinds, kind) < 0)
                    throw new FormatException(path + ": 无法识别的行 \"" + raw + "\"");
                items.Add(new Item(kind, line.Substring(sp + 1).Trim()));
            }
            Item[] columns = items.Where(i => i.Kind == "Column").ToArray();
            recordset = columns.Length == 0 ? null : new Recordset(columns);
        }

        private Item Find(string kind, string name)
        {
            Item item = items.FirstOrDefault(i => (kind == null ? i.IsControl : i.Kind == kind)
                && string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
            if (item == null)
                throw new ArgumentException("报表模板中没有 " + (kind ?? "控件") + " \"" + name + "\"", "name");
            return item;
        }

        public IGRControl ControlByName(string name) { return Find(null, name); }
        public IGRColumn ColumnByName(string name) { return Find("Column", name); }
        public IGRParameter ParameterByName(string name) { return Find("Parameter", name); }

        int IGRParameters.IndexByName(string name)
        {
            Item[] ps = items.Where(i => i.Kind == "Parameter").ToArray();
            return Array.FindIndex(ps, i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public string Generate()
        {
            if (recordset != null)
                recordset.Records.Clear();
            Initialize?.Invoke();
            FetchRecord?.Invoke();

            var sb = new StringBuilder();
            foreach (Item i in items)
            {
                if (i.IsControl && !i.Visible)
                    continue;
                if (i.Kind == "StaticBox" || i.Kind == "MemoBox")
                    sb.Append(i.Name).Append(": ").Append(i.Text).Append('\n');
                else if (i.Kind == "Parameter")
                    sb.Append(i.Name).Append(" = ").Append(Str(i.Value)).Append('\n');
                else if (i.Kind == "SubReport" && i.Report != null)
                    sb.Append(i.Report.Generate());
            }
            if (recordset != null)
            {
                foreach (object[] record in recordset.Records)
                {
                    var cells = new List<string>();
                    for (int c = 0; c < recordset.Columns.Length; c++)
                        if (recordset.Columns[c].Visible)
                            cells.Add(Str(record[c]));
                    sb.Append(string.Join("\t", cells)).Append('\n');
                }
            }
            return sb.ToString();
        }

        /// <summary>不显示对话框，把生成的文本追加到打印目录下的 &lt;打印机名&gt;.txt。</summary>
        public void Print(bool showPrintDialog)
        {
            string dir = Environment.GetEnvironmentVariable("GRPP_PRINT_DIR");
            if (string.IsNullOrEmpty(dir))
                dir = Path.GetTempPath();
            string printer = Printer.PrinterName;
            if (string.IsNullOrEmpty(printer))
                printer = "default";
            File.AppendAllText(Path.Combine(dir, printer + ".txt"), Generate(), new UTF8Encoding(false));
        }

        internal static string Str(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
        }

        /// <summary>模板中的一个对象。</summary>
        private class Item : IGRControl, IGRStaticBox, IGRMemoBox, IGRSubReport, IGRColumn, IGRParameter
        {
            internal static readonly string[] Kinds = { "StaticBox", "MemoBox", "SubReport", "Column", "Parameter" };

            public Item(string kind, string name)
            {
                Kind = kind;
                Name = name;
                Visible = true;
            }

            public string Kind { get; }
            public string Name { get; }
            public bool IsControl { get { return Kind != "Column" && Kind != "Parameter"; } }
            public bool Visible { get; set; }
            public string Text { get; set; }
            public GridppReport Report { get; set; }
            /// <summary>
            /// Width is stored but Generate never reads it, so columns come out tab-separated at
            /// any width rather than laid out by width as in the engine.
            /// </summary>
            public float Width { get; set; }
            public object Value { get; set; }
            public IGRStaticBox AsStaticBox { get { return Kind == "StaticBox" ? this : null; } }
            public IGRMemoBox AsMemoBox { get { return Kind == "MemoBox" ? this : null; } }
            public IGRSubReport AsSubReport { get { return Kind == "SubReport" ? this : null; } }
        }

        /// <summary>明细记录集：字段即各 Column。</summary>
        private class Recordset : IGRRecordset, IGRFields
        {
            internal readonly Item[] Columns;
            internal readonly List<object[]> Records = new List<object[]>();
            private object[] current;

            public Recordset(Item[] columns)
            {
                Columns = columns;
            }

            public string ConnectionString { get; set; }
            public string QuerySQL { get; set; }
            public IGRFields Fields { get { return this; } }

            public void Append()
            {
                current = new object[Columns.Length];
            }

            public void Post()
            {
                if (current != null)
                    Records.Add(current);
                current = null;
            }

            public IEnumerator GetEnumerator()
            {
                for (int i = 0; i < Columns.Length; i++)
                    yield return new Field(this, i);
            }

            private class Field : IGRField
            {
                private readonly Recordset owner;
                private readonly int index;

                public Field(Recordset owner, int index)
                {
                    this.owner = owner;
                    this.index = index;
                }

                public string Name { get { return owner.Columns[index].Name; } }

                /// <summary>当前记录（Append 之后）的值；未 Append 时设值即开始一条新记录。</summary>
                public object Value
                {
                    get { return owner.current == null ? null : owner.current[index]; }
                    set
                    {
                        if (owner.current == null)
                            owner.Append();
                        owner.current[index] = value;
                    }
                }
            }
        }
    }
}
