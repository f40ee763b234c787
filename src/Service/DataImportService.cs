/*
 * Uses the base class's batched upload with the /GameConfigData/ folder, and adds a shortcut that
 * deletes all ConfigDataVersion rows on the server.
 */
using System;
using UnityEngine;
using Model;
using Model.Item;
using Model.Battle;
using Model.Farm;
using Model.Game;
using Model.Atlas;

namespace Service
{
	/// <summary>
	/// 此类是用来自动import游戏数据的，游戏资料请放置在：GameConfigData/
	/// 读取的只有txt档，每行为一笔资料
	/// </summary>
	public class DataImportService : DataImportBaseService
	{
		protected override string dataPath { get{ return "/GameConfigData/"; } }

		public void DeleteConfigDataVersion(Action<bool> pCallback)
		{
			DeleteData<ConfigDataVersion> (pCallback);
		}
	}
}
