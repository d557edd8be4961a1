/*
 * Reads and updates the player's per-campaign level progress held in The.progress, derives unlock,
 * completion and star state from it, and tracks gold and bought stars in static dictionaries.
 * GetCampaignProgress and GetLevelProgress create missing entries on demand, so many read paths
 * also insert empty records into The.progress. A campaign's unlock state depends on the completion
 * of every required campaign, and completion depends on the last level's score or the unlock
 * index. SetLevelCompleted records a score, raises maxUnlockedLevelIndex, spends any bought stars
 * held for the newest unlocked campaign, then reports to the server and saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ProgressLogic
{
  internal static HashSet<LevelConfig> gotStar1 = new HashSet<LevelConfig>();
  internal static HashSet<LevelConfig> gotStar2 = new HashSet<LevelConfig>();
  internal static HashSet<LevelConfig> gotStar3 = new HashSet<LevelConfig>();
  /// <summary>
  /// Bought stars not yet spent, keyed by the campaign that was the newest unlocked one when they
  /// were banked; AssignBoughtStars drains the entry as completed levels gain room for more stars.
  /// </summary>
  static Dictionary<Campaign, int> StarsBought = new Dictionary<Campaign, int>();
  /// <summary>
  /// Gold starts with only Campaign.None; AddGold adds the key of another unlocked campaign.
  /// </summary>
  static Dictionary<Campaign, int> Gold = new Dictionary<Campaign, int>()
    {
      { Campaign.None, 0 },
    };

  /// <summary>
  /// Picks the highest Campaign enum value among configured campaigns whose unlock state is
  /// Unlocked, comparing by enum order rather than dictionary order; with no progress loaded, or
  /// nothing above None unlocked, it returns Campaign.None.
  /// </summary>
  public static Campaign GetMaxUnlockedCampaign()
  {
    if (The.progress == null)
    {
      Debug.Log("No progress");
      return Campaign.None;
    }

    var result = Campaign.None;

    foreach (var campaignPair in CampaignSetup.Campaigns)
    {
      if (!IsCampaignUnlocked(campaignPair.Key))
        continue;

      if (result < campaignPair.Key)
        result = campaignPair.Key;
    }
    return result;
  }

  /// <summary>
  /// Highest Campaign enum value among all configured campaigns, unlocked or not; only the presence
  /// of loaded progress is checked.
  /// </summary>
  public static Campaign GetLastCampaign()
  {
    if (The.progress == null)
      return Campaign.None;

    var result = Campaign.None;
    foreach (var campaignPair in CampaignSetup.Campaigns)
    {
      if (result < campaignPair.Key)
        result = campaignPair.Key;
    }
    return result;
  }

  /// <summary>
  /// Looks up a friend's score for one level from the friend data; a null level, or an index
  /// missing from that campaign's score map, gives 0.
  /// </summary>
  public static int GetScore(FriendInfo thisFriendInfo, LevelConfig levelConfig)
  {
    if (levelConfig == null)
    {
      return 0;
    }
    var currentCampaign = levelConfig.Campaign;
    var currentLevelIndex = levelConfig.Index;
    var levelScores = ProgressLogic.GetScoreList(thisFriendInfo, currentCampaign);
    if (!levelScores.ContainsKey(currentLevelIndex))
    {
      return 0;
    }
    return levelScores[currentLevelIndex];
  }

  /// <summary>
  /// Each link of the friend response chain is checked, so partial or absent data yields a new
  /// empty map instead of throwing.
  /// </summary>
  public static DictionaryFixed<int, int> GetScoreList(FriendInfo thisFriendInfo, Campaign currentCampaign)
  {
    if (thisFriendInfo.friendInfoResponse == null
        || thisFriendInfo.friendInfoResponse.campaigns == null
        || thisFriendInfo.friendInfoResponse.campaigns.levels == null
        || !thisFriendInfo.friendInfoResponse.campaigns.levels.ContainsKey(currentCampaign)
        || thisFriendInfo.friendInfoResponse.campaigns.levels[currentCampaign].levelScores == null
    )
      return new DictionaryFixed<int, int>();
    return thisFriendInfo.friendInfoResponse.campaigns.levels[currentCampaign].levelScores;
  }

  public static long GetCurrentScore()
  {
    return The.gameLogic.score.GetValue();
  }

  public static long GetLeaderboardScore()
  {
    return The.gameLogic.GetLeaderboardScores();
  }

  /// <summary>
  /// Scans only the newest unlocked campaign and keeps overwriting nextLevel, so it returns the
  /// last level in that campaign's list order that is unlocked but not completed, or null when
  /// there is none.
  /// </summary>
  public static LevelConfig GetNextUnlockedLevel()
  {
    LevelConfig nextLevel = null;

    var maxUnlockedCampaign = GetMaxUnlockedCampaign();
    foreach (var levelConfig in CampaignConfig.GetCampaign(maxUnlockedCampaign).Levels)
    {
      if (IsLevelUnlocked(levelConfig) && !IsLevelCompleted(levelConfig))
      {
        nextLevel = levelConfig;
      }
    }

    return nextLevel;
  }

  /// <summary>
  /// Returns the level to offer next in the newest unlocked campaign: its last level when the
  /// campaign is complete, level 1 when the unlock index is still 0, otherwise the unlock index
  /// itself. Example: completing level 4 raises the index to 5, so level 5 is returned.
  /// </summary>
  public static CampaignLevelIndex GetMaxUnlockedLevelAndCampaign()
  {
    var maxUnlockedCampaign = GetMaxUnlockedCampaign();
    var maxUnlockedLevel = GetCampaignProgress(maxUnlockedCampaign).maxUnlockedLevelIndex;

    if (IsCampaignCompleted(maxUnlockedCampaign))
    {
      return CampaignLevelIndex.ConstructValidLevelIndex(maxUnlockedCampaign, CampaignConfig.GetCampaign(maxUnlockedCampaign).LevelCount);
    }
    if (maxUnlockedLevel == 0)
    {
      return CampaignLevelIndex.ConstructValidLevelIndex(maxUnlockedCampaign, 1);
    }
    else
    {
      return CampaignLevelIndex.ConstructValidLevelIndex(maxUnlockedCampaign, maxUnlockedLevel);
    }
  }

  /// <summary>
  /// The game counts as finished once the highest-numbered configured campaign is completed;
  /// earlier campaigns are not checked here.
  /// </summary>
  public static bool IsGameCompleted()
  {
    return IsCampaignCompleted(GetLastCampaign());
  }

  /// <summary>
  /// Best stored score for a level, or 0 without a record; unlike GetLevelProgress this adds no
  /// level record, though GetCampaignProgress may add a campaign record.
  /// </summary>
  internal static int GetLevelScores(Campaign campaign, int levelIndex)
  {
    LevelProgress levelProgress;
    var campaignProgress = GetCampaignProgress(campaign);

    if (campaignProgress.levelProgress.TryGetValue(levelIndex, out levelProgress))
      return levelProgress.MaxScores;
    return 0;
  }

  internal static int GetStars(LevelConfig level)
  {
    return GetStars(level, GetLevelScores(level.Campaign, level.Index));
  }

  /// <summary>
  /// Thresholds are tested in ascending star order, so with ascending thresholds the result is how
  /// many the score reaches, and a score exactly at a threshold reaches it. Example: thresholds
  /// 100, 200, 300 and score 250 pass the first two tests and fail the third, giving 2.
  /// </summary>
  public static int GetStars(LevelConfig level, float levelScores)
  {
    if (levelScores < level.GetNeededScoreFor(1))
      return 0;
    if (levelScores < level.GetNeededScoreFor(2))
      return 1;
    if (levelScores < level.GetNeededScoreFor(3))
      return 2;
    return 3;
  }

  /// <summary>
  /// Get-or-create: a level with no record gets a new LevelProgress(0), which is stored in the
  /// campaign progress and returned.
  /// </summary>
  public static LevelProgress GetLevelProgress(Campaign campaign, int index)
  {
    var campaignProgress = GetCampaignProgress(campaign);

    LevelProgress levelProgress;
    if (campaignProgress.levelProgress.TryGetValue(index, out levelProgress))
      return levelProgress;

    levelProgress = new LevelProgress(0);

    campaignProgress.levelProgress[index] = levelProgress;
    return levelProgress;
  }

  /// <summary>
  /// Get-or-create on The.progress.ProgressByCampaign, so merely querying a campaign adds an empty
  /// CampaignProgress for it; The.progress must be non-null here.
  /// </summary>
  public static CampaignProgress GetCampaignProgress(Campaign campaign)
  {
    CampaignProgress campaignProgress;

    if (!The.progress.ProgressByCampaign.TryGetValue(campaign, out campaignProgress))
    {
      campaignProgress = new CampaignProgress();
      The.progress.ProgressByCampaign.Add(campaign, campaignProgress);
    }

    return campaignProgress;
  }

  /// <summary>
  /// The raw score update runs before bought stars are spent, so the level just finished can
  /// already receive them; the unlock index is then raised for The.level before the result goes to
  /// the server and the progress is saved.
  /// </summary>
  public static void SetLevelCompleted(Campaign campaign, int levelIndex, int scores)
  {
    Wealth.ReturnLife();
    SetLevelCompletedRaw(campaign, levelIndex, scores);
    // Only the entry for the campaign that is newest after this completion is spent; if the
    // completion unlocks a new campaign, that campaign's entry is the one checked.
    if (StarsBought.ContainsKey(GetMaxUnlockedCampaign()))
      AssignBoughtStars();

    var levelConfig = The.level;
    Debug.Log("Complete level " + levelConfig.Name);

    {
      var progress = GetCampaignProgress(levelConfig.Campaign);
      // Raises the unlock index to one past the played level, never lowering it.
      progress.maxUnlockedLevelIndex = Mathf.Max(progress.maxUnlockedLevelIndex, levelConfig.Index + 1);
    }

    Server.UpdateLastLevel(levelConfig.Index, levelConfig.Campaign, true, scores);
    Saves.SaveProgressToServer();
  }

  /// <summary>
  /// Records a score with no server, save or star side effects: the unlock index becomes at least
  /// levelIndex + 1 and the best score only ever rises. Example: a stored 1200 followed by a 900
  /// run keeps 1200.
  /// </summary>
  public static void SetLevelCompletedRaw(Campaign campaign, int levelIndex, int scores)
  {
    var progress = GetCampaignProgress(campaign);
    progress.maxUnlockedLevelIndex = Mathf.Max(progress.maxUnlockedLevelIndex, levelIndex + 1);

    {
      Debug.Log("Level completed:" + campaign + " #" + levelIndex + ":" + scores);
      var campaignProgress = GetCampaignProgress(campaign);

      LevelProgress levelProgress;
      if (!campaignProgress.levelProgress.TryGetValue(levelIndex, out levelProgress))
      {
        // The first result creates the record with this score as its best; a score of 0 still
        // leaves the level not completed, since completion means MaxScores > 0.
        levelProgress = new LevelProgress(scores);

        campaignProgress.levelProgress[levelIndex] = levelProgress;
      }
      else
      {
        levelProgress.MaxScores = Mathf.Max(levelProgress.MaxScores, scores);
      }
    }
  }

  /// <summary>
  /// Counts level records with a positive best score across every campaign in the given progress;
  /// levels never played have no record or a 0 score and are not counted.
  /// </summary>
  public static int GetTotalCompletedLevelsCount(Progress progress)
  {
    var count = 0;

    if (progress == null)
    {
      Debug.LogError("Progress is null while: GetTotalCompletedLevelsCount");
      return 0;
    }

    foreach (var campaignPair in progress.ProgressByCampaign)
    {
      foreach (var levelPair in campaignPair.Value.levelProgress)
      {
        if (IsCompleted(levelPair.Value))
          count++;
      }
    }

    return count;
  }

  public static bool IsLevelCompleted(LevelConfig level)
  {
    if (level == null)
    {
      Debug.LogError("Trying to get completed state for null level!");
      return false;
    }

    LevelProgress levelProgress;
    if (GetCampaignProgress(level.Campaign).levelProgress.TryGetValue(level.Index, out levelProgress))
      return IsCompleted(levelProgress);

    return false;
  }

  /// <summary>
  /// Started also covers a level that was failed at least once but never scored.
  /// </summary>
  public static bool IsLevelStarted(LevelConfig level)
  {
    if (level == null)
    {
      Debug.LogError("Trying to get started state for null level!");
      return false;
    }

    LevelProgress levelProgress;
    if (GetCampaignProgress(level.Campaign).levelProgress.TryGetValue(level.Index, out levelProgress))
      return IsStarted(levelProgress);

    return false;
  }

  /// <summary>
  /// A level is current when it is the next one to play in a campaign that is not yet completed:
  /// its index equals the unlock index, or the campaign is unlocked, nothing is unlocked yet and it
  /// is level 1.
  /// </summary>
  public static bool IsLevelCurrent(LevelConfig level)
  {
    if (level == null)
    {
      Debug.LogError("Trying to get current state for null level!");
      return false;
    }

    if (IsCampaignCompleted(level.Campaign))
      return false;

    if (GetCampaignProgress(level.Campaign).maxUnlockedLevelIndex == level.Index)
      return true;

    // campaign is available and first level is not opened yet
    if (IsCampaignUnlocked(level.Campaign) && GetCampaignProgress(level.Campaign).maxUnlockedLevelIndex == 0 && level.Index == 1)
      return true;

    return false;
  }

  public static bool IsLevelUnlocked(LevelConfig level)
  {
    return GetLevelUnlockState(level) == UnlockState.Unlocked;
  }

  /// <summary>
  /// Levels up to the unlock index are unlocked; beyond it only level 1 can be, taking the
  /// campaign's state, which may be RequirementsNotMet rather than Locked. Example: with the index
  /// at 0, level 1 of an unlocked campaign is Unlocked and level 2 is Locked.
  /// </summary>
  public static UnlockState GetLevelUnlockState(LevelConfig level)
  {
    if (level == null)
    {
      Debug.LogError("Trying to get unlocked state for null level!");
      return UnlockState.Locked;
    }

    if (GetCampaignProgress(level.Campaign).maxUnlockedLevelIndex >= level.Index)
      return UnlockState.Unlocked;

    if (level.Index != 1)
      return UnlockState.Locked;

    return GetCampaignUnlockState(level.Campaign);
  }

  public static bool IsCampaignUnlocked(Campaign campaign)
  {
    return GetCampaignUnlockState(campaign) == UnlockState.Unlocked;
  }

  /// <summary>
  /// A campaign unlocked by default skips every check; otherwise all required campaigns must be
  /// completed, an empty list counting as met, before IsCampaignAvailable chooses between Unlocked
  /// and RequirementsNotMet.
  /// </summary>
  public static UnlockState GetCampaignUnlockState(Campaign campaign)
  {
    var campaignConfig = CampaignConfig.GetCampaign(campaign);

    if (campaignConfig.IsUnlockedByDefault())
      return UnlockState.Unlocked;

    var allRequirementsCompleted = true;
    foreach (var requiredCampaign in campaignConfig.Requirements)
    {
      // The && short-circuits, so once one requirement fails the remaining campaigns are not
      // queried and get no progress record here.
      allRequirementsCompleted = allRequirementsCompleted && IsCampaignCompleted(requiredCampaign);
    }

    if (allRequirementsCompleted)
    {
      return IsCampaignAvailable(campaign);
    }
    else
    {
      return UnlockState.Locked;
    }
  }

  /// <summary>
  /// Complete means the unlock index has moved past LevelCount or the last configured level has a
  /// positive score; a LevelCount of 0, or one above the Levels count, logs an error and counts as
  /// not complete.
  /// </summary>
  public static bool IsCampaignCompleted(Campaign campaign)
  {
    var campaignProgress = GetCampaignProgress(campaign);
    var campaignConfig = CampaignConfig.GetCampaign(campaign);

    LevelConfig lastLevel = null;

    var lastLevelIndex = campaignConfig.LevelCount - 1;
    if (lastLevelIndex >= 0 && campaignConfig.Levels.Count > lastLevelIndex)
    {
      lastLevel = campaignConfig.Levels[lastLevelIndex];
    }
    else
    {
      Debug.LogError("Last level not found for campaign:" + campaign + " " + lastLevelIndex + " & " + campaignConfig.LevelCount);
      return false;
    }

    // Example: with LevelCount 10, completing level 10 through SetLevelCompletedRaw raises the
    // index to 11, which passes the first test.
    return campaignProgress.maxUnlockedLevelIndex > campaignConfig.LevelCount || IsLevelCompleted(lastLevel);
  }

  /// <summary>
  /// Going straight into a level is allowed only for a player with no completed levels, and only
  /// when the target's IndexTotal is not above 1; a null target with no completions also gives
  /// true.
  /// </summary>
  public static bool CanSkipMap(LevelConfig next)
  {
    if (The.progress == null)
    {
      Debug.LogError("The.progress = null!");
    }

    var completedLevelsCount = GetTotalCompletedLevelsCount(The.progress);

    if (next != null && completedLevelsCount == 0 && next.IndexTotal > 1)
    {
      return false;
    }

    return completedLevelsCount == 0;
  }

  /// <summary>
  /// Builds a score summary for every campaign record in The.progress: only completed levels are
  /// listed with their best score, lastLevel is the highest completed index or 0, and campaigns
  /// with nothing completed still get an entry with an empty map.
  /// </summary>
  public static LevelsStatus GetAllLevelScores()
  {
    var levelsStatus = new LevelsStatus() { levels = new DictionaryFixed<Campaign, CampaignInfo>() };
    foreach (var campaignPair in The.progress.ProgressByCampaign)
    {
      var campaign = campaignPair.Key;
      var campaignProgress = campaignPair.Value;


      if (campaignProgress == null)
        continue;

      var campaignInfo = new CampaignInfo() { levelScores = new DictionaryFixed<int, int>() };

      int completedLevel = 0;
      foreach (var levelPair in campaignProgress.levelProgress)
      {
        var levelProgress = levelPair.Value;
        var levelIndex = levelPair.Key;

        if (levelProgress == null)
          continue;
        if (!IsCompleted(levelProgress))
          continue;
        completedLevel = Math.Max(completedLevel, levelIndex);
        campaignInfo.levelScores.Add(levelIndex, levelProgress.MaxScores);
      }
      campaignInfo.lastLevel = completedLevel;

      levelsStatus.levels.Add(campaign, campaignInfo);
    }
    return levelsStatus;
  }

  /// <summary>
  /// The completion rule used throughout: any positive best score.
  /// </summary>
  static bool IsCompleted(LevelProgress level)
  {
    return level.MaxScores > 0;
  }

  static bool IsStarted(LevelProgress level)
  {
    return level.MaxScores > 0 || level.TimesFailed > 0;
  }

  /// <summary>
  /// Sums stars over every level of every configured campaign, skipping null configs and levels;
  /// each GetStars call goes through GetCampaignProgress, so every campaign visited gets a progress
  /// record.
  /// </summary>
  public static int GetTotalStars()
  {
    var count = 0;
    foreach (var campaignKVP in CampaignSetup.Campaigns)
    {
      var campaign = campaignKVP.Value;
      if (campaign == null || campaign.Levels == null)
        continue;
      foreach (var level in campaign.Levels)
      {
        if (level != null)
          count += GetStars(level);
      }
    }
    return count;
  }


  public static int GetStarsInCampaign(Campaign campaign)
  {
    var count = 0;
    foreach (var level in CampaignConfig.GetCampaign(campaign).Levels)
    {
      if (level != null)
        count += GetStars(level);
    }
    return count;
  }

  /// <summary>
  /// Respends the banked stars of the newest unlocked campaign and keeps only the remainder; the
  /// key must already exist, which SetLevelCompleted checks first.
  /// </summary>
  static void AssignBoughtStars()
  {
    StarsBought[GetMaxUnlockedCampaign()] = AssignStars(StarsBought[GetMaxUnlockedCampaign()]);
  }

  /// <summary>
  /// A new purchase is placed on completed levels first, and only what cannot be placed is banked
  /// under the newest unlocked campaign, its entry created at 0 if needed. Example: 7 stars with 5
  /// placed banks 2 more.
  /// </summary>
  public static void AssignBoughtStars(int amount)
  {
    var leftAmount = AssignStars(amount);
    var campaign = GetMaxUnlockedCampaign();
    if (!StarsBought.ContainsKey(campaign))
    {
      StarsBought.Add(campaign, 0);
      Debug.Log("Stars bought not found for campaign:" + campaign);
    }
    StarsBought[campaign] += leftAmount;
    GuiBase.UpdateResourceListeners(ResourceType.Star, "AssignBoughtStars");
  }

  /// <summary>
  /// Spends on each completed level in the max unlocked campaign up to 2 of the stars it lacks and returns the
  /// remainder, never negative. Example: 5 stars over 2 completed levels leaves 1.
  /// </summary>
  static int AssignStars(int amount)
  {
    var campaign = GetMaxUnlockedCampaign();
    foreach (var level in CampaignConfig.GetCampaign(campaign).Levels)
    {
      if (amount <= 0)
        break;
      if (!IsLevelCompleted(level))
        continue;
      const int starsPerCount = 2;
      // The grant per level is capped by the stars left, by 2 and by the stars the level still
      // lacks. Example: a 1-star level with 5 left takes min(5, min(2, 2)) = 2, leaving 3.
      var taken = Math.Min(amount, Math.Min(starsPerCount, 3 - GetStars(level)));
      IncreaseStarsCount(level, taken);
      amount -= taken;
    }
    return Mathf.Max(0, amount);
  }

  /// <summary>
  /// Adds stars by raising the best score to the threshold of the target star count, capped at 3;
  /// Max keeps a higher existing score. Example: a 1-star level given 2 gets the score needed for 3
  /// stars.
  /// </summary>
  static void IncreaseStarsCount(LevelConfig level, int leftAmount)
  {
    if (!IsLevelCompleted(level))
      return;
    var levelProgress = GetLevelProgress(level.Campaign, level.Index);
    levelProgress.MaxScores = Mathf.Max(levelProgress.MaxScores, level.GetNeededScoreFor(Math.Min(3, GetStars(level) + leftAmount)));
  }

  /// <summary>
  /// Credits the newest unlocked campaign's bucket, starting from 0 for a new key, then refreshes
  /// gold listeners.
  /// </summary>
  public static void AddGold(int amount)
  {
    var campaign = GetMaxUnlockedCampaign();
    Gold[campaign] = Gold.GetValueOrDefault(campaign) + amount;
    GuiBase.UpdateResourceListeners(ResourceType.Gold, "Add gold!");
  }

  /// <summary>
  /// Total gold is the sum over all campaign buckets, Campaign.None included.
  /// </summary>
  public static int GetCurrentGold()
  {
    var amount = 0;
    foreach (var keyValue in Gold)
    {
      amount += keyValue.Value;
    }
    return amount;
  }

  /// <summary>
  /// Reached only from GetCampaignUnlockState once all required campaigns are complete: a campaign
  /// where any level was completed or started stays unlocked; otherwise its levelRequirements
  /// decide, and failing them gives RequirementsNotMet.
  /// </summary>
  static UnlockState IsCampaignAvailable(Campaign campaign)
  {
    if (campaign == Campaign.None)
    {
      Debug.Log("'None' campaign is available");
      return UnlockState.Unlocked;
    }

    if (GetCompletedLevelsCount(campaign) > 0)
      return UnlockState.Unlocked;

    if (IsCampaignStarted(campaign))
      return UnlockState.Unlocked;

    var campaignConfig = CampaignConfig.GetCampaign(campaign);
    if (campaignConfig.levelRequirements.Fits(campaign))
      return UnlockState.Unlocked;

    return UnlockState.RequirementsNotMet;
  }

  public static int GetCompletedLevelsCount(Campaign campaign)
  {
    var count = 0;
    foreach (var level in CampaignConfig.GetCampaign(campaign).Levels)
    {
      if (IsLevelCompleted(level))
        count++;
    }

    return count;
  }

  static bool IsCampaignStarted(Campaign campaign)
  {
    foreach (var level in CampaignConfig.GetCampaign(campaign).Levels)
    {
      if (IsLevelStarted(level))
        return true;
    }

    return false;
  }

  /// <summary>
  /// Linear search by kind; AddArtifact allows several artifacts of one kind, so this only reports
  /// whether at least one exists.
  /// </summary>
  public static bool HasArtifact(ArtifactKind artifactKind)
  {
    foreach (var artifactPair in The.progress.Artifacts)
    {
      if (artifactPair.Value.ArtifactKind == artifactKind)
        return true;
    }

    return false;
  }

  /// <summary>
  /// The new artifact's index is the current artifact count, it is stored under its Serial, and the
  /// progress is saved right away.
  /// </summary>
  public static void AddArtifact(ArtifactKind artifactKind)
  {
    var index = The.progress.Artifacts.Count;

    var artifact = new Artifact(artifactKind, 1, index);

    The.progress.Artifacts.Add(artifact.Serial, artifact);
    Saves.SaveProgress();
  }
}
