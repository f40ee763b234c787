/*
 * Static lookups for the tech screens: a display title for each tree type, the tree a building
 * type belongs to, a tree's nodes in display order, one node by id, and the current account's
 * owned things. Every lookup reads whatever RepositoryDao currently holds.
 */
using Model;
using Model.Farm;
using UnityEngine.UI;
using System.Collections.Generic;
using Model.Game;
using Model.Item;
using System.Linq;
using ZeroFormatter;
using Service;

namespace Service
{
    public static class TechService
    {
        #region public function
        public static string GetTechTreeTitle(BuffTreeType treeType){
            string ret = string.Empty;
            // Tree types without a case here yield an empty string.
            switch(treeType){
            case BuffTreeType.Construction:
                ret = "Construction";
                break;
            case BuffTreeType.Bs:
                ret = "Battleship Technology";
                break;
            case BuffTreeType.Troop:
                ret = "Troop Technology";
                break;
            case BuffTreeType.Advanced:
                ret = "Advanced Technology";
                break;
            case BuffTreeType.Land:
                ret = "Land Technology";
                break;
            default:
                break;
            }
            return ret;
        }
        //通过建筑类型获取所在的科技树typ（兵营，油库，飞机库，bs港口）
        public static BuffTreeType GetTreeType(ThingType thingType){
            // Two-step lookup. It takes the first CfgThing of the given type, then the first tree
            // node whose cfgThingId equals that thing's repoId. When several entries match,
            // repository enumeration order decides.
            var cfgThing = RepositoryDao<CfgThing>.GetAll().FirstOrDefault(e => e.Value.thingType == thingType);
            return RepositoryDao<CfgTreeNode>.GetAll().FirstOrDefault(e => e.Value.cfgThingId == cfgThing.Value.repoId).Value.treeType;
        }
        //通过科技树类型获取简化科技树组件（兵营，油库，飞机库，bs港口）
        public static CfgTreeNode[] GetTreeNodes(BuffTreeType treeType){
            // Nodes come back sorted ascending by index. A tree with no nodes gives an empty
            // array.
            var nodes = RepositoryDao<CfgTreeNode>.GetAll().Where(e => e.Value.treeType == treeType).Select(kvp => kvp.Value).OrderBy(v => v.index).ToArray();
            return nodes;
        }
        //通过建筑repoid获取科技树节点信息
        public static CfgTreeNode GetTreeNode(string dataId){
            return RepositoryDao<CfgTreeNode>.Get(dataId);
        }
        public static Dictionary<string, UsrThing> GetUsrThings(){
            var acc = GameAccountService.GetUsrGameAccount();
            return acc.thingDict;
        }
        #endregion
    }
}
