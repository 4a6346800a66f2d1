/*
 * Publishes the edge threshold as a global shader float in Awake and blits each camera frame
 * through the material.
 */
using UnityEngine;


[AddComponentMenu("Image Effects/PostFX/SobelEdge")]
[ExecuteInEditMode]
public class C_SobelEdge : ImageEffectBase
{
    public float threshold = 0.7f;


    void Awake()
    {
        Shader.SetGlobalFloat ("threshold", threshold);

    }
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit (source, destination, material);
    }
}
