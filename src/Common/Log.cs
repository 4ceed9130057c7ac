/*
 * Appends text lines to a log file whose folder and file name are held in two properties, and
 * offers helpers that create or delete single files. CreateFolder makes only one level and refuses
 * when the parent folder is missing. If DirectoryPath's parent is absent, Write then cannot open
 * the file. Write, CreateFile and DeleteFile swallow their exceptions, so failures there are
 * silent. CreateFolder rethrows its own.
 */
using System;
using System.IO;

namespace DordaVik.Common
{
    internal class Log
    {
        /// <summary>
        /// 目录文件路径
        /// </summary>
        public string DirectoryPath { set; get; }
        /// <summary>
        /// 日志文件名称
        /// </summary>
        public string LogName { set; get; }

        public Log() { }


        /// <summary>
        /// Both values must be set before Write is called. The parameterless constructor leaves
        /// them null.
        /// </summary>
        public Log(string DirectoryPath, string LogName)
        {
            this.DirectoryPath = DirectoryPath;
            this.LogName = LogName;
        }

        /// <summary>
        /// 创建目录文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool CreateFolder(string path)
        {
            try
            {
                // For C:\logs\app the method returns true if the folder exists. If not, it creates
                // the folder only when C:\logs already exists. A path without a backslash makes
                // LastIndexOf return -1, and Substring then throws.
                if (Directory.Exists(path))
                {
                    return true;
                }
                else
                {
                    //如果不存在父目录，则不允许创建子目录
                    if (!Directory.Exists(path.Substring(0, path.LastIndexOf("\\"))))
                    {
                        return false;
                    }
                    Directory.CreateDirectory(path);//生成此目录的子目录
                    return true;
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so this catch does not alter the outcome.
                throw;
            }
        }

        /// <summary>
        /// 创建日志文件
        /// </summary>
        /// <param name="path"></param>
        public void CreateFile(string path)
        {
            try
            {
                // The folder is everything before the last backslash. The file is created only
                // when that folder exists or could be made. An existing file is left as it is.
                if(CreateFolder(path.Substring(0,path.LastIndexOf("\\"))))
                {
                    if (!File.Exists(path))
                    {
                        FileStream fs = File.Create(path);
                        // Closing at once releases the handle, so later writers can open the file.
                        fs.Close();
                    }
                }               
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 删除日志文件
        /// </summary>
        /// <param name="path"></param>
        public void DeleteFile(string path)
        {
            try
            {
                // A missing file returns quietly, and any error from the delete is swallowed
                // below.
                if (!File.Exists(path)) { return; }
                //删除日志文件
                File.Delete(path);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="content">写入内容</param>
        public void Write(string content)
        {
            // This check sits outside the try, so an exception from CreateFolder reaches the
            // caller, unlike errors while writing.
            if (!Directory.Exists(DirectoryPath))
            {
                CreateFolder(DirectoryPath);
            }
            try
            {
                //初始化文件路径
                string filePath = DirectoryPath + "\\" + LogName;
                //创建文件流，用于创建、打开、删除、保存、关闭文件
                using (FileStream fileStream = new FileStream(filePath, FileMode.Append, FileAccess.Write))
                //创建写入流
                using (StreamWriter writer = new StreamWriter(fileStream))
                {
                    //写入信息
                    writer.WriteLine(content);
                    //关闭写入流
                    writer.Close();
                    //关闭文件流
                    fileStream.Close();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
