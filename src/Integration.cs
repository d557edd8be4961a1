/*
 * Starts the game's online services once and then keeps them running. The first Init call checks
 * the required callbacks and creates a persistent object that holds this component and the save
 * and server components. It then starts a coroutine that settles the device id, may merge a legacy
 * Play Store save, creates the payment service, waits for authorization behind a progress bar and
 * starts online saves. Later Init calls only rerun the steps that follow authorization. Every
 * coroutine runs on the one static instance, where a ping loop polls the server for bonuses, gifts
 * and statistic settings, and static helpers exchange rubies for gold or stars.
 */
using System.Collections;
using UnityEngine;

internal class Integration : MonoBehaviour
{
    /// <summary>
    /// Set before the object is created, so the first Init call does the setup and every later call
    /// takes the re-entry branch.
    /// </summary>
    private static bool initialized = false;
    public static Integration instance;
    /// <summary>
    /// Set when the server reports overload, which lengthens the wait between pings in
    /// PingCoroutine.
    /// </summary>
    private bool lightMode = false;

    public static void Init()
    {
        // On re-entry, progress is reported ready only for campaign games whose saves are ready,
        // then the ping loop restarts and pending gifts are shown.
        if (initialized) {
            if (The.gameKind == GameKind.Campaign && Saves.isReady) {
                IntegrationCallbacks.OnProgressReady();
            }
            OnAuthorizationSuccessSaveReady();
            ShowGiftsAndBonusesPopup();
        } else {
            // Both callbacks are checked before any state changes, so a throw leaves initialized
            // false and a later Init can try again.
            if (IntegrationCallbacks.ShowGiftsAndBonusesPopup == null) {
                UnityEngine.Debug.LogError("IntegrationCallbacks.ShowGiftsAndBonusesPopup is not set");
                throw new System.Exception("IntegrationCallbacks.ShowGiftsAndBonusesPopup is not set");
            }
            if (IntegrationCallbacks.OnRubiesChanged == null) {
                UnityEngine.Debug.LogError("IntegrationCallbacks.OnRubiesChanged is not set");
                throw new System.Exception("IntegrationCallbacks.OnRubiesChanged is not set");
            }
            
            initialized = true;
            SetDeviceID();
            StatisticCollector.Init();
            // DontDestroyOnLoad keeps this object alive across scene loads, and with it the
            // coroutines and the online save and server components.
            GameObject gameObject = new GameObject("IntegrationService");
            DontDestroyOnLoad(gameObject);
            instance = gameObject.AddComponent<Integration>();
            OnlineSaves.SetInstance(gameObject.AddComponent<OnlineSaves>());
            Server.SetInstance(gameObject.AddComponent<Server>());

            // This is the static StartCoroutine defined below, which needs instance to be assigned
            // just above.
            StartCoroutine(instance.InitSystemCoroutine());
        }
    }

    public static void SetDeviceID()
    {
        GlobalSetup.deviceID = SystemInfo.deviceUniqueIdentifier;
    }

