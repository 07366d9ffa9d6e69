/*
 * Static cache shared by the game-list views. SuccesfullCall stores the raw JSON and the time in
 * PlayerPrefs, parses the list and raises SuccessGamesEvent. The games getter rebuilds the list
 * from PlayerPrefs on demand. A list more than one day old reads as null, which HyperCrossActions
 * takes as the cue to download again.
 */
using UnityEngine;
using System;
using System.Globalization;

namespace RensaVia.CrossPromotion
{
    public static class CrossPromotionState
    {
        /// <summary>
        /// Minute precision with invariant culture, so the stored time reads back the same under
        /// any device locale.
        /// </summary>
        public const string DATE_FORMAT = "yyyy-MM-dd HH:mm";
        public const string URL = "https://promo.example/api/game/";
        public const string LAST_UPDATED_KEY = "HYPER_CROSS_PROMOTION_LAST_UPDATED";
        public const string JSON_STRING_KEY = "HYPER_CROSS_PROMOTION_JSON_STRING";

        private static DateTime? _lasUpdated;

        public static DateTime? lastUpdated
        {
            get
            {
                // Loaded from PlayerPrefs only once; later reads use the in-memory value.
                if (!_lasUpdated.HasValue && PlayerPrefs.HasKey(LAST_UPDATED_KEY))
                    _lasUpdated = DateTime.ParseExact(PlayerPrefs.GetString(LAST_UPDATED_KEY), DATE_FORMAT,
                        CultureInfo.InvariantCulture);

                return _lasUpdated;
            }
            set
            {
                _lasUpdated = value;

                // Assigning null clears only the in-memory value; the stored string stays.
                if (!_lasUpdated.HasValue)
                    return;

                PlayerPrefs.SetString(LAST_UPDATED_KEY, lastUpdated.Value.ToString(DATE_FORMAT,
                    CultureInfo.InvariantCulture));
            }
        }

        public delegate void CrossPromotionSuccessEvent(HyperGame[] games_list);
        public static event CrossPromotionSuccessEvent SuccessGamesEvent;

        public delegate void CrossPromotionFailedEvent(string response);
        public static event CrossPromotionFailedEvent FailedGameEvent;

        public static HyperGame[] games
        {
            get
            {
                if (lastUpdated == null)
                    return null;

                DateTime lastUpdatedParsed = (DateTime) lastUpdated;
                // Example: an update 25 hours ago is 1.04 days old, so null is returned even if
                // _games is loaded.
                if ( (System.DateTime.Now - lastUpdatedParsed).TotalDays > 1 ) {
                    return null;
                }

                if ( _games == null && PlayerPrefs.HasKey ( JSON_STRING_KEY ) )
                    _games = JsonUtility.FromJson<HyperGames>(PlayerPrefs.GetString(JSON_STRING_KEY)).games;

                return _games;
            }

            set
            {
                _games = value;
            }
        }

        private static HyperGame[] _games;


        public static void SuccesfullCall(string response)
        {
            // The raw reply and time are stored before parsing, so a reply without games still
            // counts as fresh but leaves _games and listeners untouched.
            PlayerPrefs.SetString(JSON_STRING_KEY, response);
            lastUpdated = DateTime.Now;

            HyperGames hyperGames = JsonUtility.FromJson<HyperGames>(response);

            if (hyperGames.games == null)
                return;

            games = hyperGames.games;

            if (SuccessGamesEvent != null) {
                SuccessGamesEvent(games);
            }
        }
        
        public static void FailedCall(string error) {
            if(FailedGameEvent != null) {
                FailedGameEvent(error);
            }
        }
    }
}
