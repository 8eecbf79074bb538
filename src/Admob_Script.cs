/*
 * Drives a banner advert through three public request flags, displayAd, hideAd and destroyAd,
 * which other scripts set and Update consumes on the next frame. A display request builds, loads
 * and shows a new banner. A hide request hides it. A destroy request removes it and then tells the
 * object in returnObject to carry on loading the level. adAvailable records that a banner has been
 * requested, so hide and destroy only touch bannerView after a display request. When the advert
 * sends the player out of the app, the same level-loading hand-off runs at once.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class Admob_Script : MonoBehaviour {

	/// <summary>
	/// Replaced by a new banner each time a display request is handled.
	/// </summary>
	private BannerView bannerView;
	private InterstitialAd interstitial;

	public bool displayAd;
	public bool hideAd;
	public bool destroyAd;

	/// <summary>
	/// The object whose script is told to continue loading once the banner goes. It is matched only
	/// by its GameObject name, so renaming it in the scene stops the hand-off.
	/// </summary>
	public GameObject returnObject;

	/// <summary>
	/// Set by a display request or the loaded callback. It guards Hide and Destroy so they never
	/// run before any banner has been created.
	/// </summary>
	private bool adAvailable;

	private bool displayGUI;


	// Use this for initialization
	void Start () {

		// Clearing the flags here means a flag left ticked in the inspector does not fire a
		// request on the first frame.
		displayAd = false;
		hideAd = false;
		destroyAd = false;

	}
	
	// Update is called once per frame
	void Update () {
	
		// Each flag is one-shot and is reset inside its branch. The branches run in order:
		// display, then hide, then destroy. If all three are set on one frame, the banner is
		// shown, hidden and destroyed in that order.
		if (displayAd == true){
			
			RequestBanner();

			// Show is called straight after the load has been started, not when the loaded
			// callback arrives.
			bannerView.Show ();

			displayAd = false;

			adAvailable = true;

		}

		if (hideAd == true){
			
			hideAd = false;

			if (adAvailable == true){

				bannerView.Hide ();

			}
		}

		// The level-loading hand-off below runs even when no banner was ever shown, so a scene
		// still continues after a destroy request without any advert.
		if (destroyAd == true){

			if (adAvailable == true){
				
				bannerView.Destroy();
				
			}

			destroyAd = false;

			if (returnObject != null){

				// Both spellings of the camera name are accepted.
				if (returnObject.name == "Main Camera" || returnObject.name == "Main_Camera"){

				Mainmenu_Script script;
					
					script = returnObject.GetComponent<Mainmenu_Script>();
					script.loadingTheLevel = true;

				}
				else if (returnObject.name == "Horsey"){

				Horsey_Script script;
					
					script = returnObject.GetComponent<Horsey_Script>();
					script.loadingTheLevel = true;
					
				}

			}

		}
	
	}

	/// <summary>
	/// Creates a standard banner at the top of the screen and subscribes each of its events to the
	/// handlers in the banner region. It then starts loading with the shared request, and the
	/// handlers run when the ads library raises those events.
	/// </summary>
	private void RequestBanner()
	{

		string adUnitId;

		adUnitId = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";

		// The previous banner, if any, is destroyed before its replacement is made.
		if (bannerView != null){
			bannerView.Destroy();
		}

		// Create a 320x50 banner at the top of the screen.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
		
		// Register for ad events.
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		bannerView.AdOpened += HandleAdOpened;
		bannerView.AdClosing += HandleAdClosing;
		bannerView.AdClosed += HandleAdClosed;
		bannerView.AdLeftApplication += HandleAdLeftApplication;
		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());

	}
	
	/// <summary>
	/// Follows the same pattern for a full-screen interstitial, storing it in interstitial for
	/// ShowInterstitial.
	/// </summary>
	private void RequestInterstitial()
	{

		string adUnitId;

		adUnitId = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";


		// Create an interstitial.
		interstitial = new InterstitialAd(adUnitId);

		// Register for ad events.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());

	}


	// Returns an ad request with custom ad targeting.
	private AdRequest createAdRequest()
	{

		// Every request built here carries the same test devices, keyword, targeting and extra, so
		// banner and interstitial loads are targeted alike.
		return new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")
				.AddTestDevice("TEST_DEVICE_ID")
				.AddKeyword("game")
				.SetGender(Gender.Male)
				.SetBirthday(new System.DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra("color_bg", "9B30FF")
				.Build();

	}

	private void ShowInterstitial()
	{
		// IsLoaded guards Show; if nothing has finished loading, the call only logs a message.
		if (interstitial.IsLoaded()) {
				interstitial.Show();
		} else {
			print("Interstitial is not ready yet.");
		}
	}

	#region Banner callback handlers

	public void HandleAdLoaded(object sender, System.EventArgs args)
	{

		print("HandleAdLoaded event received.");

		displayAd = false;

		adAvailable = true;

	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: "
		      + args.Message);
	}

	public void HandleAdOpened(object sender, System.EventArgs args)
	{
		print("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, System.EventArgs args)
	{
		print("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{

		// Marks the banner for destruction on the next Update and starts level loading
		// immediately. Update then sets loadingTheLevel a second time when it handles destroyAd.
		displayGUI = true;

		destroyAd = true;

		print("HandleAdLeftApplication event received");

		if (returnObject != null){
			
			if (returnObject.name == "Main Camera" || returnObject.name == "Main_Camera"){
				
				Mainmenu_Script script;
				
				script = returnObject.GetComponent<Mainmenu_Script>();
				script.loadingTheLevel = true;
				
			}
			else if (returnObject.name == "Horsey"){
				
				Horsey_Script script;
				
				script = returnObject.GetComponent<Horsey_Script>();
				script.loadingTheLevel = true;
				
			}

		}

	}

	#endregion

	#region Interstitial callback handlers
	
	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: "
		      + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, System.EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		print("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}
	#endregion
}