    private IEnumerator InitSystemCoroutine()
    {
        // Looks for a slot holding this device's id. An empty slot stores it, a matching slot ends
        // the search, and a slot holding a different id moves on to the key with one more x
        // appended, for at most 100 keys. Example: if the base key holds another id and the key
        // ending in x is empty, the current id is written there.
        var key = "DeviceUniqueIdentifier46";
        Debug.Log("InitSystemCoroutine");
        string currentId = SystemInfo.deviceUniqueIdentifier;
        if (currentId != string.Empty) {
            for (int i = 0; i < 100; i++) {
                string oldId = PlayerPrefs.GetString(key, string.Empty);
                if (oldId == string.Empty) {
                    PlayerPrefs.SetString(key, currentId);
                    PlayerPrefs.Save();
                    break;
                } else if (oldId != currentId) {
                    key += "x";
                } else {
                    break;
                }
            }
        }
        // The merge flag is stored before the merge starts, so the merge runs at most once per
        // install even if it fails or is cut off midway.
        if (The.setup.LegacyDeviceUniqueIdentifier && PartnerSetup.partner == PartnerKind.PlaystoreAndroid) {
            var legacySaveProcessed = PlayerPrefs.GetInt("LegacyServerSaveProcessed4", 0);
            if (legacySaveProcessed == 0) {
                Debug.Log("Merge saves");
                PlayerPrefs.SetInt("LegacyServerSaveProcessed4", 1);
                PlayerPrefs.Save();
                yield return StartCoroutine(MergeLegacyServerSave());
                Debug.Log("Merge saves done");
            }
        }
        
        // The payment service exists before Wealth.Init and InitPaymentService run. After the init
        // callback, each of the three required objects is checked, and a missing one ends the
        // coroutine with online saves never started.
        Payments.CreatePaymentService(instance.gameObject);
        Wealth.Init();

        Payments.InitPaymentService();

        if (IntegrationCallbacks.OnPaymentSystemInit != null) {
            IntegrationCallbacks.OnPaymentSystemInit();
        }
        if (The.paymentService == null) {
            UnityEngine.Debug.LogError("Payment Service = null");
            yield break;
        }
        if (Wealth.playerWealth == null) {
            UnityEngine.Debug.LogError("playerWealth = null");
            yield break;
        }
        if (PartnerSetup.currentPartnerConfig == null) {
            UnityEngine.Debug.LogError("PartnerSetup.CurrentPartnerConfig = null");
            yield break;
        }

        // Waits up to the service's auth timeout, checking every frame, until an auth result or
        // the ready flag appears. The progress bar shows how much of the timeout has passed, and
        // it is shown only if a wait is actually needed.
        var authTimeout = new RealTimer(The.paymentService.GetAuthTimeout());
        bool progressShown = false;
        if (!authTimeout.IsEnded() && Auth.currentAuth == null && !Auth.isReady) {
            GuiBase.ShowProgress();
            progressShown = true;
        }
        while (!authTimeout.IsEnded() && Auth.currentAuth == null && !Auth.isReady) {
            GuiBase.SetProgress(authTimeout.GetCompletePercent());
            yield return null;
        }
        if (progressShown) {
            GuiBase.HideProgress();
            progressShown = false;
        }
        if (authTimeout.IsEnded()) {
            UnityEngine.Debug.Log("Auth timeout from " + The.paymentService.GetType() + " timeout:" + The.paymentService.GetAuthTimeout());
        }

        // After a partner login, the auth state is cleared and the partner's service replaces the
        // current one, then a second wait runs with that service's timeout.
        bool hadLogedInWithPartner = Auth.HasLogedInWithPartner();
        if (hadLogedInWithPartner) {
            Auth.currentAuth = null;
            Auth.isReady = false;
            SwitchPaymentSystem(Auth.GetAuthorizationInfo().GetPartnerKind());

            authTimeout = new RealTimer(The.paymentService.GetAuthTimeout());

            if (!authTimeout.IsEnded() && Auth.currentAuth == null && !Auth.isReady) {
                GuiBase.ShowProgress();
                progressShown = true;
            }

            while (!authTimeout.IsEnded() && Auth.currentAuth == null && !Auth.isReady) {
                GuiBase.SetProgress(authTimeout.GetCompletePercent());
                yield return null;
            }

            if (progressShown) {
                GuiBase.HideProgress();
                progressShown = false;
            }
            if (authTimeout.IsEnded()) {
                UnityEngine.Debug.Log("Auth timeout partner from " + The.paymentService.GetType() + " timeout:" + The.paymentService.GetAuthTimeout());
            }
        }

        // Reached on timeout and on failure alike. The game and statistics are told, and
        // Wealth.OnAuthorized below still runs afterwards.
        if (Auth.currentAuth == null && Auth.IsAuthEnabled()) {
            Debug.Log(Localization.Get("ServerAuthorizationFailed"));
            IntegrationCallbacks.OnConnectionFailed("Failed to authorize");
            Auth.SetReady();

            StatisticCollector.Error(LogType.Warning, "FailedToAuthorize", null, true);
        }

        Wealth.OnAuthorized();
        
        // Online saves start only in campaign games, once authorization has settled.
        if (The.gameKind == GameKind.Campaign) {
            OnlineSaves.Init();
        }
    }

