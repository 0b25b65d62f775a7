using System;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.Win32;

namespace Frame
{
    /// <summary>An exception whose message is for the user (thrown inside transactions).</summary>
    public class NoSendMessageException : Exception
    {
        public NoSendMessageException(string message) : base(message)
        {
        }
    }

    /// <summary>Reads a text file (UTF-8, or the encoding its byte order mark names).</summary>
    public class MyFile_Read
    {
        private readonly StreamReader _reader;

        public MyFile_Read(string path)
        {
            _reader = new StreamReader(path, Encoding.UTF8, true);
        }

        public string ReadAll()
        {
            return _reader.ReadToEnd();
        }

        public void Close()
        {
            _reader.Dispose();
        }
    }

    /// <summary>程序日志: AppStartPath + "log.txt".</summary>
    public static class SaveLog
    {
        private static readonly object _lock = new object();

        /// <summary>Appends a timestamped line; isError marks it as an error. Never throws.</summary>
        public static void Write_App(string message, bool isError)
        {
            try
            {
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + (isError ? " [错误] " : " ") + message + Environment.NewLine;
                lock (_lock)
                {
                    File.AppendAllText(global_Set.AppStartPath + "log.txt", line, new UTF8Encoding(false));
                }
            }
            catch
            {
            }
        }
    }

    public static class biz_Enum
    {
        /// <summary>The value of enumType named name (Enum.Parse; throws when there is none).</summary>
        public static object GetType(Type enumType, string name)
        {
            return Enum.Parse(enumType, name);
        }
    }

    public static class CommonX
    {
        private const string RegKey = @"Software\Retail";

        /// <summary>Calls target's public parameterless method methodName when it has one.</summary>
        public static void RunMethod(object target, string methodName)
        {
            if (target == null) return;
            MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
            if (m != null) m.Invoke(target, null);
        }

        /// <summary>Integer value name under HKEY_CURRENT_USER\Software\Retail; 0 when absent or not a number.</summary>
        public static int LoadRegInt(string name)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegKey))
                {
                    object v = key == null ? null : key.GetValue(name);
                    return v == null ? 0 : Convert.ToInt32(v);
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>Check code of s: CRC-32 of its UTF-8 bytes as 8 upper-case hex digits.</summary>
        public static string ChkHexCode(string s)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(s ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return (~crc).ToString("X8");
        }
    }
}
