namespace Model.Game
{
    /// <summary>
    /// The account type of an older version; UsrGameAccount replaced it. Only its sign-in enums are
    /// still used, by FacebookService, which stores them as numbers in PlayerPrefs. They start at 1
    /// because PlayerPrefs gives 0 for a key never set.
    /// </summary>
    public class GameAccount
    {
        public enum LoginType
        {
            Facebook = 1,
        }

        public enum SNASIGNED
        {
            SIGNINED = 1,
        }
    }
}
