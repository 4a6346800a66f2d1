// Stand-in for Unity's standard-asset image-effect base classes (not their code).
using UnityEngine;

/// <summary>
/// Gives the effects the material that they blit through, made from the shader set in the scene.
/// </summary>
public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material m_Material;

	protected Material material
	{
		get
		{
			if(m_Material == null)
				m_Material = new Material(shader);
			return m_Material;
		}
	}
}

public class NoiseEffect : MonoBehaviour
{
	public float grainIntensityMax;
}
