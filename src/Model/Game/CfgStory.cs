/*
 * Holds one story entry: a name, an icon, a message and a command string. All four are stored
 * under ZeroFormatter indices 6 to 9 through SetDelayedProperty, and UpdateRepository registers
 * the entry.
 */
using System;
using System.Collections.Generic;
using CfgStoryDao = Model.RepositoryDao<Model.Game.CfgStory>;
using Newtonsoft.Json;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgStory : CfgDoc
    {
        public CfgStory()
        {
        }

        private string _name;
        private string _icon;
        private string _message;
        private string _command;


        [Index(6)]
        public virtual string name
        {
            get { return _name; }
            set { SetDelayedProperty(ref _name, value, "name"); }
        }

        [Index(7)]
        public virtual string icon
        {
            get { return _icon; }
            set { SetDelayedProperty(ref _icon, value, "icon"); }
        }

        [Index(8)]
        public virtual string message
        {
            get { return _message; }
            set { SetDelayedProperty(ref _message, value, "message"); }
        }

        /// <summary>
        /// Stored as plain text; nothing in this class parses or runs it.
        /// </summary>
        [Index(9)]
        public virtual string command
        {
            get { return _command; }
            set { SetDelayedProperty(ref _command, value, "command"); }
        }

        /// <summary>
        /// Registers the story entry with the CfgStory repository.
        /// </summary>
        public override void UpdateRepository()
        {
            CfgStoryDao.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var dict = new Dictionary<string, CfgStory>();
        }
    }
}
