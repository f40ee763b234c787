/*
 * Keeps this object at the centre of the area covered by the living battle characters, and makes
 * the camera root's FollowTarget follow it with dragging on. Each LateUpdate builds a bounding
 * rectangle over the x and z positions of each live character's first char view. It then moves
 * this object to that rectangle's centre at height 0.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Battle/battle char midpoint")]
    public class BattleCharMidpointView : BaseView
    {
        #region Public Properties

        public new ViewModel.BattleCharMidpointVM viewModel
        {
            get { return (ViewModel.BattleCharMidpointVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion Public Properties

        #region Private Serialize Fields

        [SerializeField]
        private bool updatePosition = true;

        [SerializeField]
        private float lerpMult = 5f;

        #endregion Private Serialize Fields

        #region Start / Update

        protected override void Start()
        {
            base.Start();

            var cameraRoot = GameObject.FindWithTag("CameraRoot");
            var followTarget = cameraRoot.GetComponent<FollowTarget>();
            followTarget.target = transform;
            followTarget.dragEnabled = true;
        }

        /// <summary>
        /// LateUpdate runs after every Update in the frame, so it uses positions already moved this
        /// frame.
        /// </summary>
        private void LateUpdate()
        {
            if (updatePosition)
            {
                Rect rect = new Rect();
                // The bounds start at the opposite extremes, so the first live character's
                // position replaces each of them.
                rect.xMin = float.MaxValue;
                rect.xMax = float.MinValue;
                rect.yMin = float.MaxValue;
                rect.yMax = float.MinValue;

                bool validBattle = false;
                foreach (var battleCharVM in viewModel.battleChar)
                {
                    if (battleCharVM.state == Model.CharState.Dead)
                    {
                        continue;
                    }

                    var pos = ((BattleCharView)battleCharVM.view).charViews[0].transform.position;
                    rect.xMin = Mathf.Min(rect.xMin, pos.x);
                    rect.xMax = Mathf.Max(rect.xMax, pos.x);
                    rect.yMin = Mathf.Min(rect.yMin, pos.z);
                    rect.yMax = Mathf.Max(rect.yMax, pos.z);

                    validBattle = true;
                }

                // If every character is dead or there are none, the object stays where it was.
                // Example: live characters at (x 2, z 1) and (x 6, z 5) give a centre of (4, 0,
                // 3).
                if (validBattle)
                {
                    transform.position = new Vector3(rect.center.x, 0, rect.center.y);
                }
            }
        }

        #endregion Start / Update
    }
}