    /// <summary>
    /// Three stages of 5 seconds each share one progress bar over 15 seconds: authorize with the
    /// legacy Play Store service, fetch the server save and keep it if it is better, then rebuild
    /// level progress from friend info. Example: 2.5 seconds into stage two, the bar shows (5 +
    /// 2.5) / 15 = 0.5.
    /// </summary>
    IEnumerator MergeLegacyServerSave()
    {
        const float timeout1 = 5;
        const float timeout2 = 5;
        const float timeout3 = 5;
        const float totalTimeout = timeout1 + timeout2 + timeout3;

        RealTimer timer1 = new RealTimer(timeout1);

        GuiBase.ShowProgress();
        GuiBase.SetProgress(0f);

        // The legacy service replaces any current one and is destroyed at the end, so
        // InitSystemCoroutine adds the regular service afterwards.
        The.paymentService = gameObject.AddComponent<AndroidPlayStoreLegacy>();

        Wealth.Init();

        Payments.InitPaymentService();

        while (!timer1.IsEnded() && Auth.currentAuth == null && !Auth.isReady) {
            GuiBase.SetProgress(timer1.Passed() / totalTimeout);
            yield return null;
        }
        // Without authorization, the legacy service is removed, auth state is cleared and the
        // later stages are skipped.
        if (Auth.currentAuth == null) {
            Debug.Log("Not authorized!");
            GuiBase.HideProgress();
            Destroy(The.paymentService);
            Auth.isReady = false;
            Auth.loginData = null;
            yield break;
        }

        RealTimer timer2 = new RealTimer(timeout2);
        bool ready = false;
        Server.SendPostRequestBytes(LoadSaveRequest.CreateLoadSaveRequest(), delegate(WWWRequest responseData)
        {
            try
            {
                string realLocalSaveHash = "[no hash]";
                Progress realLocalSave = Saves.LoadSave(false);
                Progress serverSave = null;
                string realLocalSaveText = "[no save]";
                if (realLocalSave != null) {
                    realLocalSaveText = Saves.GetSaveTextAndHash(realLocalSave, out realLocalSaveHash);
                }

                Debug.Log("SAVE: (Legacy) Real local save hash = " + realLocalSaveHash
                    + ". Text = \nProtected text: " + realLocalSaveText);

                try
                {
                    // A parse failure is logged and leaves serverSave null, so the local save
                    // stays.
                    serverSave = Saves.LoadProgressFromBytes(responseData.www.ResponseBytes());
                }
                catch(System.Exception e)
                {
                    Debug.LogError("SAVE: (Legacy) Error while loading progress from server: " + e);
                }
                
                // A response that arrives after the stage-two timeout changes nothing. The server
                // save wins when there is no local save or when IsBetterThan says so, and it is
                // written at once.
                if (!timer2.IsEnded() && serverSave != null) {
                    if (realLocalSave == null || serverSave.IsBetterThan(realLocalSave)) {
                        Debug.Log("SAVE: (legacy) Take server save " + serverSave.GetDescription());
                        The.progress = serverSave;
                        Saves.SaveProgress(The.progress, false, true, true);
                    }
                }
            }
            finally
            {
                // Set in finally so the wait loop ends even when loading the local save throws. A
                // late response leaves it alone, as ready then belongs to stage three.
                if (!timer2.IsEnded()) {
                    ready = true;
                }
            }
        });

        while (!ready && !timer2.IsEnded()) {
            GuiBase.SetProgress((timeout1 + timer2.Passed()) / totalTimeout);
            yield return null;
        }


        // ready is reused for stage three, so it must be cleared before the friend-info request.
        ready = false;
        RealTimer timer3 = new RealTimer(timeout3);
        Server.SendPostRequest(GetFriendInfoRequest.GetGetFriendInfoRequest(
            SystemInfo.deviceUniqueIdentifier, 
            The.paymentService.GetPartnerName()),
            delegate(WWWRequest request)
        {
            try
            {
                var resp = WWWRequestEncoder.DecodeResponse<FriendInfoResponse>(request, FriendInfoResponse.Deserialize);
                if (resp != null) {
                    // Levels with a recorded score are set, and every lower level without one in
                    // that campaign is filled with a random score of 20000–29999. Every campaign
                    // keyed below the highest scored one is filled completely.
                    if (The.progress == null) {
                        The.progress = Progress.CreateDefaultSave();
                    }
                    if (resp.campaigns != null) {
                        int maxCampaignWithScore = 0;
                        foreach (var campaignAndLevelsInfo in resp.campaigns.levels) {
                            int maxLevelWithScore = 0;

                            if ((int)campaignAndLevelsInfo.Key > maxCampaignWithScore) {
                                maxCampaignWithScore = (int)campaignAndLevelsInfo.Key;
                            }
                            foreach (var levelAndScoreInfo in campaignAndLevelsInfo.Value.levelScores) {
                                Debug.Log("Set level " + campaignAndLevelsInfo.Key + " completed: " + levelAndScoreInfo.Key + " scores:" + levelAndScoreInfo.Value);
                                ProgressLogic.SetLevelCompletedRaw(campaignAndLevelsInfo.Key, levelAndScoreInfo.Key, levelAndScoreInfo.Value);

                                if (levelAndScoreInfo.Key > maxLevelWithScore) {
                                    maxLevelWithScore = levelAndScoreInfo.Key;
                                }
                            }

                            // Example: scores for levels 2 and 5 give levels 1, 3 and 4 filler
                            // scores.
                            for (int levelNo = 1; levelNo <= maxLevelWithScore; ++levelNo) {
                                if (!campaignAndLevelsInfo.Value.levelScores.ContainsKey(levelNo))
                                    ProgressLogic.SetLevelCompletedRaw(campaignAndLevelsInfo.Key, levelNo, 20000 + Random.Range(0, 10000));
                            }
                        }
                        // Complete all campaigns before...
                        foreach(var camp in CampaignSetup.Campaigns) {
                            if ((int)camp.Key < maxCampaignWithScore) {
                                for (int levelNo = 1; levelNo <= camp.Value.GetLevelCount(); ++levelNo) {
                                    ProgressLogic.SetLevelCompletedRaw(camp.Key, levelNo, 20000 + Random.Range(0, 10000));
                                }
                            }
                        }
                    }
                }
            }
            catch (ErrorException e)
            {
                // The error is logged and ready is still set below, which ends the stage-three
                // wait early.
                Debug.LogError("Failed to receive friend info error: " + e);
            }
            ready = true;
        });

        while (!ready && !timer3.IsEnded()) {
            GuiBase.SetProgress((timeout1 + timeout2 + timer3.Passed()) / totalTimeout);
            yield return null;
        }

        // Auth state is cleared along with the legacy service, so the auth wait in
        // InitSystemCoroutine starts from nothing.
        GuiBase.HideProgress();
        UnityEngine.Debug.Log("Destroying AndroidPlayStoreLegacy");
        Destroy(The.paymentService);
        Auth.isReady = false;
        Auth.currentAuth = null;
        Auth.loginData = null;
        yield return null;
    }

