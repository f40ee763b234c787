/*
 * Shows the result of a forge (name, description and icon) and lets the player collect it. Tapping
 * receive disables that button and starts PlayEffects, which spawns a pooled reward effect under
 * the UI camera and closes the view model after 0.2 seconds. The close button acts only once
 * receive has been tapped.
 */
using UnityEngine;
using System.Collections;

namespace View
{
	[ViewAttribute("05_Prefabs/UI/Farm/panel forge result")]
	public class PanelForgeResultView : UIView
	{
		[SerializeField]
		private UILabel lblName;
		[SerializeField]
		private UILabel lblDesc;
		[SerializeField]
		private UIButton btnReceive;
		[SerializeField]
		private UIButton btnClose;
		[SerializeField]
		private UISprite sptIcon;
		private Camera uiCam;
		
		public new ViewModel.PanelForgeResultVM viewModel
		{
			get
			{
				return (ViewModel.PanelForgeResultVM)base.viewModel;
			}
			set
			{
				base.viewModel = value;
			}
		}
		
		protected override void Start()
		{
			base.Start();
			this.Bind(lblName, viewModel, vm => vm.name, true);
			this.Bind(lblDesc, viewModel, vm => vm.desc, true);
			this.Bind(sptIcon, viewModel, vm => vm.icon);
			base.Bind(btnReceive, OK);
			base.Bind(btnClose, CloseIfOKTapped);
			uiCam = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
		}
		
		/// <summary>
		/// Disabling btnReceive is the flag that CloseIfOKTapped checks, so close does nothing
		/// until this has run.
		/// </summary>
		public void OK()
		{
			StartCoroutine(PlayEffects());
			btnReceive.isEnabled = false;
		}

		public void CloseIfOKTapped()
		{
			if(btnReceive.isEnabled == false)
			{
				StopCoroutine(PlayEffects());
				viewModel.Close();
			}
		}
		
		/// <summary>
		/// Spawns the effect from the "effect pool" pool and puts the reward icon on its first
		/// child sprite, if there is one. It then parents the effect to the UI camera at local
		/// origin and starts its MoveObject animation when that component is present.
		/// </summary>
		private IEnumerator PlayEffects()
		{
			string prefabName = "fx reward thing";
			prefabName = "fx reward thing";
			var prefab = PathologicalGames.PoolManager.Pools["effect pool"].prefabs [prefabName];
			var obj = PathologicalGames.PoolManager.Pools["effect pool"].Spawn(prefab);
			var sprt = obj.GetComponentInChildren<UISprite>();
			if(sprt != null)
			{
				sprt.spriteName = viewModel.icon;
			}
			
			// The camera is looked up again here if Start has not stored one.
			if(uiCam == null )
			{
				uiCam = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
			}
			
			obj.transform.parent = uiCam.transform;
			obj.transform.localPosition = Vector3.zero;
			var move = obj.GetComponent<MoveObject>();
			if(move != null)
			{
				move.Animate();
			}
			yield return new WaitForSeconds(0.2f);
			
			viewModel.Close();
		}
	}
}
