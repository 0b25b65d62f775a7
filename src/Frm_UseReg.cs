/*
 * Runs the registration dialog and decides whether the program counts as registered. The
 * constructor gets the user number from Safety.sUseCode, and Load shows it (with
 * kankan_Code._ErrCode appended) next to the stored global_Set.reg_code. testRegCodeOk accepts
 * either a detected lock or a code that passes checkNumber, testRegist and SeeCode in turn. On
 * success it records global_Set.reg_type and calls set_界面注册成功 to switch the controls. btn_Ok only
 * saves the entered code, and the check happens on the next start.
 */
using System;
using System.IO;
using Frame;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using Parameters;
using System.Security;

namespace Common
{
    public partial class Frm_UseReg : Office2007Form
    {
        /// <summary>
        /// SeeCode splits this on '-' and parses its first part as an int. checkNumber must accept
        /// it before any code check runs.
        /// </summary>
        public string sUseCode = "";

        public Frm_UseReg()
        {
            InitializeComponent();

            sUseCode = Safety.sUseCode("");


        }

        private void Frm_UseReg_Load(object sender, EventArgs e)
        {
            txt_UseCode.Text = this.sUseCode.Trim() + kankan_Code._ErrCode;
            txt_RegCode.Text = global_Set.reg_code.Trim();

        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // The code is stored without validation, so anything typed is persisted by
            // SaveAll_LocalSetting and judged only when testRegCodeOk runs again.
            global_Set.reg_code  = this.txt_RegCode.Text.Trim();
            global_Set.SaveAll_LocalSetting();
            MessageBox.Show("保存完成，请重新打开软件来确认是否注册成功。");
            this.Close();
        }

        /// <summary>
        /// Greys out and locks the code box, disables OK, and hides the link and note. reg_type
        /// then picks the status: "dog" and "local_net" show lb_加密锁ok (the latter with network
        /// text), "code" shows the user-number panel, and any other value leaves both untouched.
        /// </summary>
        public void set_界面注册成功()
        {
            lb_Version.Text = "正式版";
            this.txt_RegCode.ReadOnly = true;
            this.txt_RegCode.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            panel_RegNo.Visible = false;
            btn_Ok.Enabled = false;
            lb_Link.Visible = false;
            lb_注册说明.Visible = false;
            if (global_Set.reg_type == "dog")
            {
                lb_加密锁ok.Visible = true;
                panel_用户名注册码.Visible = false;
            }
            if (global_Set.reg_type == "code")
            {
                lb_加密锁ok.Visible = false;
                panel_用户名注册码.Visible = true;
            }
            if (global_Set.reg_type == "local_net")
            {
                lb_加密锁ok.Visible = true;
                panel_用户名注册码.Visible = false;
                lb_加密锁ok.Text = "网络验证服务器正版注册成功，您的软件可以长期使用！";
            }
        }
        /// <summary>
        /// Returns the contents of Documents\local.cdf under AppStartPath with every "source="
        /// removed, so a file holding "source=abc" gives "abc". Failures come back as strings
        /// starting with '*': a missing file, nothing left after trimming, or any read exception.
        /// </summary>
        public string  get_下载来源()
        {
            //*fileNoExist = 文件不存在
            //*contentErr = 文件内容不正确
            string file1 = global_Set.AppStartPath + "Documents\\local.cdf";

            if (File.Exists(file1) == false)
            {
                return "*fileNoExist";
            }
            string s1 = "";
            try
            {
                MyFile_Read f1 = new MyFile_Read(file1);
                s1 = f1.ReadAll().Trim();
                s1 = s1.Replace("source=", "");
                f1.Close();
                if (s1.Length < 1)
                {
                    s1 = "*contentErr";
                }

            }
            catch
            {
                return "*Exception";
            }
            return s1;
        }

