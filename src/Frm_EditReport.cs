/*
 * Lets the user pick a report template from the list and either open it in a modal editor or
 * overwrite it with the copy kept in the backup subfolder of global_Set.ReportPath. Each list
 * entry maps to one .grf file name. The two click handlers hold parallel switch statements that
 * must stay in step with each other and with the list items filled in by the designer. Both
 * handlers first call GetCurrentItemText, which treats an empty string as nothing usable selected
 * and stops the action. Restoring goes through ReplaceFile, which reports failure as a message
 * string instead of throwing.
 */
using System;
using System.Windows.Forms;
using Frame;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;
using System.IO;

namespace Common
{
    public partial class Frm_EditReport : FrmBaseFrame
    {
        public Frm_EditReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When the edition setting equals enum_发布版本.简版, removes the 销售单(A4纸批发) and 调库单 entries, so
        /// those templates cannot be edited or restored. The loop runs from the last index down so
        /// that RemoveAt does not shift entries not yet visited.
        /// </summary>
        private void Frm_EditReport_Load(object sender, EventArgs e)
        {
            if (global_Set.sVer_发布版本 == enum_发布版本.简版)
            {
                for (int i = listBox1.Items.Count - 1; i >= 0; i--)
                {
                    if (listBox1.Items[i] == (object)"销售单(A4纸批发)" || listBox1.Items[i] == (object)"调库单")
                    {
                        listBox1.Items.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the selected entry's text, or an empty string after a prompt when nothing is
        /// selected. The designer list also holds three blank entries; picking one also yields an
        /// empty string, so callers return without showing the prompt.
        /// </summary>
        private string GetCurrentItemText()
        {
            if (listBox1.SelectedIndex < 0)
            {
                MessageBox.Show("请选择报表模板");
                return "";
            } 
            return listBox1.Items[listBox1.SelectedIndex].ToString();
        }
        private void btn_编辑报表_Click(object sender, EventArgs e)
        {
            string str = GetCurrentItemText();
            if (str == "")
            {
                return;
            }
            FrmI_EditReport frm = new FrmI_EditReport();
           
            // Maps the list text to a window title and a .grf file under global_Set.ReportPath.
            // The case labels must match the list items exactly, and a new template needs a case
            // here and in the restore handler.
            switch (str)
            {
                case "采购单":
                    frm.Text = "修改采购单报表";
                    frm._reportPath = global_Set.ReportPath + "\\storage_In_report.grf";
                    break;
                case "销售单(A4纸)":
                    frm.Text = "修改销售单报表";
                    frm._reportPath = global_Set.ReportPath + "\\sell_report.grf";
                    break;
                case "销售单(A4纸批发)":
                    frm.Text = "修改销售单报表";
                    frm._reportPath = global_Set.ReportPath + "\\sell_report_p.grf";
                    break;
                case "销售单(纸宽80mm)":
                    frm.Text = "修改销售单80mm报表";
                    frm._reportPath = global_Set.ReportPath + "\\sell_report80mm.grf";
                    break;
                case "销售单(纸宽58mm)":
                    frm.Text = "修改销售单58mm报表";
                    frm._reportPath = global_Set.ReportPath + "\\sell_report58mm.grf";
                    break;
                case "调库单":
                    frm.Text = "修改调库单报表";
                    frm._reportPath = global_Set.ReportPath + "\\transfer_report.grf";
                    break;
                case "库存调整单":
                    frm.Text = "修改库存调整单报表";
                    frm._reportPath = global_Set.ReportPath + "\\库存调整单.grf";
                    break;
                case "付款单":
                    frm.Text = "修改付款单报表";
                    frm._reportPath = global_Set.ReportPath + "\\应付_付款单.grf";
                    break;
                case "商品价签":
                    frm.Text = "修改商品价签报表";
                    frm._reportPath = global_Set.ReportPath + "\\商品价签.grf";
                    break;
                default:
                    MessageBox.Show("请选择报表模板");
                    return;
            }
            // The editor is shown modally, so Dispose runs only after the user closes it; a form
            // shown with ShowDialog is not disposed on close by itself.
            frm.ShowDialog(); 
            frm.Dispose();
        }

        private void btn_恢复默认报表_Click(object sender, EventArgs e)
        {
            string str = GetCurrentItemText();
            if (str == "")
            {
                return;
            }
            // Asks for confirmation because the restore overwrites the current template along with
            // any edits made to it.
            DialogResult result1 = MessageBox.Show("对 " + str + " 所做的修改将被恢复,确认恢复么?", "恢复报表", MessageBoxButtons.OKCancel);
            if (result1 != DialogResult.OK)
            {
                return;
            }

            string srcfile = "";
            string dstfile = "";
            // The source is the same file name in the backup subfolder, and the destination is the
            // live file the editor opens. For 采购单, ReportPath\backup\storage_In_report.grf is
            // copied over ReportPath\storage_In_report.grf.
            switch (str)
            {
                case "采购单":
                    srcfile = global_Set.ReportPath+"\\backup\\storage_In_report.grf";
                    dstfile = global_Set.ReportPath + "\\storage_In_report.grf";
                    break;
                case "销售单(A4纸)":
                    srcfile = global_Set.ReportPath + "\\backup\\sell_report.grf";
                    dstfile = global_Set.ReportPath + "\\sell_report.grf";
                    break;
                case "销售单(A4纸批发)":
                    srcfile = global_Set.ReportPath + "\\backup\\sell_report_p.grf";
                    dstfile = global_Set.ReportPath + "\\sell_report_p.grf";
                    break;
                case "销售单(纸宽80mm)":
                    srcfile = global_Set.ReportPath + "\\backup\\sell_report80mm.grf";
                    dstfile = global_Set.ReportPath + "\\sell_report80mm.grf";
                    break;
                case "销售单(纸宽58mm)":
                    srcfile = global_Set.ReportPath + "\\backup\\sell_report58mm.grf";
                    dstfile = global_Set.ReportPath + "\\sell_report58mm.grf";
                    break;
                case "调库单":
                    srcfile = global_Set.ReportPath + "\\backup\\transfer_report.grf";
                    dstfile = global_Set.ReportPath + "\\transfer_report.grf";
                    break;
                case "库存调整单":
                    srcfile = global_Set.ReportPath + "\\backup\\库存调整单.grf";
                    dstfile = global_Set.ReportPath + "\\库存调整单.grf";
                    break;
                case "付款单":
                    srcfile = global_Set.ReportPath + "\\backup\\应付_付款单.grf";
                    dstfile = global_Set.ReportPath + "\\应付_付款单.grf";
                    break;
                case "商品价签":
                    srcfile = global_Set.ReportPath + "\\backup\\商品价签.grf";
                    dstfile = global_Set.ReportPath + "\\商品价签.grf";
                    break;
                default:
                    MessageBox.Show("请选择报表模板");
                    break;
            }
            string error = ReplaceFile(srcfile, dstfile);
            if (error == "")
            {
                MessageBox.Show("恢复报表成功");
            }
            else
            {
                MessageBox.Show(error);
            }
        }

        /// <summary>
        /// Copies SourceFilePath over DestFilePath and returns an empty string on success, or a
        /// message when the source is missing or any file operation throws. The destination is
        /// deleted first because File.Copy without an overwrite flag throws if the target exists;
        /// File.Delete does not throw when the file is absent.
        /// </summary>
        string ReplaceFile(string SourceFilePath, string DestFilePath)
        {
            string error = "";
            try
            {
                if (File.Exists(SourceFilePath))
                {
                    File.Delete(DestFilePath);
                    File.Copy(SourceFilePath, DestFilePath);
                }
                else
                {
                    error = "系统默认报表未找到:" + SourceFilePath;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            return error;
        }

        private void panel_Main_Click(object sender, EventArgs e)
        {

        }
    }
}
