/*
 * Blits each camera frame into the destination through the material's shader.
 */
using UnityEngine;
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Wiggle")]
public class C_Wiggle :ImageEffectBase
{

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit (source, destination, material);
    }
}
