using System;

using UnityEngine;

namespace Definitions {
	/// <summary>
	/// Holds one text per language and returns the one for the current language.
	/// </summary>
	[System.Serializable]
	public class MultiString {
		
		public string[] Texts;

		/// <summary>
		/// Fills two slots, so GetText works only while langType is 0 or 1.
		/// </summary>
		public MultiString(string a, string b){
			Texts = new string[2] {a, b};
		}
		
		public string GetText()
		{
			// langType indexes Texts directly and must be below Texts.Length.
			return Texts[UserPrefs.instance.langType];
		}
	}
}
