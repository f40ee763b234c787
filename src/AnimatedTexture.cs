/*
 * Plays a sprite-sheet animation by moving the main texture's offset across a grid of
 * uvAnimationTileX by uvAnimationTileY tiles at framesPerSecond. Awake shows the first tile with
 * the renderer hidden, Start reveals it, and Update picks the current tile.
 */
using UnityEngine;

public class AnimatedTexture : MonoBehaviour
{
    public int uvAnimationTileX = 8; //横向帧数
    public int uvAnimationTileY = 1; //竖向帧数
    public float framesPerSecond = 10;//播放速度
    private Vector2 size;

    float accumulatedTime = 0;
    private int index;//播放帧
    float frameTime;


    void Awake()
    {
        //每一帧的尺寸
        size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
        int indexX = 0;
        int indexY = 0;
        //初始像素
        var offset = new Vector2(indexX * size.x, 1.0f - size.y - indexY * size.y);
        //移位 缩放
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);
        GetComponent<Renderer>().enabled = false;
        frameTime = 1 / framesPerSecond;

    }

    void Start()
    {

        GetComponent<Renderer>().enabled = true;
        index = 0;
    }

    // Update is called once per frame
    void Update()
    {
        accumulatedTime += Time.deltaTime;

        if (accumulatedTime > frameTime)
        {
            // Subtracting rather than zeroing keeps the leftover time, but at most one frame
            // advances per Update.
            accumulatedTime -= frameTime;
            index++;
        }
        
        //判断当前index 比上限大 
        index = index % (uvAnimationTileX * uvAnimationTileY);
        //计算Index
        int indexX = index % uvAnimationTileX;
        int indexY = index / uvAnimationTileX;
        // Rows count down from the top of the texture; with 4 by 2 tiles, index 5 gives column 1,
        // row 1 and offset (0.25, 0).
        var offset = new Vector2(indexX * size.x, 1.0f - size.y - indexY * size.y);
        //改变索引
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);
    }

}
