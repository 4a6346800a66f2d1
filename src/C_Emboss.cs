/*
 * Copies each camera frame into the destination through the material's shader with Graphics.Blit.
 */
using UnityEngine;
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Emboss")]
public class C_Emboss :ImageEffectBase
{

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit (source, destination, material);
    }
}
