/*
 * Sends a promo code to the reward server as a form POST and passes the reply to NetState, which
 * parses it and raises success or failure events.
 */
using UnityEngine;
using System.Collections;
using RensaVia.NetPromo;

public class HyperNetActions : MonoBehaviour
{
    public static HyperNetActions instance;

    void Awake()
    {
        // The first instance wins; HyperNetInputField does nothing while this is null.
        if(instance == null)
        {
            instance = this;
        }
    }

    public void CallPromoCode(string promoCode)
    {
        if (string.IsNullOrEmpty(promoCode)) return;

        StartCoroutine(CallPromoCodeRutine(promoCode));
    }

    IEnumerator CallPromoCodeRutine(string key, string uuid = "")
    {
        // Lower-cases the code and strips spaces, so "Spring Code" is sent as "springcode".
        key = NetState.SlugKey(key);
        // The device identifier is used, since CallPromoCode passes no uuid.
        uuid = string.IsNullOrEmpty(uuid) ? SystemInfo.deviceUniqueIdentifier : uuid;
        
        WWWForm form = new WWWForm();

        form.AddField("uuid", uuid);
        form.AddField("reward", key);

        Debug.Log(uuid);
        Debug.Log(key);
        Debug.Log(form);
        Debug.Log(NetState.URL);


        WWW www = new WWW(NetState.URL, form);
        yield return www;
        
        if (!string.IsNullOrEmpty(www.error))
        {
            NetState.FailedCall(www.error);
        }
        else
        {
            NetState.SuccesfullCall(www.text);
        }
    }
}
