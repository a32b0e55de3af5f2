/*
 * On start, unlocks levels for this object, then stages, through LevelUnlocker.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {

	void Start () {
        LevelUnlocker.UnlockLevels(gameObject);
        LevelUnlocker.UnlockStages();
	}
}
