/*
 * Uploads local config text files to the server in batches of at most 50 rows. Read takes each
 * non-blank line of a .txt file named after the document type and keys it by the type's full name
 * plus a running count. ImportData splits these rows into trenches and posts them to
 * dynamic/update_database/, starting each request only after the previous one succeeds. The
 * caller's callback fires once, either after the last batch or at the first failure. DeleteData
 * asks the server to drop every row of a class.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Model;
using Model.Character;

namespace Service
{
	public class DataImportBaseService : BaseService
	{
		private string classToBeUpdated = string.Empty;
		private string idName = string.Empty;

		protected virtual string dataPath { get{ return "/GameConfigData/"; } }


		/// <summary>
		/// Holds the batches built by DivideDataIntoTrenche, and trencheIndex points at the batch
		/// being sent. Both are instance fields, and each ImportData call overwrites them.
		/// </summary>
		private Dictionary<string, string>[] dataTrenches;
		private int trencheIndex;
		private void DivideDataIntoTrenche(Dictionary<string, string> pData)
		{
			this.trencheIndex = 0;

			// The batch count is rounded up: 120 rows give 3 batches of 50, 50 and 20 rows.
			this.dataTrenches = new Dictionary<string, string>[Mathf.CeilToInt (pData.Count / 50f)];

			string[] keys = new string[pData.Count];
			string[] values = new string[pData.Count];

			pData.Keys.CopyTo (keys, 0);
			pData.Values.CopyTo (values, 0);

			for (int i = 0; i < this.dataTrenches.Count(); i++ )
			{
				this.dataTrenches[i] = new Dictionary<string, string>();
				for(int j = i * 50; j < pData.Count() && j - i * 50 < 50 ; j++)
				{
					this.dataTrenches[i].Add(keys[j], values[j]);
				}
				// Adds metadata to each batch: count (the number of rows, taken before these four
				// keys are added), the target class, the id field, and the 1-based position of its
				// first row. With 120 rows, start_at is 1, 51 and 101.
				this.dataTrenches[i].Add("count", this.dataTrenches[i].Count().ToString());
				this.dataTrenches[i].Add("class", this.classToBeUpdated);
				this.dataTrenches[i].Add("idName", this.idName);
				this.dataTrenches[i].Add("start_at", (i * 50 + 1).ToString());
			}
		}

		private static DataImportService _instance;

		/// <summary>
		/// Lazily creates the DataImportService subclass, so the singleton uses that subclass's
		/// dataPath.
		/// </summary>
		public static DataImportService instance
		{
			get
			{
				if (_instance == null) { _instance = new DataImportService(); }
				return _instance;
			}
		}

		private Action<bool> importDataCallback;
		private void ImportData<T>(Dictionary<string, string> pData, Action<bool> callback) where T : Document
		{
			// The server class name is the type's full name with dots replaced by ::, so
			// Model.Character.CfgCurve becomes Model::Character::CfgCurve.
			this.classToBeUpdated = typeof(T).FullName.Replace (".", "::");
			this.idName = "dataId";
			this.DivideDataIntoTrenche (pData);
			this.importDataCallback = callback;

			Connector.Instance.RequestNeedToken (
				"dynamic/update_database/", this.dataTrenches[this.trencheIndex], this.UpdateDatabaseCallback);
		}

		private void UpdateDatabaseCallback(bool b)
		{
			// On success, advances to the next batch and passes itself again as the callback.
			// After the last batch, or on any failure, reports once to the import callback with
			// the final result.
			if (b) 
			{
				this.trencheIndex ++;
				if(this.trencheIndex < this.dataTrenches.Count())
				{
					Connector.Instance.RequestNeedToken (
						"dynamic/update_database/", this.dataTrenches[this.trencheIndex], this.UpdateDatabaseCallback);
				}
				else 
				{	
					if(this.importDataCallback != null)
						this.importDataCallback(b);
				}
			}
			else 
			{	
				if(this.importDataCallback != null)
					this.importDataCallback(b);
			}

		}

		Dictionary<string, string> Read<T>() where T : Document
		{
			var result = new Dictionary<string, string> ();

			var cfgClass = typeof(T).FullName.Replace (".", "::");
			// The file is the short type name plus .txt under Application.dataPath and dataPath,
			// for example /GameConfigData/CfgCurve.txt.
			var cfgName = typeof(T).Name + ".txt";
			var path = Application.dataPath + this.dataPath + cfgName;

			var reader = new StreamReader (path);

			if(reader == null){return result;}

			var i = 0;
			string line;
			while ((line = reader.ReadLine()) != null) 
			{
				// Blank lines are skipped without advancing i, so keys stay consecutive starting
				// from 1.
				if(line.Trim() != string.Empty)
				{
					i++;
					result.Add(string.Format("{0}{1}", cfgClass, i), line);
				}
			}

			reader.Close();
			return result;

		}
		public void DeleteData<T>(Action<bool> pCallback)
		{
			var query = new Dictionary<string, string>();
			query.Add ("class", typeof(T).FullName.Replace (".", "::"));

			Connector.Instance.RequestNeedToken (
				"dynamic/delete_database/", query, pCallback);
		}

		public void ImportData<T>(Action<bool> pCallback)where T : Document
		{
			var data = Read<T>();
			ImportData<T>(data, pCallback);
		}
	}
}
