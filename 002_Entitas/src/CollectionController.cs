/*
 * Fills a grid with one slot per toy of a machine and marks which toys the player owns.
 * FillAllSlotsWithBlackVersionOfAssets creates the slots a range needs. It shows every toy in the
 * requested range tinted with colorWhenBlack and not clickable, and records their ids in slot
 * order. ShowToysInRange then finds each collected toy's slot through that order and restores it.
 * The sprite, item and animator lists are parallel and indexed by slot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CollectionController : MonoBehaviour {
    [SerializeField]
    private GameObject collectionItemPrefab;
    [SerializeField]
    private GameObject GridContent;

    [SerializeField]
    private Color colorWhenBlack;

    // Number of items per grid in the game right now, only editable by code and not with the prefab
    private int itemPerGrid = 20;

    List<string> toysIds = new List<string>();

    /// <summary>
    /// The index of an id in this list equals its slot index in the three parallel lists.
    /// </summary>
    List<string> preShownToysIds = new List<string>();

    private List<UILoadSpriteFromResources> toysSprites = new List<UILoadSpriteFromResources>();

    private List<CollectionItemController> toysCollectionItemController = new List<CollectionItemController>();

    private List<Animator> toysAnimators = new List<Animator>();

    public void AddItemToCollection(int index)
    {
        toysSprites[index].SetColor(new Color(1, 1, 1, 1));
        toysSprites[index].SetEnabled(true);
        toysCollectionItemController[index].SetViewable(true);
        toysAnimators[index].enabled = true;
        // A random start time keeps revealed toys from animating in lockstep.
        toysAnimators[index].Play("toyIdle", 0, Random.Range(0.0f, 1.0f));
    }

    public void ShowToysInRange(int from, int count, string machineId)
    {
        toysIds.Clear();

        FillAllSlotsWithBlackVersionOfAssets(from, count, machineId);

        List<string> collectedToysIds = Singleton<PlayerManager>.Instance.GetcollectedToys(machineId);

        for (int i = 0, l = collectedToysIds.Count; i < l; i++)
        {
            string id = collectedToysIds[i];

            if (preShownToysIds.IndexOf(id) != -1)
            {
                AddItemToCollection(preShownToysIds.IndexOf(id));
            }
        }
    }

    private void FillAllSlotsWithBlackVersionOfAssets(int from = -1, int count = -1,string machineId = null)
    {
        // from and count must be given together; passing only one leaves the grid unchanged.
        if ((from != -1 && count == -1) || (from == -1 && count != -1))
            return;
        if (string.IsNullOrEmpty(machineId))
        {
            machineId = Singleton<PlayerManager>.Instance.GetCurrentMachineToDisplay();
        }
        List<Toy> toys = Singleton<ToyManager>.Instance.GetAllToys(machineId);

        if (from != -1 && count != -1)
        {
            // Clamps the range to the toys that exist: with 25 toys, from 20 and count 20 give
            // count 5 and toys 20 to 24.
            count = Mathf.Min((toys.Count - from), count);

            List<Toy> toysInRange = new List<Toy>(count);

            for (int i = from; i < from + count; i++)
            {
                toysInRange.Add(toys[i]);
            }
            toys = toysInRange;
        }

        preShownToysIds.Clear();

        // Slots are created as a range first needs them, so there are as many as the largest count
        // shown so far. With both arguments omitted, count is -1 and no slots are made.
        if(toysSprites.Count < count)
        {
            for (int i = toysSprites.Count; i < count; i++)
            {
                GameObject collectionItem = Instantiate(collectionItemPrefab, GridContent.transform, false);

                var toysPrefab = AssetHelper.InstantiateAsset("ToyPrefab", collectionItem.transform);
                toysSprites.Add(toysPrefab.GetComponent<UILoadSpriteFromResources>());
                toysCollectionItemController.Add(collectionItem.GetComponent<CollectionItemController>());
                toysAnimators.Add(toysSprites[i].GetComponentInChildren<Animator>(true));
            }
        }

        int j = 0;
        //Show black toys
        foreach (Toy toy in toys)
        {
            toysCollectionItemController[j].gameObject.SetActive(true);
            toysCollectionItemController[j].SetToy(toy, false);
            toysCollectionItemController[j].gameObject.name = toy.id;

            toysSprites[j].ShowSprite(toy.id.ToLower());
            toysSprites[j].SetColor(colorWhenBlack);
            toysSprites[j].SetEnabled(true);
            toysSprites[j].name = toy.id;
            toysAnimators[j].enabled = false;

            preShownToysIds.Add(toy.id);
            j++;
        }

        //Hide slots
        if (j != itemPerGrid)
        {
            // Leftover slots are hidden: 5 toys in 20 slots disables slots 5 to 19.
            for (; j < itemPerGrid && j < toysSprites.Count; j++)
            {
                // Unity's overloaded truth test skips sprites whose objects were destroyed.
                if (toysSprites[j])
                {
                    toysSprites[j].SetEnabled(false);
                    toysCollectionItemController[j].gameObject.SetActive(false);
                }
            }
        }
    }

    public void ClearAllToysShown()
    {
        foreach (Transform child in GridContent.transform)
        {
         
            Destroy(child.gameObject);
        }
    }
}
