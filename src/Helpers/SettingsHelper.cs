/*
 * Persists the app's user preferences as typed static properties over the Plugin.Settings store:
 * the prefix and suffix toggles and word lists, email, mute flag, and country and language codes.
 * Each property is backed by a string key and a fallback default. A static constructor fills two
 * code-to-display-name dictionaries once, and Countries and Languages turn them into fresh model
 * lists on every read. No setting value is cached here: every get and set goes straight to the
 * current settings instance. ResetDefaultSettings writes most of the defaults back into that
 * store.
 */
using ZALRIRIA.KeywordFinder.Models;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System.Collections.Generic;
using System.Linq;

namespace ZALRIRIA.KeywordFinder.Helpers
{
    /// <summary>
    /// Being static, its state lives in the settings store plus the two dictionaries that the
    /// static constructor builds once.
    /// </summary>
    public static class SettingsHelper
    {
        #region --- Static Fields ---
        /// <summary>
        /// Reads as false until stored; GetValueOrDefault falls back only when the key is absent,
        /// so a stored false and a missing key read the same.
        /// </summary>
        public static bool UsePrefixes
        {
            // Each getter reads from the store on every call, so a value set elsewhere through
            // this property is what the next read returns.
            get => AppSettings.GetValueOrDefault(usePrefixesKey, usePrefixesDefault);
            // AddOrUpdateValue overwrites any existing value under the key, so repeated sets keep
            // only the latest one.
            set => AppSettings.AddOrUpdateValue(usePrefixesKey, value);
        }

        /// <summary>
        /// Reads as null until an address has been stored, because emailDefault is null; callers
        /// must handle that case.
        /// </summary>
        public static string Email
        {
            get => AppSettings.GetValueOrDefault(emailKey, emailDefault);
            set => AppSettings.AddOrUpdateValue(emailKey, value);
        }

        /// <summary>
        /// Defaults to false; ResetDefaultSettings leaves this flag and Email untouched, so whoever
        /// calls it must restore these two separately.
        /// </summary>
        public static bool Mute
        {
            get => AppSettings.GetValueOrDefault(muteKey, muteDefault);
            set => AppSettings.AddOrUpdateValue(muteKey, value);
        }

        /// <summary>
        /// A single string, not a list; no splitting or validation is done here, so whatever string
        /// is set is stored exactly as given.
        /// </summary>
        public static string Prefixes
        {
            get => AppSettings.GetValueOrDefault(prefixesKey, prefixesDefault);
            set => AppSettings.AddOrUpdateValue(prefixesKey, value);
        }

        /// <summary>
        /// Same storage shape and default as Prefixes, but under its own key, so the two lists
        /// change independently.
        /// </summary>
        public static string Suffixes
        {
            get => AppSettings.GetValueOrDefault(suffixesKey, suffixesDefault);
            set => AppSettings.AddOrUpdateValue(suffixesKey, value);
        }

        /// <summary>
        /// Independent of UsePrefixes; both default to false and are stored under separate keys.
        /// </summary>
        public static bool UseSuffixes
        {
            get => AppSettings.GetValueOrDefault(useSuffixesKey, useSuffixesDefault);
            set => AppSettings.AddOrUpdateValue(useSuffixesKey, value);
        }


        /// <summary>
        /// Stores a country code such as "us", the default; it is not checked against the countries
        /// dictionary, so any string set here is persisted as is.
        /// </summary>
        public static string Country
        {
            get => AppSettings.GetValueOrDefault(countryKey, countryDefault);
            set => AppSettings.AddOrUpdateValue(countryKey, value);
        }

        /// <summary>
        /// Stores a language code such as "en" or "zh-hans"; like Country, it is not validated
        /// against the languages dictionary.
        /// </summary>
        public static string Language
        {
            get => AppSettings.GetValueOrDefault(languageKey, languageDefault);
            set => AppSettings.AddOrUpdateValue(languageKey, value);
        }
        #endregion

        #region --- Static Methods ---
        /// <summary>
        /// Used in unit tests to set all settins to defaults 
        /// </summary>
        internal static void ResetDefaultSettings()
        {
            // Each assignment goes through the property setter, so defaults are written into the
            // store rather than keys being removed, and later reads return them as stored values.
            UseSuffixes = useSuffixesDefault;
            UsePrefixes = usePrefixesDefault;
            Prefixes = prefixesDefault;
            Suffixes = suffixesDefault;
            // Country and Language return to "us" and "en", the same codes used as the first keys
            // of the two dictionaries.
            Country = countryDefault;
            Language = languageDefault;
        }
        #endregion
     
