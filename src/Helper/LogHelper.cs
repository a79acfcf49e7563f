using System;
using System.IO;

namespace Easy_Audio_to_Text_Converter.Helper
{
    static class LogHelper
    {
        /// <summary>
        /// Appends the text, with the time, to Log/&lt;logName&gt;.txt beside the program.
        /// </summary>
        public static void RecordLog(string logName, string text)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, logName + ".txt"), DateTime.Now.ToString() + Environment.NewLine + text + Environment.NewLine);
        }
    }
}
