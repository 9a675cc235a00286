/*
 * Awake copies the assigned tommy transform into the static _tommy.
 */
using UnityEngine;

public class Scripts : MonoBehaviour {
	public static Transform _tommy;
	public Transform tommy;

	void Awake () {
		_tommy = tommy;
	}
}
