/*
 * Holds the toy for one collection slot and whether it may be opened. A click opens the
 * PopupCollectionItem popup with that toy only while the slot is viewable.
 */
using UnityEngine;

public class CollectionItemController : MonoBehaviour
{
    private Toy toy;

    [SerializeField]
    private GameObject coinsIndicator;

    [SerializeField]
    private Animator animator;

    private bool viewable;

    public void CheckIfHasCoinsAvailable()
    {
        
    }

    public void OnCollectionItemClick()
    {
        if(viewable)
        {
            GameObject popup = Singleton<PopupManager>.Instance.GetPopup("PopupCollectionItem");

            if (popup != null)
            {
                popup.GetComponent<PopupCollectionItem>().Show(toy);
            }
            
        }
    }

    public void SetToy(Toy toy,bool viewable)
    {
        this.toy = toy;
        this.viewable = viewable;
        CheckIfHasCoinsAvailable();
    }

    /// <summary>
    /// Lets a slot be revealed later without reassigning its toy, as the collection grid does for
    /// owned toys.
    /// </summary>
    public void SetViewable(bool viewable)
    {
        this.viewable = viewable;
    }
}
