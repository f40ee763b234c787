/*
 * Lays out a tree diagram: nodes are placed on a grid from per-node column and row lists, and each
 * link is a sprite stretched and rotated between two nodes. Nodes come either from
 * defaultNodePrefab in Start, unless doNotCreateNode is set, or from AddNodes. Both routes then
 * build the links and flag colliderCal to recalculate. Nodes are stored by zero-based index while
 * links name their ends with one-based IDs. Links are stored under their (from, to) ID pair so
 * UpdateLink and UpdateAllLink can later swap their active or inactive sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITree : MonoBehaviour 
{
    public Object defaultNodePrefab;
    [SerializeField]
    private Transform nodeParent;
    [SerializeField]
    private Transform linkParent;
    [SerializeField]
    public Object linkPrefab;
    [SerializeField]
    public BoxColliderCal colliderCal;

    public int nodeWidth = 100;
    public int nodeHeight = 100;

    [SerializeField]
    private bool doNotCreateNode = true;

    public int numNodes;
    public int numLinks;

    /// <summary>
    /// Indexed by node index, one entry per node; a node sits at (column * nodeWidth, -row *
    /// nodeHeight), so rows grow downward.
    /// </summary>
    public List<int> nodeColumns;
    public List<int> nodeRows;
    /// <summary>
    /// These three lists run in parallel by link index and need numLinks entries each; the IDs are
    /// one-based node numbers.
    /// </summary>
    public List<int> linkNodeFromIDs;
    public List<int> linkNodeToIDs;
    public List<bool> linkActive;

    [SerializeField]
    private string spriteNameForActiveLink = "v8_line1";
    [SerializeField]
    private string spriteNameForInActiveLink = "v8_line2";

    private Dictionary<int, GameObject> treeNodes = new Dictionary<int, GameObject>();
    private Dictionary<ViewModel.Tuple<int, int>, GameObject> treeLinks = new Dictionary<ViewModel.Tuple<int, int>, GameObject>();
    
    private void Start() {
        if (!doNotCreateNode) {
            CreateNodes();
            CreatedLinks();
            if (colliderCal != null) {
                colliderCal.recalulate = true;
            }
        }
    }
    public void AddNodes(GameObject[] array) {
        for(int i= 0; i < array.Length;i++) {
            // The array position becomes the node index, so array[i] must match nodeColumns[i] and
            // nodeRows[i]; a node already stored at that index is replaced in the dictionary.
            treeNodes[i] = array[i];
            Helpers.SetParent(array[i].transform, nodeParent, true, true, true, false);
            array[i].transform.localPosition = new Vector3(nodeColumns[i] * nodeWidth, -nodeRows[i] * nodeHeight, 0);
        }
        CreatedLinks();
        if (colliderCal != null) {
            colliderCal.recalulate = true;
        }
    }
    private void CreateNodes() {
        for(int i= 0; i < numNodes;i++) {
            // Creation is decided by count, not by key: index i is filled only while fewer than i
            // + 1 nodes are stored.
            if(treeNodes.Count <= i) {
                Object prefab = defaultNodePrefab;
                GameObject node = CreateNode(prefab, nodeParent, i);
                treeNodes[i] = node;
            }
        }
    }

    public void changeSpriteParent(GameObject child, GameObject parent) {
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;
    }

    private GameObject CreateNode(Object prefab, Transform parent, int index) {
        GameObject node = Instantiate(prefab) as GameObject;
        Helpers.SetParent(node.transform, parent, true, true, true, false);
        node.transform.localPosition = new Vector3(nodeColumns[index] * nodeWidth, -nodeRows[index] * nodeHeight, 0);
        return node;
    }
    public void CreatedLinks() {
        for (int i = 0; i < numLinks; i++ ) {
            // Links are added only while fewer than i + 1 are stored, so a second call after all
            // links exist adds none.
            if (treeLinks.Count <= i) {
                GameObject fromNode = null;
                // IDs are one-based: link ID 1 refers to treeNodes[0].
                fromNode = treeNodes[linkNodeFromIDs[i]-1];

                GameObject toNode = null;
                toNode = treeNodes[linkNodeToIDs[i]-1];

                treeLinks[new ViewModel.Tuple<int, int>(linkNodeFromIDs[i], linkNodeToIDs[i])] = CreateLink(linkPrefab, fromNode, toNode, linkParent.gameObject, linkActive[i]);
            }
        }
    }
    
    public void UpdateAllLink() {
        for (int i = 0; i < numLinks; i++) {
            // Only links already created are restyled; linkActive[i] must be updated first for a
            // change to show.
            if (i < treeLinks.Count) {
                GameObject fromNode = null;
                fromNode = treeNodes[linkNodeFromIDs[i]-1];

                GameObject toNode = null;
                toNode = treeNodes[linkNodeToIDs[i]-1];

                GameObject link = treeLinks[new ViewModel.Tuple<int, int>(linkNodeFromIDs[i], linkNodeToIDs[i])];
                UISprite sprite = link.GetComponentInChildren<UISprite>();
                sprite.spriteName = linkActive[i] ? spriteNameForActiveLink : spriteNameForInActiveLink;
            }
        }
    }
		
    public void UpdateLink(int fromId, int toId, bool isActive) {
        // The dictionary indexer throws KeyNotFoundException if no link was created for this ID
        // pair.
        GameObject link = treeLinks[new ViewModel.Tuple<int, int>(fromId, toId)];
        UISprite sprite = link.GetComponentInChildren<UISprite>();
        sprite.spriteName = isActive ? spriteNameForActiveLink : spriteNameForInActiveLink;
    }

    public GameObject CreateLink(Object prefabLink, GameObject fromNode, GameObject toNode,GameObject parent, bool isActive) {
        GameObject link = Instantiate(prefabLink) as GameObject;
        // The prefab's local position is kept because changeSpriteParent zeroes it; PositionLink
        // then replaces x and y, so only the prefab's z survives.
        Vector3 position = link.transform.localPosition;
        changeSpriteParent(link, parent);
        link.transform.localScale = Vector3.one;
        link.transform.localPosition = position;
        PositionLink(link, fromNode, toNode);
        UISprite sprite = link.GetComponentInChildren<UISprite>();
        sprite.spriteName = isActive ? spriteNameForActiveLink : spriteNameForInActiveLink;
        return link;
    }

    public float getSpritePositionX(GameObject obj) {
        return obj.transform.localPosition.x;
    }

    public float getSpritePositionY(GameObject obj) {
        return obj.transform.localPosition.y;
    }

    public void PositionLink(GameObject link, GameObject fromNode, GameObject toNode) {
        // Uses each node's localPosition, so links line up with nodes only where linkParent and
        // nodeParent share one local frame.
        float xDis = getSpritePositionX(toNode) - getSpritePositionX(fromNode);
        float yDis = getSpritePositionY(toNode) - getSpritePositionY(fromNode);

        // Example: from (0, 0) to (100, -100) gives angle -45 degrees, width 141 after rounding,
        // and the link centred at (50, -50); the width runs along the sprite's local x axis, which
        // this rotation turns toward the target.
        float angle = Mathf.Atan2(yDis, xDis) * 180.0f / Mathf.PI;
        float length = Mathf.Sqrt(Mathf.Pow(yDis, 2) + Mathf.Pow(xDis, 2));
        if (length < 0) {
            length = 0.0f;
        }
        
        link.transform.localPosition = new Vector3((fromNode.transform.localPosition.x + toNode.transform.localPosition.x) / 2f,
                                                  (fromNode.transform.localPosition.y + toNode.transform.localPosition.y) / 2f,
                                                  link.transform.localPosition.z);
        changeSpriteWidth(link,Mathf.RoundToInt(length));
        link.transform.localEulerAngles = new Vector3(0, 0, angle);
    }

 
    public void changeSpriteWidth(GameObject obj, int aWidth) {
        UIWidget widget = obj.GetComponent<UIWidget>();
        // Objects without a UIWidget on their root keep their size.
        if(widget == null) {
            return;
        }
        widget.width = aWidth;
    }
}
