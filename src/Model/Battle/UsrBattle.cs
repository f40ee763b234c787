using ZeroFormatter;

namespace Model.Battle
{
    /// <summary>
    /// Battle for user. Story or WorldBoss
    /// </summary>
    [ZeroFormattable]
    public class UsrBattle : UsrDoc
    {
        #region Constructors

        /// <summary>
        /// ZeroFormatter creates instances through this parameterless constructor when
        /// deserializing.
        /// </summary>
        public UsrBattle() : base() { }

        #endregion Constructors

        public override void UpdateRepository()
        {
            // Adds this document only if the repository does not already hold it.
            RepositoryDao<UsrBattle>.AddIfNotExist(this);
        }
    }
}
