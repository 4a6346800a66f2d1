/*
 * Passes each rendered frame through the inherited effect material, and every Update copies mix
 * into the global shader float of that name.
 */
using UnityEngine;
#pragma warning disable 1591

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Dream")]
public class C_Dream : ImageEffectBase {
	public float mix;	
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		Graphics.Blit (source, destination, material);
	}
	
	private void Update() {
		Shader.SetGlobalFloat( "mix", mix );
	}
	
}
