/*
 * Shows a timed floating message for the mascot by creating an Entitas entity, and sets the
 * talking flag for the message's lifetime.
 */
using System.Collections;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class ClawbertTalkController : MonoBehaviour
{
    [HideInInspector]
    public bool isClawbertTalking;

    public void ClawbertSpeak(string whatToSay, float lifeTime)
    {
        Contexts.sharedInstance.game.CreateEntity()
                        .AddPrefabName("UI/FloatingMessage")
                        .IsCanvasElement(true)
                        .AddText(whatToSay)
                        .AddLifeTime(lifeTime)
                        .AddTargetEntityId(Contexts.sharedInstance.game.playerEntity.entityId.value);
        // Each call starts its own timer, so if calls overlap, the first timer to expire clears
        // the flag even while a later message is still alive.
        isClawbertTalking = true;
        StartCoroutine(WaitForLifeTime(lifeTime));
    }

    IEnumerator WaitForLifeTime(float lifeTime)
    {
        yield return new WaitForSeconds(lifeTime);
        isClawbertTalking = false;
    }
}