        #region --- Private Methods ---
        /// <summary>
        /// Runs once, before the first access to any static member, so both dictionaries are filled
        /// before Countries or Languages can project them; if it throws, every later use of
        /// SettingsHelper fails with TypeInitializationException.
        /// </summary>
        static SettingsHelper ()
        {
            InitializeAvailableValues();
        }

        /// <summary>
        /// Collection initializers call Add for each entry, so a repeated key throws
        /// ArgumentException, including a key that equals countryDefault or languageDefault.
        /// </summary>
        static void InitializeAvailableValues()
        {
            // Keys are lowercase codes compared case-sensitively by the default string comparer,
            // so "US" would not match the "us" entry; each value is a display label that repeats
            // its code in parentheses.
            countries = new Dictionary<string, string>
            {
                // United States is first, since it is the default.
                { countryDefault, "United States (us)" },
                { "af", "Afghanistan (af)" },
                { "ax", "Aland Islands (ax)" },
                { "al", "Albania (al)" },
                { "dz", "Algeria (dz)" },
                { "as", "American Samoa (as)" },
                { "ad", "Andorra (ad)" },
                { "ao", "Angola (ao)" },
                { "ai", "Anguilla (ai)" },
                { "aq", "Antarctica (aq)" },
                { "ag", "Antigua and Barbuda (ag)" },
                { "ar", "Argentina (ar)" },
                { "am", "Armenia (am)" },
                { "aw", "Aruba (aw)" },
                { "au", "Australia (au)" },
                { "at", "Austria (at)" },
                { "az", "Azerbaijan (az)" },
                { "bs", "Bahamas (bs)" },
                { "bh", "Bahrain (bh)" },
                { "bd", "Bangladesh (bd)" },
                { "bb", "Barbados (bb)" },
                { "by", "Belarus (by)" },
                { "be", "Belgium (be)" },
                { "bz", "Belize (bz)" },
                { "bj", "Benin (bj)" },
                { "bm", "Bermuda (bm)" },
                { "bt", "Bhutan (bt)" },
                { "bo", "Bolivia, Plurinational State of (bo)" },
                { "bq", "Bonaire, Sint Eustatius and Saba (bq)" },
                { "ba", "Bosnia and Herzegovina (ba)" },
                { "bw", "Botswana (bw)" },
                { "bv", "Bouvet Island (bv)" },
                { "br", "Brazil (br)" },
                { "io", "British Indian Ocean Territory (io)" },
                { "bn", "Brunei Darussalam (bn)" },
                { "bg", "Bulgaria (bg)" },
                { "bf", "Burkina Faso (bf)" },
                { "bi", "Burundi (bi)" },
                { "kh", "Cambodia (kh)" },
                { "cm", "Cameroon (cm)" },
                { "ca", "Canada (ca)" },
                { "cv", "Cape Verde (cv)" },
                { "ky", "Cayman Islands (ky)" },
                { "cf", "Central African Republic (cf)" },
                { "td", "Chad (td)" },
                { "cl", "Chile (cl)" },
                { "cn", "China (cn)" },
                { "cx", "Christmas Island (cx)" },
                { "cc", "Cocos (Keeling) Islands (cc)" },
                { "co", "Colombia (co)" },
                { "km", "Comoros (km)" },
                { "cg", "Congo (cg)" },
                { "cd", "Congo, the Democratic Republic of the (cd)" },
                { "ck", "Cook Islands (ck)" },
                { "cr", "Costa Rica (cr)" },
                { "ci", "Cote d'Ivoire (ci)" },
                { "hr", "Croatia (hr)" },
                { "cu", "Cuba (cu)" },
                { "cw", "Curacao (cw)" },
                { "cy", "Cyprus (cy)" },
                { "cz", "Czech Republic (cz)" },
                { "dk", "Denmark (dk)" },
                { "dj", "Djibouti (dj)" },
                { "dm", "Dominica (dm)" },
                { "do", "Dominican Republic (do)" },
                { "ec", "Ecuador (ec)" },
                { "eg", "Egypt (eg)" },
                { "sv", "El Salvador (sv)" },
                { "gq", "Equatorial Guinea (gq)" },
                { "er", "Eritrea (er)" },
                { "ee", "Estonia (ee)" },
                { "et", "Ethiopia (et)" },
                { "fk", "Falkland Islands (Malvinas) (fk)" },
                { "fo", "Faroe Islands (fo)" },
                { "fj", "Fiji (fj)" },
                { "fi", "Finland (fi)" },
                { "fr", "France (fr)" },
                { "gf", "French Guiana (gf)" },
                { "pf", "French Polynesia (pf)" },
                { "tf", "French Southern Territories (tf)" },
                { "ga", "Gabon (ga)" },
                { "gm", "Gambia (gm)" },
                { "ge", "Georgia (ge)" },
                { "de", "Germany (de)" },
                { "gh", "Ghana (gh)" },
                { "gi", "Gibraltar (gi)" },
                { "gr", "Greece (gr)" },
                { "gl", "Greenland (gl)" },
                { "gd", "Grenada (gd)" },
                { "gp", "Guadeloupe (gp)" },
                { "gu", "Guam (gu)" },
                { "gt", "Guatemala (gt)" },
                { "gg", "Guernsey (gg)" },
                { "gn", "Guinea (gn)" },
                { "gw", "Guinea-Bissau (gw)" },
                { "gy", "Guyana (gy)" },
                { "ht", "Haiti (ht)" },
                { "hm", "Heard Island and McDonald Islands (hm)" },
                { "va", "Holy See (Vatican City State) (va)" },
                { "hn", "Honduras (hn)" },
                { "hk", "Hong Kong (hk)" },
                { "hu", "Hungary (hu)" },
                { "is", "Iceland (is)" },
                { "in", "India (in)" },
                { "id", "Indonesia (id)" },
                { "ir", "Iran, Islamic Republic of (ir)" },
                { "iq", "Iraq (iq)" },
                { "ie", "Ireland (ie)" },
                { "im", "Isle of Man (im)" },
                { "il", "Israel (il)" },
                { "it", "Italy (it)" },
                { "jm", "Jamaica (jm)" },
                { "jp", "Japan (jp)" },
                { "je", "Jersey (je)" },
                { "jo", "Jordan (jo)" },
                { "kz", "Kazakhstan (kz)" },
                { "ke", "Kenya (ke)" },
                { "ki", "Kiribati (ki)" },
                { "kp", "Korea, Democratic People's Republic of (kp)" },
                { "kr", "Korea, Republic of (kr)" },
                { "kw", "Kuwait (kw)" },
                { "kg", "Kyrgyzstan (kg)" },
                { "la", "Lao People's Democratic Republic (la)" },
                { "lv", "Latvia (lv)" },
                { "lb", "Lebanon (lb)" },
                { "ls", "Lesotho (ls)" },
                { "lr", "Liberia (lr)" },
                { "ly", "Libya (ly)" },
                { "li", "Liechtenstein (li)" },
                { "lt", "Lithuania (lt)" },
                { "lu", "Luxembourg (lu)" },
                { "mo", "Macao (mo)" },
                { "mk", "Macedonia, the former Yugoslav Republic of (mk)" },
                { "mg", "Madagascar (mg)" },
                { "mw", "Malawi (mw)" },
                { "my", "Malaysia (my)" },
                { "mv", "Maldives (mv)" },
                { "ml", "Mali (ml)" },
                { "mt", "Malta (mt)" },
                { "mh", "Marshall Islands (mh)" },
                { "mq", "Martinique (mq)" },
                { "mr", "Mauritania (mr)" },
                { "mu", "Mauritius (mu)" },
                { "yt", "Mayotte (yt)" },
                { "mx", "Mexico (mx)" },
                { "fm", "Micronesia, Federated States of (fm)" },
                { "md", "Moldova, Republic of (md)" },
                { "mc", "Monaco (mc)" },
                { "mn", "Mongolia (mn)" },
                { "me", "Montenegro (me)" },
                { "ms", "Montserrat (ms)" },
                { "ma", "Morocco (ma)" },
                { "mz", "Mozambique (mz)" },
                { "mm", "Myanmar (mm)" },
                { "na", "Namibia (na)" },
                { "nr", "Nauru (nr)" },
                { "np", "Nepal (np)" },
                { "nl", "Netherlands (nl)" },
                { "nc", "New Caledonia (nc)" },
                { "nz", "New Zealand (nz)" },
                { "ni", "Nicaragua (ni)" },
                { "ne", "Niger (ne)" },
                { "ng", "Nigeria (ng)" },
                { "nu", "Niue (nu)" },
                { "nf", "Norfolk Island (nf)" },
                { "mp", "Northern Mariana Islands (mp)" },
                { "no", "Norway (no)" },
                { "om", "Oman (om)" },
                { "pk", "Pakistan (pk)" },
                { "pw", "Palau (pw)" },
                { "ps", "Palestinian Territory, Occupied (ps)" },
                { "pa", "Panama (pa)" },
                { "pg", "Papua New Guinea (pg)" },
                { "py", "Paraguay (py)" },
                { "pe", "Peru (pe)" },
                { "ph", "Philippines (ph)" },
                { "pn", "Pitcairn (pn)" },
                { "pl", "Poland (pl)" },
                { "pt", "Portugal (pt)" },
                { "pr", "Puerto Rico (pr)" },
                { "qa", "Qatar (qa)" },
                { "re", "Reunion (re)" },
                { "ro", "Romania (ro)" },
                { "ru", "Russian Federation (ru)" },
                { "rw", "Rwanda (rw)" },
                { "bl", "Saint Barthelemy (bl)" },
                { "sh", "Saint Helena, Ascension and Tristan da Cunha (sh)" },
                { "kn", "Saint Kitts and Nevis (kn)" },
                { "lc", "Saint Lucia (lc)" },
                { "mf", "Saint Martin (French part) (mf)" },
                { "pm", "Saint Pierre and Miquelon (pm)" },
                { "vc", "Saint Vincent and the Grenadines (vc)" },
                { "ws", "Samoa (ws)" },
                { "sm", "San Marino (sm)" },
                { "st", "Sao Tome and Principe (st)" },
                { "sa", "Saudi Arabia (sa)" },
                { "sn", "Senegal (sn)" },
                { "rs", "Serbia (rs)" },
                { "sc", "Seychelles (sc)" },
                { "sl", "Sierra Leone (sl)" },
                { "sg", "Singapore (sg)" },
                { "sx", "Sint Maarten (Dutch part) (sx)" },
                { "sk", "Slovakia (sk)" },
                { "si", "Slovenia (si)" },
                { "sb", "Solomon Islands (sb)" },
                { "so", "Somalia (so)" },
                { "za", "South Africa (za)" },
                { "gs", "South Georgia and the South Sandwich Islands (gs)" },
                { "ss", "South Sudan (ss)" },
                { "es", "Spain (es)" },
                { "lk", "Sri Lanka (lk)" },
                { "sd", "Sudan (sd)" },
                { "sr", "Suriname (sr)" },
                { "sj", "Svalbard and Jan Mayen (sj)" },
                { "sz", "Swaziland (sz)" },
                { "se", "Sweden (se)" },
                { "ch", "Switzerland (ch)" },
                { "sy", "Syrian Arab Republic (sy)" },
                { "tw", "Taiwan, Province of China (tw)" },
                { "tj", "Tajikistan (tj)" },
                { "tz", "Tanzania, United Republic of (tz)" },
                { "th", "Thailand (th)" },
                { "tl", "Timor-Leste (tl)" },
                { "tg", "Togo (tg)" },
                { "tk", "Tokelau (tk)" },
                { "to", "Tonga (to)" },
                { "tt", "Trinidad and Tobago (tt)" },
                { "tn", "Tunisia (tn)" },
                { "tr", "Turkey (tr)" },
                { "tm", "Turkmenistan (tm)" },
                { "tc", "Turks and Caicos Islands (tc)" },
                { "tv", "Tuvalu (tv)" },
                { "ug", "Uganda (ug)" },
                { "ua", "Ukraine (ua)" },
                { "ae", "United Arab Emirates (ae)" },
                { "gb", "United Kingdom (gb)" },
                { "um", "United States Minor Outlying Islands (um)" },
                { "uy", "Uruguay (uy)" },
                { "uz", "Uzbekistan (uz)" },
                { "vu", "Vanuatu (vu)" },
                { "ve", "Venezuela, Bolivarian Republic of (ve)" },
                { "vn", "Viet Nam (vn)" },
                { "vg", "Virgin Islands, British (vg)" },
                { "vi", "Virgin Islands, U.S. (vi)" },
                { "wf", "Wallis and Futuna (wf)" },
                { "eh", "Western Sahara (eh)" },
                { "ye", "Yemen (ye)" },
                { "zm", "Zambia (zm)" },
                { "zw", "Zimbabwe (zw)" },
            };

            // Language keys vary in length: the Chinese variants are "zh-hans" and "zh-hant" and
            // Filipino is "fil", so these are not all two-letter codes.
            languages = new Dictionary<string, string>
            {
                // English is first, since it is the default.
                { languageDefault, "English (default) (en)" },
                { "ar", "Arabic (ar)" },
                { "bg", "Bulgarian (bg)" },
                { "ca", "Catalan (ca)" },
                { "hr", "Croatian (hr)" },
                { "zh-hans", "Chinese (Simplified) (zh-hans)" },
                { "zh-hant", "Chinese (Traditional) (zh-hant)" },
                { "cs", "Czech (cs)" },
                { "da", "Danish (da)" },
                { "nl", "Dutch (nl)" },
                { "fil", "Filipino (fil)" },
                { "fi", "Finnish (fi)" },
                { "fr", "French (fr)" },
                { "de", "German (de)" },
                { "el", "Greek (el)" },
                { "he", "Hebrew (he)" },
                { "hi", "Hindi (hi)" },
                { "hu", "Hungarian (hu)" },
                { "id", "Indonesian (id)" },
                { "it", "Italian (it)" },
                { "ja", "Japanese (ja)" },
                { "ko", "Korean (ko)" },
                { "lv", "Latvian (lv)" },
                { "lt", "Lithuanian (lt)" },
                { "no", "Norwegian (no)" },
                { "pl", "Polish (pl)" },
                { "pt", "Portuguese (pt)" },
                { "ro", "Romanian (ro)" },
                { "ru", "Russian (ru)" },
                { "sr", "Serbian (sr)" },
                { "sk", "Slovak (sk)" },
                { "sl", "Slovenian (sl)" },
                { "es", "Spanish (es)" },
                { "sv", "Swedish (sv)" },
                { "th", "Thai (th)" },
                { "tr", "Turkish (tr)" },
                { "uk", "Ukrainian (uk)" },
                { "vi", "Vietnamese (vi)" },
            };
        }
        #endregion

