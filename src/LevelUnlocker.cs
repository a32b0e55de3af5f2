/*
 * Static helpers for saved progress in CloudVariables. They record a level's best star count and
 * grey out and disable buttons for locked stages and levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlocker : MonoBehaviour {

    private GooglePlayServicesManager playServices;
	
    /// <summary>
    /// The stored stars only rise: an equal or lower score is logged and not saved.
    /// </summary>
    public static void LevelBeat(int stageNumber, int levelNumber, int stars){

	    if (CloudVariables.get_level_stars (stageNumber, levelNumber) < stars) {
		    Debug.Log("LevelUnlocker: stage " + stageNumber + " level " + levelNumber + " had " + CloudVariables.get_level_stars(stageNumber, levelNumber) + " stars. now it has " + stars + "!");
		    CloudVariables.set_level_stars (stageNumber, levelNumber, stars);
	    } else {
		    Debug.Log("LevelUnlocker: stage " + stageNumber + " level " + levelNumber + " had " + CloudVariables.get_level_stars(stageNumber, levelNumber) + " stars. " + stars + " is lower than this!");
	    }
    }


    /// <summary>
    /// Stage1 unlocks when level 10 of stage 0 has at least one star, and Stage2 when level 20 of
    /// stage 1 does. Locked stages get a grey first child image and a disabled Button.
    /// </summary>
    public static void UnlockStages()
	{
		GameObject stage1 = GameObject.Find("Stage1");
		GameObject stage2 = GameObject.Find("Stage2");

		Debug.Log(stage1);
		Debug.Log("let's unlock shit yo");

        // unlock stage 1
		if(CloudVariables.get_level_stars(0, 10) >= 1)
		{
			
			Debug.Log("let's unlock stage 1");

			stage1.transform.GetChild (0).GetComponent<Image> ().color = new Color(1.0f,1.0f,1.0f);
		}
		else
		{
			stage1.transform.GetChild (0).GetComponent<Image> ().color = new Color(0.4f,0.4f,0.4f);
			stage1.transform.GetComponent<Button> ().enabled = false;
		}

		if(CloudVariables.get_level_stars(1, 20) >= 1)
		{
			Debug.Log("let's unlock stage 2");

			stage2.transform.GetChild (0).GetComponent<Image> ().color = new Color(1.0f,1.0f,1.0f);
		}
		else
			{
				stage2.transform.GetChild (0).GetComponent<Image> ().color = new Color(0.4f,0.4f,0.4f);
				stage2.transform.GetComponent<Button> ().enabled = false;
			}
	}

    public static bool UnlockLevels(GameObject stage)
    {
        int levelsUnlocked = 0;

        Debug.Log("LevelUnlocker: Checking save data for unlocked levels for stage: " + stage.name);

        // The name must begin with "Stage " and is then followed by the number.
        if (stage.name.Substring(0, 6) != "Stage ")
        {
            Debug.Log("UnlockLevels: ERROR! invalid stage name!");
            return false;
        }

        int stageNumber = -1;
        // Total length tells the digit count: 14 means one digit at index 6 and 15 means two
        // digits. For example, a 15-character name with "12" at indices 6 and 7 gives (1*10)+2 =
        // 12.
        if (stage.name.Length == 14)
        {
            stageNumber = stage.name[6] - '0';
        }
        else if (stage.name.Length == 15)
        {
            // This loads double-digit stage levels
            stageNumber = ((stage.name[6] - '0') * 10) + (stage.name[7] - '0');
        }

        // 0 index
        if (stageNumber < 0 || stageNumber > 49)
        {
            // Any other length leaves stageNumber at -1, so it is rejected here too.
            Debug.Log("UnlockLevels: ERROR! invalid stage number=" + stageNumber + "!");
            return false;
        }

        // The passed-level count is used as a child index, so children are expected to be in level
        // order.
        levelsUnlocked = CloudVariables.get_levels_passed(stageNumber);

        Debug.Log("LevelsUnlocked: " + levelsUnlocked);

        // Children below the passed count are left as they are; if the count reaches childCount,
        // nothing changes.
        for (int i = levelsUnlocked; i < stage.transform.childCount; i++)
        {
            // Exactly one child, the first one not yet passed, is marked next and keeps its button
            // enabled.
            if (i == levelsUnlocked)
            {
                // set next level
                stage.transform.GetChild(i).GetComponent<MapPointNumber>().setNext();

            }
            else
            {
                // set all other levels as locked!
                stage.transform.GetChild(i).GetComponent<MapPointNumber>().setLocked();
                stage.transform.GetChild(i).GetComponent<Button>().enabled = false;
            }
        }

        return true;
    }
}
