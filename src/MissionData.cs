/*
 * Serializable mission settings: its type, a target name and an index.
 */
using System;

[Serializable]
public class MissionData {
	public enum MISSION_TYPE { DESTROY_TARGET, DEFENSE }

	public MISSION_TYPE currentMissionType;
	public string targetName;
	public int missionIndex;
}
