using UnityEngine;

public class LockYValues : MonoBehaviour {

    public float yValue = 3.94f;

	// Update is called once per frame
	void Update () {

        if(transform.position.y != yValue)
        {
            transform.position = new Vector3(transform.position.x, yValue, transform.position.z);
        }

	}
}
