 
using UnityEngine;
 
/// <summary>
/// printtaatekstia only logs. somederivedclass does not override it, so calls on it log the base
/// text.
/// </summary>
public class somebaseclass : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    void Update()
    {
    }

    public virtual void printtaatekstia()
    {
        Debug.Log("BASE printtaus.");
    }
}

public class somederivedclass : somebaseclass
{
}
