/*
 * Lets the player type a promo code into a TextMeshPro field, sends it through HyperNetActions,
 * and writes the server's reply or a failure marker back into the same field. One fixed input is
 * treated as a cheat: it is only logged to analytics.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Analytics;
using RensaVia.NetPromo;
using System.Collections.Generic;

/// <summary>
/// Serializable so that the secretKeys array can be edited in the inspector.
/// </summary>
[System.Serializable]
public class SecretPassword {
   public string secret;
   public int roomID;
   public int secretID;
   public int[] itemIDs;
   public string answer;
}

[RequireComponent (typeof(TMP_InputField))]
public class HyperNetInputField : MonoBehaviour
{
    public SecretPassword[] secretKeys;

    private TMP_InputField _inputField;
    public TMP_InputField inputField
    {
        get
        {
            if (_inputField == null)
            {
                _inputField = GetComponent<TMP_InputField>();
            }
            return _inputField;
        }
    }

    private void Awake()
    {
        // Static events outlive this object, so OnDestroy removes these handlers.
        NetState.SuccesfullPromoEvent += OnRewardSuccess;
        NetState.FailedPromoEvent += OnRewardFailed;
    }

    private void OnDestroy()
    {
        NetState.SuccesfullPromoEvent -= OnRewardSuccess;
        NetState.FailedPromoEvent -= OnRewardFailed;
    }

    private void OnEnable()
    {
        // Cleared on every enable so an old reply is not shown again.
        inputField.text = string.Empty;
    }

    private bool IsCheat()
    {
        // Exact, case-sensitive match.
        if (inputField.text == "GimmeALLNoW")
            return true;

        return false;
    }

    public void CallPromoCode()
    {
        // Silently ignored when no HyperNetActions exists.
        if (HyperNetActions.instance == null) 
            return;

        if (IsCheat())
        {
            string eventName = "Cheater";
            Dictionary<string, object> dictparameters = new Dictionary<string, object>();
            dictparameters.Add("Code", inputField.text);
            Analytics.CustomEvent(eventName, dictparameters);

            inputField.text = "Cheater cheater!";
        }
        else
        {
            HyperNetActions.instance.CallPromoCode(inputField.text);
        }
    }

    private void OnRewardSuccess(RensaVia.NetPromo.Reward reward)
    {
        for (int i = 0; i < reward.bundles.Length; i++)
        {
            // reward_type is upper-cased first, so "coins" from the server matches the COINS name.
            if (reward.bundles[i].reward_type.ToUpper() == eRewardType.COINS.ToString())
            {
                continue;
            }
        }

        // The server's reply text replaces the typed code.
        inputField.text = reward.reply; 
    }

    private void OnRewardFailed(string data)
    {
        inputField.text = "u.u";
    }
}
