/*
 * Colourable cell whose Color reads and writes the tint of a UISprite on the same GameObject,
 * looked up once and cached.
 */
using UnityEngine;

namespace Gamelogic.Grids2
{
	public sealed class SubMapCell : TileCell, IColorableCell
	{
		private UISprite sprite;

		private UISprite Sprite
		{
			get
			{
				if(sprite == null)
				{
					sprite = GetComponent<UISprite>();
				}

				return sprite;
			}
		}

		public Color Color
		{
			get
			{
				return Sprite.color;
			}
			set
			{
				Sprite.color = value;
			}
		}
	}
}
