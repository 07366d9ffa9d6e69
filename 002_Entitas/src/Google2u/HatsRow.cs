/*
 * Holds one row of localized strings: a text column plus thirteen language columns, each trimmed
 * once at construction and afterwards read through a numeric index, a column name or a combined
 * dump. Both lookup methods and ToString walk the fields in the same fixed order, from _text
 * through _Malay. An index or name with no matching column yields the empty string rather than an
 * error.
 */
using System;

namespace Google2u {
    [Serializable]
    public class HatsRow : IGoogle2uRow {
        /// <summary>
        /// _text is column 0; the field order from here down matches the index order of
        /// GetStringDataByIndex and the output order of ToString. The fields are public, so a value
        /// assigned later is stored as given and is not trimmed.
        /// </summary>
        public string _text;
        public string _English;
        public string _Spanish;
        public string _French;
        public string _Portuguese;
        public string _Russian;
        public string _ChineseSimplified;
        public string _ChineseTraditional;
        public string _Japanese;
        public string _German;
        public string _Italian;
        public string _Korean;
        public string _Thai;
        public string _Malay;

        /// <summary>
        /// Each text argument is trimmed of leading and trailing white space before it is stored,
        /// so " Bowler " becomes "Bowler"; every argument must be non-null, since Trim is called on
        /// it. __ID is accepted but not stored.
        /// </summary>
        public HatsRow(string __ID, string __text, string __English, string __Spanish, string __French, string __Portuguese, string __Russian, string __ChineseSimplified, string __ChineseTraditional, string __Japanese, string __German, string __Italian, string __Korean, string __Thai, string __Malay) : base() {
            _text = __text.Trim();
            _English = __English.Trim();
            _Spanish = __Spanish.Trim();
            _French = __French.Trim();
            _Portuguese = __Portuguese.Trim();
            _Russian = __Russian.Trim();
            _ChineseSimplified = __ChineseSimplified.Trim();
            _ChineseTraditional = __ChineseTraditional.Trim();
            _Japanese = __Japanese.Trim();
            _German = __German.Trim();
            _Italian = __Italian.Trim();
            _Korean = __Korean.Trim();
            _Thai = __Thai.Trim();
            _Malay = __Malay.Trim();
        }

        /// <summary>
        /// Fixed at 14, the number of columns the indexer can reach, so valid indexes run from 0 to
        /// 13.
        /// </summary>
        public int Length { get { return 14; } }
        public string this[int i] { get { return GetStringDataByIndex(i); } }

        /// <summary>
        /// Maps a zero-based column number to its field. An index outside 0..13, negatives
        /// included, matches no case and returns the empty string instead of throwing.
        /// </summary>
        public string GetStringDataByIndex(int index) {
            string __ret = string.Empty;
            switch (index) {
                case 0: __ret = _text.ToString(); break;
                case 1: __ret = _English.ToString(); break;
                case 2: __ret = _Spanish.ToString(); break;
                case 3: __ret = _French.ToString(); break;
                case 4: __ret = _Portuguese.ToString(); break;
                case 5: __ret = _Russian.ToString(); break;
                case 6: __ret = _ChineseSimplified.ToString(); break;
                case 7: __ret = _ChineseTraditional.ToString(); break;
                case 8: __ret = _Japanese.ToString(); break;
                case 9: __ret = _German.ToString(); break;
                case 10: __ret = _Italian.ToString(); break;
                case 11: __ret = _Korean.ToString(); break;
                case 12: __ret = _Thai.ToString(); break;
                case 13: __ret = _Malay.ToString(); break;
            }
            return __ret;
        }
    
        /// <summary>
        /// The match is exact and case-sensitive against the field name without its underscore, so
        /// "Spanish" returns _Spanish, while "spanish", an unknown name or null returns the empty
        /// string.
        /// </summary>
        public string GetStringData(string colID) {
            string __ret = string.Empty;
            switch (colID) {
                case "text": __ret = _text.ToString(); break;
                case "English": __ret = _English.ToString(); break;
                case "Spanish": __ret = _Spanish.ToString(); break;
                case "French": __ret = _French.ToString(); break;
                case "Portuguese": __ret = _Portuguese.ToString(); break;
                case "Russian": __ret = _Russian.ToString(); break;
                case "ChineseSimplified": __ret = _ChineseSimplified.ToString(); break;
                case "ChineseTraditional": __ret = _ChineseTraditional.ToString(); break;
                case "Japanese": __ret = _Japanese.ToString(); break;
                case "German": __ret = _German.ToString(); break;
                case "Italian": __ret = _Italian.ToString(); break;
                case "Korean": __ret = _Korean.ToString(); break;
                case "Thai": __ret = _Thai.ToString(); break;
                case "Malay": __ret = _Malay.ToString(); break;
            }
            return __ret;
        }
        
        /// <summary>
        /// Joins every column in index order as "{name : value} ". A row whose text and English are
        /// both "Cap" begins "{text : Cap} {English : Cap} ", and the result always ends with a
        /// trailing space.
        /// </summary>
        public override string ToString() {
            string __ret = string.Empty;
            __ret += "{text : " + _text.ToString() + "} ";
            __ret += "{English : " + _English.ToString() + "} ";
            __ret += "{Spanish : " + _Spanish.ToString() + "} ";
            __ret += "{French : " + _French.ToString() + "} ";
            __ret += "{Portuguese : " + _Portuguese.ToString() + "} ";
            __ret += "{Russian : " + _Russian.ToString() + "} ";
            __ret += "{ChineseSimplified : " + _ChineseSimplified.ToString() + "} ";
            __ret += "{ChineseTraditional : " + _ChineseTraditional.ToString() + "} ";
            __ret += "{Japanese : " + _Japanese.ToString() + "} ";
            __ret += "{German : " + _German.ToString() + "} ";
            __ret += "{Italian : " + _Italian.ToString() + "} ";
            __ret += "{Korean : " + _Korean.ToString() + "} ";
            __ret += "{Thai : " + _Thai.ToString() + "} ";
            __ret += "{Malay : " + _Malay.ToString() + "} ";
            return __ret;
        }
    }
}
