/*
 * Checks the in-app purchase flow through IAPLink and IAPManager, along with the filter, tool and
 * money scripts that read purchases back from PlayerPrefs. A purchase is refused until one frame
 * has passed, after which the store logs OnInitialized. Purchases then fail with PaymentDeclined
 * until UnityPurchasing.StandInAnswersPaid(true) is called. Filters are ImageFilter components on
 * a camera that also carries its usual components and two blood filters, so tests can see that
 * only the ImageFilters are managed.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// A camera effect of the Camera Filter Pack other than the blood ones.
public class ImageFilter : MonoBehaviour
{
}

public class ShopTests : GameTest
{
    readonly IAPManager store;
    readonly IAPLink shop;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with its own store and shop
    /// button.
    /// </summary>
    public ShopTests()
    {
        store = Add<IAPManager>("IAP Manager");
        shop = Add<IAPLink>("Shop Button");
    }

    // The player's camera with its own components, the blood filters and three image filters.
    static GameObject PlayerCamera()
    {
        GameObject camera = Make("Player Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<FlareLayer>();
        camera.AddComponent<GUILayer>();
        camera.AddComponent<AudioListener>();
        camera.AddComponent<CameraFilterPack_Vision_Blood>();
        camera.AddComponent<CameraFilterPack_AAA_Blood>();
        for (int i = 0; i < 3; i++)
        {
            camera.AddComponent<ImageFilter>();
        }
        return camera;
    }

    static bool[] FiltersOn(GameObject camera)
    {
        return camera.GetComponents<ImageFilter>().Select(f => f.enabled).ToArray();
    }

    [Fact]
    public void CoinsAreRefusedBeforeTheStoreIsReadyFailUnpaidAndAddTheirAmountWhenPaid()
    {
        // The starting money of 10 shows that unpaid purchases change nothing.
        PlayerPrefs.SetFloat("MoneySave", 10);
        // This call comes before any frame, so the store is not yet initialized.
        shop.Coin1();
        Assert.Contains("BuyProductID FAIL. Not initialized.", Log);
        Frames(1);
        Assert.Contains("OnInitialized: PASS", Log);

        shop.Coin1();
        shop.Coin2();
        shop.Coin3();
        shop.Coin4();
        shop.Coin5();
        shop.Coin6();
        Assert.Equal(10, PlayerPrefs.GetFloat("MoneySave"));
        Assert.Equal(6, Log.Count(l => l.StartsWith("OnPurchaseFailed: FAIL.") && l.EndsWith("PaymentDeclined")));
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'coin6', PurchaseFailureReason: PaymentDeclined", Log);

        // Paid purchases add a fixed amount per coin: 1000, 2500, 4000, 7000, 10000 and 15000 for
        // Coin1 to Coin6. For example, with 10 saved, Coin1 leaves 1010.
        UnityPurchasing.StandInAnswersPaid(true);
        var coins = new System.Action[] { shop.Coin1, shop.Coin2, shop.Coin3, shop.Coin4, shop.Coin5, shop.Coin6 };
        float[] amounts = { 1000, 2500, 4000, 7000, 10000, 15000 };
        for (int i = 0; i < 6; i++)
        {
            float before = PlayerPrefs.GetFloat("MoneySave");
            coins[i]();
            Assert.Equal(before + amounts[i], PlayerPrefs.GetFloat("MoneySave"));
        }
    }

    [Fact]
    public void AFilterNotOwnedIsBoughtAndAnOwnedOneIsApplied()
    {
        GameObject camera = PlayerCamera();
        camera.AddComponent<FilterManager>();
        Frames(1);

        // While Filter2Save is empty, Filter2IAP buys through product coin7. Once paid, it saves
        // Filter2 but turns no filter on.
        shop.Filter2IAP();
        Assert.Equal("", PlayerPrefs.GetString("Filter2Save"));
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'coin7', PurchaseFailureReason: PaymentDeclined", Log);
        UnityPurchasing.StandInAnswersPaid(true);
        shop.Filter2IAP();
        Assert.Equal("Filter2", PlayerPrefs.GetString("Filter2Save"));
        Frames(1);
        Assert.Equal(new[] { false, false, false }, FiltersOn(camera));

        // Once Filter2 is owned, the same call applies it by turning on the second ImageFilter
        // alone, and it writes "Filter2IAP Error For Buying!" to the log.
        shop.Filter2IAP();
        Frames(1);
        Assert.Equal(new[] { false, true, false }, FiltersOn(camera));
        Assert.Contains("Filter2IAP Error For Buying!", Log);
    }

    [Fact]
    public void RestoringIsRefusedBeforeTheStoreIsReadyUnsupportedHereAndAsksAppleOnAnIPhone()
    {
        // Restoring is refused before the first frame. Afterwards, the default platform Android is
        // reported as unsupported, and restoring only starts and reports continuing True after
        // switching to IPhonePlayer.
        store.RestorePurchases();
        Assert.Contains("RestorePurchases FAIL. Not initialized.", Log);
        Frames(1);
        store.RestorePurchases();
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", Log);
        Assert.DoesNotContain("RestorePurchases started ...", Log);

        Host.SetPlatform(RuntimePlatform.IPhonePlayer);
        store.RestorePurchases();
        Assert.Contains("RestorePurchases started ...", Log);
        Assert.Contains("RestorePurchases continuing: True. If no further messages, no purchases available to restore.", Log);
    }

    [Fact]
    public void TheFilterManagerTakesTheCamerasEffectsButTheBloodOnesTurnsThemOffAndResetsToOne()
    {
        GameObject camera = PlayerCamera();
        var filters = camera.AddComponent<FilterManager>();
        // One filter is enabled before the first frame to show that FilterManager turns them all
        // off when it starts.
        camera.GetComponent<ImageFilter>().enabled = true;
        Frames(1);
        // FilterComponent holds the three ImageFilters in component order, and FilterLenght counts
        // 3. The camera's own components and the blood filters are left out and stay enabled.
        Assert.Equal(camera.GetComponents<ImageFilter>(), filters.FilterComponent);
        Assert.Equal(3, FilterManager.FilterLenght);
        Assert.Equal(new[] { false, false, false }, FiltersOn(camera));
        Assert.True(camera.GetComponent<Camera>().enabled);
        Assert.True(camera.GetComponent<CameraFilterPack_AAA_Blood>().enabled);

        // ResetFilter uses FilterUseCount as a zero-based index, so 2 turns on the third filter
        // alone, and ResetFilter is then cleared.
        FilterManager.FilterUseCount = 2;
        FilterManager.ResetFilter = true;
        Frames(1);
        Assert.Equal(new[] { false, false, true }, FiltersOn(camera));
        Assert.False(FilterManager.ResetFilter);

        // ResetAllFilter turns every filter off, and with FilterUseCount 0 a reset then turns on
        // the first filter.
        FilterManager.ResetAllFilter = true;
        Frames(1);
        Assert.Equal(new[] { false, false, false }, FiltersOn(camera));
        FilterManager.FilterUseCount = 0;
        FilterManager.ResetFilter = true;
        Frames(1);
        Assert.Equal(new[] { true, false, false }, FiltersOn(camera));
    }

    [Fact]
    public void ShopButtonsReadUseOnceTheirFilterOrToolIsOwned()
    {
        // Each label starts at Buy and reads Use once the item's save key holds its own name:
        // Filter5Save needs Filter5 and AxeToolSave needs AxeTool. Filter7Save holding Filter5
        // still reads Buy.
        Text filter = Button<FilterBuyOrUseManager>("Filter5");
        Text iapFilter = Button<FilterIAPManager>("Filter7");
        Text tool = Button<ToolsBuyOrUseManager>("Axe");
        Frames(1);
        Assert.Equal(new[] { "Buy", "Buy", "Buy" }, new[] { filter.text, iapFilter.text, tool.text });

        PlayerPrefs.SetString("Filter5Save", "Filter5");
        PlayerPrefs.SetString("Filter7Save", "Filter5");
        PlayerPrefs.SetString("AxeToolSave", "AxeTool");
        Frames(1);
        Assert.Equal(new[] { "Use", "Buy", "Use" }, new[] { filter.text, iapFilter.text, tool.text });

        PlayerPrefs.SetString("Filter7Save", "Filter7");
        Frames(1);
        Assert.Equal("Use", iapFilter.text);
    }

    // A shop item (named after the filter or tool) whose button carries the script and its "Text" label.
    static Text Button<T>(string item) where T : Component
    {
        // The parent carries the item name, the child button carries the script, and the label is
        // the button's child named Text. All three are RectTransform objects.
        var parent = new GameObject(item, typeof(RectTransform));
        var button = new GameObject(item + " Button", typeof(RectTransform));
        button.transform.SetParent(parent.transform);
        button.AddComponent<T>();
        var label = new GameObject("Text", typeof(RectTransform)).AddComponent<Text>();
        label.transform.SetParent(button.transform);
        label.text = "Buy";
        return label;
    }

    [Fact]
    public void TheMoneyLabelShowsTheSavedMoneyAndANegativeBalanceGoesBackToZero()
    {
        // The label shows "Money: " followed by the saved amount. A negative save is reset to 0
        // within one frame, and the label follows on the next frame.
        var money = Add<MoneyManager>("Money");
        money.MoneyText = Add<Text>("Money Text");
        PlayerPrefs.SetFloat("MoneySave", 250);
        Frames(1);
        Assert.Equal("Money: 250", money.MoneyText.text);
        PlayerPrefs.SetFloat("MoneySave", -3);
        Frames(1);
        Assert.Equal(0, PlayerPrefs.GetFloat("MoneySave"));
        Frames(1);
        Assert.Equal("Money: 0", money.MoneyText.text);
    }

    [Fact]
    public void EverySecondTheNextFilterAloneIsOnAndPhotographed()
    {
        // Screenshots go to a unique directory under the temp path, which the finally block
        // deletes even when an assertion fails.
        string dataPath = Path.Combine(Path.GetTempPath(), "IxlaVio-" + System.Guid.NewGuid().ToString("N"));
        Host.SetDataPath(dataPath);
        GameObject camera = PlayerCamera();
        camera.AddComponent<FilterViewScreenShootEditor>();
        string photos = Path.Combine(dataPath, "Icon", "Filter View Photo");
        try
        {
            // At 1 second no filter is on, the blood filter stays on and 1.png is written. At 2
            // seconds the first filter alone is on, the blood filter is off and 2.png is written.
            PlayUntil(1.01f);
            Assert.Equal(new[] { false, false, false }, FiltersOn(camera));
            Assert.True(camera.GetComponent<CameraFilterPack_AAA_Blood>().enabled);
            Assert.True(File.Exists(Path.Combine(photos, "1.png")));

            PlayUntil(2.03f);
            Assert.Equal(new[] { true, false, false }, FiltersOn(camera));
            Assert.False(camera.GetComponent<CameraFilterPack_AAA_Blood>().enabled);
            Assert.True(File.Exists(Path.Combine(photos, "2.png")));

            // By 6.1 seconds exactly four photos exist, named 1 to 4, and all three filters are
            // off again.
            PlayUntil(6.1f);
            Assert.Equal(new[] { "1.png", "2.png", "3.png", "4.png" }, Directory.GetFiles(photos).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(new[] { false, false, false }, FiltersOn(camera));
        }
        finally
        {
            Directory.Delete(dataPath, true);
        }
    }
}
