/*
 * Estimates where a moving target should be aimed at so that a projectile of fixed speed meets it.
 * The target's velocity is taken from its movement over the last frame. The interception time
 * comes from solving a quadratic, and the code falls back to the target's current position when
 * there is no positive solution.
 */
using UnityEngine;

//預測移動目標的位置，供子彈瞄準使用
public class MissilePredictTrajectory
{
	public static Vector3 Predict(Vector3 sPos, Vector3 tPos, Vector3 tLastPos, float pSpeed)
	{
		//計算現在的物體位置與下一個時間點物體會出現的位置
		Vector3 tVel = (tPos - tLastPos) / Time.deltaTime;

		//有一個東西在和物體一起移動用來幫忙算目標物體會移動到哪能些
		float t = GetProjFlightTime(tPos - sPos, tVel, pSpeed);
		if (t > 0)
		{
			return tPos + t * tVel;
		}
		return tPos;
	}

	private static float GetProjFlightTime(Vector3 dist, Vector3 tVel, float pSpeed)
	{
		float a = Vector3.Dot(tVel, tVel) - pSpeed * pSpeed;
		float b = 2 * Vector3.Dot(tVel, dist);
		float c = Vector3.Dot(dist, dist);
		float d = b * b - 4 * a * c;

		if (d > 0)
		{
			// This solves |dist + tVel·t| = pSpeed·t, written as at² + bt + c = 0, in the form 2c
			// / (√d − b). A result of zero or less, or d ≤ 0, leads Predict to return tPos
			// unchanged.
			return 2 * c / (Mathf.Sqrt(d) - b);
		}
		return -1;
	}
}
