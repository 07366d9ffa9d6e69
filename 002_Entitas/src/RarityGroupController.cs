/*
 * Shows a rarity as a number of active star objects.
 */
using UnityEngine;
using TMPro;

public class RarityGroupController : MonoBehaviour
{
    [SerializeField] Transform stars = null;

    /// <summary>
    /// COMMON, RARE, EPIC and LEGENDARY map to 1 to 4 stars; any other string leaves the stars as
    /// they are.
    /// </summary>
    public void SetStars(string rarity)
    {
        switch (rarity)
        {
            case "COMMON":
                OnOffStars(1);
                break;
            case "RARE":
                OnOffStars(2);
                break;
            case "EPIC":
                OnOffStars(3);
                break;
            case "LEGENDARY":
                OnOffStars(4);
                break;
        }
    }

    /// <summary>
    /// Enables the first amount children in order and disables the rest: RARE with four stars
    /// leaves two on and two off.
    /// </summary>
    void OnOffStars(int amount)
    {
        int i = 0;
        foreach (Transform star in stars)
        {
            i++;
            if (i <= amount)
            {
                star.gameObject.SetActive(true);
            }
            else
            {
                star.gameObject.SetActive(false);
            }
        }
    }
}
