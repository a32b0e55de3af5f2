/*
 * Grants a daily login bonus. Once CloudVariables is initialized, every frame compares today's day
 * of the year with the stored one; on any change it stores the new day, marks the bonus usable and
 * saves through GooglePlayServicesManager. Until then it logs a waiting message every five
 * seconds.
 */
using UnityEngine;

public class TimeKeeper : MonoBehaviour {
    GooglePlayServicesManager playServices;

    /// <summary>
    /// Starts at 5, so the first waiting message appears on the first frame.
    /// </summary>
    float waitTimer = 5.0f;
    float howLongToWait = 5.0f;

    void Start() {
        playServices = GameObject.Find("GameManager").GetComponent<GooglePlayServicesManager>();
    }

    void Update() {
        int daynum = System.DateTime.Now.DayOfYear;

        waitTimer += Time.deltaTime;

        if (CloudVariables.IS_DATA_INITIALIZED == 1) {
            if (daynum != CloudVariables.get_value(CloudVariables.DAYNUMBER_OF_LAST_LOGIN_BONUS)) {
                CloudVariables.set_value(CloudVariables.DAYNUMBER_OF_LAST_LOGIN_BONUS, daynum);
                CloudVariables.set_value(CloudVariables.LOGIN_BONUS_USABLE, 1);
                Debug.Log("TimeKeeper: Time limit reached, resetting login bonus!");
                playServices.SaveData();
            }
        }
        else {
            if (CloudVariables.IS_DATA_INITIALIZED == 0 && waitTimer >= 5.0f) {
                waitTimer = 0;
                Debug.Log("TimeKeeper: Data is not initialized yet, waiting " + howLongToWait + " seconds until retry");
            }
        }
    }
}
