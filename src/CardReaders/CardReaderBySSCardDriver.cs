/*
 * Wraps three SSCardDriver.dll exports that read an unclassified social security card record, an
 * ID card and QR code data. Each returns the native code and passes the text back as an out
 * string. The two IntPtr-based calls allocate a 1024-byte unmanaged buffer per call, free it in
 * finally and log the result; ReadSFZ uses a StringBuilder and logs nothing. If the native call
 * itself throws, -1 is returned with the exception text in place of data.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DordaVik.CardReaders
{
    /// <summary>
    /// 社保卡阅读器
    /// </summary>
    class CardReaderBySSCardDriver
    {
        //霍尼韦尔 Z300
        [DllImport("SSCardDriver.dll", EntryPoint = "iReadCardUnclassifiedBas", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int ReadCardUnclassifiedBas(int iType, IntPtr pOutInfo);
        //OCR读取身份证
        [DllImport("SSCardDriver.dll", EntryPoint = "iReadSFZ", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern int ReadSFZ(StringBuilder pOutBuff);
        //获取二维码信息，经过医保支付平台认证的设备才能调用此功能
        [DllImport("SSCardDriver.dll", EntryPoint = "iGetQRBase", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern int GetQRBase(int TimeOut, IntPtr pOutInfo);

        public int ReadCardUnclassifiedBas(int iType, out string basInfo)
        {
            basInfo = "";
            int ret = -1;
            // The buffer size is not passed to the DLL. Both branches copy the buffer, so callers
            // must rely on the return code to tell card data from error text.
            IntPtr outInfoPtr = Marshal.AllocHGlobal(1024);  // 用于存储读基本信息

            try
            {
                ret = ReadCardUnclassifiedBas(iType, outInfoPtr);
                if (ret == 0)
                {
                    basInfo = Marshal.PtrToStringAnsi(outInfoPtr);

                }
                else
                {
                    basInfo = Marshal.PtrToStringAnsi(outInfoPtr);
                }
                return ret;
            }
            catch (Exception ex)
            {
                basInfo = "ReadCardUnclassifiedBas异常:" + ex.Message;
                return ret;
            }
            finally
            {
                Variables.Global.writeLog("读社保卡", "", basInfo);
                Marshal.FreeHGlobal(outInfoPtr);
            }
        }


        public int ReadSFZ(out string OutBuff)
        {
            OutBuff = "";
            int ret = -1;
            try
            {
                StringBuilder pOutBuff = new StringBuilder(1024);
                // No length argument reaches the native function, so the StringBuilder's 1024
                // capacity is all the room it gets.
                ret = ReadSFZ(pOutBuff);
                OutBuff = pOutBuff.ToString();
                return ret;
            }
            catch (Exception ex)
            {
                OutBuff = "ReadSFZ 异常:" + ex.Message;
                return ret;
            }
        }

        /// <summary>
        /// 获取二维码信息，经过医保支付平台认证的设备才能调用此功能
        /// </summary>
        /// <param name="TimeOut"></param>
        /// <param name="basInfo"></param>
        /// <returns></returns>
        public int GetQRBase(int TimeOut, out string basInfo)
        {
            basInfo = "";
            int ret = -1;
            IntPtr outInfoPtr = Marshal.AllocHGlobal(1024);  // 用于存储读基本信息

            try
            {
                // TimeOut is passed through unchanged, and the result is logged under the same
                // "读社保卡" label as the card read.
                ret = GetQRBase(TimeOut, outInfoPtr);
                if (ret == 0)
                {
                    basInfo = Marshal.PtrToStringAnsi(outInfoPtr);

                }
                else
                {
                    basInfo = Marshal.PtrToStringAnsi(outInfoPtr);
                }
                return ret;
            }
            catch (Exception ex)
            {
                basInfo = "GetQRBase:" + ex.Message;
                return ret;
            }
            finally
            {
                Variables.Global.writeLog("读社保卡", "", basInfo);
                Marshal.FreeHGlobal(outInfoPtr);
            }
        }
    }
}
