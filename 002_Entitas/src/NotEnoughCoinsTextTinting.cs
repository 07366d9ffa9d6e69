/*
 * Tints a text red-like notEnoughColor when the player's coin or gem balance is below
 * requiredCoins, and originalColor otherwise. The colour is re-evaluated when requiredCoins is
 * set, on enable, and whenever the chosen currency's change event fires. That event is subscribed
 * in OnEnable and removed in OnDisable, only for the selected currency.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotEnoughCoinsTextTinting : MonoBehaviour
{
	public Text textToTint;

	public Color notEnoughColor = new Color(0.99607843f, 0.20392157f, 0.20392157f, 1f);

	public Color originalColor = new Color(1f, 1f, 1f, 1f);

	private int _requiredCoins;

	public Currencies currencyToCheck;

	/// <summary>
	/// Falls back to a Text on the same object when none is assigned.
	/// </summary>
	private Text _textToTint
	{
		get
		{
			if (textToTint == null && gameObject != null)
			{
				textToTint = gameObject.GetComponent<Text>();
			}
			return textToTint;
		}
	}

	public int requiredCoins
	{
		get
		{
			return _requiredCoins;
		}
		set
		{
			_requiredCoins = value;
			UpdateColor();
		}
	}

	private void OnEnable()
	{
		if (currencyToCheck == Currencies.COIN)
		{
			// Removing the handler before adding it keeps a single subscription even if enabling
			// repeats.
			Singleton<PlayerManager>.Instance.OnChangeCoins -= _CoinsChangedProxy;
			Singleton<PlayerManager>.Instance.OnChangeCoins += _CoinsChangedProxy;
		}
		else if (currencyToCheck == Currencies.GEM)
		{
			Singleton<PlayerManager>.Instance.OnChangePremiumCurrency -= _GemsChangedProxy;
			Singleton<PlayerManager>.Instance.OnChangePremiumCurrency += _GemsChangedProxy;
		}
		UpdateColor();
	}

	private void OnDisable()
	{
		if (currencyToCheck == Currencies.COIN)
		{
			if (Singleton<PlayerManager>.Instance != null)
			{
				Singleton<PlayerManager>.Instance.OnChangeCoins -= _CoinsChangedProxy;
			}
		}
		else if (currencyToCheck == Currencies.GEM && Singleton<PlayerManager>.Instance != null)
		{
			Singleton<PlayerManager>.Instance.OnChangePremiumCurrency -= _GemsChangedProxy;
		}
	}

	private void UpdateColor()
	{
		if (_textToTint == null)
		{
			return;
		}
		bool hasEnough = true;
		// Currencies other than COIN and GEM leave hasEnough true, so the text keeps
		// originalColor.
		switch (currencyToCheck)
		{
		case Currencies.COIN:
			hasEnough = Singleton<PlayerManager>.Instance.GetCoins() >= requiredCoins;
			break;
		case Currencies.GEM:
			hasEnough = Singleton<PlayerManager>.Instance.GetPremiumCurrency() >= requiredCoins;
			break;
		}
		if (!hasEnough)
		{
			_textToTint.color = notEnoughColor;
		}
		else
		{
			_textToTint.color = originalColor;
		}
	}

	/// <summary>
	/// These adapters match each event's signature; the amounts passed in are ignored, and the
	/// balance is read again.
	/// </summary>
	private void _CoinsChangedProxy(int newAmount, int oldcoins, bool isAdding = true, bool enableSound = true)
	{
		UpdateColor();
	}

	private void _GemsChangedProxy(int newAmount, int oldAmount, bool enableSound = true)
	{
		UpdateColor();
	}
}
