/*
 * Frost camera effect that blits each rendered frame through the inherited material, supplying a
 * noise texture and two floats as global shader values.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Frost")]
public class C_Frost : ImageEffectBase
{
    public Texture noiseMap;
    public float frequenzy = 1;
    public float mix = 1;

    void Awake()
    {
        // The texture is pushed only here, so a later change to noiseMap is not picked up.
        Shader.SetGlobalTexture("_NoiseMap", noiseMap);
        Shader.SetGlobalFloat("frequenzy", frequenzy);
        Shader.SetGlobalFloat("mix", mix);
    }
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, material);
    }

    private void Update()
    {
        // Re-sent every frame so inspector edits to mix and frequenzy take effect at once.
        Shader.SetGlobalFloat("mix", mix);
        Shader.SetGlobalFloat("frequenzy", frequenzy);
    }
}
