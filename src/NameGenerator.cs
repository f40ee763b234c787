/*
 * Builds random full names from XML name lists supplied as text assets in the inspector. Setup
 * parses the five assets into XML documents. SetGender stores the gender and flattens the shared
 * last-name list and that gender's two first-name lists into string arrays. GetRandomName draws
 * one first name and one last name from those arrays. The calls must come in that order, because
 * each step reads what the one before it filled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

/// <summary>
/// Name Generator class that produces human sounding names.
/// </summary>
public class NameGenerator : MonoBehaviour
{
	[SerializeField]
	private	GameObject	generator;

	// xml document names
	XmlDocument				xmlDocLastName;
	XmlDocument				xmlDocFirstName;
	XmlDocument				xmlDocSingleFirstName;
	XmlDocument				m_xmlDocLastName;
	XmlDocument				m_xmlDocFirstName;			// en Male
	XmlDocument				m_xmlDocSingleFirstName;	// en Male
	XmlDocument				f_xmlDocLastName;			// en Female
	XmlDocument				f_xmlDocFirstName;			// en Female
	XmlDocument				f_xmlDocSingleFirstName;	// en Female

	public	string			randomName;

	[SerializeField]
	TextAsset				lastNameList;			// en lastname
	[SerializeField]
	TextAsset				maleFirstNameList;		// en_m_firstname
	[SerializeField]
	TextAsset				maleSingleFirstNameList;	// en_m_singlefirstname
	[SerializeField]
	TextAsset				femaleFirstNameList;	// en_f_firstname
	[SerializeField]
	TextAsset				femaleSingleFirstNameList;	// en_f_singlefirstname

	/// <summary>
	/// Each list holds one string array per child of its document's first node. ParseXML clears
	/// them on every call, so they reflect only the most recent gender.
	/// </summary>
	List<string[]> lastNameArray = new List<string[]>();	
	List<string[]> firstNameArray = new List<string[]>();
	List<string[]> singelFirstNameArray = new List<string[]>();

	/// <summary>
	/// Picks the male or female first-name documents in ParseXML, and is set only through
	/// SetGender.
	/// </summary>
	bool					isMale;

	private static NameGenerator _instance;

	/// <summary>
	/// Returns the cached component if there is one. Otherwise it looks for a scene object named
	/// NameGenerator, and failing that instantiates the prefab from Resources at the origin; either
	/// result is cached for later calls.
	/// </summary>
	public static NameGenerator instance
	{
		get
		{
			if (_instance == null)
			{
				if (GameObject.Find("NameGenerator") != null)
					_instance = GameObject.Find("NameGenerator").GetComponent<NameGenerator>();
				else
					_instance = (GameObject.Instantiate(Resources.Load("05_Prefabs/Global/NameGenerator", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject).GetComponent<NameGenerator>();
			}

			return _instance;
		}
	}


	/// <summary>
	/// Must run before SetGender, since ParseXML reads these documents. Each resolver is set to
	/// null before LoadXml so that external references in the asset text are not resolved.
	/// </summary>
	public void Setup()
    {
		// instantiate XMLDocument
		xmlDocLastName = new XmlDocument();
		xmlDocLastName.XmlResolver = null;
		xmlDocLastName.LoadXml(lastNameList.text);

		m_xmlDocFirstName = new XmlDocument();
		m_xmlDocSingleFirstName = new XmlDocument();
		m_xmlDocFirstName.XmlResolver = null;
		m_xmlDocSingleFirstName.XmlResolver = null;
		m_xmlDocSingleFirstName.LoadXml(maleSingleFirstNameList.text);
		m_xmlDocFirstName.LoadXml(maleFirstNameList.text);

		f_xmlDocFirstName = new XmlDocument();
		f_xmlDocSingleFirstName = new XmlDocument();
		f_xmlDocFirstName.XmlResolver = null;
		f_xmlDocSingleFirstName.XmlResolver = null;
		f_xmlDocSingleFirstName.LoadXml(femaleSingleFirstNameList.text);
		f_xmlDocFirstName.LoadXml(femaleFirstNameList.text);
	}

	public void SetGender(bool _isMale)
    {
		isMale = _isMale;
		ParseXML();
	}

	void ParseXML()
    {
		lastNameArray.Clear();
		firstNameArray.Clear();
		singelFirstNameArray.Clear();

		// Last names come from one document shared by both genders. ChildNodes[0] is the
		// document's first child node, and each of its children becomes one array.
		XmlNodeList	last = xmlDocLastName.ChildNodes[0].ChildNodes;
		XmlNodeList	first = ( isMale ? m_xmlDocFirstName.ChildNodes[0].ChildNodes : f_xmlDocFirstName.ChildNodes[0].ChildNodes );
		XmlNodeList	single = (isMale ? m_xmlDocSingleFirstName.ChildNodes[0].ChildNodes : f_xmlDocSingleFirstName.ChildNodes[0].ChildNodes);

		foreach (XmlNode item in last)
		{
			XmlNodeList nodeList = item.ChildNodes;
			string[]	name = new string[nodeList.Count];
			// The array has one slot per child node and only entry elements fill theirs, so slot
			// positions match child positions and other children leave their slot unset.
			for ( int i = 0; i < nodeList.Count; i++)
				if (nodeList[i].Name == "entry")
					name[i] = nodeList[i].InnerText;
			lastNameArray.Add(name);
		}

		foreach (XmlNode item in first)
		{
			XmlNodeList nodeList = item.ChildNodes;
			string[] name = new string[nodeList.Count];
			for (int i = 0; i < nodeList.Count; i++)
				if (nodeList[i].Name == "entry")
					name[i] = nodeList[i].InnerText;
			firstNameArray.Add(name);
		}

		foreach (XmlNode item in single)
		{
			XmlNodeList nodeList = item.ChildNodes;
			string[] name = new string[nodeList.Count];
			for (int i = 0; i < nodeList.Count; i++)
				if (nodeList[i].Name == "entry")
					name[i] = nodeList[i].InnerText;
			singelFirstNameArray.Add(name);
		}

	}

	public string GetRandomName()
	{
		// Random.Range(0, 2) on ints returns 0 or 1, so the full and single first-name lists are
		// chosen with equal odds. Only the first array of each list is drawn from, and it must
		// hold at least one entry for the index to be valid.
		string xname = (UnityEngine.Random.Range(0, 2) == 0 ? firstNameArray[0][UnityEngine.Random.Range(0, firstNameArray[0].Length)] : singelFirstNameArray[0][UnityEngine.Random.Range(0, singelFirstNameArray[0].Length)]);
		xname += " " + lastNameArray[0][UnityEngine.Random.Range(0, lastNameArray[0].Length)];
		// Title-casing with en-US rules turns "anna smith" into "Anna Smith"; words already
		// written in all capitals are left unchanged.
		xname = new CultureInfo("en-US").TextInfo.ToTitleCase(xname);
		return xname;
	}

}
