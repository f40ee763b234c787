namespace Model {
	/// <summary>
	/// An alliance's language, listed by SelectDefaultLanguageVM in declaration order and stored as
	/// its number in PlayerPrefs. Member names and numbers mirror LanguageCode; EN = 0 is the
	/// language when nothing is saved.
	/// </summary>
	public enum DefaultLang {
		EN = 0,
		ZH_TW = 1,
		ZH_CN = 2,
		ES = 3,
		PT = 4,
		RU = 5,
		DE = 6,
		KO = 7,
		FR = 8,
	}
}
