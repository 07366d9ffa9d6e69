using System.IO;
using Xunit;

public class CollectionTests
{
	static string WithProfile(string fields) => TheStart.PastTheTutorial("\"coins\":10," + fields);

	// The screen printed after the last time this input was typed.
	static string ScreenAfter(string output, string input)
	{
		int start = output.IndexOf("> screen", output.LastIndexOf("> " + input));
		int end = output.IndexOf("\n> ", start + 1);
		return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
	}

	const string Grid = "PopupCollectionContent/popup/collectionController/GridContent/";
	const string Gallery = "PopupPuzzleGallery/popup/puzzlesContainer/PuzzleContainer(Clone)/";

	// Collection: world 1's 21 toys over two pages; an owned toy on page 2 opens its detail, an unowned one does not.
	[Fact]
	public void Collection_PagesThroughTheToys_AndOpensOnlyOwnedOnes()
	{
		string data = WithProfile("\"collectedToys\":[\"TOY_001\",\"TOY_002\",\"TOY_005\",\"TOY_021\",\"TOY_022\"]");

		string output = TheStart.Run(data, "wait 3s", "tap WorldSelectorButtonController.OnButtonTap", "wait 3s",
			"tap PopupCollectionContentController.ToggleVisibility", "screen", "tap PageButtonController#2.OnTap", "screen",
			"tap CollectionItemController#1.OnCollectionItemClick", "screen", "tap PopupCollectionItem.ToggleActive", "wait 1s",
			"tap PageButtonController#1.OnTap", "tap CollectionItemController#3.OnCollectionItemClick", "wait 1s", "screen");

		string firstPage = ScreenAfter(output, "tap PopupCollectionContentController.ToggleVisibility");
		Assert.Contains("PopupCollectionContent/popup/amountOfItems [Text] \"4/21\"", firstPage);
		Assert.Contains("pageButtonsContainer/PageButton(Clone)/pageText [Text] \"2\"", firstPage);
		Assert.Contains(Grid + "TOY_020 [CollectionItemController]", firstPage);
		Assert.DoesNotContain(Grid + "TOY_021", firstPage);
		Assert.Contains(Grid + "TOY_021 [CollectionItemController]", ScreenAfter(output, "tap PageButtonController#2.OnTap"));
		Assert.Contains("PopupCollectionItem/popup/title [Text, LocalizeMe] \"Windmill\"", ScreenAfter(output, "tap CollectionItemController#1"));
		Assert.DoesNotContain("PopupCollectionItem/popup", ScreenAfter(output, "tap CollectionItemController#3"));
		Assert.DoesNotContain("[exception]", output);
	}

	// Worlds of 5 and 21 toys, each shown in turn: the larger one gets a slot per toy on its page, and the smaller one
	// again shows only its own toys, with no slot left over from the other world.
	[Fact]
	public void Collection_OfASmallWorldThenALargeOne_ShowsOnlyEachWorldsToys()
	{
		string data = WithProfile("\"currentMachine\":\"MACHINE_0002\",\"collectedToys\":[\"TOY_006\",\"TOY_022\"]");

		string output = TheStart.Run(data, "wait 3s", "tap WorldSelectorButtonController.OnButtonTap", "wait 3s",
			"tap WorldSelectMachineController.OnLeftButtonPressed", "wait 2s", "tap PopupCollectionContentController.ToggleVisibility", "screen",
			"tap PopupCollectionContentController.HidePopup", "wait 1s", "tap WorldSelectMachineController.OnRightButtonPressed", "wait 2s",
			"tap PopupCollectionContentController.ToggleVisibility", "screen");

		string large = ScreenAfter(output, "tap WorldSelectMachineController.OnLeftButtonPressed");
		Assert.Contains(Grid + "TOY_020 [CollectionItemController]", large);
		string small = ScreenAfter(output, "tap WorldSelectMachineController.OnRightButtonPressed");
		Assert.Contains(Grid + "TOY_026 [CollectionItemController]", small);
		Assert.DoesNotContain(Grid + "TOY_006", small);
		Assert.DoesNotContain("[exception]", output);
	}

