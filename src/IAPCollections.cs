/*
 * Declares the store catalogue passed to SoomlaStore.Initialize: three lifetime goods bought
 * through the market, with no currencies, currency packs or categories.
 */
using Soomla.Store;


public class IAPCollections : IStoreAssets 
{
    /// <summary>
    /// These ids serve as the item ids of the goods below. GROWController also uses the purchased
    /// item id as the PlayerPrefs key for ownership.
    /// </summary>
    public static string removeadsId = "pandawarrior.removeads";
	public static string unlockalllevelsId = "pandawarrior.unlockalllevels";
	public static string unlockalllevelsremoveadsId = "pandawarrior.unlockalllevelsremoveads";
	
	/// <summary>
	/// Each good is a LifetimeVG bought through PurchaseWithMarket with its id and the price given
	/// here.
	/// </summary>
	public static VirtualGood removeads = new LifetimeVG(
		"Remove Ads",						// name
		"Remove Ads!",   // description
		removeadsId,						// item id
		new PurchaseWithMarket(removeadsId, 1.99)
		);
	
	public static VirtualGood unlockalllevels = new LifetimeVG(
		"Unlock All Levels",						// name
		"Unlock All Levels!",   // description
		unlockalllevelsId,						// item id
		new PurchaseWithMarket(unlockalllevelsId, 2.99)
		);

	public static VirtualGood unlockalllevelsremoveads = new LifetimeVG(
		"Unlock All Levels And Remove Ads",						// name
		"Unlock All Levels And Remove Ads!",   // description
		unlockalllevelsremoveadsId,						// item id
		new PurchaseWithMarket(unlockalllevelsremoveadsId, 3.99)
		);

    public int GetVersion() {
        return 0;
    }
    public VirtualCurrency[] GetCurrencies(){
        return new VirtualCurrency[]{
        };
    }
    /// <summary>
    /// The goods are static fields created once, so every call returns the same three instances.
    /// </summary>
    public VirtualGood[] GetGoods(){
        return new VirtualGood[]{
			                        removeads,
			                        unlockalllevels,
			                        unlockalllevelsremoveads
        };
    }
    
    /** Virtual Currency Packs **/
    
    public VirtualCurrencyPack[] GetCurrencyPacks(){
        return new VirtualCurrencyPack[]{};
    }
    
    
    /** Virtual Categories **/
    
    public VirtualCategory[] GetCategories(){
        return new VirtualCategory[]{};
    }
    

}
