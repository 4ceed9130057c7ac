/*
 * Provides string, JSON, dialog and zip helpers. The key converters rebuild a JSON tree
 * recursively, renaming every object key at every depth and deep-cloning leaf values, so the input
 * is left as it was.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DordaVik.Common
{
    public static class tools
    {
        /// <summary>
        /// 按分隔符取第 pos 段（从 1 开始），不存在时返回空串
        /// </summary>
        public static string getDestPosStrBySpliter(string str, int pos, string spliter)
        {
            string[] parts = (str ?? "").Split(new string[] { spliter }, StringSplitOptions.None);
            // Example: "a|b|" split on "|" gives a, b and an empty part, so pos 3 returns "", and
            // pos 4 or pos 0 also returns "".
            return pos >= 1 && pos <= parts.Length ? parts[pos - 1] : "";
        }

        /// <summary>
        /// 读卡返回串（如 区划|社保号|卡号|卡识别码|姓名|）按位置取值
        /// </summary>
        public static string getDestPosStrBySpliterCardInfo(string str, int pos, string spliter)
        {
            return getDestPosStrBySpliter(str, pos, spliter).Trim();
        }

        public static JObject ToSnakeCase(JObject jo)
        {
            // Each uppercase letter becomes an underscore plus its lowercase form, except at index
            // 0: "PsnNo" gives "psn_no". Runs of capitals are split letter by letter, so "ID"
            // gives "i_d".
            return (JObject)convertKeys(jo, k => string.Concat(k.Select((c, i) => char.IsUpper(c) ? (i > 0 ? "_" : "") + char.ToLower(c) : c.ToString())));
        }

        public static JObject ToCamelCase(JObject jo)
        {
            return (JObject)convertKeys(jo, k =>
            {
                StringBuilder sb = new StringBuilder();
                bool up = false;
                foreach (char c in k)
                {
                    // An underscore capitalizes the next letter only once some text has been
                    // written, so "psn_no" gives "psnNo" and a leading "_id" gives "id".
                    if (c == '_') { up = sb.Length > 0; continue; }
                    sb.Append(up ? char.ToUpper(c) : c);
                    up = false;
                }
                return sb.ToString();
            });
        }

        private static JToken convertKeys(JToken token, Func<string, string> convert)
        {
            if (token is JObject o)
            {
                JObject rtn = new JObject();
                // Keys that convert to the same name overwrite each other, and the last property
                // wins.
                foreach (JProperty p in o.Properties()) rtn[convert(p.Name)] = convertKeys(p.Value, convert);
                return rtn;
            }
            if (token is JArray a) return new JArray(a.Select(t => convertKeys(t, convert)));
            return token.DeepClone();
        }

        /// <summary>
        /// 以模态对话框显示窗体（置顶）
        /// </summary>
        public static DialogResult ShowAppDiaglog(Form form)
        {
            form.TopMost = true;
            form.StartPosition = FormStartPosition.CenterScreen;
            return form.ShowDialog();
        }

        /// <summary>
        /// 解压 zip 到目录（同名文件覆盖）
        /// </summary>
        public static int ExtractFile(string zipFile, string dir, out string err)
        {
            err = "";
            try
            {
                Directory.CreateDirectory(dir);
                using (ZipArchive zip = ZipFile.OpenRead(zipFile))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        // Entries with an empty Name are directories; skipping them avoids calling
                        // ExtractToFile on a folder path.
                        if (entry.Name == "") continue;
                        entry.ExtractToFile(Path.Combine(dir, entry.FullName), true);
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Any failure, including a bad archive or a locked target file, is reported as -1
                // with the zip path in err; files extracted before the failure stay in place.
                err = "解压文件" + zipFile + "失败：" + ex.Message;
                return -1;
            }
        }
    }
}
