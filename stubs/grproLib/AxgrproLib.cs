// Stand-in for the grproLib report engine's print-viewer control (AxgrproLib.AxGRPrintViewer),
// written from the callers in src/: shows the report's generated text, read-only and scrollable.
using System.ComponentModel;
using System.Windows.Forms;
using grproLib;

namespace AxgrproLib
{
    public class AxGRPrintViewer : Control, ISupportInitialize
    {
        private readonly TextBox view = new TextBox
        {
            Dock = DockStyle.Fill,
            Multiline = true,
            ReadOnly = true,
            ScrollBars = ScrollBars.Both,
            WordWrap = false
        };
        private GridppReport report;

        public AxGRPrintViewer()
        {
            Controls.Add(view);
        }

        /// <summary>设置后即生成并显示报表。</summary>
        public GridppReport Report
        {
            get { return report; }
            set
            {
                report = value;
                ShowReport();
            }
        }

        /// <summary>
        /// Only stored: this viewer has no toolbar, whereas the real print viewer shows one when
        /// this is true.
        /// </summary>
        public bool ShowToolbar { get; set; }

        /// <summary>设计器从资源读出的控件状态（此处不用）。</summary>
        public AxHost.State OcxState { get; set; }

        /// <summary>重新生成并显示报表。</summary>
        public override void Refresh()
        {
            ShowReport();
            base.Refresh();
        }

        private void ShowReport()
        {
            view.Text = report == null ? "" : report.Generate().Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
