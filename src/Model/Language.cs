namespace Model
{
    /// <summary>
    /// Lets code in the Model namespaces reach the localized strings; it hands every call on to
    /// the global Language.
    /// </summary>
    public static class Language
    {
        public static string Get(string key)
        {
            return global::Language.Get(key);
        }

        public static LanguageCode CurrentLanguage()
        {
            return global::Language.CurrentLanguage();
        }
    }
}
