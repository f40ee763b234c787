/*
 * Tunes the particle systems of a projectile effect to a flight distance, width, cone shape,
 * emission count and pause state. Start gathers every child system so that enabling and disabling
 * the object plays and stops all of them. SetDistance either scales the z velocity of a dedicated
 * system or derives particle lifetimes from the first system's start speed.
 */
using UnityEngine;

//有子彈特效的就是使用此主程式來計算撞擊特效
public class MissileParticles : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem[] ps;

	//有的子彈會有使用此key是尾巴跟上目標的設定
	public ParticleSystem psVelocityOverLifeTime;

	//計算如果場景有切換重新讀取特效狀態讓此遊戲物件重新使用
	private ParticleSystem[] allPs;

	//是否依距離調整特效
	[SerializeField]
	private bool canSetDistance = true;

	//計算子彈打到目標物件時的粒子拋物線數量
	[SerializeField]
	private float countFactor = 0.5f;

	[SerializeField]
	private float velocityOverLifeTimeFactor = 8.875f;

	private void OnDisable()
	{
		if (allPs != null)
		{
			foreach (var ps in allPs)
			{
				if (ps != null)
					ps.Stop();      //物體暫停
			}
		}
	}
    private void OnEnable()
    {
        if (allPs != null)
        {
            foreach (var ps in allPs)
            {
                if (ps != null)
                    ps.Play();      //物體使用特效顯示
            }
        }
    }
    private void Start()
	{
		allPs = GetComponentsInChildren<ParticleSystem>();   //使用全特效因為有含拋物線的特效狀態
	}

	public void SetDistance(float distance)
	{
		// With canSetDistance off, the distance is ignored entirely.
		if (!canSetDistance)
		{
			return;
		}

        //創造出來的有些子彈會有尾巴撞擊動畫
		if (psVelocityOverLifeTime != null)
		{
			var velocityOverLifetimeModule = psVelocityOverLifeTime.velocityOverLifetime;  //當距離發生改變與子彈的速度
            // The z velocity multiplier grows with distance; a distance of 2 gives 2 * 8.875 =
            // 17.75.
            velocityOverLifetimeModule.zMultiplier = distance * velocityOverLifeTimeFactor;
		}

        //依距離與速度設定粒子的存活時間
		else
		{
			// The first system's start speed is used for every entry. Lifetime is -distance /
			// startSpeed, which is positive only when that speed is negative; a distance of 10 at
			// speed -5 gives 2 seconds.
			float startSpeed = ps[0].main.startSpeedMultiplier;
			foreach (var p in ps)
			{
				var main = p.main;
				main.startLifetimeMultiplier = -distance / startSpeed;  //啟動特效主要距離和拋物線的飛行距離
			}
		}
	}


    public void SetWidth(float distance)
	{
		// This returns early when ps is empty, because the code below reads ps[0].
		if (ps.Length == 0)
			return;
		var shapeModule = ps[0].shape;
		shapeModule.scale = new Vector3(distance, shapeModule.scale.y, shapeModule.scale.z);
	}

    public void SetClone(float radiusBase, float radiusTarget, float distance)
	{
		if (ps.Length == 0)
			return;
		var shapeModule = ps[0].shape;
		shapeModule.radius = radiusBase;

		if (radiusBase <= radiusTarget)
		{
			shapeModule.angle = 0f;
		}
		else
		{
			// The cone narrows from the base radius to the target radius over the given distance;
			// radii 3 and 1 over distance 2 give atan(1), or 45 degrees.
			var tg = (radiusBase - radiusTarget) / distance;
			shapeModule.angle = Mathf.Atan(tg) * Mathf.Rad2Deg;
		}
	}

	public void SetCount(int count)
	{
		foreach (var p in ps)
		{
			var emissionModule = p.emission;
			emissionModule.rateOverTime = count * countFactor;    //發射特效多寡取決於子彈發出數量
		}
	}

	public void SetPause(bool pause)
	{
		foreach (var p in ps)
		{
			if (pause)
			{
				p.Pause(true);
			}
			else
			{
				p.Play(true);
			}
		}
	}
}
