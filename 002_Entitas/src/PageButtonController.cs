/*
 * Drives a single page button in a paged UI. Setting pageNum, isSelected, isChecklistPage or
 * showChecklistPageNum updates the matching labels and objects right away, so the owner only
 * assigns properties. A tap plays a sound and passes the current page number to onTapAction.
 * NewContent works as a badge: ShowNewContent turns it on, and a handled tap or HideNewContent
 * turns it off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PageButtonController : MonoBehaviour
{
	public GameObject selected, unselected, checklistIcon;
	public Text pageText, checklistPageText;
	public GameObject storeButton;
	public Button pageButton;

	public Action<int> onTapAction;
	[SerializeField] private GameObject NewContent;

	private int _pageNum;
	/// <summary>
	/// The number is written to both labels, so the normal label and the checklist label always
	/// show the same page.
	/// </summary>
	public int pageNum
	{
		get
		{
			return _pageNum;
		}
		set
		{
			this._pageNum = value;
			if (pageText != null)
			{
				pageText.text = this._pageNum.ToString();
			}
			if (checklistPageText != null)
			{
				checklistPageText.text = this._pageNum.ToString();
			}
		}
	}

	private bool _isSelected;

	public bool isSelected
	{
		get
		{
			return _isSelected;
		}
		set
		{
			// Unlike the other setters, this one has no null checks, so selected, unselected and
			// pageButton must all be assigned. A selected page also disables its Button, so it
			// cannot be tapped again while it is current.
			this._isSelected = value;
			selected.SetActive(this._isSelected);
			unselected.SetActive(!this._isSelected);
			pageButton.enabled = ! this._isSelected;
		}
	}

	private bool _isChecklistPage;

	public bool isChecklistPage
	{
		get
		{
			return _isChecklistPage;
		}
		set
		{
			this._isChecklistPage = value;
			if (checklistIcon != null)
			{
				checklistIcon.SetActive(this._isChecklistPage);
			}
		}
	}

	private bool _showChecklistPageNum;

	public bool showChecklistPageNum
	{
		get
		{
			return _showChecklistPageNum;
		}
		set
		{
			this._showChecklistPageNum = value;
			if (checklistPageText != null)
			{
				checklistPageText.gameObject.SetActive(this._showChecklistPageNum);
			}
		}
	}

	public void OnTap()
	{
		// The sound plays even when no callback is set.
		if (AudioManager.Instance != null) AudioManager.Instance.PlaySfx("OpenPopup", 1f, false);

		// The badge is cleared only when a callback handled the tap. With no onTapAction,
		// NewContent stays as it was.
		if (onTapAction != null)
		{
			onTapAction(pageNum);
			HideNewContent();
		}
	}

	public void ShowNewContent()
	{
		if(NewContent != null)
		{
			NewContent.SetActive(true);
		}
	}

	public void HideNewContent()
	{
		if (NewContent != null)
		{
			NewContent.SetActive(false);
		}
	}
}
