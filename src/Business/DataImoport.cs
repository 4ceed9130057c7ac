/*
 * Imports a downloaded directory text file into the insurance platform in batches. Progress is
 * shown on a UI progress bar, and the method returns the platform's last reply or an error JSON.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// 医保目录导入
    /// </summary>
    public class DataImoport
    {
        private InvokeHelper invoker = new InvokeHelper();

        /// <summary>
        /// 把下载的目录TXT（每行一条，字段以制表符分隔）分批导入医保平台的目录表
        /// </summary>
        /// <param name="path">TXT文件</param>
        /// <param name="batch">每批行数</param>
        /// <param name="tableNo">目录类型（HisType）</param>
        /// <param name="uiProcessBar">进度条</param>
        public JObject importDataToIrisByTxt(string path, int batch, int tableNo, UIProcessBar uiProcessBar)
        {
            try
            {
                string[] lines = File.ReadAllLines(path, Encoding.UTF8);
                // Maximum is at least 1, so an empty file still gives a valid bar.
                uiProcessBar.Maximum = Math.Max(lines.Length, 1);
                uiProcessBar.Value = 0;
                // Returned unchanged when the file has no lines.
                JObject joRtn = JsonHelper.setIrisReturnValue(0, "无可导入的数据", null);
                for (int i = 0; i < lines.Length; i += batch)
                {
                    JArray jaRows = new JArray();
                    for (int j = i; j < Math.Min(i + batch, lines.Length); j++)
                    {
                        // Blank lines are skipped, so a batch may hold fewer rows than batch, or
                        // none at all, and is still sent. batch must be above zero for the loop to
                        // advance.
                        if (lines[j].Trim() != "") jaRows.Add(new JArray(lines[j].Split('\t')));
                    }
                    JObject joParam = new JObject();
                    // 目录所属接口：通用目录，未设置时为本接口（与目录最大版本号的查询相同）
                    joParam.Add("Interface_Dr", Global.inf.InsuCurrencyCataLogue != 0 ? Global.inf.InsuCurrencyCataLogue : Global.inf.interfaceDr);
                    joParam.Add("HisType", tableNo);
                    joParam.Add("rows", jaRows);
                    joRtn = invoker.invokeInsuService(JsonHelper.setIrisInpar("09010141", joParam).ToString(), "导入医保目录");
                    if (JsonHelper.parseIrisRtnValue(joRtn, out string err) != 0)
                    {
                        return JsonHelper.setExceptionJson(-1, "导入医保目录第" + (i + 1) + "行起", err);
                    }
                    // With 1200 lines and a batch of 500, the bar reads 500, then 1000, then 1200.
                    uiProcessBar.Value = Math.Min(i + batch, lines.Length);
                    uiProcessBar.Refresh();
                }
                return joRtn;
            }
            catch (Exception ex)
            {
                return JsonHelper.setExceptionJson(-1, "导入医保目录", ex.Message);
            }
        }
    }
}
