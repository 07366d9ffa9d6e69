/*
 * Unity calls Start once before the first Update, then Update every frame; both bodies are empty.
 */
using UnityEngine;

[System.Serializable]
public class Config : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
    }
}
