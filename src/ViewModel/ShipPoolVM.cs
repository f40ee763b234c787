/*
 * Pools ship GameObjects by prefab name so they can be reused. Push files an object under its
 * prefab name and creates the list on first use. Pop hands back the oldest pooled object for that
 * name, or null when none is stored. Objects leave in the order they were pushed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.ShipPoolView))]
    public class ShipPoolVM : BaseVM
    {
        public Dictionary<string, List<GameObject>> ships
        {
            get { return _ships; }
            private set { SetProperty(ref _ships, value, () => ships); }
        }

        private Dictionary<string, List<GameObject>> _ships;

        public ShipPoolVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            // The dictionary is created after UpdateContent runs, so UpdateContent cannot use
            // ships.
            ships = new Dictionary<string, List<GameObject>>();
        }

        public class Parameters
        {
        }

        public static ShipPoolVM Create()
        {
            var bundle = new VMBundle();
            var param = new Parameters();
            bundle.Write(param);
            return CreateViewModel<ShipPoolVM>(bundle);
        }

        public void UpdateContent(Parameters parameters){
            
        }

        public void Push(string prefabName, GameObject obj)
        {
            // The first push for a name creates a one-item list; later pushes add to the end.
            if (!ships.ContainsKey(prefabName))
            {
                var list = new List<GameObject>();
                list.Add(obj);
                ships[prefabName] = list;
            }
            else
            {
                ships[prefabName].Add(obj);
            }
        }

        public GameObject Pop(string prefabName)
        {
            if (ships.ContainsKey(prefabName) && ships[prefabName].Count > 0)
            {
                // The head of the list is taken, so the object pushed first is reused first.
                // Remove drops its first occurrence, which is that same head item.
                var firstOne = ships[prefabName].FirstOrDefault();
                ships[prefabName].Remove(firstOne);
                return firstOne;
            }
            // An unknown name and an empty list both give null, so callers must build a new
            // object.
            return null;
        }
    }
}