    /// <summary>
    /// Facebook and Google Plus each get the local save, its hash and the previous service before
    /// Init(null), and the previous service is handed over rather than destroyed here. Cheats
    /// destroys the current service first and switches the partner setting. Unknown kinds are only
    /// logged and leave the service in place.
    /// </summary>
    public static void SwitchPaymentSystem(PartnerKind partnerKind)
    {
        Debug.Log("Switching payment system to: " + partnerKind);
        switch (partnerKind) {
            case PartnerKind.Facebook: {
                    var oldService = The.paymentService;
                    Progress localProgress = Saves.LoadSave(false);
                    string localHash = null;
                    if (localProgress != null) {
                        Saves.GetSaveTextAndHash(localProgress, out localHash);
                    }

                    The.paymentService = instance.gameObject.AddComponent<FacebookPlugin>();
                    (The.paymentService as FacebookPlugin).SetProgress(localProgress, localHash);
                    (The.paymentService as FacebookPlugin).SetPaymentService(oldService);
                    // Propperly initialize payment service:
                    The.paymentService.Init(null);
                    break;
                }
            case PartnerKind.GooglePlus: {
                    var oldService = The.paymentService;

                    Progress localProgress = Saves.LoadSave(false);
                    string localHash = null;
                    if (localProgress != null) {
                        Saves.GetSaveTextAndHash(localProgress, out localHash);
                    }

                    The.paymentService = instance.gameObject.AddComponent<GooglePlus>();
                    (The.paymentService as GooglePlus).localProgress = localProgress;
                    (The.paymentService as GooglePlus).localHash = localHash;
                    (The.paymentService as GooglePlus).SetPaymentService(oldService);
                    // Propperly initialize payment service:
                    The.paymentService.Init(null);
                    break;
                }
            case PartnerKind.Cheats:
                Destroy(The.paymentService);
                PartnerSetup.SetPartner(PartnerKind.Cheats);
                The.paymentService = instance.gameObject.AddComponent<CheatsPaymentService>();
                The.paymentService.Init(string.Empty);
                break;
            default:
                Debug.LogError("!!!!!!!!!!PartnerKind: " + partnerKind + " does not exists!");
                break;
        }
    }

