/*
 * Shows a recommended quest: its title, grade sprite, Go and Claim buttons, and a background that
 * depends on whether it is mandatory, all bound in Start. When the rewards list changes and holds
 * items, a coroutine spawns one pooled effect per reward icon under rewardRoot. Each effect gets
 * the icon's sprite and, if it has a MoveObject, is animated, 0.2 seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{

    [ViewAttribute("05_Prefabs/UI/Global/recommended quest")]
    public class RecommendedQuestView : UIView
    {
        public new RecommendedQuestVM viewModel
        {
            get { return (RecommendedQuestVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField]
        UILabel lblTitle;

        [SerializeField]
        UIButton btnGo;

        [SerializeField]
        UIButton btnClaim;

        [SerializeField]
        UISprite sptGrade;

        [SerializeField]
        Transform rewardRoot;

        [SerializeField]
        GameObject objUi;

        [SerializeField]
        UISprite sptBg;

        [SerializeField]
        UISprite sptProgress;

        protected override void Start()
        {
            base.Start();
            Bind(lblTitle, viewModel, vm => vm.title, true);
            Bind(btnGo, viewModel.Go, "07_sfx/sfx generic confirm");
            Bind(btnClaim, viewModel.Claim, "07_sfx/sfx generic collect");
            Bind(objUi, viewModel, vm => vm.active);
            Bind(btnGo.gameObject, viewModel, vm => vm.go);
            Bind(btnClaim.gameObject, viewModel, vm => vm.claim);
            Bind(sptGrade, viewModel, vm => vm.grade);
            Bind(viewModel, vm => vm.rewards, UpdateRewards);
            Bind(viewModel, vm => vm.mandatory, UpdateMandatory);
            // The progress sprite is optional in the prefab, so the binding is skipped when it is
            // not assigned. UpdateProgress is only reached through this binding.
            if (sptProgress != null)
                Bind(viewModel, vm => vm.progress, UpdateProgress);
            // Called once here so the background matches the current mandatory flag from the first
            // frame.
            UpdateMandatory();
        }

        void UpdateProgress()
        {
            sptProgress.fillAmount = viewModel.progress;
        }

        void UpdateMandatory()
        {
            if (viewModel.mandatory)
            {
                sptBg.spriteName = "v8_top_bg_quest2";
            }
            else
            {
                sptBg.spriteName = "v8_top_bg_quest1";
            }
        }

        void UpdateRewards()
        {
            // Unity cannot start a coroutine on an inactive GameObject, so the effects are skipped
            // while this object is switched off. An empty list also plays nothing.
            if (viewModel.rewards.Count > 0 && gameObject.activeSelf)
            {
                StartCoroutine(PlayEffects());
            }
        }

        IEnumerator PlayEffects()
        {
            // Waits one fixed-update step before spawning the first effect.
            yield return new WaitForFixedUpdate();
            // ToArray takes a copy, so a change to the rewards list during the waits does not
            // disturb this loop.
            foreach (string icon in viewModel.rewards.ToArray())
            {
                string prefabName = string.Empty;
                // Known resource, currency, gem and VIP icons get their own effect prefab. Any
                // other icon falls back to "fx reward thing".
                switch (icon)
                {
                    case "icon_res_dm1":
                        prefabName = "fx reward resource3";
                        break;
                    case "icon_res_metal1":
                        prefabName = "fx reward resource2";
                        break;
                    case "icon_res_power1":
                        prefabName = "fx reward resource1";
                        break;
                    case "icon_res_cash1":
                        prefabName = "fx reward money";
                        break;
                    case "icon_gems1":
                        prefabName = "fx reward gem";
                        break;
                    case "icon_vip1":
                        prefabName = "fx reward vip";
                        break;
                    default:
                        prefabName = "fx reward thing";
                        break;
                }

                // The prefab is looked up and spawned from the pool named "effect pool", so it
                // must list every prefab name chosen above.
                Transform trans = PathologicalGames.PoolManager.Pools["effect pool"].prefabs[prefabName];
                Transform t = PathologicalGames.PoolManager.Pools["effect pool"].Spawn(trans);
                UISprite s = t.GetComponentInChildren<UISprite>();
                if (s != null)
                {
                    s.spriteName = icon;
                }
                t.transform.parent = rewardRoot;
                t.transform.localPosition = Vector3.zero;
                MoveObject m = t.GetComponent<MoveObject>();
                if (m != null)
                {
                    // Icons with "ship" or "crew" in their name get a fleet or crew target before
                    // the animation starts. Other icons are animated without a new target.
                    if (icon.Contains("ship"))
                    {
                        m.SetTarget("topbar_fleet");
                    }
                    else if (icon.Contains("crew"))
                    {
                        m.SetTarget("topbar_crew");
                    }
                    m.Animate();
                }
                // Spaces the effects out: with three rewards, the last spawns about 0.4s after the
                // first.
                yield return new WaitForSeconds(0.2f);
            }
        }
    }
}
