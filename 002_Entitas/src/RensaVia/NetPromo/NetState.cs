/*
 * Holds the data classes for the promo-code reply and a static dispatcher. HyperNetActions passes
 * the raw reply or error here, and the dispatcher logs it, parses it and raises the matching event
 * for HyperNetInputField.
 */
using UnityEngine;
using UnityEngine.Analytics;

namespace RensaVia.NetPromo {
    [System.Serializable]
    public class Reward {
        public string slug;
        public string game;
        public string token;
        public string status;
        public string created;
        public string reply;
        public RewardBundle[] bundles;
    }

    [System.Serializable]
    public class RewardBundle {
        public string reward_type;
        public int quantity;
    }

    public static class NetState
    {
        public delegate void RewardSuccessEvent(Reward netReward);
        public static event RewardSuccessEvent SuccesfullPromoEvent;

        public delegate void RewardFailedEvent(string response);
        public static event RewardFailedEvent FailedPromoEvent;

        public const string URL = "https://promo.example/api/claimV2/";

        public static void SuccesfullCall(string response)
        {

            Debug.Log(string.Format("WWW Succes: {0}", response));

            // JsonUtility fills only fields whose names match the JSON keys; the others keep their
            // defaults.
            Reward netReward = JsonUtility.FromJson<Reward>(response);

            // With no subscribers, the parsed reward is dropped.
            if(SuccesfullPromoEvent != null) {
                SuccesfullPromoEvent(netReward);
            }
        }
        
        public static void FailedCall(string error) {
            Debug.Log(string.Format("WWW Error: {0}", error));
            if(FailedPromoEvent != null) {
                FailedPromoEvent(error);
            }
        }

        public static string SlugKey(string s) {
            // Only the space character is removed, not tabs or other whitespace; for example,
            // "Spring Code" becomes "springcode".
            s = s.ToLower();
            s = s.Replace(" ", string.Empty);
            return s;
        }
    }
}
