/*
 * Passes each rendered camera frame through the inherited effect material, with no parameters of
 * its own.
 */
using UnityEngine;
#pragma warning disable 1591

[AddComponentMenu("Image Effects/EdgeDetect")]
[ExecuteInEditMode]
public class C_EdgeDetect : ImageEffectBase {
	
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		Graphics.Blit (source, destination, material);
	}
	
}
