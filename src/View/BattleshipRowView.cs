/*
 * Lays out one row of battleship buttons. UpdateContent gives each button view the matching view
 * model from the array, and when the row has no view models at all it hides every button and shows
 * the separator instead.
 */
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/battleship row")]
    public class BattleshipRowView : UIView
    {
        [SerializeField]
        GameObject separater;
        
        [SerializeField]
        List<BtnBattleshipView> btnBattleShipViews;

        public int rowIndex;

        public new BattleshipRowVM viewModel
        {
            get { return (BattleshipRowVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            
        }

        public void UpdateContent(BtnBattleshipVM[] kbtnBattleshipVms, int _rowIndex )
        {
            // 預設值 設為true 會有是否(正規來說)要關閉separater
            bool all_btnBattleship_isNull = true;
            rowIndex = _rowIndex;
            if (kbtnBattleshipVms != null)
            {
                // Loops over the button views, so the array must have at least that many entries;
                // a null entry hides that button through ChangeVM. Example: three views and [vm,
                // null, null] show the first button, hide the other two and hide the separator.
                for(int i = 0 ;i < btnBattleShipViews.Count ;i++)
                {
                    if (kbtnBattleshipVms[i] != null)
                    {
                        all_btnBattleship_isNull = false;
                    }
                    btnBattleShipViews[i].ChangeVM(kbtnBattleshipVms[i]);
                }
            }

            // 如果有效參數個數 == 0
            if (all_btnBattleship_isNull)
            {
                // 關閉每一個子內容物
                foreach (var btnBattleshipView in btnBattleShipViews)
                {
                    btnBattleshipView.gameObject.SetActive(false);
                }
                // 讓分隔線顯示
                separater.SetActive(true);
            }
            else
            {
                separater.SetActive(false);
            }
        }

    }
}
