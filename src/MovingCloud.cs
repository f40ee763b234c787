/*
 * Scrolls cloud blocks backward along z at a smoothed speed every frame. Any block that passes
 * -lengthPerBlock is sent forward past the others, so the cloud layer repeats.
 */
using UnityEngine;

//讓所有物體有此程式就會行進
public class MovingCloud : MonoBehaviour
{
	[SerializeField]   //主要物體會是一個很大的雲端面版的物體
	private Transform[] blocks;

	[SerializeField]  
	public float speed = 5;

	[SerializeField]
	private float lengthPerBlock = 8000f;

	void Start()
	{

	}

	void Update()
	{
		var smoothDeltaTime = Time.smoothDeltaTime * speed;
		for (var i = 0; i < blocks.Length; ++i)
		{
			blocks[i].Translate(-Vector3.forward * smoothDeltaTime);
			// Recycling moves a block ahead by the length of all blocks together; 2 blocks of 8000
			// give 16000.
			if (-blocks[i].localPosition.z > lengthPerBlock)
			{
				blocks[i].localPosition += Vector3.forward * lengthPerBlock * blocks.Length;
			}
		}
	}
}
