/*
 * Holds no data: the constructor hands the bundle's empty Parameters to UpdateContent, which does
 * nothing, so the view receives a bare view model.
 */
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.BattleshipRowView))]
    public class BattleshipRowVM : BaseVM
    {

        public BattleshipRowVM(VMBundle parameterBundle = null)
            : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public class Parameters
        {
        }

        public void UpdateContent(Parameters parameters)
        {

        }
    }
}
