/*
 * Sets global shader floats for wave speed and amplitude once in Awake, then blits each camera
 * frame through the material's shader.
 */
using UnityEngine;
[AddComponentMenu("Image Effects/ScreenWaves")]
[ExecuteInEditMode]
public class C_ScreenWaves : ImageEffectBase
{
    public float speed = 20.0f;
    public float amplitude = 0.05f;

    void Awake()
    {
        Shader.SetGlobalFloat ("speed", speed);
        Shader.SetGlobalFloat ("amplitude", amplitude);
    }
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit (source, destination, material);
    }
}
