// Scene Market: the market screen: the Market with its buying popup and loading canvas, the redeem
// code menu (CodeRedeemer), the back key stack (MarketBackSys), the store (Purchaser), the language
// (LocalizationMarket) and the data and language managers.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static partial class Scenes
{
    static void buildMarket()
    {
        Kit.add<Camera>("Main Camera");
        Kit.add<EventSystem>("EventSystem");
        Kit.add<DataManager>("DataManager");
        Kit.add<LocalizationManager>("LocalizationManager");
        Kit.add<LocalizationMarket>("LocalizationMarket");
        Kit.add<Purchaser>("Purchaser");
        MarketBackSys backSys = Kit.add<MarketBackSys>("MarketBackSys");

        // The market screen: back to the menu, the buttons that open the buying popup (pushing MARKET)
        // and the redeem menu (pushing REDEEM).
        Canvas marketCanvas = Kit.add<Canvas>("MarketCanvas");
        Kit.add<Image>("Background", marketCanvas.gameObject);
        Market market = marketCanvas.gameObject.AddComponent<Market>();
        Button back = Kit.obj("BackButton", marketCanvas.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        back.onClick.AddListener(() => market.loadMainMenu());

        GameObject marketPopup = Kit.obj("MarketPopup", marketCanvas.gameObject, typeof(Canvas), typeof(Image));
        Button popupClose = Kit.obj("MarketPopupCloseButton", marketPopup, typeof(Image), typeof(Button)).GetComponent<Button>();
        popupClose.onClick.AddListener(() => market.closeMarketPopup());
        marketPopup.SetActive(false);
        Button openPopup = Kit.obj("MarketItemButton", marketCanvas.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        openPopup.onClick.AddListener(() => marketPopup.SetActive(true));
        openPopup.onClick.AddListener(() => backSys.addMenu(MarketBackSys.MARKET));

        // The redeem code menu; CodeRedeemer hides it at Start.
        Canvas redeemCanvas = Kit.add<Canvas>("RedeemCanvas");
        CodeRedeemer redeemer = redeemCanvas.gameObject.AddComponent<CodeRedeemer>();
        redeemer.redeemCanvas = redeemCanvas;
        Button redeemClose = Kit.obj("RedeemCloseButton", redeemCanvas.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        redeemClose.onClick.AddListener(() => redeemer.hideMenu());
        redeemClose.onClick.AddListener(() => backSys.popMenu());
        Button redeemOpen = Kit.obj("RedeemButton", marketCanvas.gameObject, typeof(Image), typeof(Button)).GetComponent<Button>();
        redeemOpen.onClick.AddListener(() => redeemCanvas.enabled = true);
        redeemOpen.onClick.AddListener(() => backSys.addMenu(MarketBackSys.REDEEM));

        Canvas loadingCanvas = Kit.add<Canvas>("LoadingCanvas");
        loadingCanvas.enabled = false;
        market.marketPopup = marketPopup;
        market.loadingCanvas = loadingCanvas;

        Kit.fill();
    }
}
