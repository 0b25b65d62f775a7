using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Frame;
using Xunit;

namespace Common.Tests
{
    /// <summary>Account checks, registration and licence checks (unregistered), and the port writer.</summary>
    public class MiscTests
    {
        // Job 9: the six reconciliation checks against payments, receipts and tickets; supplier 7 and customer 7 share an ID,
        // so a 付款 row must not count for the customer nor a 收款 row for the supplier.
        [Fact]
        public void CheckData_ReconcilesSupplierAndCustomerAccounts()
        {
            Db.Clean("rec_YingSF_Rec", "rec_Piao_In", "rec_Piao_Out", "doc_Customer");
            foreach (object[] r in new[] {
                new object[] { "付款", "全额欠款", 100m }, new object[] { "付款", "现金", 30m }, new object[] { "付款", "供应商预付款", 50m },
                new object[] { "收款", "欠款", 999m }, new object[] { "收款", "现金", 99m }, new object[] { "收款", "顾客预收款", 20m } })
                Db.Exec("insert into rec_YingSF_Rec (单位ID, 收款或付款, 付款方式, 金额) values (7, @p0, @p1, @p2)", r);
            Db.Exec("insert into rec_Piao_In (供应商ID, 欠款额) values (7, 40), (7, 25), (8, 1000)");
            Db.Exec("insert into rec_Piao_Out (顾客ID, 欠款额) values (7, 12), (7, 8), (8, 1000)");
            Db.Exec("insert into doc_Customer (顾客ID, 顾客名称) values (9, '乙'), (7, '甲')");

            decimal s = 0;
            Assert.True(CheckData.Check_应付_By付款记录("7", 80, 10, ref s));
            Assert.Equal(80m, s);
            Assert.False(CheckData.Check_应付_By付款记录("7", 70, 10, ref s));
            Assert.True(CheckData.Check_应付_By票("7", 70, 5, ref s));
            Assert.False(CheckData.Check_应付_By票("7", 65, 5, ref s));
            Assert.Equal(70m, s);
            Assert.True(CheckData.Check_预付("7", 50, ref s));
            Assert.False(CheckData.Check_预付("7", 0, ref s));
            Assert.Equal(50m, s);

            Assert.True(CheckData.Check_应收_By收款记录("7", 901, 1, ref s));
            Assert.False(CheckData.Check_应收_By收款记录("7", 900, 1, ref s));
            Assert.Equal(901m, s);
            Assert.True(CheckData.Check_应收_By票("7", 23, 3, ref s));
            Assert.False(CheckData.Check_应收_By票("7", 20, 3, ref s));
            Assert.True(CheckData.Check_预收("7", 20, ref s));
            Assert.False(CheckData.Check_预收("7", 50, ref s));
            Assert.Equal(20m, s);

            Assert.Equal(new[] { "甲", "乙" }, CheckData.Get_全部顾客().Rows.Cast<System.Data.DataRow>().Select(r => (string)r["顾客名称"]));
        }

        // Job 16: the form shows the user code and the saved code; OK keeps the new code in Settings.ini and answers with a message.
        [Fact]
        public void UseReg_ShowsCodesAndSavesNewCode()
        {
            string ini = global_Set.AppStartPath + "Settings.ini";
            string iniText = File.ReadAllText(ini);
            string oldCode = global_Set.reg_code;
            string shownUse = null, shownReg = null, message = null;
            try
            {
                global_Set.reg_code = "OLD-CODE ";
                Ui.When<Frm_UseReg>(form =>
                {
                    shownUse = Ui.Find<TextBox>(form, "txt_UseCode").Text;
                    shownReg = Ui.Find<TextBox>(form, "txt_RegCode").Text;
                    Ui.Find<TextBox>(form, "txt_RegCode").Text = " NEW-CODE-1 ";
                    Ui.When(m => m.GetType().Name.Contains("MessageBox"), m => { message = MessageText(m); m.Close(); });
                    Ui.Find<DevComponents.DotNetBar.ButtonX>(form, "btn_Ok").PerformClick(); // hidden in the designer: ButtonX clicks anyway
                    if (form.Visible) form.Close();
                });
                using (Frm_UseReg f = new Frm_UseReg()) f.ShowDialog();

                Assert.Equal(Safety.sUseCode(""), shownUse);
                Assert.Equal("OLD-CODE", shownReg);
                Assert.Equal("NEW-CODE-1", global_Set.reg_code);
                Assert.Contains("reg_code=NEW-CODE-1", File.ReadAllText(ini));
                Assert.Contains("DbName=", File.ReadAllText(ini));
                Assert.Equal("保存完成，请重新打开软件来确认是否注册成功。", message);
            }
            finally
            {
                global_Set.reg_code = oldCode;
                File.WriteAllText(ini, iniText);
            }
        }

        // Job 16: without a dongle, no saved code passes (none, or one of the right shape with a wrong check part); the form stays unregistered.
        [Fact]
        public void UseReg_UnregisteredChecksFail()
        {
            string oldCode = global_Set.reg_code, oldType = global_Set.reg_type;
            try
            {
                foreach (string code in new[] { "", "12345-67890-11111-00000000" })
                {
                    global_Set.reg_code = code;
                    using (Frm_UseReg f = new Frm_UseReg())
                    {
                        Assert.True(Safety.checkNumber(f.sUseCode));
                        Assert.False(f.testRegCodeOk());
                        Assert.False(f.test_code());
                        Assert.Equal("未注册", Ui.Find<Label>(f, "lb_Version").Text);
                        Assert.True(Ui.Find<Button>(f, "btn_Ok").Enabled);
                        Assert.Equal(oldType, global_Set.reg_type);
                    }
                }
            }
            finally
            {
                global_Set.reg_code = oldCode;
                global_Set.reg_type = oldType;
            }
        }

