/*
 * Holds references to two containers, but its Start does nothing with them.
 */
using UnityEngine;

public class GooglePlayServicesGameObjectToggle : MonoBehaviour
{
    [SerializeField] private GameObject availableContainer;
    [SerializeField] private GameObject unavailableContainer;

    void Start()
    {
    }
    
}
