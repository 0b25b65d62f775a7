/*
 * Sends text or raw bytes to a port such as LPT1 or COM1 through the Win32 CreateFile, WriteFile
 * and CloseHandle calls. One instance holds one handle: Open must succeed before either Write
 * overload is used, and Close releases that handle afterwards.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Common
{
    public class LPTControl
    {
        //创建文件句柄  
        [DllImport("kernel32.dll", EntryPoint = "CreateFile")]
        private static extern int CreateFile(string lpFileName, uint dwDesiredAccess, int dwShareMode, int lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, int hTemplateFile);

        //写入数据
        [DllImport("kernel32.dll", EntryPoint = "WriteFile")]
        private static extern bool WriteFile(int hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, ref int lpNumberOfBytesWritten, ref OVERLAPPED lpOverlapped);

        // 关闭文件句柄  
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
        private static extern bool CloseHandle(int hObject);

        /// <summary>
        /// Matches the Win32 OVERLAPPED layout; a zeroed instance is passed because the port is not
        /// opened with the overlapped flag.
        /// </summary>
        private struct OVERLAPPED
        {
            private int Internal;
            private int InternalHigh;
            private int Offset;
            private int OffSetHigh;
            private int hEvent;
        }

        /// <summary>
        /// Holds the handle returned by CreateFile; -1 means the open failed, and both Write
        /// overloads refuse it.
        /// </summary>
        private int iHandle = new int(); 

        /// <summary>   
        /// 构造函数     
        /// </summary>   
        public LPTControl()
        {

        }
       

        /// <summary>   
        /// 打开指定的端口     
        /// </summary>   
        /// <param name="PortName">端口名称,如LPT1 或者 COM1</param>
        public bool Open(string PortName)
        {
            // 0x40000000 is GENERIC_WRITE, share mode 0 gives exclusive access, and 0x03 is
            // OPEN_EXISTING, so the port is opened write-only and never created.
            iHandle = CreateFile(PortName, 0x40000000, 0, 0, 0x03, 0, 0);
            if (iHandle != -1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 打印字符串
        /// </summary>
        /// <param name="Mystring">要打印的字符串</param>
        /// <returns>为真的话标示打印成功</returns>
        public bool Write(string Mystring)
        {
            if (iHandle != -1)
            {
                int iTemp = new int();
                OVERLAPPED o = new OVERLAPPED();
                // Encoding.Default follows the platform and system settings, so characters it
                // cannot represent may not reach the printer as written.
                byte[] somebyte = System.Text.Encoding.Default.GetBytes(Mystring);
                // The result is WriteFile's own success flag; the byte count it stores in iTemp is
                // not checked.
                return WriteFile(iHandle, somebyte, somebyte.Length, ref iTemp, ref o);
            }
            else
            {
                // Writing after a failed Open throws instead of returning false.
                throw (new Exception("端口未打开!"));
            }
            
        }

        /// <summary>
        /// 打印字节数组   
        /// </summary>
        /// <param name="mybyte">字节数组</param>
        /// <returns>打印成功为真</returns>
        public bool Write(byte[] mybyte)
        {
            if (iHandle != -1)
            {
                int iTemp = new int();
                OVERLAPPED o = new OVERLAPPED();
                return WriteFile(iHandle, mybyte, mybyte.Length, ref iTemp, ref o);
            }
            else
            {
                throw (new Exception("端口未打开!"));
            }
        }

        /// <summary>
        /// 关闭端口
        /// </summary>
        /// <returns>关闭则为真,失败则为假</returns>
        public bool Close()
        {
            // The stored handle is passed as is and keeps its value after closing.
            return CloseHandle(iHandle);
        }
    }
}
