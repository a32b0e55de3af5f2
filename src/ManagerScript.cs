using UnityEngine;

/// <summary>
/// Keeps one persistent manager per object name across scene loads, using the tags manager_junior
/// and manager_senior.
/// </summary>
public class ManagerScript : MonoBehaviour
{

    // Names are variable, otherwise duplication will not occur, therefore the object that contains this script
    // must be named the same thing, 

    private string name; // Set in start

    // Tags in use = manager, manager_junior, manager_senior
    // the idea is to prevent duplicate objects tagged as manager remaining on new scenes
    // thus creating unintended side-effects

    // SPECIAL: If name=NAMECHANGE do not look for new junior or better
    //          In the new scene it assigned its roll until destruction
    //          Used to preserve managers through level change

    private int number_of_juniors;
    private int number_of_seniors;

    public string NAME;

    private void Awake()
    {

        // Duplicates are matched by GameObject name, so copies meant to replace each other must
        // share the same name.
        name = gameObject.name;

        number_of_juniors = 0;
        number_of_seniors = 0;

        find_others();

        bool survive = false;

        // A senior keeps itself, removes other same-named seniors and juniors, and persists.
        if (transform.tag == "manager_senior") // In a level and doing its designed job
        {
            // Keep the single senior managing the level and destroy other seniors
            if (number_of_seniors > 1) { destroy_other_seniors(); }

            // Destroy all juniors
            destroy_other_juniors();

            // Senior manager found, safe to suicide
            survive = true;

        }
        else if (transform.tag == "manager_junior") // Not ready to do a job
        {
            // Found a better manager, therefore self-destruct
            if (number_of_seniors > 0) 
            { 
                Destroy(gameObject);
            }
            else // Otherwise become a manger
            {
                // Destroy any other juniors 
                destroy_other_juniors();

                // Change the tag to senior
                transform.tag = "manager_senior";

                survive = true;
            }

        }
        else // No manager duties, destroy
        {
            // Objects with neither manager tag are always destroyed here.
            Destroy(gameObject);
        }


        // CHECK, survive must be true if had wanted to survive
        if (survive)
        {
            // Do not destroy the object when changing scene
            DontDestroyOnLoad(gameObject);
        }

    }

    private void find_others()
    {

        // Find juiors
        GameObject[] original_juniors = GameObject.FindGameObjectsWithTag("manager_junior");

        // Find seniors
        GameObject[] original_seniors = GameObject.FindGameObjectsWithTag("manager_senior");

        for (int i = 0; i < original_juniors.Length; i++)
        {
            // The object itself is included in these counts, so a lone senior counts as one.
            if (original_juniors[i].name == name) { number_of_juniors++; }
        }

        for (int i = 0; i < original_seniors.Length; i++)
        {
            if (original_seniors[i].name == name) { number_of_seniors++; }
        }

    }

    private void destroy_other_juniors()
    {

        // Destroy other juniors
        // Find juiors
        GameObject[] original_juniors = GameObject.FindGameObjectsWithTag("manager_junior");
        for (int i = 0; i < original_juniors.Length; i++)
        {
            if (original_juniors[i].name == name && original_juniors[i] != gameObject) { Destroy(original_juniors[i]); }
        }

    }

    private void destroy_other_seniors()
    {

        // Destroy other seniors
        // Find juiors
        GameObject[] original_seniors = GameObject.FindGameObjectsWithTag("manager_senior");
        for (int i = 0; i < original_seniors.Length; i++)
        {
            if (original_seniors[i].name == name && original_seniors[i] != gameObject) 
            { 
                // Change tag to keep the code flow same in original managers
                original_seniors[i].tag = "manager_junior";
                Destroy(original_seniors[i]); 
            }
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
