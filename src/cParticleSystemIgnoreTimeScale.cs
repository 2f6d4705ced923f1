/*
 * Advances its ParticleSystem by hand using real time elapsed since the last frame, so it keeps
 * animating when Time.timeScale is slowed or zero.
 */
using UnityEngine;

public class cParticleSystemIgnoreTimeScale : MonoBehaviour {

    private ParticleSystem particle;
    private double lastTime;

	void Awake () {
        particle = GetComponent<ParticleSystem>();
	}

    void Start()
    {
        lastTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float delta = (Time.realtimeSinceStartup - (float)lastTime);
        particle.Simulate(delta, true, false);
        lastTime = Time.realtimeSinceStartup;
    }


}
