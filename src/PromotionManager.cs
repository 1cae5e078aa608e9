/*
 * Shows a one-time purchase offer in the main menu, fills its labels through SmartLocalization,
 * and grants its rewards through unlockPromotion. showPromotion checks stored flags and a
 * per-session flag, counts each showing, and pushes PROMO onto MainMenuBackSys. unlockPromotion
 * writes the unlocks and soul points, marks the offer as never to show again, and pops that entry.
 * localize reads languageManager, which Start assigns, so it needs Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SmartLocalization;

public class PromotionManager : MonoBehaviour {
	public static PromotionManager Instance;
	
	SmartLocalization.LanguageManager languageManager;

	string promotionIapId = "newbuyerpromo1";
	string promotionIapId2 = "newbuyerpromo1";
	string promotionIapId_ios = "firstBuyersProm";

	string lang;

	public int spAmount;
	public int spAmount2;

	public int TYPE_A = 0;
	public int TYPE_B = 1;

	static int promoType;

	public void setPromoType(int _type)
	{
		promoType = _type;
	}
	

	[Header("Labels")]
	public Text titleLabel;
	public Text subtitleLabel;
	public Text arcadeLabel;
	public Text wizardLabel;
	public Text spLabel;
	public Text spLabel2;
	public Text exitLabel;
	public Text buyLabel;

	[Header("Items")]
	public Canvas canvas;
	public Text iapLabel;
	public LockedItem bossRushModeButton;

	[Header("Set A")]
	public List<GameObject> setA;
	[Header("Set B")]
	public List<GameObject> setB;

	void Awake()
	{
		Instance 	   = this;
		canvas.enabled = false;
	}
	
	void Start()
	{
		lang = LocalizationManager.Instance.getCurrentLang();
		languageManager = SmartLocalization.LanguageManager.Instance;
		languageManager.ChangeLanguage (lang);
	}

	public void showPromotion()
	{
		if(DataManager.Instance.getData(DataManager.DONT_SHOW_PROMO) == 1)
			return;

		if(WarcherGame.promoShown)
			return;

		// Counts showings across sessions: with a limit of 3 and a stored 2, this showing runs and
		// stores 3, and later calls return here.
		int times = DataManager.Instance.getData(DataManager.SHOW_PROMO_TIMES);

		if(times >= WarcherGame.TIMES_TO_SHOW_PROMO)
			return;

		string iapPrice = Purchaser.Instance.getLocalizedPrice(promotionIapId);
		
		// No offer is shown when the localized price text contains this marker.
		if(iapPrice.Contains("Nulo"))
			return;

		DataManager.Instance.setData(DataManager.SHOW_PROMO_TIMES, times + 1);
		canvas.enabled =  true;
		WarcherGame.promoShown = true;

		iapLabel.text = iapPrice;

		// Only set B is visible in this offer; set A is hidden.
		activateSetA(false);
		activateSetB(true);

		MainMenuBackSys.Instance.addMenu(MainMenuBackSys.PROMO);
		localize();
	}
	
	public void hidePromotion()
	{
		canvas.enabled =  false;
	}

	public void buy()
	{
		Purchaser.Instance.BuyConsumable(promotionIapId);
	}

	public void unlockPromotion()
	{
		DataManager.Instance.setData("Knight", 1);
		DataManager.Instance.setData("BossRushMode", 1);

		int spData = DataManager.Instance.getData(DataManager.SOUL_POINTS);
		// Adds spAmount to the stored total: 500 stored and an spAmount of 1000 give 1500.
		DataManager.Instance.setData(DataManager.SOUL_POINTS, spData + spAmount);

		BestScoreMainMenu.Instance.setSpLabel();

		Unlockables.Instance.fillData();

		// From then on, showPromotion returns at its first check.
		DataManager.Instance.setData(DataManager.DONT_SHOW_PROMO, 1);
		
		bossRushModeButton.checkStatus();
		hidePromotion();
		// Pops PROMO here; a back press instead calls exit, and MainMenuBackSys pops the entry
		// afterward.
		MainMenuBackSys.Instance.popMenu();
	}

	public void exit()
	{
		hidePromotion();
	}

	public void localize()
	{
		titleLabel.text    = languageManager.GetTextValue ("Promotion.Title");
		// Joins the subtitle and unlock text with a space and ends the label with a colon.
		subtitleLabel.text = languageManager.GetTextValue ("Promotion.Subtitle") + " " + languageManager.GetTextValue ("Unlock.Button") + ":";

		arcadeLabel.text = "+" + languageManager.GetTextValue ("MM.Main.BossBttn");
		wizardLabel.text = "+" + languageManager.GetTextValue ("Market.Knight.Name");
		
		spLabel2.text    = "+ " + spAmount2 + " SP";
		spLabel.text    = "+ " + spAmount + " SP";
		exitLabel.text  = languageManager.GetTextValue ("Shop.BttnExit");
		buyLabel.text   = languageManager.GetTextValue ("Shop.BttnBuy");
	}

	public void activateSetA(bool _activate)
	{
		foreach(GameObject g in setA)
		{
			g.SetActive(_activate);
		} 
	}

	public void activateSetB(bool _activate)
	{
		foreach(GameObject g in setB)
		{
			g.SetActive(_activate);
		} 
	}
}
