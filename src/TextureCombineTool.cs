/*
 * Helpers for building a texture atlas. The CreateRect overloads compute pixel rectangles inside a
 * target texture. Flatten copies each source texture's pixels from its rect into the same rect of
 * a new ARGB32 texture without mipmaps. Rects use Unity texture coordinates, with y growing upward
 * from the bottom row.
 */
using UnityEngine;
using System.Collections.Generic;


public class TextureCombineTool
{
    #region 左上角 1，右上角 2，左下角 3、4，右下角 5，上部 6
    /// <summary>
    /// Region codes accepted by the three-argument CreateRect. BottomRight and unknown codes share
    /// the same default rectangle.
    /// </summary>
    public const int TopLeft = 1;
    public const int TopRight = 2;
    public const int BottomLeft1 = 3;
    public const int BottomLeft2 = 4;
    public const int BottomRight = 5;
    public const int Top = 6;
    #endregion

    /// <summary>
    /// Returns the band of the same height directly above top..bottom in y, wrapping to y 0 when it
    /// would pass maxHeight. Top 64, bottom 128 and maxHeight 256 give y 128..192. Top 192 and
    /// bottom 256 would reach 320, so the result becomes y 0..64.
    /// </summary>
    public static Rect CreateRect(int left, int top, int right, int bottom, int maxHeight)
    {
        int unitHeight = bottom - top;

        int one_top = top + unitHeight;

        int one_bottom = one_top + (bottom - top);
        if (one_bottom > maxHeight)
        {
            one_top = 0;
            one_bottom = bottom - top;
        }

        return Rect.MinMaxRect(left, one_top, right, one_bottom);

    }

    //! [CreateRect]
    /// <summary>
    /// 输出单张texture的rect
    /// </summary>
    /// <param name="rectType">An int that specifies the texture rect type <see cref="TopLeft"/>.</param>
    /// <param name="targetWidth">An int that specifies the target total width.</param>
    /// <param name="targetHeight">An int that specifies the target total height.</param>
    /// <returns>Returns an Rect that is texture's rect.</returns>
    public static Rect CreateRect(int rectType, int targetWidth, int targetHeight)
    {
        // The initial values are the bottom-right quarter. For a 256x256 target: TopLeft is x
        // 0..128, y 128..256; BottomLeft1 is y 64..128 and BottomLeft2 is y 0..64, both in the
        // left half; Top is the whole upper half; anything else is x 128..256, y 0..128. Odd sizes
        // round down through integer division.
        int right = targetWidth;
        int top = targetHeight / 2;
        int bootom = 0;
        int left = targetWidth / 2;

        switch (rectType)
        {
            case TopLeft:
                right = targetWidth / 2;
                top = targetHeight;
                bootom = targetHeight / 2;
                left = 0;
                break;
            case TopRight:
                right = targetWidth;
                top = targetHeight;
                bootom = targetHeight / 2;
                left = targetWidth / 2;
                break;
            case BottomLeft1:
                right = targetWidth / 2;
                top = targetHeight / 2;
                bootom = targetHeight / 4;
                left = 0;
                break;
            case BottomLeft2:
                right = targetWidth / 2;
                top = targetHeight / 4;
                bootom = 0;
                left = 0;
                break;
            case BottomRight:
                break;
            case Top:
                right = targetWidth;
                top = targetHeight;
                bootom = targetHeight / 2;
                left = 0;
                break;
            default:
                break;
        }
        return Rect.MinMaxRect(left, bootom, right, top);
    }
    //! [CreateRect]

    //! [Flatten]
    /// <summary>
    /// 拼接多张Texture
    /// </summary>
    /// <param name="width">An int that specifies the target Texture width.</param>
    /// <param name="height">An int that specifies the target Texture height.</param>
    /// <param name="texList">An list that  Texture list is combined.</param>
    /// <param name="rectList">The rect of each Texture in the list.</param>
    public static Texture2D Flatten(int width, int height, Texture2D[] texList, Rect[] rectList)
    {
        // Unequal array lengths return null before any texture is created. This overload does not
        // skip null entries in texList.
        if (texList.Length != rectList.Length)
        {
            return null;
        }

        Texture2D outputTex = new Texture2D(width, height, TextureFormat.ARGB32, false);
        
        for (int i = 0; i < texList.Length; i++)
        {
            Texture2D sourceTex = texList[i];
            Rect sourceRect = rectList[i];

            // Pixels are read from the source at the rect's own position, so each source must be
            // at least as large as its rect. Later entries overwrite earlier ones where rects
            // overlap.
            Color[] sourcePix = sourceTex.GetPixels((int)sourceRect.x, (int)sourceRect.y, (int)sourceRect.width, (int)sourceRect.height);
            outputTex.SetPixels((int)sourceRect.x, (int)sourceRect.y, (int)sourceRect.width, (int)sourceRect.height, sourcePix);
        }

        // Apply uploads the written pixels to the GPU before the texture is returned.
        outputTex.Apply();

        return outputTex;
    }

    public static Texture2D Flatten(int width, int height, List<Texture2D> texList, Rect[] rectList)
    {
        Texture2D outputTex = new Texture2D(width, height, TextureFormat.ARGB32, false);

        for (int i = 0; i < texList.Count; i++)
        {

            Texture2D sourceTex = texList[i];

            // Null textures are skipped and their area is left unwritten. rectList needs at least
            // as many entries as texList, and no length check is made here.
            if (null != sourceTex)
            {     
                Rect sourceRect = rectList[i];

                Color[] sourcePix = sourceTex.GetPixels((int)sourceRect.x, (int)sourceRect.y, (int)sourceRect.width, (int)sourceRect.height);
                outputTex.SetPixels((int)sourceRect.x, (int)sourceRect.y, (int)sourceRect.width, (int)sourceRect.height, sourcePix);
            }
        }

        outputTex.Apply();

        return outputTex;
    }
    //! [Flatten]
}
