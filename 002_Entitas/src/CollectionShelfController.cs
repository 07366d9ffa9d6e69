/*
 * Switches a shelf between its normal and completed containers, with an extra checklist mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectionShelfController : MonoBehaviour
{
    [SerializeField]
    private GameObject normalContainer;
    [SerializeField]
    private GameObject awesomeContainer;

    [SerializeField]
    private GameObject checklistContainer;
    [SerializeField]
    private GameObject checklistAwesomeContainer;
    [SerializeField]
    private GameObject checklistNormalContainer;

    public void SetupDisplay(bool isCollectionCompleted, bool isChecklistShelf=false, bool isChecklistCollectionComplete=false)
    {
        // On a checklist shelf, completion comes only from isChecklistCollectionComplete and
        // isCollectionCompleted is ignored. For example, (false, true, true) shows the checklist
        // and both awesome containers.
        if (isChecklistShelf)
        {
            // The checklist containers are optional and null-checked, while normalContainer and
            // awesomeContainer must be assigned.
            if (checklistContainer != null)
            {
                checklistContainer.SetActive(isChecklistShelf);
            }
            if (checklistNormalContainer != null) {
                checklistNormalContainer.SetActive(!isChecklistCollectionComplete);
            }
            if (checklistAwesomeContainer != null) {
                checklistAwesomeContainer.SetActive(isChecklistCollectionComplete);
            }

            normalContainer.SetActive(!isChecklistCollectionComplete);
            awesomeContainer.SetActive(isChecklistCollectionComplete);

        }
        else
        { 
            // Outside checklist mode the checklist root is hidden.
            normalContainer.SetActive(!isCollectionCompleted);
            awesomeContainer.SetActive(isCollectionCompleted);

            if (checklistContainer != null)
            {
                checklistContainer.SetActive(isChecklistShelf);
            }
        }
    }

}