        #region --- Private Properties ---
        /// <summary>
        /// Looked up through CrossSettings.Current on every access instead of being stored in a
        /// field, so each property read or write uses whatever instance the plugin currently
        /// exposes.
        /// </summary>
        static ISettings AppSettings
        {
            // Every setting in this class depends on this one getter, so replacing it changes
            // where all eight values are read and written.
            get => CrossSettings.Current;
        }

        #endregion

        #region --- Static Constants ---
        /// <summary>
        /// Each key constant names a stored entry; renaming one leaves previously saved values
        /// unreachable, since reads would fall back to the default.
        /// </summary>
        const string usePrefixesKey = "use_prefixes";
        /// <summary>
        /// A false default means the toggle reads as off until a user value is stored.
        /// </summary>
        const bool usePrefixesDefault = false;

        const string useSuffixesKey = "use_suffixes";
        const bool useSuffixesDefault = false;

        const string prefixesKey = "prefixes";
        /// <summary>
        /// Space-separated a through z, 26 single-letter items; changing it alters what an empty
        /// store and ResetDefaultSettings produce, but not values already stored.
        /// </summary>
        const string prefixesDefault = "a b c d e f g h i j k l m n o p q r s t u v w x y z";

        const string suffixesKey = "suffixes";
        /// <summary>
        /// Identical to prefixesDefault but a separate constant, so changing one does not affect
        /// the other.
        /// </summary>
        const string suffixesDefault = "a b c d e f g h i j k l m n o p q r s t u v w x y z";