        // Job 16: the trial count: 30 less the sale tickets (never below 0); 0 once 30 purchase tickets, over 200 purchase lines or over 800 sale lines.
        [Fact]
        public void UseReg_InstallDateCountsTickets()
        {
            using (Frm_UseReg f = new Frm_UseReg())
            {
                Db.Clean("rec_Piao_In", "rec_Zhang_In", "rec_Piao_Out", "rec_Zhang_Out");
                Assert.Equal(30, f.testInstallDateOk());
                Db.Exec("insert into rec_Piao_In (票号) select 'P' from generate_series(1, 29)");
                Db.Exec("insert into rec_Piao_Out (票号) select 'S' from generate_series(1, 5)");
                Assert.Equal(25, f.testInstallDateOk());
                Db.Exec("insert into rec_Piao_In (票号) values ('P30')");
                Assert.Equal(0, f.testInstallDateOk());

                Db.Clean("rec_Piao_In");
                Db.Exec("insert into rec_Zhang_In (入库票ID) select 0 from generate_series(1, 201)");
                Assert.Equal(0, f.testInstallDateOk());
                Db.Clean("rec_Zhang_In");
                Db.Exec("insert into rec_Zhang_Out (销售票ID) select 0 from generate_series(1, 800)");
                Assert.Equal(25, f.testInstallDateOk());
                Db.Exec("insert into rec_Zhang_Out (销售票ID) values (0)");
                Assert.Equal(0, f.testInstallDateOk());

                Db.Clean("rec_Zhang_Out");
                Db.Exec("insert into rec_Piao_Out (票号) select 'S' from generate_series(1, 30)");
                Assert.Equal(0, f.testInstallDateOk());
            }
        }

        // Job 16: get_下载来源 reads Documents\local.cdf beside the program: missing, empty, source=....
        [Fact]
        public void UseReg_DownloadSourceFromLocalFile()
        {
            string dir = Path.Combine(global_Set.AppStartPath, "Documents");
            bool made = !Directory.Exists(dir);
            string file = Path.Combine(dir, "local.cdf");
            try
            {
                using (Frm_UseReg f = new Frm_UseReg())
                {
                    if (File.Exists(file)) File.Delete(file);
                    Assert.Equal("*fileNoExist", f.get_下载来源());
                    Directory.CreateDirectory(dir);
                    File.WriteAllText(file, " \r\n");
                    Assert.Equal("*contentErr", f.get_下载来源());
                    File.WriteAllText(file, "source=网站A\r\n", Encoding.UTF8);
                    Assert.Equal("网站A", f.get_下载来源());
                }
            }
            finally
            {
                if (File.Exists(file)) File.Delete(file);
                if (made && Directory.Exists(dir)) Directory.Delete(dir);
            }
        }

        // Job 17: the licence check fails unregistered (no codes, or codes that do not decrypt, and no dongle);
        // getNow_RRQQ never gives a time before now.
        [Fact]
        public void TestSomething_LicenceUnregisteredAndNow()
        {
            string u = testSomething.uuu, r = testSomething.rrr;
            try
            {
                Assert.False(testSomething.dai_ma_right());
                testSomething.uuu = "MTIzNDU2Nzg5MA==";
                testSomething.rrr = "not a code";
                Assert.False(testSomething.dai_ma_right());
            }
            finally
            {
                testSomething.uuu = u;
                testSomething.rrr = r;
            }
            DateTime before = DateTime.Now;
            DateTime now = testSomething.getNow_RRQQ();
            Assert.InRange(now, before, DateTime.Now);
        }

        // Job 18: through the kernel32 replacement, a file standing for the port receives a string and then bytes.
        [Fact]
        public void LptControl_WritesStringAndBytesToPort()
        {
            string port = Path.Combine(Path.GetTempPath(), "lpt_misc_" + Guid.NewGuid().ToString("N"));
            File.WriteAllBytes(port, new byte[0]);
            try
            {
                LPTControl lpt = new LPTControl();
                Assert.False(lpt.Write("x"));   // handle 0 before Open is no port
                Assert.True(lpt.Open(port));
                Assert.True(lpt.Write("小票 No.1\n"));
                Assert.True(lpt.Write(new byte[] { 0x1B, 0x40, 0x0A }));
                Assert.True(lpt.Close());
                byte[] expected = Encoding.Default.GetBytes("小票 No.1\n").Concat(new byte[] { 0x1B, 0x40, 0x0A }).ToArray();
                Assert.Equal(expected, File.ReadAllBytes(port));
            }
            finally
            {
                File.Delete(port);
            }
        }

        // Job 18: opening a port that does not exist fails, and writing then throws "端口未打开!".
        [Fact]
        public void LptControl_WriteAfterFailedOpenThrows()
        {
            LPTControl lpt = new LPTControl();
            Assert.False(lpt.Open(Path.Combine(Path.GetTempPath(), "no_such_dir_misc", "LPT1")));
            Assert.Equal("端口未打开!", Assert.Throws<Exception>(() => lpt.Write("x")).Message);
            Assert.Equal("端口未打开!", Assert.Throws<Exception>(() => lpt.Write(new byte[] { 1 })).Message);
        }

        /// <summary>The text of Mono's message box form (drawn, not a control).</summary>
        private static string MessageText(Form box)
        {
            FieldInfo f = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return f == null ? box.Text : (string)f.GetValue(box);
        }
    }
}
