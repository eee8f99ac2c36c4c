/*
 * Passes UI button presses to the shared IAPManager. The Coin methods start the matching
 * consumable coin purchases. Each Filter method records its filter name in the static FilterName
 * before deciding whether to buy. Every filter goes through the same store product, coin7, so
 * IAPManager.ProcessPurchase reads FilterName to learn which filter to mark as owned under the
 * PlayerPrefs key name plus "Save". A filter already marked as owned is not bought again; instead
 * the method sets FilterManager.FilterUseCount to the filter's number minus one and raises
 * FilterManager.ResetFilter.
 */
using System;
using UnityEngine;

public class IAPLink : MonoBehaviour
{
    /// <summary>
    /// ProcessPurchase reads this when a coin7 purchase completes, so it must still hold the
    /// requested filter's name at that point; a later Filter method call overwrites it.
    /// </summary>
    public static String FilterName;

    /// <summary>
    /// Coin1 to Coin6 each call the IAPManager method with the same number, so an IAPManager must
    /// already have run Awake to set Instance. The credit arrives later in ProcessPurchase; here
    /// coin1 adds 1000 to MoneySave.
    /// </summary>
    public void Coin1()
    {
        IAPManager.Instance.Coin1();
    }

    /// <summary>
    /// A completed coin2 purchase adds 2500 to MoneySave.
    /// </summary>
    public void Coin2()
    {
        IAPManager.Instance.Coin2();
    }

    /// <summary>
    /// A completed coin3 purchase adds 4000 to MoneySave.
    /// </summary>
    public void Coin3()
    {
        IAPManager.Instance.Coin3();
    }

    /// <summary>
    /// A completed coin4 purchase adds 7000 to MoneySave.
    /// </summary>
    public void Coin4()
    {
        IAPManager.Instance.Coin4();
    }

    /// <summary>
    /// A completed coin5 purchase adds 10000 to MoneySave.
    /// </summary>
    public void Coin5()
    {
        IAPManager.Instance.Coin5();
    }

    /// <summary>
    /// A completed coin6 purchase adds 15000 to MoneySave.
    /// </summary>
    public void Coin6()
    {
        IAPManager.Instance.Coin6();
    }

