using System;
using System.Configuration;
using System.IO;

namespace Easy_Audio_to_Text_Converter.Helper
{
    /// <summary>
    /// Application state shared with the Model: the speech service settings from App.config and the
    /// access token kept in a file beside the program.
    /// </summary>
    static class AppHelper
    {
        public static string AliYunAccessKeyId = ConfigurationManager.AppSettings["AliYunAccessKeyId"];
        public static string AliYunAccessKeySecret = ConfigurationManager.AppSettings["AliYunAccessKeySecret"];
        public static string AliYunAppKey = ConfigurationManager.AppSettings["AliYunAppKey"];
        public static string AliYunTokenHost = ConfigurationManager.AppSettings["AliYunTokenHost"];
        public static string AliYunTTSHost = ConfigurationManager.AppSettings["AliYunTTSHost"];
        public static string AliYunVoiceStyle = ConfigurationManager.AppSettings["AliYunVoiceStyle"];
        public static string AliYunVolumn = ConfigurationManager.AppSettings["AliYunVolumn"];
        public static string AliYunSpeech = ConfigurationManager.AppSettings["AliYunSpeech"];
        public static string AliYunPitch = ConfigurationManager.AppSettings["AliYunPitch"];

        /// <summary>
        /// The message of the last failed synthesis request.
        /// </summary>
        public static string AliYunTTSRequestFailer = "";

        public static string aliTokenFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AliToken.txt");

        /// <summary>
        /// Index 0 is the token, index 1 its expiry in Unix seconds.
        /// </summary>
        public static string[] accessTokenInfo = File.Exists(aliTokenFilePath) ? File.ReadAllLines(aliTokenFilePath) : new string[2];
    }
}
