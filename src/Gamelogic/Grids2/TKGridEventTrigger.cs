/*
 * Turns UI clicks into grid taps and camera pans into grid-point change events. OnClick maps the
 * last UI raycast hit into this object's local space, converts it to a discrete grid point and
 * invokes onTap. While enabled, the component listens to Pan.onPositionChanged and raises the
 * static onGridPointChanged only when the rounded grid point for the negated pan position differs
 * from the last one seen.
 */
using UnityEngine;

namespace Gamelogic.Grids2
{
	public class TKGridEventTrigger : GridBehaviour<GridPoint2, TileCell>
	{
		[SerializeField]
		private Camera uiCamera;

		[SerializeField]
		private GridEvent onTap;
		
		private TKTapRecognizer recognizer;

		public static event System.Action<GridPoint2> onGridPointChanged;

		public GridPoint2 TapPosition
		{
			get
			{
				Vector3 inputPos =transform.InverseTransformPoint(UICamera.lastHit.point);
				return GridMap.WorldToGridToDiscrete(inputPos);
			}
		}		
		public Vector2 TapPositionPhy
		{
			get
			{
                return transform.InverseTransformPoint(UICamera.lastHit.point);
            }
		}
		
		/// <summary>
		/// Starts at (0,0), so a first pan that lands on the origin raises no event.
		/// </summary>
		GridPoint2 lastPos = new GridPoint2(0, 0);

		public void OnClick()
		{
			onTap.Invoke(TapPosition);
		}

		public GridEvent OnTap
		{
			get
			{
				if(onTap == null)
				{
					onTap = new GridEvent();
				}

				return onTap;
			}
		}
		
		private void Awake()
		{
		}
			
		
		private void OnEnable()
		{
			Pan.onPositionChanged += OnPositionChanged;

			if(uiCamera == null)
			{
				uiCamera = GetComponentInParent<Camera>();
			}
		}
		
		private void OnDisable()
		{
			Pan.onPositionChanged -= OnPositionChanged;
		}

		public void OnPositionChanged(Vector3 pos)
		{
			// The pan position is negated before conversion, and the continuous grid coordinate is
			// rounded to a whole cell.
			var p = GridMap.Round(GridMap.WorldToGrid(-pos));
			if(lastPos != p)
			{
				lastPos = p;
				if(onGridPointChanged != null)
					onGridPointChanged(lastPos);
			}
		}
	}
}
