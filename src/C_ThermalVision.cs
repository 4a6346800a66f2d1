/*
 * Draws each camera frame through the material's shader, in edit mode too.
 */
using UnityEngine;
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/ThermalVision")]
public class C_ThermalVision : ImageEffectBase
{
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit (source, destination, material);
    }
}
