/*
 * Hosts a Grid++ report template in a sizable dialog that previews it, prints it or does both. A
 * caller builds it with the template name, title and print mode, then feeds data and overrides
 * through the fill_ and set_ methods before the form loads. Those calls only store values in the
 * form's dictionaries and tables. They are applied later, when the report raises Initialize
 * (titles, visibility, widths, texts, parameters) and FetchRecord (detail rows). Load binds the
 * report to the viewer and adjusts the buttons; in direct-print mode it prints and closes without
 * ever showing the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Frame;
using Frame.Database.base_db;

namespace Common
{
    /// <summary>
    /// 打印报表使用的Frame窗体
    /// </summary>
    public class Frm_PrintBase : FrmBaseDialog
    {
        /// <summary>
        /// 是否显示底部按钮栏
        /// </summary>
        public bool _IsShowButton = true;
        /// <summary>
        /// 打印报表对象
        /// </summary>
        private grproLib.GridppReport _GridppReport = new grproLib.GridppReportClass();
        /// <summary>
        /// 报表模板路径
        /// </summary>
        private string _ReportFilePath = global_Set.ReportPath == null ? "" : global_Set.ReportPath;
        /// <summary>
        /// 报表模板名称
        /// </summary>
        private string _ReportName = "";
        /// <summary>
        /// 报表窗体标题
        /// </summary>
        private string _TagName = "";
        /// <summary>
        /// 打印状态值
        /// </summary>
        private printType _printType = printType.prType_预览_不打印;
        /// <summary>
        /// 存放 判断报表中存在的控件是否隐藏 的hashtable
        /// </summary>
        private Dictionary<string, bool> _MastControlList = new Dictionary<string, bool>();
        /// <summary>
        /// 存放 隐藏报表中存在的列 的hashtable
        /// </summary>
        private Dictionary<string, bool> _MastColumnList = new Dictionary<string, bool>();
        /// <summary>
        /// 存放 报表中存在的列标题 的hashtable
        /// </summary>
        private Dictionary<string, string> _ColumnTexts = new Dictionary<string, string>();
        /// <summary>
        /// 存放 报表中存在的静态控件 的hashtable
        /// </summary>
        private Dictionary<string, string> _StaticFieldTables = new Dictionary<string, string>();
        /// <summary>
        /// 存放 报表中存在的综合文本框 的hashtable
        /// </summary>
        private Dictionary<string, string> _MemoBoxTables = new Dictionary<string, string>();
        /// <summary>
        /// 存放 报表中存在的列宽度 的hashtable
        /// </summary>
        private Dictionary<string, float> _ColumnWidthList = new Dictionary<string, float>();
        /// <summary>
        /// 报表预览控件
        /// </summary>
        public AxgrproLib.AxGRPrintViewer grid_view;

        /// <summary>
        /// 是否显示预览工具栏
        /// </summary>
        public bool Is_显示工具条;
        /// <summary>
        /// 动态参数信息 dt
        /// </summary>
        private DataTable _ParametersData = null;
        private DevComponents.DotNetBar.ButtonX btn_设计报表;
        /// <summary>
        /// 要打印的数据结果集ＤＴ
        /// </summary>
        private DataTable _ReportDetailGridData = null;
        /// <summary>
        /// Stays false until Load reads the operator's rights. It decides both whether the design
        /// button is shown and whether its click handler does anything.
        /// </summary>
        private bool _IsHave_设计报表权;
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Releases designer-created components before the base dialog disposes its own panels and
        /// buttons.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 自动生成，不是可视化设计，未编辑过
        /// <summary>
        /// 自动生成，不是可视化设计，未编辑过
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_PrintBase));
            this.grid_view = new AxgrproLib.AxGRPrintViewer();
            this.btn_设计报表 = new DevComponents.DotNetBar.ButtonX();
            this.panel_Bottom.SuspendLayout();
            this.panel_BottomBtn.SuspendLayout();
            this.panel_Close.SuspendLayout();
            this.panel_Top.SuspendLayout();
            this.panel_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_view)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Ok
            // 
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Location = new System.Drawing.Point(0, 354);
            this.panel_Bottom.Size = new System.Drawing.Size(780, 44);
            // 
            // panel_BottomBtn
            // 
            this.panel_BottomBtn.Location = new System.Drawing.Point(539, 0);
            // 
            // lb_Caption
            // 
            this.lb_Caption.Size = new System.Drawing.Size(780, 40);
            this.lb_Caption.Text = "";
            this.lb_Caption.Visible = false;
            // 
            // panel_Close
            // 
            this.panel_Close.Location = new System.Drawing.Point(683, 0);
            // 
            // panel_Top
            // 
            this.panel_Top.Size = new System.Drawing.Size(780, 40);
            this.panel_Top.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panel_Top.Style.BackColor1.Color = System.Drawing.Color.White;
            this.panel_Top.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.panel_Top.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panel_Top.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panel_Top.Style.GradientAngle = 90;
            this.panel_Top.Visible = false;
            // 
            // panel_Main
            // 
            this.panel_Main.Controls.Add(this.btn_设计报表);
            this.panel_Main.Controls.Add(this.grid_view);
            this.panel_Main.Size = new System.Drawing.Size(780, 398);
            this.panel_Main.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panel_Main.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panel_Main.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panel_Main.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panel_Main.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panel_Main.Style.GradientAngle = 90;
            this.panel_Main.Controls.SetChildIndex(this.panel_Bottom, 0);
            this.panel_Main.Controls.SetChildIndex(this.grid_view, 0);
            this.panel_Main.Controls.SetChildIndex(this.btn_设计报表, 0);
            // 
            // grid_view
            // 
            this.grid_view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_view.Enabled = true;
            this.grid_view.Location = new System.Drawing.Point(0, 0);
            this.grid_view.Name = "grid_view";
            this.grid_view.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("grid_view.OcxState")));
            this.grid_view.Size = new System.Drawing.Size(780, 354);
            this.grid_view.TabIndex = 6;
            // 
            // btn_设计报表
            // 
            this.btn_设计报表.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_设计报表.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_设计报表.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_设计报表.Location = new System.Drawing.Point(675, 2);
            this.btn_设计报表.Name = "btn_设计报表";
            this.btn_设计报表.Size = new System.Drawing.Size(94, 22);
            this.btn_设计报表.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btn_设计报表.TabIndex = 9;
            this.btn_设计报表.Text = "设计报表...";
            this.btn_设计报表.Click += new System.EventHandler(this.btn_设计报表_Click);
            // 
            // Frm_PrintBase
            // 
            this.ClientSize = new System.Drawing.Size(780, 438);
            this.Font = new System.Drawing.Font("宋体", 10.5F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.Name = "Frm_PrintBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Frm_PrintBase_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm_PrintBase_KeyDown);
            this.panel_Bottom.ResumeLayout(false);
            this.panel_BottomBtn.ResumeLayout(false);
            this.panel_Close.ResumeLayout(false);
            this.panel_Top.ResumeLayout(false);
            this.panel_Main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_view)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 查询出来的明细结果集填充报表数据
        /// </summary>
        /// <param name="dataTable"></param>
        public void fill_From_DataTable(DataTable dataTable)
        {
            // Keeps the same DataTable object, not a copy. Rows are read only when the report
            // raises FetchRecord, so changes made to the table before the report generates still
            // show up.
            this._ReportDetailGridData = dataTable;
        }

        /// <summary>
        /// 通过SQL语句　查询出来的明细结果集填充报表数据
        /// </summary>
        /// <param name="SQL"></param>
        public void fill_From_SQL(string SQL)
        {
            // Runs the query through the shared database helper. If it returns null, any detail
            // data set earlier is left as it was.
            DataSet ds = dbFunction.GetDataSet(SQL);
            if (ds == null)
            {
                return;
            }
            // Only the first result table is used; any further tables in the DataSet are ignored.
            this._ReportDetailGridData = ds.Tables[0];
        }

        /// <summary>
        /// 设置报表明细结果集是否为空
        /// </summary>
        /// <returns>返回真表示有明细结果，返回假表示报表明细数据为空</returns>
        public bool isReportDetailGridDataEmpty()
        {
            // A null table and a table with zero rows are treated alike and return false. True
            // means at least one detail row exists, which matches the documented return value
            // rather than the method name.
            if (this._ReportDetailGridData == null || this._ReportDetailGridData.Rows.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 填充报表参数，取查询结果的第一张表
        /// </summary>
        /// <param name="SQL"></param>
        public void FillParameters_From_SQL(string SQL)
        {
            // Only row 0 of this table is used later, when Set_报表参数值 copies it onto report
            // parameters during Initialize.
            DataSet ds = dbFunction.GetDataSet(SQL);
            if (ds == null)
            {
                return;
            }
            this._ParametersData = ds.Tables[0];
        }

        /// <summary>
        /// 动态设置报表中列名称对应列的隐藏或者显示，字典类型
        /// </summary>
        /// <param name="str_列名称"></param>
        /// <param name="is_是否显示"></param>
        public void set_隐藏或显示列(string str_列名称, bool is_是否显示)
        {
            // Dictionary.Add throws on a duplicate key, so each name can be set only once per form
            // instance. The same holds for the other set_ methods but set_控件赋值, where the last value wins.
            this._MastColumnList.Add(str_列名称, is_是否显示);
        }

        /// <summary>
        /// 动态设置报表中列名称对应列的宽度，字典类型
        /// </summary>
        /// <param name="str_列名称"></param>
        /// <param name="float_列宽度"></param>
        public void set_显示列的宽度(string str_列名称, float float_列宽度)
        {
            this._ColumnWidthList.Add(str_列名称, float_列宽度);
        }

        /// <summary>
        /// 动态设置报表中控件对应的隐藏或者显示，字典类型
        /// </summary>
        /// <param name="str_控件名称"></param>
        /// <param name="is_是否显示"></param>
        public void set_隐藏或显示控件(string str_控件名称, bool is_是否显示)
        {
            this._MastControlList.Add(str_控件名称, is_是否显示);
        }


        /// <summary>
        /// 动态设置报表中控件的值，字典类型
        /// </summary>
        /// <param name="str_控件名称"></param>
        /// <param name="str_控件值"></param>
        public void set_控件赋值(string str_控件名称, string str_控件值)
        {
            this._StaticFieldTables[str_控件名称] = str_控件值;
        }

        /// <summary>
        /// 动态设置报表中综合文本框控件的值，字典类型
        /// </summary>
        /// <param name="str_控件名称"></param>
        /// <param name="str_控件值"></param>
        public void set_综合文本框值(string str_控件名称, string str_控件值)
        {
            this._MemoBoxTables.Add(str_控件名称, str_控件值);
        }

        /// <summary>
        /// 动态设置报表中列标题，字典类型
        /// </summary>
        /// <param name="str_列名称"></param>
        /// <param name="str_列标题"></param>
        public void set_列标题(string str_列名称, string str_列标题)
        {
            this._ColumnTexts.Add(str_列名称, str_列标题);
        }

        /// <summary>
        ///  调用子报表
        /// </summary>
        /// <param name="frm_SubReport"></param>
        /// <param name="str_子报表名称"></param>
        public bool set_子报表(Frm_PrintBase frm_SubReport, string str_子报表名称)
        {
            try
            {
                // Attaches another form's report object as the content of the named sub-report
                // control. It returns false if lookup or cast throws, for example when no control
                // has that name. The sub-report form should be built with the template-loading
                // constructor so that its report holds a template.
                this._GridppReport.ControlByName(str_子报表名称).AsSubReport.Report = frm_SubReport._GridppReport;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 本系统对打印报表的操作全部基于这个对象进行（只读）
        /// </summary>
        public grproLib.GridppReport GridppReport
        {
            // Exposes the internal report object so callers can change it directly beyond what the
            // set_ methods cover.
            get { return this._GridppReport; }
        }


        /// <summary>
        /// 无参构造函数
        /// </summary>
        public Frm_PrintBase()
        {
            // This constructor loads no template and attaches no report events. Only the overload
            // below does.
            InitializeComponent();
        }

        /// <summary>
        /// Records the mode, loads the template and hooks the two report events that apply every
        /// stored setting. The events are hooked here, before any set_ call, and the stored values
        /// are read only when the events fire.
        /// </summary>
        public Frm_PrintBase(string reportName, string tagName, printType type) : this()
        {
            this._ReportName = reportName;
            this._TagName = tagName;
            this._printType = type;
            // The path is plain concatenation. When the global report path is null the field holds
            // an empty string, so only the file name is passed, resolved against the working
            // directory.
            this._GridppReport.LoadFromFile(this._ReportFilePath + this._ReportName);
            this._GridppReport.Initialize += this.gReport_Initialize;
            this._GridppReport.FetchRecord += this.ReportFetchRecord;
        }

        /// <summary>
        /// 初始化窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Frm_PrintBase_Load(object sender, EventArgs e)
        {
            // Toolbar visibility follows a global right flag rather than the public field's
            // earlier value, so setting Is_显示工具条 before Load has no effect.
            this.Is_显示工具条 = Frame.global_Set.IsHave_表格工具使用权;
            // Binding the report to the viewer here lets the report raise Initialize and
            // FetchRecord, which is where the stored overrides and data reach the template.
            this.grid_view.Report = this._GridppReport;
            this.grid_view.ShowToolbar = this.Is_显示工具条;
            grid_view.Refresh();

            this.Text = this._TagName;
            

            // These fixed dimensions replace the designer's 780 by 438 client size every time the
            // form loads.
            this.Width = 900;
            this.Height = 480;
            if (this._printType == printType.prType_预览_打印)
            {
                this.btn_Ok.Text = "打印 &P";
                this.btn_Cancel.Text = "关闭";
            }
            if (this._printType == printType.prType_预览_不打印)
            {
                this.btn_Ok.Text = "确定 &O";
                this.AcceptButton = this.btn_Ok;
                this.btn_Ok.DialogResult = DialogResult.OK;
            }
            // _IsShowButton is read only here, so callers must set it before the form is shown.
            // Setting it to false hides the whole bottom bar, including the OK and Cancel buttons.
            if (this._IsShowButton == true)
            {
                this.btn_Ok.Select();
                this.btn_Ok.Focus();
            }
            else
            {
                this.panel_Bottom.Visible = false;
            }

            // Direct-print mode hides the form and prints through the OK handler, which closes the
            // form. It then returns before the design-right check, so the design button is never
            // set up in this mode.
            if (this._printType == printType.prType_直接打印)
            {
                this.Visible = false;
                Print();
                this.Close();
                return;
            }

            // With no current operator rights object the flag stays false and the design button
            // stays hidden.
            if (Parameters.biz_Right.os_NowOperatorRights != null)
            {
                _IsHave_设计报表权 = Parameters.biz_Right.os_NowOperatorRights.HaveRight("菜单", "设计报表");
            }
            

            btn_设计报表.Visible = _IsHave_设计报表权;// 窗体显示时根据权限显示「设计报表」按钮
        }

        /// <summary>
        /// 绘制报表
        /// </summary>
        private void gReport_Initialize()
        {
            try
            {
                // The title box shows the configured print company name followed by the report
                // title. The separate company box is blanked so the name does not appear twice.
                // The empty catch lets templates that lack any of these three controls still
                // render.
                this._GridppReport.ControlByName("TagName").AsStaticBox.Text = global_Set.printCompanyName + _TagName;
                this._GridppReport.ControlByName("CompanyName").AsStaticBox.Text = "";
                this._GridppReport.ControlByName("txt_标题").AsStaticBox.Text = _TagName;
            }
            catch
            {
            }
            // Each of the loops below wraps every entry in its own try, so a name missing from the
            // template skips only that entry and the rest are still applied.
            if (this._MastColumnList != null && this._MastColumnList.Count > 0)
            {
                foreach (var item in this._MastColumnList)
                {
                    try
                    {
                        this._GridppReport.ColumnByName(item.Key).Visible = item.Value;
                    }
                    catch
                    {
                    }
                }
            }

            if (this._ColumnWidthList != null && this._ColumnWidthList.Count > 0)
            {
                foreach (var item in this._ColumnWidthList)
                {
                    try
                    {
                        this._GridppReport.ColumnByName(item.Key).Width = item.Value;
                    }
                    catch
                    {
                    }
                }
            }
            if (this._MastControlList != null && this._MastControlList.Count > 0)
            {
                foreach (var item in this._MastControlList)
                {
                    try
                    {
                        this._GridppReport.ControlByName(item.Key).Visible = item.Value;
                    }
                    catch
                    {
                    }
                }
            }
            if (this._StaticFieldTables != null && this._StaticFieldTables.Count > 0)
            {
                foreach (var item in this._StaticFieldTables)
                {
                    try
                    {
                        this._GridppReport.ControlByName(item.Key).AsStaticBox.Text = item.Value;
                    }
                    catch
                    {
                    }
                }
            }
            if (this._MemoBoxTables != null && this._MemoBoxTables.Count > 0)
            {
                foreach (var item in this._MemoBoxTables)
                {
                    try
                    {
                        this._GridppReport.ControlByName(item.Key).AsMemoBox.Text = item.Value;
                    }
                    catch
                    {
                    }
                }
            }
            // Column titles are looked up with ControlByName and set as static boxes, not through
            // ColumnByName. The keys must therefore be the names of the header text controls.
            if (this._ColumnTexts != null && this._ColumnTexts.Count > 0)
            {
                foreach (var item in this._ColumnTexts)
                {
                    try
                    {
                        this._GridppReport.ControlByName(item.Key).AsStaticBox.Text = item.Value;
                    }
                    catch
                    {
                    }
                }
            }

            // Parameters are applied after all control overrides. Set_报表参数值 also blanks the
            // report-level QuerySQL and ConnectionString.
            Set_报表参数值(_ParametersData);
            //避免设计报表无法设计页脚页码，数据库连接问题
            if (this._GridppReport.DetailGrid != null)
            {
                // Clearing the detail grid's own connection and query stops the report from
                // fetching rows itself, so detail rows come only from ReportFetchRecord.
                this._GridppReport.DetailGrid.Recordset.ConnectionString = "";
                this._GridppReport.DetailGrid.Recordset.QuerySQL = "";
            }
        }

        /// <summary>
        /// 绘制父得，子报表的DataTable类型的值
        /// </summary>
        private void ReportFetchRecord()
        {
            // With no stored table or zero rows nothing is pushed, and the report renders without
            // detail records.
            if (this._ReportDetailGridData != null && this._ReportDetailGridData.Rows.Count > 0)
            {
                Utility.FillRecordToReport(this._GridppReport, this._ReportDetailGridData);
            }
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                // The target printer is taken from a static box named txt_打印机名称 in the template
                // when one exists. Otherwise the report keeps its current printer setting.
                this._GridppReport.Printer.PrinterName = this._GridppReport.ControlByName("txt_打印机名称").AsStaticBox.Text;
            }
            catch { }
            // In preview-only mode OK just closes with an OK result. Both other modes print first.
            if (this._printType != printType.prType_预览_不打印)
            {
                this._GridppReport.Print(false);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 打印
        /// </summary>
        private void Print()
        {
            // Routing through PerformClick keeps direct printing on the same path as pressing OK,
            // including the printer lookup and closing the form.
            this.btn_Ok.PerformClick();
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Frm_PrintBase_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the dialog with a Cancel result in every print mode.
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private void btn_设计报表_Click(object sender, EventArgs e)
        {
            // The right is checked again here, so the editor stays closed even if the button is
            // clicked without the right.
            if (!_IsHave_设计报表权)
            {
                return;
            }
            FrmI_EditReport frm = new FrmI_EditReport();
            frm.Text = _TagName;
            string path = this._ReportFilePath + this._ReportName;
            // If the template file is missing, nothing opens and no message is shown.
            if (System.IO.File.Exists(path))
            {
                frm._reportPath = path;
                frm.ShowDialog();
            }
        }


        /// <summary>
        /// 设定报表参数值
        /// </summary>
        /// <param name="datatable"></param>
        public void Set_报表参数值(DataTable datatable)
        {
            // Both report-level data source settings are blanked on every call, even when the
            // table is null.
            this.GridppReport.QuerySQL = "";
            this.GridppReport.ConnectionString = "";

            if (datatable == null)
            {
                return;
            }
            try
            {
                // Each column whose name matches a report parameter gets that column's value from
                // row 0 as a string. For example, a column named 单号 holding 1001 sets parameter 单号
                // to "1001". Columns with no matching parameter (IndexByName returns -1) are
                // skipped. A table with columns but no rows throws at Rows[0], and the catch then
                // skips every remaining assignment.
                for (int i = 0; i < datatable.Columns.Count; i++)
                {
                    if (this.GridppReport.Parameters.IndexByName(datatable.Columns[i].ToString()) != -1)//父报表
                    {
                        this.GridppReport.ParameterByName(datatable.Columns[i].ToString()).Value = datatable.Rows[0][i].ToString();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 设定报表参数值
        /// </summary>
        public void Set_报表参数值(string ParameterByName, string Value)
        {
            this.GridppReport.QuerySQL = "";
            this.GridppReport.ConnectionString = "";
            try
            {
                // An unknown parameter name is ignored silently, and the report is left unchanged
                // apart from the two cleared data source settings.
                if (this.GridppReport.Parameters.IndexByName(ParameterByName) == -1)//父报表
                {
                    return;
                }
                this.GridppReport.ParameterByName(ParameterByName).Value = Value;
            }
            catch { }

        }
    }
}
