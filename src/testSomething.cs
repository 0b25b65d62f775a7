/*
 * Checks licensing and guards the current date. dai_ma_right decrypts the static strings uuu and
 * rrr with Frame.SymmetryCrypt and compares a field of one with a number derived from a field of
 * the other. A mismatch or any failure falls back to a hardware dongle check through
 * Frame.DogFunction. getNow_RRQQ never returns a time earlier than the system folder's creation
 * time or a registry install date.
 */
using System;

namespace Common
{
    public static class testSomething
    {
        public static string uuu = "";
        public static string rrr = "";

        public static bool _testHenHao=true;
        public static bool _tested = false;

        public static bool dai_ma_right()
        {
            try
            {
                Frame.SymmetryCrypt md5Hash = new Frame.SymmetryCrypt("test");
                string tt = md5Hash.DecryptString(uuu);
                string xx = md5Hash.DecryptString(rrr);

                string[] aa = tt.Split('-');
                string[] bb = xx.Split('-');
                // The third '-'-separated field of the first string is parsed, XORed with a fixed
                // constant and offset by Frame.safeSetting.xor_add to seed Random.
                int cc = Convert.ToInt32(aa[2])^667981;

                cc += Frame.safeSetting.xor_add;
                Random rd = new Random(cc);
                // A Random with a fixed seed repeats its sequence, so the second string's third
                // field must equal the first five-digit draw; otherwise the dongle check decides.
                return bb[2] == rd.Next(10000, 99999).ToString() ? true:!gou_cuo_wu();
            }
            catch
            {
                // Decryption, split or parse failures also fall through to the dongle check.
                return !gou_cuo_wu();
            }
        }
        /// <summary>
        /// True means failure: no dongle, failed open or PIN, differing hardware and software MD5
        /// of the same input, or an exception.
        /// </summary>
        private static bool gou_cuo_wu()
        {
            try
            {
                if(Frame.DogFunction.FindDog()<1)
                    return true;
                if (!Frame.DogFunction.OpenDog())
                    return true;
                if (!Frame.DogFunction.Check_UserPin())
                {
                    Frame.DogFunction.CloseDog();
                    return true;
                }

                string mm_1 = Frame.DogFunction.Hard_MD5(1, "abcdefg");
                string mm_2 = Frame.DogFunction.Soft_MD5("abcdefg","dialogClose");
                Frame.DogFunction.CloseDog();
                if (mm_1 != mm_2)
                    return true;
                else
                    return false;
            }
            catch
            {
                return true;
            }
        }
        public static DateTime getNow_RRQQ()
        {
            DateTime xdt=getXXTT_RRQQ();
            // Taking the later time means that setting the clock back before that date still
            // yields that date.
            return (xdt>DateTime.Now)? xdt:DateTime.Now;
        }
        private static DateTime getXXTT_RRQQ()
        {
            string wwwFolder = Environment.GetFolderPath(Environment.SpecialFolder.System);
            if (wwwFolder.Length < 3) wwwFolder = Environment.SystemDirectory;
            if (wwwFolder.Length < 3) wwwFolder = @"C:\Windows";
            if (System.IO.Directory.Exists(wwwFolder))
            {
                System.IO.DirectoryInfo xDir = new System.IO.DirectoryInfo(wwwFolder);
                DateTime xrrqq = xDir.CreationTime;
                return xDir.CreationTime;
            }
            else
            {
                // InstallDate is read as seconds after 1970-01-01 08:00 local time; a year before
                // 2000 is replaced by now.
                int xInstall_Date = Frame.CommonX.LoadRegInt("InstallDate");
                DateTime x1_1_1970 = DateTime.Parse("1970-1-1 8:0:0");
                DateTime xrrqq = x1_1_1970.AddSeconds(xInstall_Date);
                if (xrrqq.Year < 2000) xrrqq = DateTime.Now;
                return xrrqq;
            }
        }
    }
}
