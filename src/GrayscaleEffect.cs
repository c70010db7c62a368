/*
 * Grayscale camera effect that, on each render, passes textureRamp and rampOffset to the shader as
 * _RampTex and _RampOffset, then blits the frame through the material.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu ("Image Effects/Grayscale")]
public class GrayscaleEffect : ImageEffectBase {
    
    public Texture textureRamp;
    public float rampOffset;
    
    // Called by camera to apply image effect
    void OnRenderImage (RenderTexture source, RenderTexture destination) {
        material.SetTexture ("_RampTex", textureRamp);
        material.SetFloat ("_RampOffset", rampOffset);
        Graphics.Blit (source, destination, material);
    }
}
