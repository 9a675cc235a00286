/*
 * Awake copies the assigned mission into the static missionData.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {
	public static MissionData missionData;
	public MissionData mission;

	void Awake () {
		missionData = mission;
	}
}
