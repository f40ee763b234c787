/*
 * Adjusts the particle systems that accompany a beam: trail length scale, first emitter's width
 * and cone angle, emission rate and pause state. Start collects every child particle system for
 * the enable and disable handlers. Start also rebuilds the renderer list from the serialized ps
 * array, so SetDistance relies on Start having run.
 */
using UnityEngine;

//雷射光束搭配的粒子特效
public class LaserParticles : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem[] ps;

	[SerializeField]
    private ParticleSystemRenderer[] renderers;

	//主要程式來計算特效資料併入撞擊的時候破壞的效果
	private ParticleSystem[] allPs;

	[SerializeField]
	private float lengthFactor = 0.2f;   //距離設定

	[SerializeField]
	private float countFactor = 0.5f;    //打擊目標特效

	private void OnDisable()
	{
		if (allPs != null)
		{
			foreach (var ps in allPs)
			{
				if (ps != null)
					ps.Stop();          //當物體停用時暫停特效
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
                    ps.Play();          //當物體啟用時播放特效
            }
        }
    }
    private void Start()
	{
		allPs = GetComponentsInChildren<ParticleSystem>();   //主要配置特效

		// This overwrites any serialized renderers with the renderer found on each entry of ps,
		// index for index.
		renderers = new ParticleSystemRenderer[ps.Length];   //取得目前ps的數量，因為有特效數量存在
		for (int i = 0; i < ps.Length; i++)                  //計算目前的陣列狀態數量總數
		{
            renderers[i] = ps[i].GetComponent<ParticleSystemRenderer>();    //取得粒子子系統以使用渲染特效
		}
	}

	public void SetDistance(float distance)
	{
		foreach (var renderer in renderers)
		{
			// The stretch scales linearly with distance; a distance of 10 with factor 0.2 gives a
			// length scale of 2.
			renderer.lengthScale = distance * lengthFactor;     //設定特效介於目標物體的縮放距離
        }
	}

    public void SetWidth(float distance)
	{
		var shapeModule = ps[0].shape;
		shapeModule.scale = new Vector3(distance, shapeModule.scale.y, shapeModule.scale.z);
    }


    //當距離或目標物體大小，發生控制特效
    public void SetClone(float radiusBase, float radiusTarget, float distance)
	{
		// Only the first system's shape is changed. When the base radius is wider, the cone
		// narrows toward the target; radii 2 and 1 over distance 1 give atan(1), or 45 degrees.
		var shapeModule = ps[0].shape;
		shapeModule.radius = radiusBase;

		if (radiusBase <= radiusTarget)
		{
			shapeModule.angle = 0f;
		}
		else
		{
			var tg = (radiusBase - radiusTarget) / distance;
			shapeModule.angle = Mathf.Atan(tg) * Mathf.Rad2Deg;
		}
	}

    public void SetCount(int count)
	{
		foreach (var p in ps)
		{
			var emissionModule = p.emission;
			// The rate is count times countFactor; 4 at 0.5 gives 2 particles per second on every
			// system.
			emissionModule.rateOverTime = count * countFactor; //粒子系統發射率
		}
	}

	public void SetPause(bool pause)
	{
		foreach (var p in ps)
		{
			if (pause)
			{
				// Passing true also pauses or plays the child systems of each entry.
				p.Pause(true);
			}
			else
			{
				p.Play(true);
			}
		}
	}
}
