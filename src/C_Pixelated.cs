/*
 * Feeds the cell width and height to all shaders as global floats, re-sent each frame in Update so
 * inspector edits take effect, and blits each camera frame through the material.
 */
using UnityEngine;


[AddComponentMenu("Image Effects/PostFX/Pixelated")]
[ExecuteInEditMode]
public class C_Pixelated : ImageEffectBase
{

    public float pixWidth = 15;
    public float pixHeight = 15;

    /// <summary>
    /// Points to the instance whose Awake ran last.
    /// </summary>
    public static C_Pixelated m_Instance
    {
        get;
        private set;
    }



    void Awake()
    {
        Shader.SetGlobalFloat ("pixWidth", pixWidth);
        Shader.SetGlobalFloat ("pixHeight", pixHeight);
        m_Instance = this;
    }
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit (source, destination, material);
    }
    void Update()
    {
        Shader.SetGlobalFloat ("pixWidth", pixWidth);
        Shader.SetGlobalFloat ("pixHeight", pixHeight);
    }
}
