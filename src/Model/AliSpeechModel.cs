/*
 * Holds the parameters of a token request as public strings, with defaults set in the constructor;
 * AliSpeedToken reads them to build and sign its query string.
 */
using System;

namespace Easy_Audio_to_Text_Converter.Model
{
    class AliSpeechModel
    {
        public AliSpeechModel()
        {
            ACCESSKEYID = "YOUR_ACCESS_KEY_ID";
            ACCESSSECRETKEY = "YOUR_ACCESS_KEY_SECRET";
            ACTION = "CreateToken";
            FORMAT = "JSON";
            REGIONID = "cn-shanghai";
            SIGNATUREMETHOD = "HMAC-SHA1";
            // Nonce and timestamp are fixed when the instance is created, so a fresh instance
            // gives each request a new nonce and the current UTC time.
            SIGNATURENONCE = Guid.NewGuid().ToString();
            SIGNATUREVERSION = "1.0";
            TIMESTAMP = DateTime.UtcNow.ToString("yyyy-MM-dd\\THH:mm:ss\\Z");
            VERSION = "2019-02-28";
        }

        public string ACCESSKEYID { get; set; }
        public string ACCESSSECRETKEY { get; set; }
        public string ACTION { get; set; }
        public string FORMAT { get; set; }
        public string REGIONID { get; set; }
        public string SIGNATUREMETHOD { get; set; }
        public string SIGNATURENONCE { get; set; }
        public string SIGNATUREVERSION { get; set; }
        public string TIMESTAMP { get; set; }
        public string VERSION { get; set; }
    }
}
