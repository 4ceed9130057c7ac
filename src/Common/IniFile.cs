/*
 * Wraps the kernel32 private-profile functions to read, write and delete entries in one INI file.
 * The file path is kept in the public FullPath field. Every call passes FullPath through, so
 * changing the field redirects all later calls. Native return values are discarded, except for the
 * character count of the section-name list, so failed writes go unnoticed.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DordaVik.Common
{
    internal class IniFile
    {
        public string FullPath;
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
 
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern uint GetPrivateProfileSectionNames(IntPtr lpszReturnBuffer, uint nSize, string lpFileName);

        public IniFile(string path)
        {
            FullPath = path;
        }

        public void WriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, FullPath);
        }

        public string[] getAllSectionName()
        {
            // The API takes the size in characters, and the allocation below multiplies it by two
            // because each char is two bytes.
            uint MAX_BUFFER = 32767;
            string[] section = new string[] { };
            IntPtr pReturnedString = Marshal.AllocCoTaskMem((int)MAX_BUFFER * sizeof(char));
            // The buffer holds the names one after another, each ending in a null character. Zero
            // means no sections or no file, and the empty array is returned in that case.
            uint charsReturned = GetPrivateProfileSectionNames(pReturnedString, MAX_BUFFER, FullPath);
            if (charsReturned != 0)
            {
                // Splitting on null characters and dropping empty entries removes the trailing
                // terminator, so only real section names remain.
                section = Marshal.PtrToStringAuto(pReturnedString, (int)charsReturned).Split(new char[1] { '\0' }, System.StringSplitOptions.RemoveEmptyEntries);
            }
            // The names are already copied into managed strings, so the unmanaged buffer can be
            // released here.
            Marshal.FreeCoTaskMem(pReturnedString);
            return section;
        }
        public string ReadValue(string Section, string Key)
        {
            // Values longer than the 2550-character buffer are cut off. A missing key or file
            // yields an empty string, because the default passed is "".
            StringBuilder temp = new StringBuilder(2550);
            GetPrivateProfileString(Section, Key, "", temp, 2550, FullPath);
            return temp.ToString();
        }
        public void DeleteSection(string section)
        {
            // A null key makes WritePrivateProfileString remove the whole section with all its
            // keys.
            WritePrivateProfileString(section, null, null, this.FullPath);
        }
        public void DeleteAllSection()
        {
            // Each section is removed in turn; a null section name would only flush the cache.
            foreach (string section in getAllSectionName()) DeleteSection(section);
        }
    }
}
