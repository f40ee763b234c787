/*
 * Backs the player's marker on the galaxy map: its label, position, remaining-time text, focus
 * state and a heading angle toward the account's target planet. The constructor loads the passed
 * parameters. It then binds the game account's targetPlanetId so the angle is recomputed whenever
 * the target changes, and computes it once straight away. Focusing the marker opens a one-button
 * bar through the popup container, and losing focus or disposing closes it.
 */
using Model;
using Model.Atlas;
using Model.Game;
using System.Linq.Expressions;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.MapPlayerView))]
    public class MapPlayerVM : BaseVM
    {
        public MapPlayerVM(VMBundle parameterBundle = null) : base(null)
        {
            // Starts empty so the view has a non-null string before UpdateTimeRemain is first
            // called.
            _timeRemain = string.Empty;

            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            // The account is kept in acc because UpdateAngle reads it on every binding change. The
            // direct call after Bind sets the angle for the target already in place.
            acc = Service.GameAccountService.GetUsrGameAccount();
            Bind(acc, g => g.targetPlanetId, UpdateAngle);
            UpdateAngle();
        }

        public class Parameters
        {
            public GalaxyMapVM galaxyMapVm;
            public string name;
            public Vector3 pos;
        }

        public UsrGameAccount gameAcc
        {
            get { return _gameAcc; }
            private set { SetProperty(ref _gameAcc, value, () => gameAcc); }
        }

        public GalaxyMapVM galaxyMapVm
        {
            get { return _galaxyMapVm; }
            private set { SetProperty(ref _galaxyMapVm, value, () => galaxyMapVm); }
        }

        public Vector3 pos
        {
            get { return _pos; }
            private set { SetProperty(ref _pos, value, () => pos); }
        }

        public string name
        {
            get { return _name; }
            private set { SetProperty(ref _name, value, () => name); }
        }

        public string timeRemain
        {
            get { return _timeRemain; }
            private set { SetProperty(ref _timeRemain, value, () => timeRemain); }
        }

        public bool focus
        {
            get { return _focus; }
            set { SetProperty(ref _focus, value, () => focus); }
        }

        public float angle
        {
            get { return _angle; }
            set { SetProperty(ref _angle, value, () => angle); }
        }

        /// <summary>
        /// With a target set, this builds the direction on the x/y plane from the current planet's
        /// configured position to the target's, then stores the negated Vector2Angle of it. For a
        /// current planet at (1,2) and a target at (4,6), the direction is (3,4). An empty target
        /// resets the angle to 0.
        /// </summary>
        private void UpdateAngle()
        {
            if (acc.targetPlanetId != string.Empty)
            {
                var cfgPlanet = Service.MapService.GetCfgPlanet(acc.targetPlanetId);
                var curCfgPlanet = Service.MapService.GetCfgPlanet(acc.currentPlanetId);

                var dir = new Vector2(cfgPlanet.pos.x - curCfgPlanet.pos.x, cfgPlanet.pos.y - curCfgPlanet.pos.y);

                angle = -Helpers.Vector2Angle(dir);
            }
            else
            {
                angle = 0f;
            }
        }

        public void UpdateContent(Parameters parameters)
        {
            galaxyMapVm = parameters.galaxyMapVm;
            name = parameters.name;
            pos = parameters.pos;
        }

        public void UpdatePos(Vector3 kPos)
        {
            pos = kPos;
        }

        /// <summary>
        /// Focusing first closes any active planet button bar, so only this marker's bar is shown.
        /// </summary>
        public void ShowButtons(bool status)
        {
            focus = status;

            if (focus)
            {
                UiPlanetVM.CloseActiveButtonBar();
                ShowButtons();
            }
            else
            {
                HideButtons();
            }
        }

        private void ShowButtons()
        {
            // A new bar is built only when none exists or the last one was closed, so repeated
            // focus does not stack bars. Its single button is labelled Info and calls Info.
            if (panelButtonBarVm == null || panelButtonBarVm.closed)
            {
                panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(name, "Info", string.Empty, "v8_map_btn_icon_info", Info, false, false, 0, "07_sfx/sfx generic click");
                PopupContainerVM.SetPopup(panelButtonBarVm);
            }
        }

        private void Explore()
        {
            var metaGameVM = BaseVM.Instance<MetaGameVM>(true);
            metaGameVM.Explore();
        }

        private void PVP()
        {
            
        }

        private void Info()
        {
        }

        private void HideButtons()
        {
            // Dropping the reference lets the next focus build a fresh bar.
            PopupContainerVM.ClosePopup();
            panelButtonBarVm = null;
        }

        public void UpdateTimeRemain(string kTimeRemain)
        {
            timeRemain = kTimeRemain;
        }

        public override void Dispose()
        {
            if (panelButtonBarVm != null && !panelButtonBarVm.closed)
            {
                panelButtonBarVm.Close();
            }

            base.Dispose();
        }

        private UsrGameAccount _gameAcc;
        private GalaxyMapVM _galaxyMapVm;
        private Vector3 _pos;
        private string _name;
        private string _timeRemain;
        private PanelButtonBarVM panelButtonBarVm;
        private UsrGameAccount acc;
        private bool _focus;
        private float _angle;
    }
}
