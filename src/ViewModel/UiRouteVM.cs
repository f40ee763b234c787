/*
 * Holds the two planet endpoints of a galaxy map route and derives the line color from their lock
 * state and whether they lie in the same star system. UpdateContent stores the endpoints and the
 * map. UpdateColor recomputes the color on demand and takes a flag for a route that is currently
 * being travelled.
 */
using UnityEngine;
using Model.Atlas;

namespace ViewModel
{
    [ViewModel(typeof (View.UiRouteView))]
    public class UiRouteVM : BaseVM
    {
        #region Properties
        #endregion

        #region Private Properties
        #endregion

        #region Constructors
        /// <summary>
        /// The initial color reads from and to, so it is set only when a bundle supplies both.
        /// </summary>
        public UiRouteVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
                // Starts with the not-travelling color.
                UpdateColor(false);
            }
        }
        #endregion

        #region observable properties
        public PlanetVM from
        {
            get
            {
                return _from;
            }
            private set
            {
                SetProperty(ref _from, value, () => from);
            }
        }

        private PlanetVM _from;

        public PlanetVM to
        {
            get
            {
                return _to;
            }
            private set
            {
                SetProperty(ref _to, value, () => to);
            }
        }

        private PlanetVM _to;

        public GalaxyMapVM galaxyMapVm
        {
            get
            {
                return _galaxyMapVm;
            }
            private set
            {
                SetProperty(ref _galaxyMapVm, value, () => galaxyMapVm);
            }
        }

        private GalaxyMapVM _galaxyMapVm;

        public Color color
        {
            get
            {
                return _color;
            }
            private set
            {
                SetProperty(ref _color, value, () => color);
            }
        }

        private Color _color;

        #endregion
        #region Methods

        public void UpdateColor(bool isRouteInTravel)
        {
            // Travel overrides every other rule: the route turns yellow (1, 1, 0) regardless of
            // locks.
            if(isRouteInTravel) {
                color = new Color(1f, 1f, 0);
                return;
            }

            // With both endpoints unlocked the line is at full brightness: cyan (0, 1, 1) between
            // systems and white within one system.
            if(!to.locked && !from.locked) {
                if(from.cfgPlanet.systemName != to.cfgPlanet.systemName)
                    color = new Color(0, 1, 1);
                else
                    color = new Color(1, 1, 1);
            }
            else {
                // If either end is locked, the same colors are halved. A cross-system route with a
                // locked end becomes (0, 0.5, 0.5), and a same-system one becomes grey (0.5, 0.5,
                // 0.5).
                if(from.cfgPlanet.systemName != to.cfgPlanet.systemName)
                    color = new Color(0, 0.5f, 0.5f);
                else
                    color = new Color(0.5f, 0.5f, 0.5f);
            }
        }

        private void DefaultCallback(bool pStatus)
        {

        }

        public void UpdateContent(Parameters parameters)
        {
            // Only stores references. The color changes only when UpdateColor is called.
            from = parameters.from;
            to = parameters.to;
            galaxyMapVm = parameters.galaxyMapVm;
        }
        #endregion

        #region Nested
        public class Parameters
        {
            public PlanetVM from;
            public PlanetVM to;
            public GalaxyMapVM galaxyMapVm;
        }
        #endregion
    }
}
