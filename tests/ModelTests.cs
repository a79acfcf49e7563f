/*
 * Exercises the token, synthesis and encoding helpers against the endpoints named in the settings,
 * sharing the static AppHelper state and token file between tests. Parallel runs are turned off,
 * as tests change the shared expiry and host in place. Speak writes audio to a temporary file by
 * either request kind.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Easy_Audio_to_Text_Converter.Helper;
using Easy_Audio_to_Text_Converter.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Easy_Audio_to_Text_Converter.Tests
{
    /// <summary>
    /// Runs against the speech service stand-in that run.sh starts and points the settings at.
    /// </summary>
    public class ModelTests
    {
        private static string Speak(bool byPost, string text, string token)
        {
            string file = Path.GetTempFileName();
            // The POST result is not checked here; callers inspect or compare the written bytes
            // instead.
            if (byPost)
                AliSpeechApi.processPOSTRequest(text, file, "mp3", 16000, token, AppHelper.AliYunAppKey);
            else
                Assert.True(AliSpeechApi.processGETRequest(text, file, "mp3", 16000, token, AppHelper.AliYunAppKey), AppHelper.AliYunTTSRequestFailer);
            return file;
        }

        [Fact]
        public void TokenIsRequestedKeptInFileAndReusedWhileValid()
        {
            // Expiry 0 lies in the past, so GetAccessToken must fetch and store a new token.
            AppHelper.accessTokenInfo[1] = "0";
            string token = MainWindow.GetAccessToken();

            Assert.NotEqual("", token);
            // The file must hold two lines, token then expiry, the layout AppHelper reads back at
            // startup.
            Assert.Equal(new[] { token, AppHelper.accessTokenInfo[1] }, File.ReadAllLines(AppHelper.aliTokenFilePath));
            Assert.True(long.Parse(AppHelper.accessTokenInfo[1]) > DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            Assert.Equal(token, MainWindow.GetAccessToken());
        }

        [Fact]
        public void UnreachableServiceEndsInCrashReportInLog()
        {
            string host = AppHelper.AliYunTokenHost;
            // The connection to port 1 on the local host is expected to fail, so the token request
            // throws a WebException rather than returning empty.
            AppHelper.AliYunTokenHost = "http://127.0.0.1:1";
            AppHelper.accessTokenInfo[1] = "0";
            try
            {
                WebException error = Assert.Throws<WebException>(() => MainWindow.GetAccessToken());
                // GetExceptionMsg is non-public and static, so reflection reaches it; its report
                // goes to Log/log.txt.
                MethodInfo report = typeof(MainWindow).Assembly.GetType("Easy_Audio_to_Text_Converter.Program")
                    .GetMethod("GetExceptionMsg", BindingFlags.NonPublic | BindingFlags.Static);
                LogHelper.RecordLog("log", (string)report.Invoke(null, new object[] { error, "" }));
            }
            finally
            {
                AppHelper.AliYunTokenHost = host;
            }
            string log = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "log.txt"));
            Assert.Contains("Crash Report", log);
            Assert.Contains("WebException", log);
        }

        [Fact]
        public void RefusedTokenRequestGivesEmptyToken()
        {
            AliSpeechModel model = new AliSpeechModel();
            model.ACCESSKEYID = AppHelper.AliYunAccessKeyId;
            model.ACCESSSECRETKEY = "wrong";
            // The refusal shows the service's message in a message box; close it once it is up.
            Timer timer = new Timer();
            timer.Interval = 200;
            // Every 200 ms the first open form, if any, is closed so the call does not wait on a
            // click.
            timer.Tick += (sender, e) => { if (Application.OpenForms.Count > 0) Application.OpenForms[0].Close(); };
            timer.Start();
            string token = AliSpeechApi.ProcessGETAliTokenRequest(new AliSpeedToken(model).CreateAccessToken());
            timer.Stop();
            Assert.Equal("", token);
        }

        [Fact]
        public void GetRequestSpeaksWholeTextWithQuerySigns()
        {
            string token = MainWindow.GetAccessToken();
            // The ampersand, hash and plus would split or alter a raw query string, so equal GET
            // and POST audio shows the text arrived whole.
            string text = "Tom & Jerry #1 + 2";
            Assert.Equal(File.ReadAllBytes(Speak(true, text, token)), File.ReadAllBytes(Speak(false, text, token)));
        }

        [Fact]
        public void PostRequestWritesMp3()
        {
            byte[] audio = File.ReadAllBytes(Speak(true, "Hello", MainWindow.GetAccessToken()));
            Assert.True(audio.Length > 1000);
            // 0xFF starts an MP3 frame sync, and over 1000 bytes rules out a short error body.
            Assert.Equal(0xFF, audio[0]);
        }

        [Fact]
        public void RefusedSynthesisReturnsFalseWithServiceMessage()
        {
            Assert.False(AliSpeechApi.processGETRequest("Hello", Path.GetTempFileName(), "mp3", 16000, "bad", AppHelper.AliYunAppKey));
            Assert.Contains("token is not valid", AppHelper.AliYunTTSRequestFailer);
        }

        [Fact]
        public void PercentEncodeFollowsRfc3986()
        {
            // Space becomes %20 and * becomes %2A while ~ stays; é becomes its two UTF-8 bytes.
            Assert.Equal("a%20b%2Ac~d%2F%C3%A9%26%2B", AliSpeedToken.percentEncode("a b*c~d/é&+"));
        }
    }
}
