/*
 * Reuses all bindings of the user info panel, exposing its view model as a PanelUsrInfoFromChatVM,
 * so only that VM type can be read through it.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Player/panel usr info from chat")]
    public class PanelUsrInfoFromChatView : PanelUsrInfoView
    {
        public new PanelUsrInfoFromChatVM viewModel
        {
            get { return (PanelUsrInfoFromChatVM)base.viewModel; }
            set { base.viewModel = value; }
        }
    }
}
