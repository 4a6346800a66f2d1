/*
 * Invert camera effect: it blits each frame through the inherited material and pushes mix every
 * frame to the same global "mix" that C_Frost writes.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Invert")]
public class C_Invert : ImageEffectBase
{
    public float mix;

    // Called by camera to apply image effect
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, material);
    }

    void Update()
    {
        Shader.SetGlobalFloat("mix", mix);
    }
}
