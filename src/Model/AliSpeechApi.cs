/*
 * Calls a remote speech service over HTTP. processGETRequest and processPOSTRequest send text with
 * an app key and token, and save a returned audio/mpeg body to a file. ProcessGETAliTokenRequest
 * sends a signed query string, such as the one AliSpeedToken.CreateAccessToken returns, to the
 * token host. It then stores the returned token and expiry in Helper.AppHelper and in a file.
 * Hosts and voice settings are read from shared static values in Helper.AppHelper, and every
 * network call blocks until the response arrives.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Net.Http;
using System.IO;
using Newtonsoft.Json;

namespace Easy_Audio_to_Text_Converter.Model
{
    class AliSpeechApi
    {
        /// <summary>
        /// Set only by SpeechSynthesizerRESTfulDemo; the static request methods take app key and
        /// token as parameters instead of reading these fields.
        /// </summary>
        private string appkey;
        private string token;

        /// <summary>
        /// Only stores the two values; it sends nothing.
        /// </summary>
        public void SpeechSynthesizerRESTfulDemo(string appkey, string token)
        {
            this.appkey = appkey;
            this.token = token;
        }

        /// <summary>
        /// Returns true only when the response succeeds with Content-Type audio/mpeg and the body
        /// has been written to audioSaveFile. Any other outcome returns false and leaves the reply
        /// text in AppHelper.AliYunTTSRequestFailer.
        /// </summary>
        public static bool processGETRequest(string text, string audioSaveFile, string format, int sampleRate, string token, string appkey)
        {
            bool boolsuccess = false;
            string host = Helper.AppHelper.AliYunTTSHost;
            host += "?appkey=" + appkey;
            host += "&token=" + token;
            // Only text goes through percentEncode. The other values are appended as given, so
            // they must already be URL-safe; a space or & in one of them would change the query.
            host += "&text=" + AliSpeedToken.percentEncode(text);
            host += "&format=" + format;
            host += "&sample_rate=" + sampleRate.ToString();
            host += "&voice=" + Helper.AppHelper.AliYunVoiceStyle;
            host += "&volume=" + Helper.AppHelper.AliYunVolumn;
            host += "&speech_rate=" + Helper.AppHelper.AliYunSpeech;
            host += "&pitch_rate=" + Helper.AppHelper.AliYunPitch;
            // Prints the full URL, token included, to the console.
            Console.WriteLine(host);


            HttpClient httpClient = new HttpClient();
            // 发送Get请求
            // Blocks on .Result; when this is called from the UI thread, the window stays frozen
            // until the request completes.
            HttpResponseMessage response = httpClient.GetAsync(host).Result;

            string contentType = null;
            // A non-success status leaves contentType null, which sends the response to the
            // failure branch, where its body is read as text.
            if (response.IsSuccessStatusCode)
            {
                String[] contentTypes = response.Content.Headers.GetValues("Content-Type").ToArray();
                if (contentTypes.Length > 0)
                {
                    // Only the first value is kept, and the check below compares it exactly and
                    // case-sensitively with audio/mpeg. A value carrying parameters such as a
                    // charset, or another audio type, takes the failure path.
                    contentType = contentTypes.First();
                }
            }

            // 处理返回结果
            if ("audio/mpeg".Equals(contentType))
            {
                // The whole body is buffered before the file is opened, so a failed read leaves
                // any existing file untouched.
                byte[] vData = response.Content.ReadAsByteArrayAsync().Result;
                // FileMode.Create overwrites an existing file.
                using (FileStream fs = new FileStream(audioSaveFile, FileMode.Create))
                {
                    fs.Write(vData, 0, vData.Length);
                    fs.Flush();
                    fs.Close();
                }
                Console.WriteLine("The GET request succeed!");
                boolsuccess = true;
            }
            else
            {
                Console.WriteLine("Response status code and reason phrase: " + response.StatusCode + " " + response.ReasonPhrase);
                var responseText = response.Content.ReadAsStringAsync().Result;

                Console.WriteLine("The GET request failed: " + responseText);
                // Set only on failure and not cleared on success, so the return value, not this
                // message, tells whether the last call worked.
                Helper.AppHelper.AliYunTTSRequestFailer = "The GET request failed: " + responseText;
                boolsuccess = false;
            }

            return boolsuccess;
        }


        /// <summary>
        /// Returns the token id, or an empty string when the service answers with a non-OK status.
        /// A WebException without a response, such as a connection failure, does not match the
        /// filter and propagates to the caller.
        /// </summary>
        internal static string ProcessGETAliTokenRequest(string queryString)
        {
            string tokenStr = "";
            // The query string is appended unchanged after /?, so it must already be
            // percent-encoded and must be the exact text that was signed; CreateAccessToken also
            // signs the path /.
            string url = Helper.AppHelper.AliYunTokenHost + "/" + "?" + queryString;
            Encoding Ec = Encoding.UTF8;

            HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(url);
            webReq.Method = "GET";
            webReq.Accept = "text/html, application/xhtml+xml, */*";
            webReq.ContentType = "application/json";
            // GetResponse throws a WebException for 4xx and 5xx statuses; its response, when the
            // service answered, goes to the else branch.
            HttpWebResponse webResp;
            try
            {
                webResp = (HttpWebResponse)webReq.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                webResp = (HttpWebResponse)ex.Response;
            }

            // Comparing the enum name with OK is the same test as HttpStatusCode.OK (200).
            if (webResp.StatusCode.ToString().Equals("OK"))
            {
                using (var sr = new StreamReader(webResp.GetResponseStream(), Ec))
                {
                    // Got json format response.
                    String retJson = sr.ReadToEnd();
                    // prase json.
                    JObject json = (JObject)JsonConvert.DeserializeObject(retJson);
                    // Token is a nested object; it is turned back into text and parsed again to
                    // get a JObject holding Id and ExpireTime.
                    JObject tokenJson = (JObject)JsonConvert.DeserializeObject(json["Token"].ToString());
                    // Got token.
                    tokenStr= tokenJson["Id"].ToString();
                    // accessTokenInfo needs at least two slots: index 0 holds the token id and
                    // index 1 the expiry. The file gets one line per array element, in that order.
                    Helper.AppHelper.accessTokenInfo[0] = tokenStr;
                    Helper.AppHelper.accessTokenInfo[1] = tokenJson["ExpireTime"].ToString();
                    System.IO.File.WriteAllLines(Helper.AppHelper.aliTokenFilePath, Helper.AppHelper.accessTokenInfo);
                }
            }
            else
            {
                using (var sr = new StreamReader(webResp.GetResponseStream(), Ec))
                {
                    // Got json format response.
                    String retJson = sr.ReadToEnd();
                    // prase json.
                    JObject json = (JObject)JsonConvert.DeserializeObject(retJson);
                    // The error body must carry an ErrMsg field; its text is shown in a message
                    // box, and the method then returns the empty tokenStr.
                    string msg = json["ErrMsg"].ToString();
                    System.Windows.Forms.MessageBox.Show(msg, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }

            return tokenStr;

        }

        /// <summary>
        /// Sends the request as a JSON body instead of a query string, so text needs no
        /// percent-encoding. Only appkey, token, text, format and sample_rate are sent, without the
        /// voice, volume, speech and pitch settings of the GET path. Results go only to the
        /// console; nothing is returned or stored.
        /// </summary>
        public static void processPOSTRequest(string text, string audioSaveFile, string format, int sampleRate, string token, string appkey)
        {
            string host = Helper.AppHelper.AliYunTTSHost;


            var bodyValue = new JObject();
            bodyValue["appkey"] = appkey;
            bodyValue["token"] = token;
            bodyValue["text"] = text;
            bodyValue["format"] = format;
            // sample_rate is sent as a JSON number, not a string.
            bodyValue["sample_rate"] = sampleRate;



            StringContent content = new StringContent(bodyValue.ToString(), UTF8Encoding.UTF8, "application/json");
            HttpClient client = new HttpClient();

            HttpResponseMessage response = client.PostAsync(host, content).Result;
            string contentType = null;
            if (response.IsSuccessStatusCode)
            {
                String[] contentTypes = response.Content.Headers.GetValues("Content-Type").ToArray();
                if (contentTypes.Length > 0)
                {
                    contentType = contentTypes.First();
                }
            }

            if ("audio/mpeg".Equals(contentType))
            {
                byte[] vData = response.Content.ReadAsByteArrayAsync().Result;
                using (FileStream fs = new FileStream(audioSaveFile, FileMode.Create))
                {
                    fs.Write(vData, 0, vData.Length);
                    fs.Flush();
                    fs.Close();
                }
                Console.WriteLine("The POST request succeed!");
            }
            else
            {
                Console.WriteLine("Response status code and reason phrase: " + response.StatusCode + " " + response.ReasonPhrase);
                var responseText = response.Content.ReadAsStringAsync().Result;

                Console.WriteLine("The POST request failed: " + responseText);
            }
        }
    }
}
