/*
 * Holds the data for a player portrait icon: an id, a level string, an icon name and an IconType
 * that decides what a click reports. Both New overloads write a Parameters bundle and call the
 * constructor directly. The constructor reads the bundle back and copies it through UpdateContent,
 * and with no bundle the field defaults stay. Clicks go through Icon, which raises onClicked with
 * a value chosen by the current iconType.
 */
using UnityEngine;
using Model;
using System;
using View;
using Model.Game;

namespace ViewModel
{
    [ViewModel(typeof(View.PlayerIconView))]
    public class PlayerIconVM : BaseVM
    {
        /// <summary>
        /// Within this class, only Icon branches on the type.
        /// </summary>
        public enum IconType
        {
            None,
            Player,
            Item,
            Conversation,
            PortraitSelect,
        }

        /// <summary>
        /// Read back from the bundle by the constructor. Each field maps onto the property of the
        /// same name.
        /// </summary>
        public class Parameters
        {
            public string playerId;
            public string level;
            public string icon;
            public IconType iconType;
        }

        private string _playerId = string.Empty;
        public string playerId
        {
            get { return _playerId; }
            set
            {
                SetProperty(ref _playerId, value, () => playerId);
            }
        }

        private string _level = "level";
        public string level
        {
            get { return _level; }
            set
            {
                SetProperty(ref _level, value, () => level);
            }
        }

        private string _icon = "portrait_f001";
        public string icon
        {
            get { return _icon; }
            set
            {
                SetProperty(ref _icon, value, () => icon);
            }
        }

        /// <summary>
        /// Player by default, so an instance built without parameters reports playerId on click,
        /// and that playerId starts as an empty string.
        /// </summary>
        private IconType _iconType = IconType.Player;
        public IconType iconType
        {
            get { return _iconType; }
            set
            {
                SetProperty(ref _iconType, value, () => iconType);
            }
        }

        /// <summary>
        /// Checked at click time, so a handler attached after construction still receives clicks.
        /// </summary>
        public event System.Action<string> onClicked;
        /// <summary>
        /// Player and Conversation report playerId, and PortraitSelect reports the icon name. None
        /// and Item ignore the click, and nothing is raised when no handler is attached.
        /// </summary>
        public void Icon()
        {
            switch (iconType)
            {
                case IconType.None:
                    break;
                case IconType.Player:
                case IconType.Conversation:
                    if (onClicked != null)
                    {
                        onClicked(playerId);
                    }
                    break;
                case IconType.PortraitSelect:
                    if (onClicked != null)
                    {
                        onClicked(icon);
                    }
                    break;
            }
        }
        public PlayerIconVM(VMBundle parameterBundle = null) :base(null)
        {
			// With no bundle the defaults stay: an empty playerId, "level", "portrait_f001" and
			// IconType.Player.
			if(parameterBundle != null)
			{
                var parameters = parameterBundle.Read<Parameters>();
                UpdateContent(parameters);
            }
        }

        /// <summary>
        /// A null argument clears every field and sets IconType.None, so clicks are ignored.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            if (parameters != null)
            {
                playerId = parameters.playerId;
                level = parameters.level;
                icon = parameters.icon;
                iconType = parameters.iconType;
            }
            else
            {
                playerId = string.Empty;
                level = string.Empty;
                icon = string.Empty;
                iconType = IconType.None;
            }
        }

        /// <summary>
        /// The constructor reads this bundle straight back. For example, passing PortraitSelect
        /// with kIcon "portrait_f001" makes a click report "portrait_f001" rather than kPlayerId.
        /// </summary>
        public static PlayerIconVM New(string kPlayerId, string kLevel, string kIcon, IconType kIconType)
        {
            VMBundle bundle = new VMBundle();
            Parameters parameters = new Parameters();
            parameters.playerId = kPlayerId;
            parameters.level = kLevel;
            parameters.icon = kIcon;
            parameters.iconType = kIconType;
            bundle.Write(parameters);
            return new PlayerIconVM(bundle);
        }

        /// <summary>
        /// With null parms the constructor gets no bundle and UpdateContent never runs. The field
        /// defaults stay, including IconType.Player, which differs from UpdateContent(null), where
        /// everything is cleared.
        /// </summary>
        public static PlayerIconVM New(Parameters parms)
        {
            VMBundle bundle = new VMBundle();
            if (parms != null)
            {

                // The caller's object is written as is, but UpdateContent copies its field values
                // into properties. Later changes to parms therefore do not reach this view model.
                bundle.Write(parms);
                return new PlayerIconVM(bundle);
            }
            else
            {
                return new PlayerIconVM();
            }
        }
    }
}