	// Puzzles: a first piece from an egg once 3 toys are owned, then duplicates of world 2 bring its second piece; each
	// tap reveals the new piece and is saved (the next start shows it); the next grant pays the finished world's reward, once.
	[Fact]
	public void PuzzlePieces_AreGrantedRevealedAndSaved_ThenTheFinishedWorldPays()
	{
		string egg = "{\"time\":\"2026-01-01T00:00:00\",\"element\":\"EGG_003\"}";
		string data = WithProfile("\"currentMachine\":\"MACHINE_0002\",\"freeSlotsAmount\":3,\"collectedToys\":[\"TOY_022\",\"TOY_023\",\"TOY_024\",\"TOY_025\",\"TOY_026\"],"
			+ "\"elementsInSlot\":[" + egg + "," + egg + "," + egg + "]");

		string first = TheStart.Run(data, "wait 3s", "tap ItemController.OnItemTap", "screen", "tap PopupGetPuzzleController.GoToPuzzleGallery",
			"screen", "tap PuzzlePieceController#1.OnPieceTap", "wait 1s", "screen");
		string next = TheStart.Run(data, "wait 3s", "tap PuzzleButtonController.OpenPopup", "screen", "tap PopupPuzzleGalleryController.HidePopup",
			"wait 1s", "tap ItemController.OnItemTap", "tap PopupGetPuzzleController.GoToPuzzleGallery", "tap PuzzlePieceController#2.OnPieceTap",
			"wait 1s", "screen", "tap PopupPuzzleGalleryController.HidePopup", "wait 1s", "tap ItemController.OnItemTap", "wait 1s", "screen");

		Assert.Contains("PopupGetPuzzle/popup/hintDescription [TextMeshProUGUI] \"Find the pieces to see a beach made of candy.\"", ScreenAfter(first, "tap ItemController.OnItemTap"));
		Assert.Contains(Gallery + "youHaveText [TextMeshProUGUI] \"0/2\"", ScreenAfter(first, "tap PopupGetPuzzleController.GoToPuzzleGallery"));
		Assert.Contains(Gallery + "youHaveText [TextMeshProUGUI] \"1/2\"", ScreenAfter(first, "tap PuzzlePieceController#1.OnPieceTap"));
		Assert.Contains(Gallery + "youHaveText [TextMeshProUGUI] \"1/2\"", ScreenAfter(next, "tap PuzzleButtonController.OpenPopup"));
		string finished = ScreenAfter(next, "tap PuzzlePieceController#2.OnPieceTap");
		Assert.Contains(Gallery + "youHaveText [TextMeshProUGUI] \"2/2\"", finished);
		Assert.Contains("\"Well done! You finished a beach made of candy.\"", finished);
		string paid = ScreenAfter(next, "tap ItemController.OnItemTap");
		Assert.Contains("PopupGetGem/popup/text [Text] \"15\"", paid);
		Assert.Contains("Currencies/premiumCurrency [Text] \"65\"", paid);
		Assert.DoesNotContain("[exception]", first + next);
	}

	// The puzzle gallery opens from the menu only once puzzles_unlock_amount_of_toys (3) toys are owned.
	[Theory]
	[InlineData("\"TOY_001\",\"TOY_002\"", false)]
	[InlineData("\"TOY_001\",\"TOY_002\",\"TOY_003\"", true)]
	public void PuzzleGallery_NeedsThreeToys(string toys, bool opens)
	{
		string output = TheStart.Run(WithProfile("\"collectedToys\":[" + toys + "]"), "wait 3s", "tap PuzzleButtonController.OpenPopup", "wait 1s", "screen");

		Assert.Equal(opens, ScreenAfter(output, "tap PuzzleButtonController.OpenPopup").Contains("PopupPuzzleGallery/popup [PopupAnimationsBehaviour]"));
		Assert.DoesNotContain("[exception]", output);
	}
}
