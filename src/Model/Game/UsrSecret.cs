/*
 * Stores a name, a trimmed form of that name and a udId beside the game account id, as a
 * serializable CbDocument rather than the UsrDoc base used by the other game documents.
 * UpdateRepository hands it to RepositoryDao AddIfNotExist.
 */
using System;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class UsrSecret : CbDocument
    {
        private string _usrGameAccountId;
        
        private string _name;

        private string _nameTrimmed;

        private string _udId;

        public UsrSecret()
        {
        }

        [Index(5)]
        public virtual string usrGameAccountId
        {
            get => _usrGameAccountId;
            set => SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId");
        }

        [Index(6)]
        public virtual string name
        {
            get => _name;
            set => SetDelayedProperty(ref _name, value, "name");
        }

        [Index(7)]
        public virtual string nameTrimmed
        {
            get => _nameTrimmed;
            // nameTrimmed is stored independently of name; nothing here derives one from the
            // other, so each is set on its own.
            set => SetDelayedProperty(ref _nameTrimmed, value, "nameTrimmed");
        }

        [Index(8)]
        public virtual string udId
        {
            get => _udId;
            set => SetDelayedProperty(ref _udId, value, "udId");
        }

        public override void UpdateRepository()
        {
            RepositoryDao<UsrSecret>.AddIfNotExist(this);
        }
    }
}
