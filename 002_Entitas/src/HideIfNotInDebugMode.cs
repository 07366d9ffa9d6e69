using UnityEngine;

public class HideIfNotInDebugMode : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        gameObject.SetActive(false);
    }

}