    /// <summary>
    /// Buys Filter2 unless "Filter2Save" already holds exactly "Filter2". Because the match is an
    /// exact string comparison, a key that was never written counts as not owned.
    /// </summary>
    public void Filter2IAP(){
        // Must be set before Coin7 so that ProcessPurchase builds the key "Filter2Save" from it.
        FilterName = "Filter2";
        if(PlayerPrefs.GetString("Filter2Save") != "Filter2"){
            // Only starts the shared coin7 purchase; ownership is written later, when the store
            // calls ProcessPurchase.
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            // On the owned path, Filter2 maps to FilterUseCount 1, which is the filter number
            // minus one; every method below follows the same rule.
            FilterManager.FilterUseCount = 1;
            FilterManager.ResetFilter = true;
            // GetCurrentMethod().Name gives "Filter2IAP", so the log reads "Filter2IAP Error For
            // Buying!".
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }

    /// <summary>
    /// Filter3 uses the same flow: when not owned it starts coin7, and when owned it selects
    /// FilterUseCount 2.
    /// </summary>
    public void Filter3IAP(){
        FilterName = "Filter3";
        if(PlayerPrefs.GetString("Filter3Save") != "Filter3"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 2;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter7 checks the key "Filter7Save"; when owned, FilterUseCount becomes 6.
    /// </summary>
    public void Filter7IAP(){
        FilterName = "Filter7";
        if(PlayerPrefs.GetString("Filter7Save") != "Filter7"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 6;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter10 compares "Filter10Save" with "Filter10". If they match, it sets FilterUseCount to 9
    /// and raises ResetFilter.
    /// </summary>
    public void Filter10IAP(){
        FilterName = "Filter10";
        if(PlayerPrefs.GetString("Filter10Save") != "Filter10"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 9;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter11 follows the same pattern; when owned, it selects FilterUseCount 10.
    /// </summary>
    public void Filter11IAP(){
        FilterName = "Filter11";
        if(PlayerPrefs.GetString("Filter11Save") != "Filter11"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 10;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// For Filter12, a finished coin7 purchase later saves "Filter12Save" = "Filter12"; from then
    /// on this method selects index 11.
    /// </summary>
    public void Filter12IAP(){
        FilterName = "Filter12";
        if(PlayerPrefs.GetString("Filter12Save") != "Filter12"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 11;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// When Filter13 is owned, the index is 12; otherwise it starts the shared coin7 purchase.
    /// </summary>
    public void Filter13IAP(){
        FilterName = "Filter13";
        if(PlayerPrefs.GetString("Filter13Save") != "Filter13"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 12;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter14 selects FilterUseCount 13 once its key matches.
    /// </summary>
    public void Filter14IAP(){
        FilterName = "Filter14";
        if(PlayerPrefs.GetString("Filter14Save") != "Filter14"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 13;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter31 selects FilterUseCount 30 when already bought.
    /// </summary>
    public void Filter31IAP(){
        FilterName = "Filter31";
        if(PlayerPrefs.GetString("Filter31Save") != "Filter31"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 30;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter32 selects 31 when owned; its purchase also goes through coin7, identified only by
    /// FilterName.
    /// </summary>
    public void Filter32IAP(){
        FilterName = "Filter32";
        if(PlayerPrefs.GetString("Filter32Save") != "Filter32"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 31;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter35 selects FilterUseCount 34 once "Filter35Save" holds "Filter35".
    /// </summary>
    public void Filter35IAP(){
        FilterName = "Filter35";
        if(PlayerPrefs.GetString("Filter35Save") != "Filter35"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 34;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter36 selects 35 when owned; otherwise it starts a coin7 purchase.
    /// </summary>
    public void Filter36IAP(){
        FilterName = "Filter36";
        if(PlayerPrefs.GetString("Filter36Save") != "Filter36"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 35;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter37 maps to FilterUseCount 36 on the owned path.
    /// </summary>
    public void Filter37IAP(){
        FilterName = "Filter37";
        if(PlayerPrefs.GetString("Filter37Save") != "Filter37"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 36;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter38 maps to 37 when its saved key matches.
    /// </summary>
    public void Filter38IAP(){
        FilterName = "Filter38";
        if(PlayerPrefs.GetString("Filter38Save") != "Filter38"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 37;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter39 selects FilterUseCount 38 once bought.
    /// </summary>
    public void Filter39IAP(){
        FilterName = "Filter39";
        if(PlayerPrefs.GetString("Filter39Save") != "Filter39"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 38;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter40 selects 39 when owned; otherwise it sends coin7 with FilterName "Filter40".
    /// </summary>
    public void Filter40IAP(){
        FilterName = "Filter40";
        if(PlayerPrefs.GetString("Filter40Save") != "Filter40"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 39;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter41 maps to FilterUseCount 40.
    /// </summary>
    public void Filter41IAP(){
        FilterName = "Filter41";
        if(PlayerPrefs.GetString("Filter41Save") != "Filter41"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 40;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter42 selects 41 once "Filter42Save" equals "Filter42".
    /// </summary>
    public void Filter42IAP(){
        FilterName = "Filter42";
        if(PlayerPrefs.GetString("Filter42Save") != "Filter42"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 41;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter43 selects FilterUseCount 42 when already owned.
    /// </summary>
    public void Filter43IAP(){
        FilterName = "Filter43";
        if(PlayerPrefs.GetString("Filter43Save") != "Filter43"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 42;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter44 selects 43 when owned; otherwise it starts the shared purchase.
    /// </summary>
    public void Filter44IAP(){
        FilterName = "Filter44";
        if(PlayerPrefs.GetString("Filter44Save") != "Filter44"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 43;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter46 maps to FilterUseCount 45.
    /// </summary>
    public void Filter46IAP(){
        FilterName = "Filter46";
        if(PlayerPrefs.GetString("Filter46Save") != "Filter46"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 45;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    

    /// <summary>
    /// Filter48 selects 47 once its key matches.
    /// </summary>
    public void Filter48IAP(){
        FilterName = "Filter48";
        if(PlayerPrefs.GetString("Filter48Save") != "Filter48"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 47;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter49 selects FilterUseCount 48 when owned.
    /// </summary>
    public void Filter49IAP(){
        FilterName = "Filter49";
        if(PlayerPrefs.GetString("Filter49Save") != "Filter49"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 48;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter50 selects 49 when owned; otherwise it starts coin7 with FilterName "Filter50".
    /// </summary>
    public void Filter50IAP(){
        FilterName = "Filter50";
        if(PlayerPrefs.GetString("Filter50Save") != "Filter50"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 49;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter52 maps to FilterUseCount 51.
    /// </summary>
    public void Filter52IAP(){
        FilterName = "Filter52";
        if(PlayerPrefs.GetString("Filter52Save") != "Filter52"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 51;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter53 selects 52 once "Filter53Save" holds "Filter53".
    /// </summary>
    public void Filter53IAP(){
        FilterName = "Filter53";
        if(PlayerPrefs.GetString("Filter53Save") != "Filter53"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 52;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter54 selects FilterUseCount 53 when already bought.
    /// </summary>
    public void Filter54IAP(){
        FilterName = "Filter54";
        if(PlayerPrefs.GetString("Filter54Save") != "Filter54"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 53;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
    
    /// <summary>
    /// Filter55 selects 54 when owned; otherwise a coin7 purchase later saves "Filter55Save".
    /// </summary>
    public void Filter55IAP(){
        FilterName = "Filter55";
        if(PlayerPrefs.GetString("Filter55Save") != "Filter55"){
            IAPManager.Instance.Coin7();
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Buy!");
        }else{
            FilterManager.FilterUseCount = 54;
            FilterManager.ResetFilter = true;
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Error For Buying!");
        }
    }
}
