/*
 * Holds a single static Text reference shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageNumberController : MonoBehaviour {

    private static Text popup;
}
