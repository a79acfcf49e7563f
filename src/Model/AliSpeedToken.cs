/*
 * Builds the signed query string for a token request from an AliSpeechModel. The parameters are
 * joined in a fixed order, then GET, the path and the percent-encoded query are signed with
 * HMAC-SHA1, keyed by the secret plus &. The encoded signature goes in front of the query.
 * AliSpeechApi also uses percentEncode for its text parameter.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Easy_Audio_to_Text_Converter.Model
{
    class AliSpeedToken
    {
        private AliSpeechModel aliSpeechModel;

        public AliSpeedToken(AliSpeechModel aliSpeechModel)
        {
            this.aliSpeechModel = aliSpeechModel;
        }

        public string CreateAccessToken()
        {
            // Keys are in ascending order and the signature covers this exact text, so any new key
            // must keep that order. Only Timestamp is encoded here; the other values are placed as
            // given.
            string canonicalizedQueryString = "AccessKeyId=" + aliSpeechModel.ACCESSKEYID
                + "&Action=" + aliSpeechModel.ACTION
                + "&Format=" + aliSpeechModel.FORMAT
                + "&RegionId=" + aliSpeechModel.REGIONID
                + "&SignatureMethod=" + aliSpeechModel.SIGNATUREMETHOD
                + "&SignatureNonce=" + aliSpeechModel.SIGNATURENONCE
                + "&SignatureVersion=" + aliSpeechModel.SIGNATUREVERSION
                + "&Timestamp=" + percentEncode(aliSpeechModel.TIMESTAMP)
                + "&Version=" + aliSpeechModel.VERSION;


            string stringToSign = "GET" + "&" + percentEncode("/") + "&" + percentEncode(canonicalizedQueryString);
            // The key is the secret followed by &. The Base64 signature may contain +, / and =, so
            // it is percent-encoded before it goes into the URL.
            String signature = ToHMACSHA1(stringToSign, aliSpeechModel.ACCESSSECRETKEY + "&");
            signature = percentEncode(signature);

            string value = "Signature=" + signature + "&" + canonicalizedQueryString;
            return value;
        }

        internal static string percentEncode(string text)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char ch in text)
            {
                // A character counts as needing encoding when UrlEncode changes it; letters,
                // digits and "-_.!*()" stay as they are.
                if (HttpUtility.UrlEncode(ch.ToString()) != ch.ToString())
                {
                    builder.Append(HttpUtility.UrlEncode(ch.ToString(), Encoding.UTF8).ToUpper());
                }
                else
                {
                    builder.Append(ch);
                }
            }
            // Example: a b*~ becomes a+b*%7E in the loop (space encodes to +, and ~ to %7e,
            // upper-cased), then these replacements give a%20b%2A~.
            return builder.ToString().Replace("+", "%20").Replace("*", "%2A").Replace("%7E", "~");
        }

        /// <summary>
        /// Joins the parts with &amp; as given, with no percent-encoding; on an exception it
        /// returns null.
        /// </summary>
        private static string CreateStringtoSign(string method, String urlPath, String queryString)
        {
            string data = null;
            try
            {
                // HTTPMethod.
                StringBuilder sb = new StringBuilder();
                sb.Append(method);
                sb.Append("&");
                // Path.
                sb.Append(urlPath);
                sb.Append("&");
                // canonicalizedQueryString.
                sb.Append(queryString);
                data = sb.ToString();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return data;
        }

        private static string ToHMACSHA1(string encryptText, string encryptKey)
        {
            HMACSHA1 hmacsha1 = new HMACSHA1();
            hmacsha1.Key = Encoding.UTF8.GetBytes(encryptKey);
            byte[] dataBuffer = Encoding.UTF8.GetBytes(encryptText);
            byte[] hashBytes = hmacsha1.ComputeHash(dataBuffer);
            // A SHA-1 HMAC is 20 bytes, which Base64 turns into 28 characters ending in one =.
            return Convert.ToBase64String(hashBytes);
        }


    }
}