    public static void OnAuthorizationSuccessSaveReady()
    {
        // Stopping by name before starting by name keeps at most one ping loop running.
        // StopCoroutine with a string stops only coroutines started with that same string.
        instance.StopCoroutine("PingCoroutine");
        instance.StartCoroutine("PingCoroutine");
    }

    public static void NotifyWhenLivesFull(bool onlyWhenEmpty)
    {
        if(Payments.PaymentServiceExists()) {
            The.paymentService.NotifyWhenLivesFull(onlyWhenEmpty);
        }
    }

    public static bool EnabledLeaderboards()
    {
        if (!Payments.PaymentServiceExists()) {
            return false;
        }
        return The.paymentService.EnabledLeaderboards();
    }

    /// <summary>
    /// These two assume a payment service already exists.
    /// </summary>
    public static void ShowLeaderboard(Campaign campaign, int levelIndex)
    {
        Debug.Log("showing eleaderboard for:" + campaign + " " + levelIndex);
        The.paymentService.ShowLeaderboard(campaign, levelIndex);
    }

    public static void ReportCampaignCompleted(Campaign campaign)
    {
        The.paymentService.ReportCampaignCompleted(campaign);
    }

    /// <summary>
    /// Each cycle waits 1 second, sends a ping and waits for the response, then pauses 20 seconds,
    /// or 120 while light mode lasts. Example: after an overload reply, pings come every 121
    /// seconds plus request time until the 600-second timer ends.
    /// </summary>
    public IEnumerator PingCoroutine()
    {
        Timer lightModetimer = null;
        while (true) {
            yield return new WaitForSeconds(1f);
            var request = PingRequest.GetPingRequest();
            yield return StartCoroutine(Server.instance.SendPostRequestCoroutine(request, delegate(WWWRequest www)
            {
                try
                {
                    // An empty response body is ignored without decoding.
                    if(string.IsNullOrEmpty(www.www.ResponseText())) {
                        return;
                    }

                    var resp = WWWRequestEncoder.DecodeResponse<PingResponse>(www, PingResponse.Deserialize);
                    if (resp != null)
                    {
                        if (resp.bonuses != null && resp.bonuses.Count > 0)
                        {
                            // New bonuses are added to those from login before the popup shows,
                            // which relies on Auth.loginData being set.
                            Auth.loginData.bonuses.AddRange(resp.bonuses);
                            ShowGiftsAndBonusesPopup();

                        }
                        if (resp.sl != 0)
                        {
                            // A nonzero sl replaces the statistic level, and the value 10 also
                            // turns on logging of every HTTP request.
                            StatisticsSetup.levelOfStatistic = resp.sl;
                            if (resp.sl == 10)
                            {
                                HTTP.Request.LogAllRequests = true;
                                HTTP.Request.VerboseLogging = true;
                            }
                        }
                        if (resp.gifts != null && resp.gifts.Count > 0)
                        {
                            foreach (var gift in resp.gifts)
                            {
                                // Each gift goes through the payment service before the whole list
                                // is passed to Friends.
                                The.paymentService.ProcessGift(gift);
                            }
                            Friends.AddGifts(resp.gifts);
                        }
                    }
                }
                catch (ErrorException e)
                {
                    // Only the ServerOverloaded error starts light mode, and a repeat of it
                    // restarts the 600-second timer.
                    if (e.error == "ServerOverloaded")
                    {
                        Debug.Log("LightMode active");
                        lightMode = true;
                        lightModetimer = new Timer(600f);
                    }
                }
                catch (System.Exception e) {
                    Debug.LogError(e);
                }
            }));
            if (lightMode)
            {
                if (lightModetimer != null && lightModetimer.IsEnded())
                {
                    Debug.Log("LightMode inactive");
                    lightMode = false;
                    yield return new WaitForSeconds(20f);
                }
                else
                {
                    yield return new WaitForSeconds(120f);
                }
            }
            else
            {
                yield return new WaitForSeconds(20f);
            }
        }
    }

