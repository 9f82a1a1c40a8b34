/*
 * At start, puts this object's particle renderer on the "Particles" sorting layer.
 */
using UnityEngine;

public class ParticleCamera : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		ParticleSystemRenderer renderer = GetComponent<ParticleSystemRenderer>();
        renderer.sortingLayerName = "Particles";
	}
}
