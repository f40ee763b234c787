/*
 * Scrolls a set of background blocks toward the camera by exactly one block length for each
 * SetMove(true) call, then stops. A block that falls more than one block length behind the camera
 * is moved forward past the others, so the blocks repeat without end. Optional start and end
 * pieces move along, and ComingBlock reports the nearest block ahead of the camera.
 */
using UnityEngine;

//物體移動至遠方
public class MoveBackground : MonoBehaviour
{
	[SerializeField]
	private Transform[] blocks;

	[SerializeField]
	private float lengthPerBlock = 71.8f;

	[SerializeField]
	private Transform startBlock;

	[SerializeField]
	private Transform endBlock;

	[SerializeField]
    private float speed = 5f;   //自動讓物體向前面的速度

	[SerializeField]
	private bool _moving;   //指定讓主體物體是否向前面發動

    //利其他程式來讓物體向前面可以有偵聽使用
	public bool moving { get { return _moving; } }

	private float distanceToMove;

	private void Start()
	{
	}

	private void Update()
	{
		if (_moving)
		{
			// The step is clamped to the distance left, so the total travel is exactly
			// lengthPerBlock; the frame that uses it up also stops the movement.
			float model = Time.deltaTime * speed;
			if (distanceToMove < model)
			{  //背景物體移動速度超過預設的距離
				model = distanceToMove;
				_moving = false;
			}
			distanceToMove -= model;
			var allMoved = false;
			for (var i = 0; i < blocks.Length; ++i)
			{
				blocks[i].Translate(-Vector3.forward * model);
				if (Camera.main.transform.localPosition.z - blocks[i].localPosition.z > lengthPerBlock)
				{
					// A recycled block jumps ahead by the length of all blocks together; 3 blocks
					// of 71.8 give 215.4.
					blocks[i].localPosition += Vector3.forward * lengthPerBlock * blocks.Length;

					if (endBlock != null)
					{
						endBlock.localPosition += Vector3.forward * lengthPerBlock;
					}

					allMoved = true; //這一輪物體有在背景物體後處理狀態
				}

			}

            //最後一個背景物體移動完全
			if (!allMoved && endBlock != null)
				endBlock.Translate(-Vector3.forward * model);

            //第一個背景物體有被行走到最後一個物體
			if (startBlock != null)
				startBlock.Translate(-Vector3.forward * model);

		}
	}

    //設定是否執行背景物體移動
	public void SetMove(bool move)
	{
		_moving = move;
		// Each call restarts the travel budget at one block length, even when movement is being
		// turned off.
		distanceToMove = lengthPerBlock;
	}

    //始終取得物體誰是迎向前面的物體
	public Transform ComingBlock()
	{
		Transform block = null;
        // The search covers only blocks strictly ahead of the camera and closer than 10 block
        // lengths, here 718 units; it returns null if none qualifies.
        var minDis = lengthPerBlock * 10f;  //最大搜尋距離
		for (var i = 0; i < blocks.Length; ++i)
		{
			var dis = blocks[i].localPosition.z - Camera.main.transform.localPosition.z;
            if (dis > 0 && (dis < minDis))
            {
                block = blocks[i];
                minDis = dis;
            }
        }

        return block;
	}

}
