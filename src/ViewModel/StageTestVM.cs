using UnityEngine;
using UnityEngine.SceneManagement;

namespace ViewModel
{
    /// <summary>
    /// Runs the stage test: the stages from the first to the last number are fought one after
    /// another as test battles (the battle scene comes back to scene "StageTest" when each ends),
    /// and each start and the end are written to the log. It lives across scene loads.
    /// </summary>
    [ViewModel(typeof(View.StageTestView))]
    public class StageTestVM : BaseVM
    {
        public enum State
        {
            Idle,
            Running,
            Battling,
            Finished,
        }

        public StageTestVM(VMBundle parameterBundle = null) : base(null)
        {
        }

        private State _state = State.Idle;
        public State state
        {
            get { return _state; }
            private set { SetProperty(ref _state, value, () => state); }
        }

        private int _currentStage;
        public int currentStage
        {
            get { return _currentStage; }
            private set { SetProperty(ref _currentStage, value, () => currentStage); }
        }

        private int lastStage;

        /// <summary>
        /// Starts a run from firstStage to lastStage; the first battle begins on the next Update.
        /// </summary>
        public void StartTest(int firstStage, int kLastStage)
        {
            currentStage = firstStage;
            lastStage = kLastStage;
            Logging.Append(string.Format("Stage test {0} to {1}", firstStage, kLastStage));
            state = State.Running;
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            switch (state)
            {
                case State.Running:
                    NextBattle();
                    break;
                case State.Battling:
                    // The battle is over once the battle scene has sent us back here.
                    if (SceneManager.GetActiveScene().name == "StageTest"
                        && VMManager.ResolveSingle<BattleSceneVM>(e => !e.closed) == null)
                    {
                        currentStage++;
                        state = State.Running;
                    }
                    break;
            }
        }

        void NextBattle()
        {
            if (currentStage > lastStage)
            {
                Logging.Append("Stage test finished");
                state = State.Finished;
                return;
            }
            Logging.Append(string.Format("Stage test: stage {0}", currentStage));
            PlayerPrefs.SetString("CfgStageId", currentStage.ToString());
            state = State.Battling;
            var fleetVs = PanelFleetVsVM.Create(PanelFleetVsVM.Mode.Testing);
            // The fleet panels are filled in their views' Start, so the battle starts a moment
            // later.
            AppVM.CallCoroutine(() => fleetVs.Testbattle(), 0.5f);
        }
    }
}
