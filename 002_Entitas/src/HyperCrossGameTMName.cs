/*
 * Component whose Start and Update hooks are empty, so it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using RensaVia.CrossPromotion;
using TMPro;

public class HyperCrossGameTMName : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
