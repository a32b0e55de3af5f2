/*
 * Covers the six card fan slots with blocker objects during level 1, stage 0. instantiateBois
 * disables the skip and go buttons, creates one blocker per slot found by name, parents it to that
 * slot and at once deactivates the first blocker. Update then keeps each blocker at its slot's
 * position. disableBlockerBoi and activateBlockerBoi toggle single blockers, and activateGoButton
 * re-enables the go button only.
 */
using UnityEngine;
using UnityEngine.UI;

public class RayCastTutorialBlocker : MonoBehaviour
{
    [SerializeField] private GameObject Blockerboi;
    private GameObject[] cardFanSlot = new GameObject[6];
    public GameObject[] blockerbois = new GameObject[6];
    [SerializeField] private GameObject skipButton;
    [SerializeField] private GameObject goButton;
    private PlayerInfo playerInfo;
    private int instantiated = 0;
    private static int skipThis = 0;

    void Start()
    {
        GameObject gm = GameObject.Find("GameManager");
        if (gm != null)
        {
            playerInfo = gm.GetComponent<PlayerInfo>();
        }
    }

    public void instantiateBois()
    {
        // Both buttons are disabled on every call, even outside that stage, where no blockers are
        // created.
        skipButton.GetComponent<Button>().enabled = false;
        goButton.GetComponent<Button>().enabled = false;
        if (playerInfo.getCurrentLevel() == 1 && playerInfo.getCurrentStage() == 0)
        {
            for (int i = 0; i < cardFanSlot.Length; i++)
            {
                string slotName = "3d_cardfan_" + i;
                cardFanSlot[i] = GameObject.Find(slotName);
                blockerbois[i] = Instantiate(Blockerboi);
                blockerbois[i].transform.SetParent(cardFanSlot[i].transform);
            }

            // Marks the blockers as created, so Update may index them.
            instantiated = 1;
            disableBlockerBoi(0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (instantiated == 1 && playerInfo.getCurrentLevel() == 1 && playerInfo.getCurrentStage() == 0)
        {
            for (int i = 0; i < cardFanSlot.Length; i++)
            {
                    blockerbois[i].transform.position = cardFanSlot[i].transform.position;
            }
        }
    }

    public void disableBlockerBoi(int index)
    {

        blockerbois[index].SetActive(false);

    }
    public void activateBlockerBoi(int index)
    {

        blockerbois[index].SetActive(true);
    }

    public void activateGoButton()
    {
        goButton.GetComponent<Button>().enabled = true;
    }


}
