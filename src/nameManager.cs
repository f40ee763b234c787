/*
 * Builds a name from XML word lists and lets other scripts step or reroll its parts. Setup picks a
 * last-name document and a first-name document by gender, and ParseXML turns each group of entry
 * elements into one segment list in nameArray. RandomName, RandomSegment, PrevSegment and
 * NextSegment change the per-segment indexes in the static selectedName, then GenerateName
 * rebuilds the static fullName and sends it out. Setup must run before any other method here,
 * since nameArray and selectedName are only filled there.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System.Xml;
using Array = UnityScript.Lang.Array;


[Serializable]
public class nameManager : MonoBehaviour
{
    private XmlDocument xmlDoc;
    private XmlDocument xmlDocLastName;
    private XmlDocument xmlDocFirstName;
    public Array nameArray;
    /// <summary>
    /// Holds one boxed int index per segment; being static, it is shared by every nameManager
    /// instance.
    /// </summary>
    [NonSerialized]
    public static Array selectedName;
    public TextAsset nameList;
    public TextAsset lastNameList;
    public TextAsset maleFirstNameList;
    public TextAsset maleSingleFirstNameList;
    public TextAsset femaleFirstNameList;
    public TextAsset femaleSingleFirstNameList;
    [NonSerialized]
    public static string fullName;
    public Color displayColor;
    private int nameCombos;
    private int titleIndex;
    private int firstNameIndex;
    private int lastName1Index;
    private int lastName2Index;

    public nameManager()
    {
    }

    public  void Start()
    {
    }

    public  void Setup(int gender)
    {
        this.xmlDocLastName = new XmlDocument();
        // A null resolver keeps LoadXml from fetching external resources such as DTDs.
        this.xmlDocLastName.XmlResolver = null;
        this.xmlDocLastName.LoadXml(this.lastNameList.text);
        this.xmlDocFirstName = new XmlDocument();
        this.xmlDocFirstName.XmlResolver = null;
        // Integer Range(0, 2) returns 0 or 1, so the single-name and full first-name lists are
        // each chosen half the time. Gender 0 selects the male lists and 1 the female lists; any
        // other value leaves the first-name document empty.
        switch (UnityEngine.Random.Range(0, 2))
        {
        case 0:
            switch (gender)
            {
            case 0:
                this.xmlDocFirstName.LoadXml(this.maleSingleFirstNameList.text);
                break;
            case 1:
                this.xmlDocFirstName.LoadXml(this.femaleSingleFirstNameList.text);
                break;
            default:
                break;
            }
            break;
        case 1:
            switch (gender)
            {
            case 0:
                this.xmlDocFirstName.LoadXml(this.maleFirstNameList.text);
                break;
            case 1:
                this.xmlDocFirstName.LoadXml(this.femaleFirstNameList.text);
                break;
            default:
                break;
            }
            break;
        default:
            break;
        }
        this.ParseXML();
    }

    public  void ParseXML()
    {
        // Groups are the children of each document's first node. Last-name groups are pushed
        // before first-name groups, so segment indexes follow that order.
        XmlNodeList lastNameGroups = this.xmlDocLastName.ChildNodes[0].ChildNodes;
        XmlNodeList firstNameGroups = this.xmlDocFirstName.ChildNodes[0].ChildNodes;
        int i = 0;
        this.nameArray = new Array();
        foreach (XmlNode group in lastNameGroups)
        {
            Array array = new Array();
            XmlNodeList entries = group.ChildNodes;
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(entries);
            while (enumerator.MoveNext())
            {
                XmlNode entry = (XmlNode) enumerator.Current;
                // Only elements named entry count, so comments or differently named child nodes in
                // a group are skipped.
                if (entry.Name == "entry")
                {
                    array.push(entry.InnerText);
                }
            }
            this.nameArray.push(array);
            i++;
        }
        foreach (XmlNode group1 in firstNameGroups)
        {
            Array array1 = new Array();
            XmlNodeList entries1 = group1.ChildNodes;
            IEnumerator enumerator1 = UnityRuntimeServices.GetEnumerator(entries1);
            while (enumerator1.MoveNext())
            {
                XmlNode entry1 = (XmlNode) enumerator1.Current;
                if (entry1.Name == "entry")
                {
                    array1.push(entry1.InnerText);
                }
            }
            this.nameArray.push(array1);
            i++;
        }
        if (null != this.nameArray)
        {
            Array segmentNames = (Array) this.nameArray[0];
            // nameCombos is the product of all segment sizes, for example 40 last names and 25
            // first names give 1000; an empty segment makes it 0.
            this.nameCombos = segmentNames.length;
            if (this.nameArray.length > 1)
            {
                for (int i0 = 1; i0 < this.nameArray.length; i0++)
                {
                    segmentNames = (Array) this.nameArray[i0];
                    this.nameCombos *= segmentNames.length;
                }
            }
            nameManager.selectedName = new Array(this.nameArray.length);
        }
        this.RandomName();
    }

    public  void RandomName()
    {
        if (null != this.nameArray)
        {
            // Each segment gets a uniform index from 0 to its length minus 1.
            for (int i = 0; i < this.nameArray.length; i++)
            {
                Array segmentNames = (Array) this.nameArray[i];
                nameManager.selectedName[i] = UnityEngine.Random.Range(0, segmentNames.length);
            }
        }
        this.GenerateName();
    }

    public  void RandomSegment(object _segment)
    {
        Array segmentNames = (Array) this.nameArray[RuntimeServices.UnboxInt32(_segment)];
        nameManager.selectedName[RuntimeServices.UnboxInt32(_segment)] = UnityEngine.Random.Range(0, segmentNames.length);
        this.GenerateName();
    }

    public  void PrevSegment(object _segment)
    {
        // Stepping back wraps: with 3 entries, index 0 becomes -1 and is reset to 2.
        int index = RuntimeServices.UnboxInt32(nameManager.selectedName[RuntimeServices.UnboxInt32(_segment)]);
        index--;
        nameManager.selectedName[RuntimeServices.UnboxInt32(_segment)] = index;
        if (index < 0)
        {
            Array segmentNames = (Array) this.nameArray[RuntimeServices.UnboxInt32(_segment)];
            nameManager.selectedName[RuntimeServices.UnboxInt32(_segment)] = segmentNames.length - 1;
        }
        this.GenerateName();
    }

    public  void NextSegment(object _segment)
    {
        int index = RuntimeServices.UnboxInt32(nameManager.selectedName[RuntimeServices.UnboxInt32(_segment)]);
        index++;
        nameManager.selectedName[RuntimeServices.UnboxInt32(_segment)] = index;
        Array segmentNames = (Array) this.nameArray[RuntimeServices.UnboxInt32(_segment)];
        // Stepping forward wraps the same way: with 3 entries, index 2 becomes 3 and is reset to
        // 0.
        if (index >= segmentNames.length)
        {
            nameManager.selectedName[RuntimeServices.UnboxInt32(_segment)] = 0;
        }
        this.GenerateName();
    }

    private void GenerateName()
    {
        nameManager.fullName = string.Empty;
        Array lastNames = (Array) this.nameArray[0];
        Array firstNames = (Array) this.nameArray[1];
        // Only segments 0 and 1 are read, as last and first name. This matches ParseXML's order
        // only when the last-name document has exactly one group.
        string lastName = (string) lastNames[RuntimeServices.UnboxInt32(nameManager.selectedName[0])];
        string firstName = (string) firstNames[RuntimeServices.UnboxInt32(nameManager.selectedName[1])];
        // The two parts are joined last name first, with no separator.
        nameManager.fullName = RuntimeServices.op_Addition(nameManager.fullName, RuntimeServices.op_Addition(lastName, firstName));
        // SendMessage calls GetName on every component of this object; with the default options
        // Unity logs an error if none has that method.
        this.gameObject.SendMessage("GetName", nameManager.fullName);
    }

    public  void Main()
    {
    }
}
