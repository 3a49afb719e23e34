/*
 * Passes each rendered camera frame through the base class's material, also while in edit mode.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/Color Adjustments/Sepia Tone"), ExecuteInEditMode]
public class SepiaToneEffect : ImageEffectBase
{
	private void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		Graphics.Blit(source, destination, this.material);
	}
}
