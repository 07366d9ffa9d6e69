using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CurrenciesController : MonoBehaviour {

	[SerializeField]
	private Transform _canvas;
	[SerializeField]
	private Text coins;
	[SerializeField]
	private Transform coinsTransform;
	[SerializeField]
	private Text premiumCurrency;
	[SerializeField]
	private Transform gemsTransform;
	[SerializeField]
	private RectTransform coinPrefab;
	[SerializeField]
	private RectTransform gemPrefab;
	[SerializeField]
	private GameObject currencyPrefab;

	[Header("Animation config")]
	[SerializeField]
	private PathType pathType;
	[SerializeField]
	private Ease ease;
	[SerializeField]
	private float animationTime;

	[Header("Flying animation stuff")]
	//In case that there is no flying animation, and we want to launch the coins until they're used in other way
	[SerializeField]
	private Transform auxTransform;
	[SerializeField]
	private List<GameObject> curveMidPoints;

	//From were should start the currency's animation
	private static Vector3? fromFlyingCurrencyPosition = null;
	private const int currenciesFlyingAmountLimit = 66;

	int currentAnimationCounter = 0;

	bool started;

	IEnumerator Start(){
		while(!Singleton<InitializationManager>.Instance.IsReady()){
			yield return null;
		}

		_ChangeCoinsLabel(Singleton<PlayerManager>.Instance.GetCoins(), false);
		_ChangePremiumCurrencyLabel(Singleton<PlayerManager>.Instance.GetPremiumCurrency(), false);

		Singleton<PlayerManager>.Instance.OnChangeCoins += ChangeCoinsLabel;
		Singleton<PlayerManager>.Instance.OnChangePremiumCurrency += ChangePremiumCurrencyLabel;
		started = true;
		Debug.Log("Currencies instantiated!");
	}

	// Start runs once; enabled again, the panel catches up and listens again to what OnDisable let go.
	void OnEnable(){
		if(started){
			_ChangeCoinsLabel(Singleton<PlayerManager>.Instance.GetCoins(), false);
			_ChangePremiumCurrencyLabel(Singleton<PlayerManager>.Instance.GetPremiumCurrency(), false);
			Singleton<PlayerManager>.Instance.OnChangeCoins += ChangeCoinsLabel;
			Singleton<PlayerManager>.Instance.OnChangePremiumCurrency += ChangePremiumCurrencyLabel;
		}
	}

	/// <summary>
	/// Adds the game currencies (Coins and Gems).
	/// </summary>
	public void AddCurrencies(){
		Util.OpenStore();
	}


	#region COINS
	void _ChangeCoinsLabel(int amount, bool withFlyingAnimation = true){
		AnimateChangeInCurrency(coins, amount, 0, 1f, currency: Currencies.COIN, 
			shouldAnimateFlyingStuff: withFlyingAnimation, isAdding: true, enableSound: true);
	}

	void ChangeCoinsLabel(int amount, int oldCoins, bool isAddingCurrency, bool enableSound = true){
		AnimateChangeInCurrency(coins, amount, oldCoins, currency: Currencies.COIN, 
			shouldAnimateFlyingStuff: true, isAdding: isAddingCurrency, enableSound: enableSound);
		
	}
	#endregion

	#region PREMIUM_CURRENCY
	void _ChangePremiumCurrencyLabel(int amount, bool withFlyingAnimation = true){
		AnimateChangeInCurrency(premiumCurrency, amount, 0, 1f, currency: Currencies.GEM, 
			shouldAnimateFlyingStuff: withFlyingAnimation, isAdding: true, enableSound: true);
	}
	void ChangePremiumCurrencyLabel(int amount, int oldAmount, bool enableSound = true){
		AnimateChangeInCurrency(premiumCurrency, amount, oldCoins: 0, time: 1f, currency: Currencies.GEM, 
			shouldAnimateFlyingStuff: true, isAdding: amount > oldAmount, enableSound: enableSound);
	}
	#endregion

	void AnimateChangeInCurrency(Text text, int amount, int oldCoins, float time = 1f, 
		Currencies currency = Currencies.COIN, bool shouldAnimateFlyingStuff = true, bool isAdding = true, bool enableSound = true){

		int amountToAdd = oldCoins == 0 ? amount - int.Parse(text.text) : amount - oldCoins;
		AnimNumbers(enableSound, text, amount, amountToAdd, time, shouldAnimateFlyingStuff, currency);
	}

	void AnimNumbers(bool enableSound, Text text, int amount, int amountToAdd, 
		float time, bool shouldAnimateFlyingStuff, Currencies currency){

		int amountOfCoins = Math.Min(amountToAdd, currenciesFlyingAmountLimit);
		var counter = 1;

		var tweenerSequence = DOTween.Sequence();
		tweenerSequence.Insert(0, DOTween.To(()=> int.Parse(text.text), x=> {
			//x = amount to show in the label

			if(shouldAnimateFlyingStuff && counter < amountOfCoins && amountToAdd > 0) {
				
				AnimateFlyingCurrencies(currency, amountToAdd);

				if(Singleton<AudioManager>.Instance != null && enableSound) {
					Singleton<AudioManager>.Instance.PlaySfx("CoinEarned");
				}

				counter ++;
			}

			text.text = x.ToString();
		}, amount, time))
		.OnComplete(() => {
			currentAnimationCounter = 0;
		});
	}

	/// <summary>
	/// Sets from flying currency transform. Method of CurrenciesController
	/// </summary>
	/// <param name="t">Transform to set the position from where to fly the currency, usually a machine, when instantiating.</param>
	/// <param name="amount">Amount of currencies to animate.</param>
	public void SetFromFlyingCurrencyTransform(Transform t, int amount, bool startAnimationImmediately = true, 
		Currencies currency = Currencies.COIN, Action onAnimationComplete = null){
		SetFromFlyingCurrencyPosition(t.position, amount, startAnimationImmediately, currency, onAnimationComplete);
	}

	/// <summary>
	/// Sets from flying currency position. Static method
	/// </summary>
	/// <param name="t">Transform, usually from a machine, to set the position from where to animate the flying currency.</param>
	public static void SetStartPositionToFly(Transform t) {
		fromFlyingCurrencyPosition = t.position;
	}

	/// <summary>
	/// Sets from flying currency transform.
	/// </summary>
	/// <param name="p">Vector3 to set the position from where to fly the currency, usually a machine, when instantiating.</param>
	/// <param name="amount">Amount of currencies to animate.</param>
	public void SetFromFlyingCurrencyPosition(Vector3 p, int amount, bool startAnimationImmediately = true, 
		Currencies currency = Currencies.COIN, Action onAnimationComplete = null) {
		fromFlyingCurrencyPosition = p;
	}

	/// <summary>
	/// Animates the flying currencies.
	/// </summary>
	/// <param name="currency">Currency.</param>
	/// <param name="amount">Amount.</param>
	/// <param name="onAnimationComplete">On animation complete.</param>
	public void AnimateFlyingCurrencies(Currencies currency = Currencies.COIN, 
		int amount = 0, Action onAnimationComplete = null) {

		//In case that the animation doesn't start on a toy spin
		if(fromFlyingCurrencyPosition == null && auxTransform != null) {
			fromFlyingCurrencyPosition = auxTransform.position;
		}
	
		currentAnimationCounter ++;
		float time = animationTime;
		Transform toPosition = null;

		//Do a little offset
		Vector3 randomOffset = new Vector3 (UnityEngine.Random.Range (-0.5f, 0.5f), UnityEngine.Random.Range (-0.5f, 0.5f), 0f);

		if (currency == Currencies.COIN) {
			toPosition = coinsTransform;
		} else if (currency == Currencies.GEM) {
			toPosition = gemsTransform;
		}
		var currencyToAnimate = Instantiate (currencyPrefab, fromFlyingCurrencyPosition.Value + randomOffset, Quaternion.identity, _canvas);
        currencyToAnimate.GetComponent<CurrencyController>().Init(Currency.GetCurrency(currency), amount);

		if (currencyToAnimate != null) {
			
			var path = new Vector3[]{
                currencyToAnimate.transform.position,
                curveMidPoints[UnityEngine.Random.Range(0, curveMidPoints.Count)].transform.position,
				toPosition.position
			};


			currencyToAnimate.transform.DOPath (path, time, pathType).SetEase (ease).OnComplete (() => {
				if(onAnimationComplete != null) {
					onAnimationComplete();
				}
				if(currencyToAnimate != null) {
					Destroy(currencyToAnimate);
				}
			});
		}
	}

    void OnDisable() {
        if (Singleton<PlayerManager>.Instance != null) {
            Singleton<PlayerManager>.Instance.OnChangeCoins -= ChangeCoinsLabel;
            Singleton<PlayerManager>.Instance.OnChangePremiumCurrency -= ChangePremiumCurrencyLabel;
        }
    }
}
