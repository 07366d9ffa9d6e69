/*
 * Shows the toy collection for one machine inside a popup. The machine's toys are split into pages
 * of rows × toysPerRow, followed by extra checklist pages, and each page gets one instantiated
 * page button. Init(string) resolves the machine and then either just refreshes the owned/total
 * counter or, for a different machine, calls Init(int, int), which rebuilds the page buttons,
 * loads the machine's shelf and shows the current page. Taps, swipes and ShowPageToys all share
 * currentPage, machineId and pageButtonControllers, where list index equals page number minus one.
 * Toggling visibility notifies an optional callback and then either refreshes the counter or
 * releases unused assets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupCollectionContentController : PopupBaseController
{

    [SerializeField]
    int rows = 5;

    [SerializeField]
    int toysPerRow = 4;

    [SerializeField]
    Text amountOfItems;

    [SerializeField]
    GameObject pageButtonsContainer;

    [SerializeField]
    GameObject pageNumberPrefab;

    /// <summary>
    /// Count of regular pages only; any page number above this is a checklist page.
    /// </summary>
    int amountOfPages;

    [SerializeField]
    CollectionController collectionController;

    /// <summary>
    /// One-based page number, shared by taps, swipes and the counter label.
    /// </summary>
    int currentPage = 1;

    /// <summary>
    /// The one button currently marked selected, so it can be cleared when another page is chosen.
    /// </summary>
    PageButtonController previousSelectedPageButton;

    /// <summary>
    /// Filled in display order, so entry i belongs to page i + 1; ShowPageToys and
    /// SetAmountOfToysByPage depend on that alignment.
    /// </summary>
    List<PageButtonController> pageButtonControllers = new List<PageButtonController>();

    [SerializeField]
    GameObject shelfContainer;

    GameObject shelfPrefab;

    /// <summary>
    /// Prefab the current shelf instance was made from; compared with shelfPrefab so the shelf is
    /// re-instantiated only when the machine's prefab differs.
    /// </summary>
    GameObject loadedShelfPrefab;

    GameObject currentShelfGO;

    Action<bool> onToggleAction;

    string currentCollectionLoaded;

    int totalToysAmount;

    int ownedToysAmount;

    List<Toy> checklistToys;

    /// <summary>
    /// Null until the first rebuild, so the first Init with a non-null id always takes the rebuild
    /// path.
    /// </summary>
    string machineId;

    [SerializeField]
    ToyCoinsPrizeNotificationController tcpnc;


    /// <summary>
    /// Toys per page, e.g. 5 rows × 4 per row = 20.
    /// </summary>
    int toysPerPage
    {
        get
        {
            return toysPerRow * rows;
        }
    }


    /// <summary>
    /// Polls once per frame until the initialization manager is ready, because Init reads the
    /// player, toy and machine singletons.
    /// </summary>
    IEnumerator Start()
    {
        while (Singleton<InitializationManager>.Instance.IsReady() == false)
        {
            yield return null;
        }

        Init();
    }

    /// <summary>
    /// Regenerates the collection only when a different machine is selected.
    /// Otherwise it just refreshes the amount of owned toys that appear in the machine.
    /// </summary>
    public void Init(string _machineId = null)
    {
        // Every call starts again from page 1, whichever branch runs.
        currentPage = 1;
        // A null or empty id falls back to the machine the player manager says to display.
        if (string.IsNullOrEmpty(_machineId))
        {
            _machineId = Singleton<PlayerManager>.Instance.GetCurrentMachineToDisplay();
        }

        Debug.Log(machineId + " " + _machineId);
        // Same machine: only the owned count can have changed, so buttons and shelf are kept and
        // the label uses the cached total.
        if (machineId == _machineId)
        {
            ownedToysAmount = Singleton<ToyManager>.Instance.GetOwnedToysThatAppearInTheMachine(_machineId);
            amountOfItems.text = string.Format("{0}/{1}", ownedToysAmount, totalToysAmount);
        }
        else
        {
            machineId = _machineId;
            // These locals are handed to the overload, which copies them into the fields of the
            // same name.
            var totalToysAmount =
                Toy.GetAllToysThatAppearInMachine(_machineId).Count;
            var ownedToysAmount = Singleton<ToyManager>.Instance.GetOwnedToysThatAppearInTheMachine(_machineId);

            Init(totalToysAmount, ownedToysAmount);
        }
    }

    /// <summary>
    /// Rebuilds the whole view: it stores the counts, reloads the checklist and recomputes the page
    /// count. It then replaces the page buttons, builds the shelf, and shows the toys and counter
    /// for currentPage.
    /// </summary>
    public void Init(int totalToysAmount, int ownedToysAmount)
    {
        this.totalToysAmount = totalToysAmount;
        this.ownedToysAmount = ownedToysAmount;

        checklistToys = Singleton<ToyManager>.Instance.GetAllChecklistToys(machineId);

        amountOfItems.text = string.Format("{0}/{1}",ownedToysAmount, totalToysAmount);
        // Rounds up, e.g. 45 toys / 20 per page = 2.25 → 3 pages; 40 → 2; 0 → 0.
        amountOfPages = Mathf.CeilToInt((float)totalToysAmount / toysPerPage);

        if (pageButtonControllers != null || pageButtonControllers.Count != 0)
        {
            foreach (PageButtonController pbc in pageButtonControllers)
            {
                Destroy(pbc);
            }
            // Old button objects go before new ones are generated, so the new list starts again at
            // index 0.
            Jalvinix.Common.Utils.RemoveAllChildren(pageButtonsContainer.transform);
            pageButtonControllers.Clear();
        }

        var machine =
            Singleton<MachineManager>.Instance.GetMachine(machineId);

        // The shelf must exist before ShowPageToys, which calls UpdateShelfDisplay on
        // currentShelfGO.
        CreateShelf(machine);
        ShowAvailablePages(0, amountOfPages, currentPage);
        ShowPageToys(currentPage, machineId);
        SetAmountOfToysByPage(currentPage);
    }

    /// <summary>
    /// Loads the machine's shelf prefab from Resources by its collectionAssetPath; instantiation is
    /// left to UpdateShelfDisplay.
    /// </summary>
    void CreateShelf(Machine currentMachine)
    {
        shelfPrefab = Resources.Load(currentMachine.collectionAssetPath) as GameObject;

        UpdateShelfDisplay(currentMachine.id);
    }

    void UpdateShelfDisplay(string machineId)
    {
        // A machine with the same prefab keeps its existing shelf instance; only its display state
        // is refreshed below.
        if (loadedShelfPrefab != shelfPrefab)
        {
            Jalvinix.Common.Utils.RemoveAllChildren(shelfContainer.transform);
            // worldPositionStays is false, so the shelf keeps the prefab's local layout under the
            // container.
            currentShelfGO = Instantiate(shelfPrefab, shelfContainer.transform, false);
            loadedShelfPrefab = shelfPrefab;
        }

        var shelfController = currentShelfGO.GetComponent<CollectionShelfController>();
        if (shelfController != null)
        {
            // Passes whether the machine collection is complete, whether the current page is a
            // checklist page, and whether the checklist is complete.
            shelfController.SetupDisplay(Singleton<MachineManager>.Instance.IsMachineCollectionCompleted(machineId), IsChecklistPage(currentPage), Singleton<MachineManager>.Instance.IsChecklistCollectionCompleted(machineId));
        }
    }

    /// <summary>
    /// With 3 regular pages, pages 1–3 return false and page 4 returns true.
    /// </summary>
    bool IsChecklistPage(int pageNum)
    {
        return pageNum > amountOfPages;
    }

	/// <summary>
	/// Creates regular page buttons numbered pageFrom + 1 to pageFrom + count, then checklist page
	/// buttons numbered straight after them.
	/// </summary>
	public void ShowAvailablePages(int pageFrom, int count, int selectedOne)
	{
		for(int i = pageFrom; i < pageFrom+count; i++)
		{
			// i is zero-based, so the button shows i + 1 and is selected when i equals selectedOne
			// − 1.
			GeneratePageElement(i + 1, selectedOne-1 == i, false);
		}

        if(checklistToys != null && checklistToys.Count > 0)
        {
            int checklistPages = Mathf.CeilToInt((float)checklistToys.Count / toysPerPage) ;
            // Example: pageFrom 0 and count 3 give a first checklist page of 4; 25 checklist toys
            // at 20 per page make 2 pages, numbered 4 and 5.
            int firstChecklistPage = pageFrom + count + 1;
            for(int i = firstChecklistPage, n = firstChecklistPage + checklistPages; i < n; i++)
            {
                // The checklist page number is shown only when there is more than one checklist
                // page.
                GeneratePageElement(i, selectedOne-1 == i, true, checklistPages > 1);
            }
        }
	}

    /// <summary>
    /// Instantiates one page button under the container and configures it. It is appended to the
    /// list even when the prefab has no controller, so list positions stay aligned with page
    /// numbers.
    /// </summary>
    PageButtonController GeneratePageElement(int pageNumber, bool isSelectedPage, bool isChecklistPage, bool showChecklistNum = false)
    {
        GameObject go = Instantiate(pageNumberPrefab, pageButtonsContainer.transform, false);
        PageButtonController pbc = go.GetComponent<PageButtonController>();

        if (pbc != null)
        {
            pbc.pageNum = pageNumber;
            HandleSelectedPageElements(pbc, isSelectedPage);
            pbc.isChecklistPage = isChecklistPage;
            pbc.showChecklistPageNum = showChecklistNum;
            // A tap reports the button's page number, which drives the same path as a programmatic
            // page change.
            pbc.onTapAction = (int pagePressed) => { _ShowPageToys(pagePressed); };
        }

        pageButtonControllers.Add(pbc);

        return pbc;
    }

	/// <summary>
	/// Keeps at most one button remembered as selected. A call for any button other than the
	/// remembered one first clears the remembered one, even when isSelected is false.
	/// </summary>
	public void HandleSelectedPageElements(PageButtonController pbc, bool isSelected)
	{
        // The nested call passes the remembered button itself, so it cannot recurse again.
        if (previousSelectedPageButton != null && pbc != previousSelectedPageButton)
		{
            HandleSelectedPageElements(previousSelectedPageButton, false);
		}

		pbc.isSelected = isSelected;


		if (isSelected)
		{
            previousSelectedPageButton = pbc;
		}
	}

    /// <summary>
    /// Adapter that gives the tap callback a single-argument signature bound to the current
    /// machine.
    /// </summary>
    void _ShowPageToys(int pagePressed)
    {
        ShowPageToys(pagePressed, machineId);
    }

	/// <summary>
	/// The toy range and shelf come from the machineId field; the parameter of the same name is not
	/// read.
	/// </summary>
	public void ShowPageToys(int pagePressed, string machineId)
	{
		currentPage = pagePressed;

        // Page numbers map to index page − 1, so pagePressed must lie between 1 and the number of
        // buttons.
        PageButtonController pbc = pageButtonControllers[pagePressed -1];
		HandleSelectedPageElements(pbc, true);
        // Page 2 with 20 per page asks for 20 toys starting at index 20.
        collectionController.ShowToysInRange((pagePressed - 1) * toysPerPage, toysPerPage, this.machineId);
        SetAmountOfToysByPage(currentPage);
        UpdateShelfDisplay(this.machineId);
	}

    /// <summary>
    /// A checklist page shows owned checklist toys / checklist size; any other page shows owned /
    /// total machine toys.
    /// </summary>
    void SetAmountOfToysByPage(int pageNumber)
    {
        // A page number beyond the button list leaves the label unchanged.
        if(pageButtonControllers != null && pageNumber <= pageButtonControllers.Count)
        {
            var btnController = pageButtonControllers[pageNumber - 1];
            if(btnController.isChecklistPage && checklistToys != null)
            {
                amountOfItems.text = string.Format("{0}/{1}",
                    Singleton<ToyManager>.Instance.GetOwnedChecklistToysThatAppearInTheMachine(machineId),
                    checklistToys.Count);
            }
            else
            {
                amountOfItems.text = string.Format("{0}/{1}",ownedToysAmount, totalToysAmount);
            }
        }
    }

    public void SetOnToggleAction(Action<bool> onToggleAction)
    {
        this.onToggleAction = onToggleAction;
    }

    /// <summary>
    /// The base toggle runs first, so IsVisible() already reports the new state to the callback and
    /// the branches below.
    /// </summary>
    public override void ToggleVisibility()
    {
        base.ToggleVisibility();

        if (onToggleAction != null)
        {
            onToggleAction(IsVisible());
        }

        if (!IsVisible())
        {
            if (tcpnc != null)
            {
                tcpnc.Init();
            }
            // Once hidden, assets loaded for the popup that are no longer referenced are released.
            Resources.UnloadUnusedAssets();
        }
        else
        {
            SetAmountOfToysByPage(currentPage);

            if (tcpnc != null)
            {
                tcpnc.HideIndicator();
            }
        }
    }

	/// <summary>
	/// LEFT goes back one page and RIGHT forward one. RIGHT stops at amountOfPages, so checklist
	/// pages are reached only by their buttons; e.g. with 3 pages, page 2 → 3, and page 3 stays.
	/// </summary>
	void swipeDirection(SwipeDetectorController.Direction direction)
	{
		if (direction == SwipeDetectorController.Direction.LEFT)
		{
            if (currentPage >= 2)
			{
                currentPage--;
				ShowPageToys(currentPage, machineId);
			}
		}
		else if (direction == SwipeDetectorController.Direction.RIGHT)
		{
            if (currentPage <= amountOfPages - 1)
			{
                currentPage++;
                ShowPageToys(currentPage, machineId);
			}
		}
	}

    /// <summary>
    /// Hiding is done by toggling, so this hides only while the popup is visible.
    /// </summary>
    public override void HidePopup()
    {
        ToggleVisibility();
    }

    public void CheckForFreeCoins()
    {
    }
}
