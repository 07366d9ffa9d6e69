/*
 * Waits one frame at a time until InitializationManager is ready, then passes the serialized Grid
 * transform to NotifyIndicatorManager.Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotifyIndicatorController : MonoBehaviour
{
    [SerializeField] Transform Grid;

    private IEnumerator Start()
    {
        while (!InitializationManager.Instance.IsReady())
        {
            yield return null;
        }

        NotifyIndicatorManager.Instance.Init(Grid);
    }
}
