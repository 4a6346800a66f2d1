/*
 * Passes each camera frame through the material's shader, also in edit mode.
 */
using UnityEngine;
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/NightVision")]
public class C_NightVision :ImageEffectBase
{
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit (source, destination, material);
    }
}
