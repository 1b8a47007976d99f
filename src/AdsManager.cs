/*
 * Chooses and shows ads from several networks and grants rewards when a rewarded video finishes.
 * Initialize sets up the networks. PreloadAds advances the persisted adsCounter that
 * ShowInstertitialAd tests, so the order of these calls decides when interstitials appear.
 * Interstitials go to a network drawn at random from a ten-slot table weighted by
 * PreferencesManager.Conf, with fallbacks when the chosen network has nothing cached. Rewarded
 * requests store what to grant in the shared static fields rewardedType, rewardEquipment and
 * equipmentScreen, which UnityHandler reads when the Unity Ads video reports back; the AdBuddiz
 * path always pays coins.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using ChartboostSDK;
using System.Collections.Generic;

public class AdsManager
{
    /// <summary>
    /// When true, Unity Ads is initialised in test mode and AdBuddiz test mode is switched on. It
    /// is read only inside Initialize, so it must be set before that call.
    /// </summary>
    public static bool testing = false;


	/// <summary>
	/// Created only by PreloadAdmobInterstitial, which Initialize calls for non-pro players, so the
	/// Show calls on it need Initialize to have run first.
	/// </summary>
	private static InterstitialAd interstitialAdmob;
	/// <summary>
	/// While true, ShowInstertitialAd returns without showing anything and
	/// ShowInstertitialAdDefault always picks AdMob.
	/// </summary>
	private static bool showAdmob = false;
	private static AdsChartboost chartboost;


    /// <summary>
    /// This is never reset after a video. ShowRewardedAd sets COINS; a video started through
    /// ShowUnityRewardedVideo alone grants the kind set last, or COINS (value 0) if nothing has
    /// been set yet.
    /// </summary>
    private static REWARDED_TYPE rewardedType;
    /// <summary>
    /// Stored by ShowRewardedAdEquipment for UnityHandler to grant and display after the video;
    /// they stay set afterwards.
    /// </summary>
    private static GLEquipment rewardEquipment;
    private static EquipmentsScreen equipmentScreen;

    public enum REWARDED_TYPE {
        COINS = 0,
        EQUIPMENT = 1,
        SKILLS_BOOST = 2,
        SKILL_UPGRADE = 3,
        RECOVERY = 4
    }


	public static int adsProvidersCount = 6;




	public static void Initialize(string language){
        PlayerDefinition player = PreferencesManager.PlayerDefinition;

        // Unity Ads starts before the pro check, so pro players can still watch rewarded videos
        // while the other networks stay uninitialised.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",testing);
        if (player.hasPro)
            return;

        AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_PUBLISHER_KEY");
        if ( testing )
			AdBuddizBinding.SetTestModeActive();
		AdBuddizBinding.CacheAds();
        // Each call to Initialize adds this handler again, and each added copy pays once per
        // finished video.
        AdBuddizRewardedVideoManager.didComplete += AdbuddizRewardedHandler;

        Advertisement.debugLevel = Advertisement.DebugLevel.Debug;

        chartboost = new AdsChartboost();
        PreloadAdmobInterstitial();
	}

	public static void ShowProvider(){
		Debug.Log(GetProvider() + " AD");
	}

	public static void ShowInstertitialAd(){
        PlayerDefinition player = PreferencesManager.PlayerDefinition;
        if (player.hasPro)
            return;

        // No interstitials until adsCounter reaches 4; only PreloadAds raises it here.
        if ( player.adsCounter < 4 )
			return;
		if ( showAdmob ){
			return;
		}


		// With AdsCount 3, counters 6, 9, 12 qualify (3 is below the floor of 4). AdsCount must be
		// nonzero, or the modulo throws DivideByZeroException.
		if ( player.adsCounter % PreferencesManager.Conf.AdsCount == 0 ) {
			// Codes: 0 Unity Ads, 1 Chartboost interstitial, 2 Chartboost rewarded video, 3
			// AdBuddiz, 4 AdMob. An unfilled slot gives -1, which matches no branch and shows
			// nothing.
			int provider = GetProvider();
			if ( provider == 0 ){
				if(Advertisement.IsReady()){
					Advertisement.Show();
				}
			}
			else if (provider == 1){
				if ( Chartboost.hasInterstitial(CBLocation.Default) ) {
					Chartboost.showInterstitial(CBLocation.Default);
				}
				else{
					// With nothing cached, true sends this to AdMob; the rewarded branch below
					// passes false and gets Unity Ads instead.
					ShowInstertitialAdDefault(true);
				}
			}
			else if (provider == 2){
				if ( Chartboost.hasRewardedVideo(CBLocation.Default) ) {
					Chartboost.showRewardedVideo(CBLocation.Default);
                    InfinarioController.Instance.ReportRewardVideoAutoShowed();
                }
				else{
					ShowInstertitialAdDefault(false);
				}
			}
			else if( provider == 3){
				AdBuddizBinding.ShowAd();
			}
			else if( provider == 4){
				interstitialAdmob.Show();
			}
		}
	}

	/// <summary>
	/// Applies the pro and counter-floor checks but not the AdsCount modulo.
	/// </summary>
	public static void ShowInstertitialAdDefault(bool staticAd = false){
        PlayerDefinition player = PreferencesManager.PlayerDefinition;
        if (player.hasPro)
            return;

        if ( player.adsCounter < 4 )
			return;
		if(showAdmob || staticAd){
				interstitialAdmob.Show();
		}
		else{
			if(Advertisement.IsReady()){
				Advertisement.Show();
			}
		}
	}

	/// <summary>
	/// Provider 0 shows the Unity rewarded zone only if the default placement is ready. Provider 1
	/// tries AdBuddiz and falls back to Unity. An unfilled slot (-1) also goes to Unity.
	/// </summary>
	public static void ShowRewardedAd(){
        rewardedType = REWARDED_TYPE.COINS;
        InfinarioController.Instance.ReportRewardVideoClicked();

        int provider = GetProviderRewarded();
		if ( provider == 0 ){
			if(Advertisement.IsReady()){
				ShowUnityRewardedVideo();
			}
		}
		else if (provider == 1){
			if ( AdBuddizBinding.RewardedVideo.IsReadyToShow() ) {
				AdBuddizBinding.RewardedVideo.Show();
			}
			else{
				ShowUnityRewardedVideo();
			}
		}
		else{
			ShowUnityRewardedVideo();
		}
	}

	/// <summary>
	/// The reward flows only through resultCallback. If the zone is not ready, nothing shows,
	/// UnityHandler never runs and rewardedType keeps its value.
	/// </summary>
	public static void ShowUnityRewardedVideo(string zone = "rewardedVideoZone")
	{
		ShowOptions options = new ShowOptions();
        options.resultCallback = UnityHandler;
        
        if(Advertisement.IsReady(zone))
		{
            Advertisement.Show(zone, options);
		}
	}

	public static void PreloadAds(){
        PlayerDefinition player = PreferencesManager.PlayerDefinition;
        // The counter is raised and saved before the pro check, so it keeps rising for pro players
        // too.
        player.adsCounter++;
        PreferencesManager.SavePlayerDefinition();

        if (player.hasPro)
            return;


        Chartboost.cacheInterstitial(CBLocation.Default);

        Debug.Log("PRELOAD" + player.adsCounter);
	}

	public static void PreloadRewarded(){
        // When this weight is zero or less, GetProviderRewarded never returns 1, so no fetch is
        // needed.
        if (PreferencesManager.Conf.RewardedAdbuddiz > 0)
            AdBuddizBinding.RewardedVideo.Fetch();
    }


	private static void PreloadAdmobInterstitial()
	{
		string adUnitId = "unexpected_platform";

		adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";


		interstitialAdmob = new InterstitialAd(adUnitId);
		// The request is tagged for child-directed treatment. It is loaded once per Initialize,
		// and a failure is only logged.
		AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();

		interstitialAdmob.OnAdFailedToLoad += HandleAdFailedToLoad;

		interstitialAdmob.LoadAd(request);
	}

	public static void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.LogError("Interstitial Failed to load: "
			+ args.Message);
	}






	/// <summary>
	/// Fills ten slots in fixed provider order by each Conf weight and leaves the rest at -1.
	/// Example: AdsUnity 3, AdsChartboost 2, others 0 gives slots 0-2 = 0, 3-4 = 1, 5-9 = -1, so
	/// 30% Unity, 20% Chartboost and 50% no ad. Weights beyond ten slots in total are cut, taking
	/// slots from the later providers.
	/// </summary>
	private static int GetProvider(){
		int[] list = new int[10];

		int i = 0;
		for(i = 0; i < 10; i++){
			list[i] = -1;
		}

		for( i = 0; i < PreferencesManager.Conf.AdsUnity; i++){
			if ( i >= 10 ){
				break;
			}
			list[i] = 0;
		}
		// n marks where the next provider's run starts. A break at 10 leaves i at 10, so the later
		// loops add nothing.
		int n = i;
		for( i = n; i < n + PreferencesManager.Conf.AdsChartboost; i++){
			if ( i >= 10 ){
				break;
			}
			list[i] = 1;
		}

		n = i;
		for( i = n; i < n + PreferencesManager.Conf.AdsChartboostRewarded; i++){
			if ( i >= 10 ){
				break;
			}
			list[i] = 2;
		}

		n = i;
		for( i = n; i < n + PreferencesManager.Conf.AdsAdbuddiz; i++){
			if ( i >= 10 ){
				break;
			}
			list[i] = 3;
		}

		n = i;
		for( i = n; i < n + PreferencesManager.Conf.AdsAdmob; i++){
			if ( i >= 10 ){
				break;
			}
			list[i] = 4;
		}

		// The integer overload excludes 10, so the index runs from 0 to 9.
		int r = UnityEngine.Random.Range(0, 10);

		return list[r];
	}

	/// <summary>
	/// RewardedUnity 2 and RewardedAdbuddiz 3 give 20% Unity, 30% AdBuddiz and 50% -1.
	/// ShowRewardedAd sends -1 to Unity as well, so Unity gets 70%.
	/// </summary>
	private static int GetProviderRewarded(){
		int[] list = new int[10];

		int i = 0;
		for(i = 0; i < 10; i++){
			list[i] = -1;
		}

		for( i = 0; i < PreferencesManager.Conf.RewardedUnity; i++){
			if ( i >= 10 ){
				break;
			}
			list[i] = 0;
		}

		int n = i;
		for( i = n; i < n + PreferencesManager.Conf.RewardedAdbuddiz; i++){
			if ( i >= 10 ){
				break;
			}
			list[i] = 1;
		}

		int r = UnityEngine.Random.Range(0, 10);
		return list[r];
	}


    static void UnityHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                Debug.Log("Ad Finished. Rewarding player...");

                // A finished SKILL_UPGRADE video matches no branch and grants nothing, yet is
                // still saved and reported as completed.
                if (rewardedType == REWARDED_TYPE.COINS)
                {

                    PreferencesManager.PlayerDefinition.money += PreferencesManager.Conf.AdReward;
                    PreferencesManager.PlayerDefinition.moneyTotal += PreferencesManager.Conf.AdReward;
                    Menu.Instance.ShowEarnWindow();
                }
                else if (rewardedType == REWARDED_TYPE.EQUIPMENT)
                {
                    // The array is copied to a list, the id is appended and the result is written
                    // back as a new array. An id that is already owned is added again.
                    List<int> eList = new List<int>(PreferencesManager.PlayerDefinition.equimentsIds);
                    eList.Add(rewardEquipment.id);
                    PreferencesManager.PlayerDefinition.equimentsIds = eList.ToArray();
                    PreferencesManager.SavePlayerDefinition();

                    equipmentScreen.SetEquipment(rewardEquipment);
                }
                else if (rewardedType == REWARDED_TYPE.RECOVERY)
                {
                    PreferencesManager.PlayerDefinition.health = 100;
                    PreferencesManager.SavePlayerDefinition();
                }
                else if (rewardedType == AdsManager.REWARDED_TYPE.SKILLS_BOOST)
                {
                    PreferencesManager.PlayerDefinition.boostAttack = 2;
                    PreferencesManager.PlayerDefinition.boostDefense = 2;
                    PreferencesManager.PlayerDefinition.boostRemaining = 5;
                    PreferencesManager.PlayerDefinition.boostOfferedCounter++;
                    PreferencesManager.SavePlayerDefinition();
                }

                // Saves every finished video, including the coins case, which does not save by
                // itself.
                PreferencesManager.SavePlayerDefinition();
                InfinarioController.Instance.ReportRewardVideoCompleted();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("Ad failed");
                break;
        }
    }   
    /// <summary>
    /// Pays coins whatever rewardedType holds; only ShowRewardedAd reaches AdBuddiz, and it sets
    /// COINS.
    /// </summary>
    static void AdbuddizRewardedHandler()
    {

        PreferencesManager.PlayerDefinition.money += PreferencesManager.Conf.AdReward;
        PreferencesManager.PlayerDefinition.moneyTotal += PreferencesManager.Conf.AdReward;
        PreferencesManager.SavePlayerDefinition();
        Menu.Instance.ShowEarnWindow();
        InfinarioController.Instance.ReportRewardVideoCompleted();
    }


    public static void Disable(){
		chartboost.Disable();
	}


    public static void ShowRewardedAdEquipment(GLEquipment equipment, EquipmentsScreen screen)
    {
        rewardedType = REWARDED_TYPE.EQUIPMENT;
        rewardEquipment = equipment;
        equipmentScreen = screen;

        // Skips provider choice and always uses Unity, since only UnityHandler reads the stored
        // equipment and screen.
        ShowUnityRewardedVideo();
    }
    public static void ShowRewardedAdRecovery(FighterScreen screen)
    {
        rewardedType = REWARDED_TYPE.RECOVERY;
        ShowUnityRewardedVideo();
    }
    public static void ShowRewardedAdBoostSkills()
    {
        rewardedType = REWARDED_TYPE.SKILLS_BOOST;
        ShowUnityRewardedVideo();
    }
}
