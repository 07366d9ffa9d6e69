/*
 * Holds one table row made of a text value and one string per language column, and exposes the ten
 * columns through IGoogle2uRow by position or by column name. The constructor trims every value
 * and drops __ID, so the row keeps no id. GetStringDataByIndex, GetStringData and ToString all use
 * the same column order, text first and Thai last, and Length reports that count.
 */
using UnityEngine;
using System;

namespace Google2u
{
	/// <summary><c>data</c> row</summary>
	[Serializable]
	public class GameRow : IGoogle2uRow
	{
		/// <summary>
		/// Each argument has its leading and trailing whitespace removed, so " Hola " is stored as
		/// "Hola". A null argument throws when Trim is called on it. __ID is accepted but not
		/// stored.
		/// </summary>
		public GameRow(string __ID, string __text, string __English, string __Spanish, string __French, string __Portuguese, string __Russian, string __ChineseSimplified, string __ChineseTraditional, string __Korean, string __Thai)
		{
			_text = __text.Trim();
			_English = __English.Trim();
			_Spanish = __Spanish.Trim();
			_French = __French.Trim();
			_Portuguese = __Portuguese.Trim();
			_Russian = __Russian.Trim();
			_ChineseSimplified = __ChineseSimplified.Trim();
			_ChineseTraditional = __ChineseTraditional.Trim();
			_Korean = __Korean.Trim();
			_Thai = __Thai.Trim();
		}

		/// <summary><c>STRING</c> <c>text</c></summary>
		public string _text;

		/// <summary><c>STRING</c> <c>English</c></summary>
		public string _English;

		/// <summary><c>STRING</c> <c>Spanish</c></summary>
		public string _Spanish;

		/// <summary><c>STRING</c> <c>French</c></summary>
		public string _French;

		/// <summary><c>STRING</c> <c>Portuguese</c></summary>
		public string _Portuguese;

		/// <summary><c>STRING</c> <c>Russian</c></summary>
		public string _Russian;

		/// <summary><c>STRING</c> <c>ChineseSimplified</c></summary>
		public string _ChineseSimplified;

		/// <summary><c>STRING</c> <c>ChineseTraditional</c></summary>
		public string _ChineseTraditional;

		/// <summary><c>STRING</c> <c>Korean</c></summary>
		public string _Korean;

		/// <summary><c>STRING</c> <c>Thai</c></summary>
		public string _Thai;

#region IGoogle2uRow implementation
		/// <summary>
		/// Fixed at 10, the number of cases in GetStringDataByIndex, so valid indices run from 0 to
		/// Length - 1.
		/// </summary>
		public int Length
		{
			get
			{
				return 10;
			}
		}

		/// <summary>
		/// Delegates to GetStringDataByIndex, so row[1] returns the English value.
		/// </summary>
		public string this[int i]
		{
			get
			{
				return GetStringDataByIndex(i);
			}
		}

		public string GetStringDataByIndex(int index)
		{
			string returnValue = string.Empty;
			// The case numbers follow the field order; an index outside 0 to 9, such as -1 or 10,
			// matches no case and the method returns an empty string.
			switch (index)
			{
				case 0:
					returnValue = _text.ToString();
				break;
				case 1:
					returnValue = _English.ToString();
				break;
				case 2:
					returnValue = _Spanish.ToString();
				break;
				case 3:
					returnValue = _French.ToString();
				break;
				case 4:
					returnValue = _Portuguese.ToString();
				break;
				case 5:
					returnValue = _Russian.ToString();
				break;
				case 6:
					returnValue = _ChineseSimplified.ToString();
				break;
				case 7:
					returnValue = _ChineseTraditional.ToString();
				break;
				case 8:
					returnValue = _Korean.ToString();
				break;
				case 9:
					returnValue = _Thai.ToString();
				break;
			}
			return returnValue;
		}

		public string GetStringData(string colID)
		{
			string returnValue = string.Empty;
			// Column names are the field names without the leading underscore. The string switch
			// is an exact, case-sensitive match, so "english" or an unknown name returns an empty
			// string.
			switch (colID)
			{
				case "text":
					returnValue = _text.ToString();
				break;
				case "English":
					returnValue = _English.ToString();
				break;
				case "Spanish":
					returnValue = _Spanish.ToString();
				break;
				case "French":
					returnValue = _French.ToString();
				break;
				case "Portuguese":
					returnValue = _Portuguese.ToString();
				break;
				case "Russian":
					returnValue = _Russian.ToString();
				break;
				case "ChineseSimplified":
					returnValue = _ChineseSimplified.ToString();
				break;
				case "ChineseTraditional":
					returnValue = _ChineseTraditional.ToString();
				break;
				case "Korean":
					returnValue = _Korean.ToString();
				break;
				case "Thai":
					returnValue = _Thai.ToString();
				break;
			}
			return returnValue;
		}
#endregion
		/// <summary>
		/// Produces pairs such as "{text : value} {English : value} " in column order, with a space
		/// after every pair, including the last.
		/// </summary>
		public override string ToString()
		{
			string returnValue = string.Empty;
			returnValue+="{text : "+_text.ToString()+"} ";
			returnValue+="{English : "+_English.ToString()+"} ";
			returnValue+="{Spanish : "+_Spanish.ToString()+"} ";
			returnValue+="{French : "+_French.ToString()+"} ";
			returnValue+="{Portuguese : "+_Portuguese.ToString()+"} ";
			returnValue+="{Russian : "+_Russian.ToString()+"} ";
			returnValue+="{ChineseSimplified : "+_ChineseSimplified.ToString()+"} ";
			returnValue+="{ChineseTraditional : "+_ChineseTraditional.ToString()+"} ";
			returnValue+="{Korean : "+_Korean.ToString()+"} ";
			returnValue+="{Thai : "+_Thai.ToString()+"} ";
			return returnValue;
		}
	}
}
