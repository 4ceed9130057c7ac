/*
 * Wraps two SSSE32.dll exports: one opens the reader port by device name, and the other reads a
 * social security card's face text. The two calls share no state. Each one marshals its own
 * unmanaged memory, frees it in finally and logs the outcome through Global.writeLog. Each returns
 * the native code, or -1 if the native call threw.
 */
using System;
using System.Runtime.InteropServices;

namespace DordaVik.CardReaders
{
    internal class CardReaderByHdEmb
    {
        //打开端口
        [DllImport("SSSE32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern int ICC_Reader_Open(IntPtr pDevName);

        //读取社保卡卡面文本信息
        [DllImport("SSSE32.dll", EntryPoint = "iReadCardBas", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern int ReadCardBas(int iType, IntPtr pOutInfo);
        /// <summary>
        /// 打开端口
        /// </summary>
        /// <param name="devName"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public int ICC_Reader_Open(string devName, out string error)
        {
            error = "";
            int ret = -1;

            // StringToHGlobalAnsi makes a null-terminated ANSI copy; the failure message reads it
            // back, so it shows the device name as the DLL received it.
            IntPtr pDevNamePtr = Marshal.StringToHGlobalAnsi(devName);

            try
            {
                ret = ICC_Reader_Open(pDevNamePtr);
                if (ret == 0)
                {
                    error = "端口打开成功";
                }
                else
                {
                    error = Marshal.PtrToStringAnsi(pDevNamePtr) + "端口打开失败";
                }
                return ret;
            }
            catch (Exception ex)
            {
                error = "打开端口异常:" + ex.Message;
                return ret;
            }
            finally
            {
                Variables.Global.writeLog("打开端口", devName, error);
                Marshal.FreeHGlobal(pDevNamePtr);
            }
        }
        /// <summary>
        /// 读取社保卡卡面文本信息
        /// </summary>
        /// <param name="iType"></param>
        /// <param name="basInfo"></param>
        /// <returns></returns>
        public int ReadCardBas(int iType, out string basInfo)
        {
            basInfo = "";
            int ret = -1;

            // 1024 bytes are reserved, but no length is passed to the DLL. Both branches copy the
            // buffer, so a failed read still returns whatever text the DLL wrote, and only the
            // return code separates data from an error.
            IntPtr pOutInfoPtr = Marshal.AllocHGlobal(1024);

            try
            {
                ret = ReadCardBas(iType, pOutInfoPtr);
                if (ret == 0)
                {
                    basInfo = Marshal.PtrToStringAnsi(pOutInfoPtr);

                }
                else
                {
                    basInfo = Marshal.PtrToStringAnsi(pOutInfoPtr);
                }
                return ret;
            }
            catch (Exception ex)
            {
                basInfo = "ReadCardBas:" + ex.Message;
                return ret;
            }
            finally
            {
                Variables.Global.writeLog("读社保卡", "", basInfo);
                Marshal.FreeHGlobal(pOutInfoPtr);
            }
        }

    }
}
