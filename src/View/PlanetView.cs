/*
 * Planet marker on the galaxy map. Start places it at the planet config's position and binds name,
 * level, lord, status flags, weather and alliance logo to the view model. It then runs the
 * highlight and lord-symbol updates once so they match before any change. The point sprite is set
 * only here: the stargate sprite when isStargate, else the view model's icon. AddDragObject
 * connects the child drag component to a target, content rect and panel.
 */
using UnityEngine;
using Model;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Map/planet")]
	public class PlanetView : BaseView
	{
		[SerializeField] UILabel lblName;
		[SerializeField] UILabel lblLevel;
		[SerializeField] UILabel lblLord;
		[SerializeField] UIButton btnExpand;
		[SerializeField] UISprite sptFocus;
		[SerializeField] UISprite sptPoint;
		[SerializeField] UISprite sptWeather;
		[SerializeField] GameObject objLocked;
		[SerializeField] GameObject objHighlight;
		[SerializeField] GameObject objRecommended;
		[SerializeField] GameObject objEvent;
		[SerializeField] GameObject objCleared;
		[SerializeField] GameObject objLordSymbol;
        [SerializeField] UISprite sptLogoBase;
        [SerializeField] UISprite sptLogoCrest;
        [SerializeField] GameObject objAlliance;
        [SerializeField] GameObject objBattleStarted;

		public new PlanetVM viewModel { get { return (PlanetVM)base.viewModel; } set { base.viewModel = value; } }

		protected override void Start()
		{
			base.Start();

			SetLocalPosition();
			Bind(lblName, viewModel, vm => vm.name, usekeyPopTextWhenChange: true);
			Bind(btnExpand, viewModel.ToggleButtons, "07_sfx/sfx generic click");
			Bind(sptFocus.gameObject, viewModel, vm => vm.focus);
			Bind(lblLevel, viewModel, vm => vm.level, usekeyPopTextWhenChange: true);
			Bind(lblLord, viewModel, vm => vm.lord, usekeyPopTextWhenChange: true);
			// The same lord property drives both the label text and the symbol's visibility.
			Bind(viewModel, vm => vm.lord, UpdateLordSymbol);
			Bind(objLocked, viewModel, vm => vm.locked);
            Bind(objBattleStarted, viewModel, vm => vm.battleStarted);
			Bind(objRecommended, viewModel, vm => vm.recommended);
            Bind(objEvent, viewModel, vm => vm.hasEvent);
			Bind(objCleared, viewModel, vm => vm.cleared);
			Bind(sptWeather, viewModel, vm => vm.weather);
			Bind(viewModel, vm => vm.highlight, UpdateHighlight);
            Bind(sptLogoBase, viewModel, vm => vm.logoBase);
            Bind(sptLogoCrest, viewModel, vm => vm.logoCrest);
            Bind(objAlliance, viewModel, vm => vm.hasAlliance);

			UpdateHighlight();
			UpdateLordSymbol();

            sptPoint.spriteName = viewModel.isStargate ? "v8_map_stargate1" : viewModel.icon;
		}

		void UpdateLordSymbol()
		{
			// The symbol shows for any lord value other than an empty string.
			objLordSymbol.SetActive(viewModel.lord != string.Empty);
		}

		void UpdateHighlight()
		{
			if (viewModel.highlight)
			{
				// The highlight is created on first need from the global prefab, parented to this
				// planet and raised 30 units; after that it is only toggled on and off.
				if (objHighlight == null)
				{
					objHighlight = (GameObject)Instantiate(Resources.Load("05_Prefabs/UI/Global/obj highlight"));
					Helpers.SetParent(objHighlight.transform, transform);
					objHighlight.transform.localPosition = new Vector3(0, 30, 0);
				}
				else objHighlight.SetActive(true);
			}
			else if (objHighlight != null) objHighlight.SetActive(false);
		}

		public void SetLocalPosition()
		{
			// The position comes from the config, not from a bound view model property, so it is
			// applied only when this method is called.
			transform.localPosition = viewModel.cfgPlanet.pos.v;
		}

		public void AddDragObject(Transform _target, UIRect _contentRect, UIPanel _panelRegion)
		{
			// The first drag component found on this object or its children is used, and
			// restrictWithinPanel keeps dragging inside _panelRegion.
			var uiDrag = GetComponentInChildren<UIDragObjectMF>();
			uiDrag.target = _target;
			uiDrag.contentRect = _contentRect;
			uiDrag.panelRegion = _panelRegion;
			uiDrag.restrictWithinPanel = true;
		}
	}
}