        /// <summary>
        /// The DLL check comes first, and its failure is logged and returns false. With a lock
        /// present the hardware number is written when is_HardNumber_Right reports "ini". Otherwise
        /// the three code checks must all pass. Any exception yields false.
        /// </summary>
        public bool testRegCodeOk()
        {
            try
            {
                if (DogFunction.isDllFileOk == false)
                {
                    SaveLog.Write_App("DLL文件不正确", true);
                    return false;
                }
                //验证加密锁
                if (DogFunction.SeeDog())
                {
                    global_Set.reg_type = "dog";
                    if (DogFunction.is_HardNumber_Right() == "ini")
                    {
                        DogFunction.write_HardNumber();
                    }
                    set_界面注册成功();
                    return true;
                }
                else
                {
                    if (Safety.checkNumber(sUseCode) == false)
                    {
                        return false;
                    }
                    if (testRegist(global_Set.reg_code) == false) //转换算法加注册码判断
                    {
                        return false;
                    }
                    if (SeeCode(global_Set.reg_code) == false)
                    {
                        return false;
                    }
                    global_Set.reg_type = "code";
                    set_界面注册成功();

                    return true;
                }

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the same three code checks as testRegCodeOk, but leaves the lock, reg_type and the
        /// form alone.
        /// </summary>
        public bool test_code()
        {
            if (Safety.checkNumber(sUseCode) == false)
            {
                return false;
            }
            if (testRegist(global_Set.reg_code) == false) //转换算法加注册码判断
            {
                return false;
            }
            if (SeeCode(global_Set.reg_code) == false)
            {
                return false;
            }
            return true;
        }

        //普通标准码
        public bool testRegist(string regCode)
        {
            // Needs at least four '-'-separated parts, because fewer throws and is caught as
            // false. Parts one to three are joined and cut to 30 characters, and ChkHexCode of
            // that must equal part four exactly. Parts after the fourth are ignored.
            regCode = regCode.Trim();

            try
            {
                string[] tempStrs = regCode.Split('-');
                string tempStr = tempStrs[0] + tempStrs[1] + tempStrs[2];
                if (tempStr.Length > 30)
                {
                    tempStr = tempStr.Substring(0, 30);
                }
                string rightRegCode = CommonX.ChkHexCode(tempStr);
                //转换算法加注册码判断

                if ((rightRegCode == tempStrs[3]))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Yields 0 to 30. It returns 0 once db_Piao_In's count reaches 30, its lines exceed 200,
        /// or db_Piao_Out's lines exceed 800. Otherwise it returns 30 minus db_Piao_Out's count, so
        /// a count of 12 gives 18, and 35 is floored to 0.
        /// </summary>
        public int testInstallDateOk()
        {
            db_Piao_In p1 = new db_Piao_In();
            int i1 = 30 - p1.GetCount();

            if (i1 < 0) { i1 = 0; }
            if (i1 == 0)
            {
                return 0;
            } //用光了30次则不用再没必要检查其他的了

            i1 = p1.GetCountLines();
            if (i1 > 200)
            {
                return 0;
            }

            db_Piao_Out  p2 = new db_Piao_Out();
            i1 = p2.GetCountLines();
            if (i1 > 800)
            {
                return 0;
            }


            i1 = 30 - p2.GetCount();

            if (i1 < 0) { i1 = 0; }
            return i1;
        }

        public bool SeeCode(string regCode)
        {
            //10000-99999之间的随机数
            try
            {
                string[] tempStrs = sUseCode.Split('-');
                string[] regCodes = regCode.Split('-');
                // A non-numeric or out-of-range first part throws and ends as false.
                int n1 = Convert.ToInt32(tempStrs[0]) ^ 964632;
                n1 += safeSetting.xor_add;
                // The result relies on System.Random giving the same sequence for the same seed.
                // Next's upper bound is exclusive, so the expected first part runs from 10000 to
                // 99998.
                System.Random ra = new Random(n1);

                if (regCodes[0] == ra.Next(10000, 99999).ToString())
                {
                    return true;
                }

                return false;
            }
            catch
            {
                return false;

            }
        }
         
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // If the default handler throws, the retry through IEXPLORE.EXE runs outside any
                // try, so its exception reaches the caller.
                System.Diagnostics.Process.Start("http://www.regsite.example");
            }
            catch
            {
                System.Diagnostics.Process.Start("IEXPLORE.EXE", "http://www.regsite.example");
            }
        }

        private void Frm_UseReg_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }
    }
}
