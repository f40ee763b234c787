/*
 * Holds the widget references for one equipment icon, filled by serialization. It also exposes a
 * typed viewModel property that casts the base UIView model to EquipmentIconVM. No binding or
 * refresh logic lives here.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
	[View("05_Prefabs/UI/Equipment/Equipment Icon")]
	public class EquipmentIconView: UIView
	{
		[SerializeField] UILabel lblLevel;
		[SerializeField] UILabel lblAttrValue;
		[SerializeField] UILabel lblCost;
		[SerializeField] UILabel lblLocked;
		[SerializeField] UIButton btnIcon;
		[SerializeField] UITexture texIcon;
		[SerializeField] UISprite sptMainSub;
		[SerializeField] UISprite sptStar;
		[SerializeField] UISprite sptAttribute;
		[SerializeField] GameObject removeGO;
		[SerializeField] GameObject unlockedGO;
		[SerializeField] GameObject lockedGO;
		[SerializeField] GameObject blockGO;

		public new ViewModel.EquipmentIconVM viewModel{
			get{ return (ViewModel.EquipmentIconVM)base.viewModel; }
			set{ base.viewModel = value; }
		}
	}
}
