/*
 * Base for the camera image effects. Start disables the component when the platform lacks
 * image-effect support or the shader is missing or unsupported. material builds one Material from
 * shader on first use, and OnDisable destroys it.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
[AddComponentMenu ("")]
public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	private Material m_Material;

	protected virtual void Start ()
	{
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}

		if (!shader || !shader.isSupported)
			enabled = false;
	}

	protected Material material {
		get {
			if (m_Material == null) {
				m_Material = new Material (shader);
				// HideAndDontSave keeps this runtime material out of the hierarchy and out of
				// saved scenes.
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}
	
	protected virtual void OnDisable() {
		if( m_Material ) {
			DestroyImmediate( m_Material );
		}
	}
}
