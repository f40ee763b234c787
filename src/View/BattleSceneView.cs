/*
 * Hosts a battle. Start instantiates the scene prefab named by the view model, raises the static
 * onStart event, binds game-state and ship-position changes to handlers, and starts the intro.
 * Each frame it advances the view model only while the state is Active. Ship views are anchored to
 * one of two starting points according to their team. Dispose raises onDestroy and destroys the
 * spawned scene before the base disposal.
 */
using ViewModel;
using Model;

using UnityEngine;

namespace View
{
    [View("05_Prefabs/Battle/Battle Scene Prefab")]
    public class BattleSceneView : UIView
    {
        public static event System.Action onStart;
        public static event System.Action onDestroy;

        [SerializeField] Transform[] startingPoints = null;

        public new BattleSceneVM viewModel
        {
            get { return (BattleSceneVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        Transform cutsceneTrans;
        GameObject scene = null;

        protected override void Start()
        {
            base.Start();

            // The prefab path is the Battlescenes folder followed by viewModel.scene, and the
            // instance is placed at the world origin.
            scene = (GameObject)Instantiate(Resources.Load("05_Prefabs/Battlescenes/" + viewModel.scene));
            scene.transform.position = Vector3.zero;

            if (onStart != null)
            {
                onStart();
            }

            // Both handlers are bound before viewModel.StartIntro is called, so changes made by
            // that call can reach them.
            this.Bind(viewModel, (BattleSceneVM vm) => vm.gameState, UpdateGameState);
            this.Bind(viewModel, (BattleSceneVM vm) => vm.updateShipPosition, UpdateAvatarPosition);

            viewModel.StartIntro();
        }

        void UpdateAvatarPosition()
        {
            // Team A ships anchor to startingPoints[0] and team B ships to startingPoints[1], each
            // placed using its character's physicalPos.
            var ships = VMManager.ResolveMult<BattleCharVM>((e) =>
            {
                return e.character.team == Team.TeamA;
            });

            var ships2 = VMManager.ResolveMult<BattleCharVM>((e) =>
            {
                return e.character.team == Team.TeamB;
            });

            foreach (var ship in ships)
            {
                var shipView = (BattleCharView)ship.view;

                shipView.gameObject.SetActive(false);
                shipView.SetSpawnPointOnce(startingPoints[0], ship.character.physicalPos);
                shipView.gameObject.SetActive(true);
            }

            foreach (var ship in ships2)
            {
                var shipView = (BattleCharView)ship.view;

                shipView.gameObject.SetActive(false);
                shipView.SetSpawnPointOnce(startingPoints[1], ship.character.physicalPos);
                shipView.gameObject.SetActive(true);
            }
        }

        public override void Dispose()
        {
            if (onDestroy != null)
            {
                onDestroy();
            }

            // The null check and reset let Dispose run more than once without destroying the scene
            // a second time.
            if (scene != null)
            {
                Destroy(scene);
                scene = null;
            }
            base.Dispose();
        }

        private void Update()
        {
            // In the Intro, Defeat and Victory states the simulation is not advanced, because
            // Update only runs while the state is Active.
            if (viewModel.gameState == GameState.Active)
            {
                viewModel.Update(Time.deltaTime);
            }
        }

        void UpdateGameState()
        {
            switch (viewModel.gameState)
            {
                // States without a case here are ignored; Victory and Defeat both only hide the
                // battle UI.
                case GameState.Intro:
                    ShowEnemy();
                    break;
                case GameState.Defeat:
                    Defeated();
                    break;
                case GameState.Victory:
                    Victory();
                    break;
            }
        }

        void Victory()
        {
            viewModel.ToggleUI(false);
        }

        void Defeated()
        {
            viewModel.ToggleUI(false);
        }

        void ShowEnemy()
        {
            var otherShips = VMManager.ResolveMult((BattleCharVM b) =>
            {
                return b.character.isActive;
            });
        }
    }
}
