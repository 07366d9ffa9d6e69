/*
 * Fills its item slots with the cached games on enable and again whenever a new list is
 * downloaded, pairing items[i] with games[i].
 */
using RensaVia.CrossPromotion;
using UnityEngine;

public class HyperCrossList : MonoBehaviour
{
    public HyperCrossGameObject[] items;

    public void Awake()
    {
        CrossPromotionState.SuccessGamesEvent += HandleGames;
    }

    private void OnEnable()
    {
        HandleGames(CrossPromotionState.games);
    }

    private void HandleGames(HyperGame[] games)
    {
        if(games == null)
            return;

        // Stops at the shorter array; extra items keep their previous game.
        for (int i = 0; i < items.Length && i < games.Length; i++)
        {
            items[i].game = games[i];
        }
    }
}
