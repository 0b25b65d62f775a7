// Stand-in for Frame.DogFunction, the USB dongle (加密锁) API, written from the callers in src/.
// The dongle is a device and this stand-in finds none: it never reports a dongle, so the licence
// check stays in force.
using System.Security.Cryptography;
using System.Text;

namespace Frame
{
    public static class DogFunction
    {
        /// <summary>找到的加密锁个数：总是 0。</summary>
        public static int FindDog()
        {
            return 0;
        }

        /// <summary>打开加密锁：没有锁，false。</summary>
        public static bool OpenDog()
        {
            return false;
        }

        /// <summary>检查加密锁：没有锁，false。</summary>
        public static bool SeeDog()
        {
            return false;
        }

        /// <summary>校验用户 PIN：没有锁，false。</summary>
        public static bool Check_UserPin()
        {
            return false;
        }

        public static void CloseDog()
        {
        }

        /// <summary>加密锁硬件计算的 MD5：没有锁，""。</summary>
        public static string Hard_MD5(int index, string s)
        {
            return "";
        }

        /// <summary>s + key 的 MD5（UTF-8，小写十六进制）。</summary>
        public static string Soft_MD5(string s, string key)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(s + key));
                var sb = new StringBuilder();
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>锁内硬件号检查：没有锁，""（从不为 "ini"）。</summary>
        public static string is_HardNumber_Right()
        {
            return "";
        }

        public static void write_HardNumber()
        {
        }

        public static bool isDllFileOk
        {
            get { return true; }
        }
    }
}