        /// <summary>
        /// Also used as the first key of countries, so the default country always has a display
        /// entry; changing it to a code already listed, such as "ca", would make the initializer
        /// throw on the duplicate.
        /// </summary>
        const string countryDefault = "us";
        /// <summary>
        /// Same rule for languages: it keys the English entry, so it must not equal any other
        /// language code in that list.
        /// </summary>
        const string languageDefault = "en";

        const string countryKey = "country";
        const string languageKey = "language";
        #endregion

        /// <summary>
        /// Assigned only in InitializeAvailableValues and read only by the Countries and Languages
        /// projections.
        /// </summary>
        static IDictionary<string, string> countries;
        static IDictionary<string, string> languages;

        const string emailKey = "email";
        /// <summary>
        /// A null string default is legal for a const; it makes Email's getter return null when
        /// nothing is stored.
        /// </summary>
        const string emailDefault = null;

        /// <summary>
        /// Mute has a key and default like the rest but is not touched by ResetDefaultSettings.
        /// </summary>
        const string muteKey = "mute";
        const bool muteDefault = false;

        /// <summary>
        /// Builds a new list of new Country objects on each read, passing the code and then the
        /// display label; editing the returned list does not change the dictionary, and every read
        /// allocates again.
        /// </summary>
        public static IList<Country> Countries { get => countries.Select(l => new Country(l.Key, l.Value)).ToList(); }
        /// <summary>
        /// Same projection for languages into Language models, with one item per dictionary entry
        /// and a fresh list each time.
        /// </summary>
        public static IList<Language> Languages { get => languages.Select(l => new Language(l.Key, l.Value)).ToList(); }
    }
}
