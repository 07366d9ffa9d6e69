/*
 * Holds one row of a localized text table: a source text column followed by thirteen language
 * columns, each stored with surrounding whitespace removed. Columns can be read by position
 * through the indexer or GetStringDataByIndex, whose order 0 to 13 matches the field order, or by
 * column name through GetStringData. Length gives the column count, so callers can loop over the
 * indexer. ToString joins every column into one labelled string.
 */
using System.Collections.Generic;

namespace Google2u
{
    /// <summary>
    /// Marked serializable so that serializers honoring this attribute can save the public string
    /// fields along with the object.
    /// </summary>
    [System.Serializable]
    public class World002Row : IGoogle2uRow
    {
    
        /// <summary>
        /// _text is column 0, and the language fields follow in the same order that both the index
        /// lookup and the name lookup use.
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
        
        static Dictionary<string, int> kl;
  
        /// <summary>
        /// Every text argument must be non-null, because each one is trimmed and calling Trim on
        /// null throws NullReferenceException. Leading and trailing whitespace is dropped, so a
        /// cell of "  Hola " is stored as "Hola".
        /// </summary>
        public World002Row(
            string __ID,
            string __text,
            string __English,
            string __Spanish,
            string __French,
            string __Portuguese,
            string __Russian,
            string __ChineseSimplified,
            string __ChineseTraditional,
            string __Japanese,
            string __German,
            string __Italian,
            string __Korean,
            string __Thai,
            string __Malay
        )
        {
            this._text = __text.Trim();
            this._English = __English.Trim();
            this._Spanish = __Spanish.Trim();
            this._French = __French.Trim();
            this._Portuguese = __Portuguese.Trim();
            this._Russian = __Russian.Trim();
            this._ChineseSimplified = __ChineseSimplified.Trim();
            this._ChineseTraditional = __ChineseTraditional.Trim();
            this._Japanese = __Japanese.Trim();
            this._German = __German.Trim();
            this._Italian = __Italian.Trim();
            this._Korean = __Korean.Trim();
            this._Thai = __Thai.Trim();
            this._Malay = __Malay.Trim();
        }
        
        public int Length
        {
            // Fixed at 14 because the valid indexes for the indexer run from 0 to 13, one per
            // field.
            get { return 14; }
        }
        
        public string this[int i]
        {
            // Delegates to GetStringDataByIndex, so an out-of-range index gives an empty string
            // rather than an exception.
            get { return GetStringDataByIndex(i); }
        }
        
        public string GetStringDataByIndex(int index)
        {
            // Starts empty so that an index with no matching case, such as -1 or 14, returns
            // string.Empty instead of throwing.
            string ret = string.Empty;
            switch(index)
            {
                case 0: ret = _text.ToString(); break;
                case 1: ret = _English.ToString(); break;
                case 2: ret = _Spanish.ToString(); break;
                case 3: ret = _French.ToString(); break;
                case 4: ret = _Portuguese.ToString(); break;
                case 5: ret = _Russian.ToString(); break;
                case 6: ret = _ChineseSimplified.ToString(); break;
                case 7: ret = _ChineseTraditional.ToString(); break;
                case 8: ret = _Japanese.ToString(); break;
                case 9: ret = _German.ToString(); break;
                case 10: ret = _Italian.ToString(); break;
                case 11: ret = _Korean.ToString(); break;
                case 12: ret = _Thai.ToString(); break;
                case 13: ret = _Malay.ToString(); break;
            }
            
            return ret;
        }
        
        public string GetStringData(string colID)
        {
            string ret = string.Empty;
            // Matching is exact and case-sensitive: "English" finds its column, while "english" or
            // "Chinese" falls through and returns the empty string.
            switch(colID)
            {
                case "text": ret = _text.ToString(); break;
                case "English": ret = _English.ToString(); break;
                case "Spanish": ret = _Spanish.ToString(); break;
                case "French": ret = _French.ToString(); break;
                case "Portuguese": ret = _Portuguese.ToString(); break;
                case "Russian": ret = _Russian.ToString(); break;
                case "ChineseSimplified": ret = _ChineseSimplified.ToString(); break;
                case "ChineseTraditional": ret = _ChineseTraditional.ToString(); break;
                case "Japanese": ret = _Japanese.ToString(); break;
                case "German": ret = _German.ToString(); break;
                case "Italian": ret = _Italian.ToString(); break;
                case "Korean": ret = _Korean.ToString(); break;
                case "Thai": ret = _Thai.ToString(); break;
                case "Malay": ret = _Malay.ToString(); break;
            }
            
            return ret;
        }
        
        public override string ToString()
        {
            string ret = string.Empty;
            // Columns appear in index order, giving output like "{text : Hi} {English : Hi}
            // {Spanish : Hola} ...", with a trailing space after the last brace.
            ret += "{" + "text : " + _text.ToString() + "} ";
            ret += "{" + "English : " + _English.ToString() + "} ";
            ret += "{" + "Spanish : " + _Spanish.ToString() + "} ";
            ret += "{" + "French : " + _French.ToString() + "} ";
            ret += "{" + "Portuguese : " + _Portuguese.ToString() + "} ";
            ret += "{" + "Russian : " + _Russian.ToString() + "} ";
            ret += "{" + "ChineseSimplified : " + _ChineseSimplified.ToString() + "} ";
            ret += "{" + "ChineseTraditional : " + _ChineseTraditional.ToString() + "} ";
            ret += "{" + "Japanese : " + _Japanese.ToString() + "} ";
            ret += "{" + "German : " + _German.ToString() + "} ";
            ret += "{" + "Italian : " + _Italian.ToString() + "} ";
            ret += "{" + "Korean : " + _Korean.ToString() + "} ";
            ret += "{" + "Thai : " + _Thai.ToString() + "} ";
            ret += "{" + "Malay : " + _Malay.ToString() + "} ";
            
            return ret;
        }
        
    }
}