    /// <summary>
    /// Hides MonoBehaviour.StartCoroutine so static code can start coroutines on the shared
    /// instance. The cast calls the base method instead of recursing into this one, and null is
    /// returned while no instance exists.
    /// </summary>
    public new static Coroutine StartCoroutine(IEnumerator routine)
    {
        if (instance == null) {
            Debug.LogError("no instance found for starting couroutine!");
            return null;
        }
        return ((MonoBehaviour)instance).StartCoroutine(routine);
    }

    /// <summary>
    /// Runs every frame: income is checked and all local notifications are removed while the game
    /// is running.
    /// </summary>
    public void Update()
    {
        Wealth.CheckCurrentIncome();
        Notifications.RemoveAllLocalNotifications();
    }

    public static bool CanStartCoroutine()
    {
        return instance != null;
    }

    public static void ActivateGiftCard(string value)
    {
        Debug.LogError("Activating giftcard:" + value);
    }

    public static void ShowGiftsAndBonusesPopup()
    {
        if (IntegrationCallbacks.ShowGiftsAndBonusesPopup != null) {
            IntegrationCallbacks.ShowGiftsAndBonusesPopup();
        } else {
            Debug.LogError("GuiCallbacks.ShowGiftsAndBonusesPopup not set");
        }
    }

    
    /// <summary>
    /// Gold is added only when Consume succeeds, and then progress is saved to the server. Example:
    /// with a ratio of 10, 3 rubies give 30 gold, while zero or negative counts return false and
    /// leave the wallet untouched.
    /// </summary>
    public static bool ConvertRubies(int rubyCount)
    {
        if (rubyCount > 0 && Wealth.Consume(WealthType.RUBIES, rubyCount, TransactionType.ConvertRubies)) {
            ProgressLogic.AddGold(rubyCount * RubySetup.RubiesToGoldRatio);
            Saves.SaveProgressToServer();
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// An unknown pack or a failed Consume returns false and changes nothing. Otherwise the pack's
    /// rubies are spent for its gold.
    /// </summary>
    public static bool ConvertRubiesToGold(GoldPack goldKey)
    {
        GoldPackConfig rate;
        if (RubySetup.GoldExchangeRatesDict.TryGetValue(goldKey, out rate)) {
            if (Wealth.Consume(WealthType.RUBIES, rate.Ruby, TransactionType.ConvertRubiesWithBonus)) {
                ProgressLogic.AddGold(rate.Gold);
                Saves.SaveProgressToServer();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// starKey is both the lookup key for the ruby price and the number of stars granted.
    /// </summary>
    public static bool ConvertRubiestoStarsWithBonus(int starKey)
    {
        int rate;
        if (RubySetup.StarsExchangeRatesDict.TryGetValue(starKey, out rate)) {
            if (Wealth.Consume(WealthType.RUBIES, rate, TransactionType.PurchaseStars)) {
                ProgressLogic.AssignBoughtStars(starKey);
                Saves.SaveProgressToServer();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stars are rubyCount divided by StarToRubyRatio in integer math, while all rubyCount rubies
    /// are spent. Example: with a ratio of 3, 7 rubies give 2 stars.
    /// </summary>
    public static bool ConvertRubiesToStars(int rubyCount)
    {
        if (rubyCount > 0 && Wealth.Consume(WealthType.RUBIES, rubyCount, TransactionType.PurchaseStars)) {
            ProgressLogic.AssignBoughtStars(rubyCount / RubySetup.StarToRubyRatio);
            Saves.SaveProgressToServer();
            return true;
        } else {
            return false;
        }
    }
}
