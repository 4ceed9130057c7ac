/*
 * Downloads insurance directory data from the center and imports it with importDataToIrisByTxt.
 * AutoDownload keeps asking for the highest available version of a directory type, raises
 * VerChangeEvent for each new version and passes it to SingleDownload. It stops when the version
 * stops changing or a download fails. SingleDownload maps the numeric type to a trade code,
 * fetches the file through hBus and imports it with a progress bar. Both return 0 on success,
 * otherwise a nonzero code and a message.
 */
using System;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using DordaVik.Helper;

namespace DordaVik.Business
{
    class MedDirDownloadProcess : AbstractProcess
    {
        /// <summary>
        /// Raised with each new non-empty max version before that version is downloaded.
        /// </summary>
        public event EventHandler<string> VerChangeEvent;

        /// <summary>
        /// 自动下载最新医保字典
        /// </summary>
        /// <param name="directoryType"></param>
        /// <param name="uiProcessBar"></param>
        /// <param name="errorMessage"></param>
        public int AutoDownload(int directoryType, UIProcessBar uiProcessBar, out string errorMessage)
        {
            int result = 0;
            errorMessage = "";
            try
            {
                // 逐版本下载，直到最大版本号不再变化（已是最新）或下载出错；
                // 已下载过一次后，中心再无更新版本的数据（下载不成功）即为下载完成
                string lastVersion = null;
                bool downloaded = false;
                // result stays 0 after each successful download. Example: the queries return V1,
                // V2, V2. V1 and V2 are downloaded, then the repeated V2 breaks the loop with 0.
                while (result == 0)
                {
                    JObject joResult = mIS.getDirectoryMaxVersionNO(directoryType);
                    // A failed version query ends the download with its status and message.
                    result = JsonHelper.parseIrisRtnValue(joResult, out errorMessage);
                    if (result != 0) return result;
                    string version = joResult["result"]["MaxVersionNO"].ToString();
                    // lastVersion starts as null, so the first reported version is never treated
                    // as a repeat.
                    if (version == lastVersion) break;
                    lastVersion = version;
                    if (!string.IsNullOrEmpty(version) && VerChangeEvent != null)
                    {
                        VerChangeEvent(this, version);
                    }
                    result = SingleDownload(version, directoryType, uiProcessBar, out errorMessage);
                    // A failure after at least one earlier download means nothing newer is
                    // available, so it counts as completion. A failure on the first download
                    // reaches the loop condition and is returned with its message.
                    if (result != 0 && downloaded)
                    {
                        errorMessage = "";
                        return 0;
                    }
                    downloaded = true;
                }
                return result;
            }
            catch (Exception ex)
            {
                // A missing "result" or "MaxVersionNO" node also ends up here as -1.
                errorMessage = ex.Message;
                return -1;
            }

        }

        /// <summary>
        /// 下载最新某个字典
        /// </summary>
        /// <param name="directoryType"></param>
        /// <param name="uiProcessBar"></param>
        /// <param name="errorMessage"></param>
        public int SingleDownload(string ver, int directoryType, UIProcessBar uiProcessBar, out string errorMessage)
        {
            string path = string.Empty;
            errorMessage = "";
            // Stays -1 when the download status fails; in that case errorMessage holds the parsed
            // center message.
            int result = -1;
            // Unknown types, and type 8, keep the generic DictionaryDownload code.
            TradeEnum dirType = TradeEnum.DictionaryDownload;
            switch (directoryType)
            {
                case 0: dirType = TradeEnum.CMDirectory; break;
                case 1: dirType = TradeEnum.MedicalServiceDirectory; break;
                case 2: dirType = TradeEnum.MaterialDirectory; break;
                case 3: dirType = TradeEnum.DiseaseDiagDirectory; break;
                case 4: dirType = TradeEnum.OperationDirectory; break;
                case 5: dirType = TradeEnum.OPSDiseaseDirectory; break;
                case 6: dirType = TradeEnum.DRGDiseaseDirectory; break;
                case 7: dirType = TradeEnum.DayOperationDiseaseDirectory; break;
                case 8: break;
                case 9: dirType = TradeEnum.CMPiecesDirectory; break;
                case 10: dirType = TradeEnum.MedOrgSelfDrug; break;
                case 11: dirType = TradeEnum.TumorDirectory; break;
                case 12: dirType = TradeEnum.CMDiseaseDirectory; break;
                case 13: dirType = TradeEnum.CMSyndromeDirectory; break;
            }

            try
            {
                JObject joResult = hBus.DownloadDirectory(dirType, ver);
                if (JsonHelper.parseIrisRtnValue(joResult, out errorMessage) == (int)CallResult.ReturnCode.Success)
                {
                    path = joResult["filePath"].ToString();
                    DataImoport dataImp = new DataImoport();
                    // The import receives directoryType + 1, so type 0 is imported as 1.
                    JObject joResultImport = dataImp.importDataToIrisByTxt(path, 30, directoryType + 1, uiProcessBar);
                    if (JsonHelper.parseIrisRtnValue(joResultImport, out errorMessage) == (int)CallResult.ReturnCode.Success)
                    {
                        result = (int)CallResult.ReturnCode.Success;
                    }
                    else
                    {
                        // The full import result goes to the log, and the user sees a fixed
                        // message that points to it.
                        Variables.Global.writeLog(joResultImport.ToString());
                        errorMessage = "导入数据出现错误，请查看日志！";
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                errorMessage = "SingleDownload提示:" + ex.Message;
                return -1;
            }
        }

    }
}
