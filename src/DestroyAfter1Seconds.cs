using UnityEngine;

/// <summary>
/// Lifetime can be changed by set_lifetime before it runs out.
/// </summary>
public class DestroyAfter1Seconds : MonoBehaviour {

	float timer;
	float LIFETIME = 1f;

	// Use this for initialization
	void Start () {
		timer = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		timer = timer + CustomTime.deltaTime;
		if(timer > LIFETIME){
			Destroy(gameObject);
		}
	}

	public void set_lifetime(float value){
		LIFETIME = value;
	}
}
