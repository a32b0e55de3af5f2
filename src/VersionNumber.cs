/*
 * On start, writes the application version into the VersionNumber text.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionNumber : MonoBehaviour {

	void Start () {
        GameObject.Find("VersionNumber").GetComponent<Text>().text = "Ver: " + Application.version;
	}
}
