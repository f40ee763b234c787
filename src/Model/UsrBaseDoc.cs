namespace Model
{
	using Gamelogic.Grids2;
	using UnityEngine;
	using ZeroFormatter;

	[ZeroFormattable]
	public abstract partial class UsrBaseDoc : UsrDoc
	{

	}
}
