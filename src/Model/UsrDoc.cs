/*
 * Abstract ZeroFormatter base for user documents, built on CbDocument, that adds a createdAt
 * timestamp at index 4. Derived classes number their own properties from 5 upward.
 */
namespace Model
{
	using System;
	using System.Collections.Generic;
	using Gamelogic.Grids2;
	using UnityEngine;
	using ZeroFormatter;

	[ZeroFormattable]
	public abstract partial class UsrDoc : CbDocument
	{
		DateTime _createdAt;
	
		[Index(4)]virtual public DateTime createdAt{ get{return _createdAt;} set{SetDelayedProperty(ref _createdAt, value, "createdAt");}}

		void _unusedMethod()
		{
			Dictionary<string, UsrDoc> d1 = new Dictionary<string, UsrDoc>();
		}
	}
}
