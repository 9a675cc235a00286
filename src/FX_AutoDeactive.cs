/*
 * Plays the particle system on every enable, plus an explosion sound if flagged, then returns the
 * object to SmartPool after timeAlive seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FX_AutoDeactive : MonoBehaviour {
	public float timeAlive = 0.2f;
	public bool explosionSound;

	void OnEnable() {
		GetComponent<ParticleSystem>().Play();
		if (explosionSound) {
			AudioManager.Instance.PlayExplosionBomb();
		}
		StartCoroutine(DeactiveByTime(timeAlive));
	}

	IEnumerator DeactiveByTime(float time) {
		yield return new WaitForSeconds(timeAlive);
		SmartPool.Despawn(gameObject);
	}
}
