/*
 * Runs a medical-insurance detail reconciliation, one step per menu item. The steps are: export
 * the hospital settlement grid to a tab-separated text file, zip it, and upload it to the center
 * as a JSON array of signed bytes (9101). Then request the detail check for the selected summary
 * row (3202), download the center's result archive (9102), unzip its result.txt and load it into
 * the center grid. The menu handlers pass data to each other only through fields (txtName,
 * txtPath, finalAchPath, fileQuryNo, jo9102Rtn) and Global.inf.fileName, so each step depends on
 * the one before it having run. exportAndCompress and uploadFileToCenter repeat the first steps,
 * returning 0 or -1 and out values instead of showing message boxes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Sunny.UI;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using DordaVik.Variables;
using DordaVik.Helper;
using DordaVik.FormSetter;

namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {
        /// <summary>
        /// 向文本文件的尾部追加内容
        /// </summary>
        /// <param name="content">上传的内容</param>
        /// <param name="filePath">文本存放路径</param>
        /// <param name="fileName">文本名称，自己设定</param>
        public static void writeToTxt(string content, string filePath, string fileName)
        {
            // 声明路径
            string path = filePath + @"\" + fileName;
            // 如果文件夹路径不存在，那么创建文件夹路径
            if (!Directory.Exists(path))
            {
                // The folder is named after fileName and sits under filePath, so the text ends up
                // at filePath\fileName\fileName.txt; the compress steps zip that folder, not the
                // text file alone.
                DirectoryInfo info = Directory.CreateDirectory(path);
            }
            // 声明文件路径
            string filepath = path + @"\" + fileName + ".txt";
            // 判断文件是否存在，如果不存在，那么创建这个文件，然后关闭写入流
            if (!File.Exists(filepath))
            {
                FileStream stream = File.Create(filepath);
                stream.Close();
            }
            // Append mode keeps anything already in the file, and WriteLine adds a line break
            // after content. The writer is closed before the stream so its buffer is flushed into
            // the file first.
            FileStream fs = new FileStream(filepath, FileMode.Append, FileAccess.Write); //FileModel.Append这里应该用追加的方式                                                                                     
            StreamWriter sw = new StreamWriter(fs);
            sw.WriteLine(content);
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// Reads the whole file from offset zero in one ReadBytes call, using the stream length as
        /// the count; the finally block closes the stream on both the success and the failure path.
        /// </summary>
        public static byte[] ReadFileToByte(string fileName)
        {
            //确保函数一定会return,所以用try  catch
            FileStream fs = null;
            byte[] fileByte = new byte[0];
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fs);
                binaryReader.BaseStream.Seek(0, SeekOrigin.Begin);
                // On any failure the empty array is returned instead of an exception; the menu's
                // upload step refuses zero bytes.
                fileByte = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
                return fileByte;
            }
            catch
            {
                return fileByte;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// 把byte[]转换为有符号整数
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string byteArrayToDecString(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                // Each byte is cast to sbyte, so 0 to 127 print unchanged and 128 to 255 print as
                // 128 less than 256 below themselves: 0x50 gives "80," and 0xFF gives "-1,". Every
                // value, including the last, is followed by a comma.
                sb.Append(((sbyte)data[i]).ToString() + ",");
            }
            return sb.ToString().Trim();
        }
        /// <summary>
        /// 医院明细数据导出成文本
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private int HISDetailDataExport(string filePath, string fileName)
        {
            try
            {
                // The rows come from whatever table is currently bound to the hospital settlement
                // grid.
                DataTable dt = (DataTable)dgvHisSettlRec.DataSource;
                string fileContent = "";
                string fileContent1;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    //valid_flag  1 正常 0 冲正

                    string validFlag = "";

                    // A ValidFlag of "-1" is written as "1" (normal); every other value, including
                    // empty, is written as "0".
                    if (dt.Rows[i]["ValidFlag"].ToString() == "-1")
                    {
                        validFlag = "1";
                    }
                    else
                    {
                        validFlag = "0";
                    }
                    // Each row is put in front of the text built so far, so the file lists rows in
                    // reverse table order. For rows A then B the text is "\r\nB...\r\nA...", and
                    // after the leading "\r\n" is removed, "B...\r\nA...".
                    fileContent = "\r\n" + dt.Rows[i]["SettlementID"].ToString() + "\t" + dt.Rows[i]["MdtrtID"].ToString() + "\t" + dt.Rows[i]["PersonnelNO"].ToString() + "\t" + dt.Rows[i]["Sumamt"].ToString() + "\t" + dt.Rows[i]["FundPaySumamt"].ToString() + "\t" + dt.Rows[i]["AccountPaySumamt"].ToString() + "\t" + validFlag + fileContent;

                }
                // This strips the "\r\n" in front of the first line. With no rows the string is
                // empty, so Remove throws; the catch shows the message and the method returns -1
                // without writing a file.
                fileContent1 = fileContent.Remove(0, 2);
                writeToTxt(fileContent1, filePath, fileName);
                return 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return -1;
            }
        }

        private void tsmExport_Click(object sender, EventArgs e)
        {
            // The timestamp becomes both the folder name and the text file name. txtName and
            // txtPath stay in fields so the compress and upload steps can rebuild the same paths.
            txtName = DateTime.Now.ToString("yyyyMMddHHmmssffff");
            txtPath = Environment.CurrentDirectory + "\\Download";
            if (HISDetailDataExport(txtPath, txtName) != 0)
            {
                MessageBox.Show("导出TXT失败！");
            }
            else
            {
                MessageBox.Show("导出TXT成功！");
            }
        }



        private void tsmCompress_Click(object sender, EventArgs e)
        {
            // This is the folder that writeToTxt created, so the export step must have run first
            // in this session.
            string fileName = txtPath + "\\" + txtName;//文件的全路径
            finalAchPath = fileName + ".zip";
            // The folder's contents (the text file) go to the root of the archive, and the zip is
            // written next to the folder; finalAchPath is then read by the conversion and upload
            // steps.
            ZipFile.CreateFromDirectory(fileName, finalAchPath);

            MessageBox.Show("将TXT压缩为ZIP成功！");
        }

        private void tsmZIPToSDec_Click(object sender, EventArgs e)
        {

            // Only writes the signed-byte form of the zip to the log, which is the same text the
            // upload step sends.
            byte[] fileContents = ReadFileToByte(finalAchPath);
            string fileBytes = byteArrayToDecString(fileContents);
            Global.writeLog(fileBytes);
            MessageBox.Show("ZIP转为有符号整数成功！");
        }

        private void tsmUploadZIP_Click(object sender, EventArgs e)
        {

            string jsonObject = "";

            //上传文件的流的格式     
            byte[] fileBytes = ReadFileToByte(finalAchPath);
            // ReadFileToByte returns zero bytes when the zip is missing or unreadable, so this
            // catches an upload attempted before export and compress.
            if (fileBytes.Length == 0) { MessageBox.Show("【9101】文件上传失败：请先导出TXT并压缩为ZIP！"); return; }

            //拼接json，arr为文件压缩包发送到中心端的数组
            string arr = "[" + byteArrayToDecString(fileBytes) + "]";

            JObject jo_data = new JObject();
            jo_data.Add("in", JArray.Parse(arr));
            jo_data.Add("filename", txtName + ".zip");
            // The 3202 step replaces it with the name of the center's result file.
            Global.inf.fileName = txtName + ".zip";
            jo_data.Add("fixmedins_code", Global.inf.hospitalNO);
            JObject jo_fsUploadIn = new JObject();
            jo_fsUploadIn.Add("fsUploadIn", jo_data);

            InvokeHelper invoker = new InvokeHelper();
            JObject rtnJson = invoker.invokeCenterService(TradeEnum.FileUpload, jo_fsUploadIn);
            if (JsonHelper.parseCenterRtnValue(rtnJson, out jsonObject) != 0)
            {
                jsonObject = JsonHelper.setExceptionJson(-1, "【9101】文件上传失败", jsonObject).ToString();
                MessageBox.Show(jsonObject);
            }
            else
            {
                // The query number returned by the center is what the 3202 step sends to name the
                // uploaded file.
                fileQuryNo = JsonHelper.getDestValue(rtnJson, "output.file_qury_no");
                MessageBox.Show("【9101】文件上传成功");
            }
        }

        private void tsm3202_Click(object sender, EventArgs e)
        {
            // An empty areaCode is taken to mean the user has not signed in, so no request is
            // sent.
            if (string.IsNullOrEmpty(Variables.Global.inf.areaCode)) { MessageBox.Show("请先签到!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
            string jsonObject = "";
            DataTable tb = (DataTable)dgvSettlSummary.DataSource;
            if (dgvSettlSummary.CurrentRow == null) { MessageBox.Show("请先查询并选择一条汇总记录！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
            // The grid's current row index is used directly as an index into the bound DataTable,
            // so the two must list rows in the same order.
            int rowIndex = dgvSettlSummary.CurrentRow.Index;

            dynamic data = new JObject();
            // The file query number that the upload step kept.
            data.file_qury_no = fileQuryNo;
            data.clr_type = tb.Rows[rowIndex]["clr_type"].ToString();
            data.setl_optins = tb.Rows[rowIndex]["setl_optins"].ToString();
            // The statement period comes from the two date pickers, with the time of day included.
            data.stmt_begndate = dpST.Value.ToString("yyyy-MM-dd HH:mm:ss");
            data.stmt_enddate = dpED.Value.ToString("yyyy-MM-dd HH:mm:ss");
            data.medfee_sumamt = tb.Rows[rowIndex]["medfee_sumamt"].ToString();
            data.fund_pay_sumamt = tb.Rows[rowIndex]["fund_pay_sumamt"].ToString();
            data.cash_payamt = tb.Rows[rowIndex]["cash_payamt"].ToString();
            data.fixmedins_setl_cnt = tb.Rows[rowIndex]["fixmedins_setl_cnt"].ToString();

            JObject jo_data3202 = new JObject();
            jo_data3202.Add("data", data);

            InvokeHelper invoker = new InvokeHelper();
            // The request is {"data":{...}}, built from the selected summary row and the file
            // query number from the upload.
            JObject rtnJson = invoker.invokeCenterService(TradeEnum.FeeDetailCheck, jo_data3202);
            if (JsonHelper.parseCenterRtnValue(rtnJson, out jsonObject) != 0)
            {
                jsonObject = JsonHelper.setExceptionJson(-1, "【3202】医保明细对账失败", jsonObject).ToString();
                MessageBox.Show(jsonObject);
            }
            else
            {
                // The center's result file is what the download step fetches.
                fileQuryNo = JsonHelper.getDestValue(rtnJson, "output.fileinfo.file_qury_no");
                Global.inf.fileName = JsonHelper.getDestValue(rtnJson, "output.fileinfo.filename");
                MessageBox.Show("【3202】医保明细对账成功");
            }

        }

        private void tsmDownload_Click(object sender, EventArgs e)
        {
            string jsonObject = "";
            JObject jo_valueIn = new JObject();

            // The result file named by the 3202 step.
            jo_valueIn.Add("file_qury_no", fileQuryNo);
            jo_valueIn.Add("filename", Global.inf.fileName);
            jo_valueIn.Add("fixmedins_code", Global.inf.hospitalNO);

            JObject jo_9102 = new JObject();
            jo_9102.Add("fsDownloadIn", jo_valueIn);

            //Invoke中心提供的服务
            InvokeHelper invoker = new InvokeHelper();
            // The whole reply is kept in a field, because the unzip step reads the downloaded
            // archive's path from its "filePath" entry.
            jo9102Rtn = invoker.invokeCenterService(TradeEnum.FileDownload, jo_9102);

            if (JsonHelper.parseCenterRtnValue(jo9102Rtn, out jsonObject) != 0)
            {
                jsonObject = JsonHelper.setExceptionJson(-1, "【9102】文件下载失败", jsonObject).ToString();
                MessageBox.Show(jsonObject);
            }
            else
            {
                MessageBox.Show("【9102】文件下载成功");
            }
        }
        private void tsmUnCompress_Click(object sender, EventArgs e)
        {

            // This throws if the download step has not produced a reply containing "filePath".
            string filePath = jo9102Rtn["filePath"].ToString();
            string extractZipPath = System.Environment.CurrentDirectory + "\\Download";


            string path = extractZipPath + "\\result.txt";

            // ExtractToDirectory does not overwrite, so the result.txt of an earlier run is
            // deleted first.
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            // The archive is extracted into the Download folder, the same folder where export
            // writes its data.
            ZipFile.ExtractToDirectory(filePath, extractZipPath);
        }
        private void tsmImport_Click(object sender, EventArgs e)
        {
            GridViewSetter gs = new GridViewSetter();
            gs.SetHeaderTextOfDgvCenterSetlRec(dgvCenterSettlRec);

            // The import reads result.txt from fileDir, which is not necessarily the Download
            // folder that the unzip step extracts into.
            string filePath = fileDir + "\\result.txt";

            string[] fileStr = File.ReadAllLines(filePath);
            // The raw file is logged in full before it is parsed.
            Global.writeLog(string.Join("\r\n", fileStr));
            DataTable tb = new DataTable();
            tb.Columns.Add("sn", typeof(int));
            tb.Columns.Add("psn_no", typeof(string));
            tb.Columns.Add("mdtrt_id", typeof(string));
            tb.Columns.Add("setl_id", typeof(string));
            tb.Columns.Add("msgid", typeof(string));
            tb.Columns.Add("stmt_rslt", typeof(string));
            tb.Columns.Add("refd_setl_flag", typeof(string));
            tb.Columns.Add("memo", typeof(string));
            tb.Columns.Add("medfee_sumamt", typeof(string));
            tb.Columns.Add("fund_pay_sumamt", typeof(string));
            tb.Columns.Add("acct_pay", typeof(string));
            for (int i = 0; i < fileStr.Length; i++)
            {
                string[] temp_SL;
                // The extra tab adds one empty field at the end, so a line whose final acct_pay
                // field is missing (nine fields) still yields an empty temp_SL[9]. Lines with
                // fewer than nine fields throw.
                string tempStr = fileStr[i] + "\t";
                temp_SL = tempStr.Split('\t');
                DataRow newRow = tb.NewRow();
                // sn is the zero-based line number in result.txt.
                newRow["sn"] = i;
                newRow["psn_no"] = temp_SL[0];
                newRow["mdtrt_id"] = temp_SL[1];
                newRow["setl_id"] = temp_SL[2];
                newRow["msgid"] = temp_SL[3];
                newRow["stmt_rslt"] = temp_SL[4];
                newRow["refd_setl_flag"] = temp_SL[5];
                newRow["memo"] = temp_SL[6];
                newRow["medfee_sumamt"] = temp_SL[7];
                newRow["fund_pay_sumamt"] = temp_SL[8];
                newRow["acct_pay"] = temp_SL[9];
                tb.Rows.Add(newRow);
            }
            // Binding a new table replaces whatever the center grid showed before.
            dgvCenterSettlRec.DataSource = tb;


        }

        /// <summary>
        /// 明细对账第一步：导出文本并压缩
        /// </summary>
        /// <param name="zipPath">ZIP文件路径（输出）</param>
        /// <returns>函数执行结果 0：执行正确 -1:执行错误</returns>
        private int exportAndCompress(out string zipPath)
        {
            zipPath = "";

            try
            {
                string nameString = DateTime.Now.ToString("yyyyMMddHHmmssffff");
                string pathString = Environment.CurrentDirectory + "\\Download";

                //HIS导出明细数据到Download目录下
                HISDetailDataExport(pathString, nameString);

                string fileName = pathString + "\\" + nameString;//文件的全路径
                zipPath = fileName + ".zip";

                //将文件夹“指定文件夹”压缩为“指定文件夹.zip”，压缩包在压缩文件夹旁边，保留原文件夹
                ZipFile.CreateFromDirectory(fileName, zipPath);

            }
            catch (Exception ex)
            {
                // On failure zipPath carries the error text, prefixed with the method name,
                // instead of a path.
                zipPath = "exportAndCompress:" + ex.Message;
                return -1;
            }
            return 0;

        }
        /// <summary>
        /// 明细对账第二步：上传打包文件到中心
        /// </summary>
        /// <param name="zipPath">ZIP文件路径（输入）</param>
        /// <param name="file_qury_no">文件查询号（输出）</param>
        /// <returns>函数执行结果 0：执行正确 -1:执行错误</returns>
        private int uploadFileToCenter(string zipPath, out string file_qury_no)
        {
            string jsonString = "";

            try
            {
                byte[] fileBytes = ReadFileToByte(zipPath);
                //拼接json，arr为文件压缩包发送到中心端的数组
                string arr = "[" + byteArrayToDecString(fileBytes) + "]";

                JObject jo_data = new JObject();
                jo_data.Add("in", JArray.Parse(arr));
                // The file name sent is the zip's own name, for example "20240101...zip" taken
                // from the full path.
                jo_data.Add("filename", Path.GetFileName(zipPath));
                jo_data.Add("fixmedins_code", Global.inf.hospitalNO);
                JObject jo_fsUploadIn = new JObject();
                jo_fsUploadIn.Add("fsUploadIn", jo_data);

                InvokeHelper invoker = new InvokeHelper();
                JObject rtnJson = invoker.invokeCenterService(TradeEnum.FileUpload, jo_fsUploadIn);
                // This uses parseCenterReturnJson rather than the parseCenterRtnValue helper that
                // the menu steps use; on a nonzero result, the text it returns is passed back
                // through file_qury_no.
                if (JsonHelper.parseCenterReturnJson(rtnJson, out jsonString) != 0)
                {
                    file_qury_no = jsonString;
                    return -1;
                }
                // Neither fileQuryNo nor Global.inf.fileName is updated here, so the caller must
                // pass this value on itself.
                file_qury_no = JsonHelper.getDestValue(rtnJson, "output.file_qury_no");      //获取file_qury_no

            }
            catch (Exception ex)
            {
                file_qury_no = "uploadFileToCenter:" + ex.Message;
                return -1;
            }

            return 0;
        }
    }
}
