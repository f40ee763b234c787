/*
 * Prepares one team's intro cutscene. Start turns the view to face that team's side, spawns that
 * team's warp effects under wrapEffectRoot, and re-parents each battle character view onto a ship
 * slot while keeping it hidden. Play, which BattleIntroView calls when this team's shot begins,
 * starts the team's animator state and shows the characters and effects. A coroutine then switches
 * the characters off and on again across two fixed updates.
 */
using System.Collections;
using System.Collections.Generic;
using Model;
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/Battle/battle intro cutscene")]
	public class BattleIntroCutsceneView : UIView
	{
		[SerializeField] Transform[] shipRoots;
		[SerializeField] Animator cutscene;
		[SerializeField] string cutsceneNameTeamA = "battle intro cutscene1";
		[SerializeField] string cutsceneNameTeamB = "battle intro cutscene2";
		[SerializeField] string[] wrapeffectSelf = new string[] {"05_Prefabs/Effects/Ship/fx wrap self",
                                                                "05_Prefabs/Effects/Ship/fx wrap tunnel player",
		};
		[SerializeField] string[] wrapeffectEnemy = new string[] {"05_Prefabs/Effects/Ship/fx wrap enemy",
                                                                "05_Prefabs/Effects/Ship/fx wrap tunnel enemy",
		};
		[SerializeField] Vector3[] wrapEffectPosition;
		[SerializeField] Vector3[] wrapEffectRotation;
		[SerializeField] Transform wrapEffectRoot;
		[SerializeField] AudioSource audtioSource;

		List<GameObject> objWrapEffects = new List<GameObject>();

		public new BattleIntroCutsceneVM viewModel
        {
            get { return (BattleIntroCutsceneVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            // count advances only for non-mothership characters, so the slot assignment skips over
            // motherships.
            var count = 0;

            audtioSource.enabled = viewModel.sfxEnabled;

            if (viewModel.team == Team.TeamA)
            {
                // Team A's cutscene is turned 180 degrees about Y; team B keeps the prefab's own
                // orientation.
                transform.rotation = Quaternion.Euler(0, 180, 0);

                //instantiate dash effect : team a
                for (int i = 0; i < wrapeffectSelf.Length; i++)
                {
                    var assete = Resources.Load(wrapeffectSelf[i]);
                    var obj = (GameObject)Instantiate(assete, wrapEffectRoot);
                    // wrapEffectPosition and wrapEffectRotation are indexed in step with the path
                    // array, so each needs at least as many entries as the paths being spawned.
                    obj.transform.localPosition = wrapEffectPosition[i];
                    obj.transform.localRotation = Quaternion.Euler(wrapEffectRotation[i]);
                    objWrapEffects.Add(obj);
                }
            }
            else
            {
                transform.rotation = Quaternion.identity;

                //instantiate dash effect : team b
                for (int i = 0; i < wrapeffectEnemy.Length; i++)
                {
                    var assete = Resources.Load(wrapeffectEnemy[i]);
                    var obj = (GameObject)Instantiate(assete, wrapEffectRoot);
                    obj.transform.localPosition = wrapEffectPosition[i];
                    obj.transform.localRotation = Quaternion.Euler(wrapEffectRotation[i]);
                    objWrapEffects.Add(obj);
                }
            }

            foreach (var battleCharVM in this.viewModel.battleCharVms)
            {
                battleCharVM.view.gameObject.SetActive(false);
                // Every mothership goes to slot 10, so shipRoots needs at least eleven entries.
                if (battleCharVM.character.classType == CharacterClass.Mothership)
                {
                    Helpers.SetParent(battleCharVM.view.transform, shipRoots[10], true, true, true, false);
                }
                else
                {
                    // count / 10 is integer division, so CeilToInt receives a whole number; the
                    // 13th fleet ship (count 12) goes to slot 2 and is raised one row, to y = 70.
                    var parentID = Mathf.CeilToInt(count / 10);
                    Helpers.SetParent(battleCharVM.view.transform, shipRoots[count % 10], true, true, true, false);
                    battleCharVM.view.transform.localPosition = new Vector3(0, parentID * 70, 0);
                    count++;
                }

                // The view stays hidden after parenting; only Play makes it visible.
                battleCharVM.view.gameObject.SetActive(false);
            }

        }

        public void Play()
        {
            if (this.viewModel.team == Team.TeamA)
            {
                // The state plays on layer 0 from normalized time 0, so a second Play call
                // restarts it from the beginning.
                this.cutscene.Play(cutsceneNameTeamA, 0, 0);
            }
            else
            {
                this.cutscene.Play(cutsceneNameTeamB, 0, 0);
            }

			foreach (var battleCharVm in this.viewModel.battleCharVms)
			{
                battleCharVm.view.gameObject.SetActive(true);
			}

			foreach (var item in objWrapEffects)
			{
                item.SetActive(true);
			}

			StartCoroutine(FixParticleProblem());
        }

		/// <summary>
		/// Runs after Play has activated the characters: it waits one fixed update, deactivates
		/// every character view, waits another, then reactivates them.
		/// </summary>
		IEnumerator FixParticleProblem()
		{
			yield return new WaitForFixedUpdate();
            foreach (var battleCharVm in this.viewModel.battleCharVms)
            {
				battleCharVm.view.gameObject.SetActive(false);
            }

            yield return new WaitForFixedUpdate();
            foreach (var battleCharVm in this.viewModel.battleCharVms)
            {
                battleCharVm.view.gameObject.SetActive(true);
            }
		}
	}
}
