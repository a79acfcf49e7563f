/*
 * Supplies a fixed list of languages. Each entry pairs a readable Name, such as English (United
 * States), with a language-region Code, such as en-US. The list is built on the first read of
 * GetAll and kept in a static field, so every later read returns that same list object.
 */
using System.Collections.Generic;

namespace Easy_Audio_to_Text_Converter.Model
{
    public class GoogleLanguage
    {
        /// <summary>
        /// Null until the first GetAll read; after that it is never reset, so the list lives as
        /// long as the process.
        /// </summary>
        private static List<Language> Languages;
        public static List<Language> GetAll
        {
            get
            {
                // There is no lock around this check and the assignment below, so threads reading
                // before the first build finishes can each build their own list.
                if (Languages != null)
                    return Languages;

                // The 61 entries keep this non-alphabetical order, which is the order callers see.
                // Some languages appear under several regions, such as Tamil with four and English
                // with three, so the full Code, not the language part alone, picks one entry.
                var _Languages = new List<Language>()
            {
                new Language(){ Name = "Afrikaans (South Africa)", Code = "af-ZA" },
                new Language(){ Name = "Amharic (Ethiopia)", Code = "am-ET" },
                new Language(){ Name = "Armenian (Armenia)", Code = "hy-AM" },
                new Language(){ Name = "Azerbaijani (Azerbaijan)", Code = "az-AZ" },
                new Language(){ Name = "Indonesian (Indonesia)", Code = "id-ID" },
                new Language(){ Name = "Malay (Malaysia)", Code = "ms-MY" },
                new Language(){ Name = "Bengali (Bangladesh)", Code = "bn-BD" },
                new Language(){ Name = "Bengali (India)", Code = "bn-IN" },
                new Language(){ Name = "Catalan (Spain)", Code = "ca-ES" },
                new Language(){ Name = "Czech (Czech Republic)", Code = "cs-CZ" },
                new Language(){ Name = "Danish (Denmark)", Code = "da-DK" },
                new Language(){ Name = "German (Germany)", Code = "de-DE" },
                new Language(){ Name = "English (Australia)", Code = "en-AU" },
                new Language(){ Name = "English (United Kingdom)", Code = "en-GB" },
                new Language(){ Name = "English (United States)", Code = "en-US" },
                new Language(){ Name = "Spanish (Spain)", Code = "es-ES" },
                new Language(){ Name = "Basque (Spain)", Code = "eu-ES" },
                new Language(){ Name = "Filipino (Philippines)", Code = "fil-PH" },
                new Language(){ Name = "French (France)", Code = "fr-FR" },
                new Language(){ Name = "Galician (Spain)", Code = "gl-ES" },
                new Language(){ Name = "Georgian (Georgia)", Code = "ka-GE" },
                new Language(){ Name = "Gujarati (India)", Code = "gu-IN" },
                 new Language(){ Name = "Zulu (South Africa)", Code = "zu-ZA" },
                new Language(){ Name = "Icelandic (Iceland)", Code = "is-IS" },
                new Language(){ Name = "Italian (Italy)", Code = "it-IT" },
                new Language(){ Name = "Lao (Laos)", Code = "lo-LA" },
                new Language(){ Name = "Latvian (Latvia)", Code = "lv-LV" },
                new Language(){ Name = "Lithuanian (Lithuania)", Code = "lt-LT" },
                new Language(){ Name = "Hungarian (Hungary)", Code = "hu-HU" },
                new Language(){ Name = "Malayalam (India)", Code = "ml-IN" },
                new Language(){ Name = "Marathi (India)", Code = "mr-IN" },
                new Language(){ Name = "Dutch (Netherlands)", Code = "nl-NL" },
                new Language(){ Name = "Nepali (Nepal)", Code = "ne-NP" },
                new Language(){ Name = "Norwegian Bokmål (Norway)", Code = "nb-NO" },
                new Language(){ Name = "Polish (Poland)", Code = "pl-PL" },
                new Language(){ Name = "Portuguese (Portugal)", Code = "pt-PT" },
                new Language(){ Name = "Portuguese (Brazil)", Code = "pt-BR" },
                new Language(){ Name = "Slovak (Slovakia)", Code = "sk-SK" },
                new Language(){ Name = "Slovenian (Slovenia)", Code = "sl-SI" },
                new Language(){ Name = "Swahili (Tanzania)", Code = "sw-TZ" },
                new Language(){ Name = "Swahili (Kenya)", Code = "sw-KE" },
                new Language(){ Name = "Swedish (Sweden)", Code = "sv-SE" },
                new Language(){ Name = "Tamil (India)", Code = "ta-IN" },
                new Language(){ Name = "Tamil (Singapore)", Code = "ta-SG" },
                new Language(){ Name = "Tamil (Sri Lanka)", Code = "ta-LK" },
                new Language(){ Name = "Tamil (Malaysia)", Code = "ta-MY" },
                new Language(){ Name = "Vietnamese (Vietnam)", Code = "vi-VN" },
                new Language(){ Name = "Turkish (Turkey)", Code = "tr-TR" },
                new Language(){ Name = "Greek (Greece)", Code = "el-GR" },
                new Language(){ Name = "Bulgarian (Bulgaria)", Code = "bg-BG" },
                new Language(){ Name = "Russian (Russia)", Code = "ru-RU" },
                new Language(){ Name = "Serbian (Serbia)", Code = "sr-RS" },
                new Language(){ Name = "Ukrainian (Ukraine)", Code = "uk-UA" },
                new Language(){ Name = "Arabic (United Arab Emirates)", Code = "ar-AE" },
                new Language(){ Name = "Arabic (Egypt)", Code = "ar-EG" },
                new Language(){ Name = "Persian (Iran)", Code = "fa-IR" },
                new Language(){ Name = "Hindi (India)", Code = "hi-IN" },
                new Language(){ Name = "Thai (Thailand)", Code = "th-TH" },
                new Language(){ Name = "Korean (South Korea)", Code = "ko-KR" },
                new Language(){ Name = "Japanese (Japan)", Code = "ja-JP" },
                new Language(){ Name = "Chinese, Mandarin (Traditional, Taiwan)", Code = "zh-TW" }
            };

                // Cached only after the whole list is built. Returned entries are shared, so
                // changing the list or a Language's properties changes them for every later
                // caller.
                Languages = _Languages;

                return _Languages;
            }
        }
    }
    /// <summary>
    /// A name and code pair with settable properties and no validation; both are null until set.
    /// </summary>
    public class Language
    {
        public string Name { get; set; }
        public string Code { get; set; }
    }
}
