/*
 * Makes the attached trail transparent by setting its material's _TintColor and main color to
 * white with zero alpha.
 */
using UnityEngine;

public class TrailRendererController : MonoBehaviour{
	private TrailRenderer trailRenderer;
	void Awake(){
		trailRenderer = GetComponent<TrailRenderer>();
	}

	public void FadeAndDestroy(){
		trailRenderer.material.SetColor("_TintColor", new Color(1f,1f,1f,0f));
		trailRenderer.material.color = new Color(1f,1f,1f,0f);
	}
}
