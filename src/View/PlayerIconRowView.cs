/*
 * Row of player icon views filled from an array of view models, or hidden when given none.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Global/Item Row")]
    public class PlayerIconRowView : UIView
    {
        #region UI Binding

        [SerializeField] private List<PlayerIconView> playerIconViewList;

        #endregion

        public PlayerIconRowVM viewModel
        {
            get
            {
                return (PlayerIconRowVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();
        }

        void Update()
        {

        }

        /// <summary>
        /// When the array is given it must have at least as many entries as playerIconViewList.
        /// Each icon i takes entry i, so a shorter array throws IndexOutOfRangeException.
        /// </summary>
        public void UpdateContent(PlayerIconVM[] playerIconVMs)
        {
            // A null array hides the row and hands every icon a null view model.
            gameObject.SetActive(playerIconVMs != null);
            for(int i = 0; i < playerIconViewList.Count; i++)
            {
                playerIconViewList[i].ChangeVM(playerIconVMs != null ? playerIconVMs[i] : null);
            }

        }

    }
}
