/*
 * Holds the bonus catalogue and the daily-chain, one-time and VIP grant logic, keeping a per-bonus
 * history that is saved through SetHistoryInPrefs. A grant fetches the history, asks
 * IsBonusAvailable, calls the bonus's Process, then calls UpdateBonusData to advance and save the
 * record. IsBonusAvailable is not a pure query: for chained and one-time bonuses it can create,
 * reset or save history before it answers. Days are counted as whole days since
 * Utils.UnixStartTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BonusSetup : BonusSetupAbstract {
	#region static

	private static Dictionary<BonusKind, Bonus> bonuses;

	static BonusSetup() {
		// Only three kinds are registered: 100 rubies for VIP, a seven-step ruby chain from 5 to
		// 50, and 10 rubies for registration. GetBonus on any other kind, such as VipBonusGold,
		// throws KeyNotFoundException from the dictionary indexer.
		bonuses = new Dictionary<BonusKind, Bonus> {
			{BonusKind.VipBonusRubies, 		new VipBonus("vipBonusRubies", new Reward(RewardType.RUBIES, 100))},
			{BonusKind.ChainedBonus, 		new ChainedBonus("chainedBonus", new List<Reward>{
				                                                                            	new Reward(RewardType.RUBIES, 5),
				                                                                            	new Reward(RewardType.RUBIES, 10),
				                                                                            	new Reward(RewardType.RUBIES, 15),
				                                                                            	new Reward(RewardType.RUBIES, 20),
				                                                                            	new Reward(RewardType.RUBIES, 25),
				                                                                            	new Reward(RewardType.RUBIES, 30),
				                                                                            	new Reward(RewardType.RUBIES, 50),
				                                                                            }, 7)},
			{BonusKind.RegistrationBonus, 	new OneTimeBonus("registrationBonus", new Reward(RewardType.RUBIES, 10))},
		};
	}

	public static List<BonusResponse> ProcessAndGetPremiumBonuses() 
	{
		var bon = new List<BonusResponse> ();
		// The response is built before Process runs, and this path does not call UpdateBonusData.
		bon.Add (GetAsBonusResponse (bonuses [BonusKind.VipBonusRubies]));
		bonuses [BonusKind.VipBonusRubies].Process (GetBonusHistory ());
		return bon;		
	}

	public static Bonus GetBonus(BonusKind bonusKind) {
		return bonuses[bonusKind];
	}

	public static void GrantChainedBonusIfAvailable() {
		// One history object is shared by the check, Process and the update, so any changes
		// IsBonusAvailable makes are seen by the later steps.
		var history = GetBonusHistory();
		if (!IsBonusAvailable(BonusKind.ChainedBonus, history))
			return;
		var bonus = GetBonus(BonusKind.ChainedBonus);
		bonus.Process(history);

		UpdateBonusData(bonus, history);
        // Any pending local reminders are replaced by a single one due 24 hours after this grant.
        Notifications.RemoveAllLocalNotifications();
        Notifications.ScheduleLocalNotification(DateTime.UtcNow.AddDays(1), Localization.Get("DailyBonusBody"), Localization.Get("DailyBonusTitle"));
	}

	public static void GrantRegistrationBonusIfAvailable() {
		var history = GetBonusHistory();
		var savedHistory = history.GetHistory("registrationBonus");
		// The bonus is granted when there is no record or its lastUsed is still DateTime.MinValue;
		// IsBonusAvailable is not consulted here.
		if (savedHistory != null && savedHistory.lastUsed != DateTime.MinValue)
			return;
		Debug.Log("Granting registration bonus");
		var bonus = GetBonus(BonusKind.RegistrationBonus);
		bonus.Process(history);

		UpdateBonusData(bonus, history);
	}

	public static bool IsBonusAvailable(BonusKind bonusKind, BonusHistoryHolder historyHolder) {
		var bonus = GetBonus(bonusKind);
		if (bonus == null)
			return false;
		var history = historyHolder.GetHistory ((bonus.bonusId));
		switch (bonus.bonusType) {
		case BonusType.PER_DAY_CHAINED:
			// On the first check a record stamped now is created, so the following UpdateBonusData
			// in GrantChainedBonusIfAvailable sees the same day and raises chainedUse from 0 to 1.
			if (history == null) {
				UpdateBonusData(bonus, historyHolder);
				return true;		
			}
			// The int cast truncates, so a lastUsed 2.9 days after Utils.UnixStartTime counts as
			// day 2.
			var dayStats =(int)((history.lastUsed - Utils.UnixStartTime).TotalMilliseconds / 1000 / 60 / 60 / 24);
			var now =(int) ((DateTime.UtcNow - Utils.UnixStartTime).TotalMilliseconds / 1000 / 60 / 60 / 24);
			if (dayStats == now) {
				return false;
			}
			Debug.Log("used:" + dayStats + " now:" + now);
			// A gap of two or more days restarts the chain at 0, and the grant's later update then
			// raises it to 1 on the same day.
			if (now - dayStats > 1) {
				UpdateBonusData(bonus, historyHolder);
				return true;
			}
			// A gap of exactly one day, or a negative gap, always returns true; if chainedUse has
			// gone past days, the history is updated first.
			if (history.chainedUse <= ((ChainedBonus) bonus).days) {
				return true;
			} else {
				UpdateBonusData(bonus, historyHolder);
				return true;
			}
		case BonusType.ONE_TIME:
			// A missing one-time record is created with default values and saved, and its
			// oneTimeAllowed flag gives the answer.
			if (history == null) {
				history = new BonusHistory();
				historyHolder.AddHistory(bonus.bonusId, history);
				SetHistoryInPrefs(historyHolder);
			}
			return history.oneTimeAllowed;
		}
		// Other bonus types, such as VIP, are never reported as available here.
		return false;
	}

	private static void UpdateBonusData(Bonus bonus, BonusHistoryHolder historyHolder) {
		var history = historyHolder.GetHistory ((bonus.bonusId));
		switch (bonus.bonusType) {
		case BonusType.PER_DAY_CHAINED:
			if (history == null)
				history = new BonusHistory (DateTime.UtcNow, 0);
			else {
				var dayStats =(int)((history.lastUsed - Utils.UnixStartTime).TotalMilliseconds / 1000 / 60 / 60 / 24);
				var now =(int) ((DateTime.UtcNow - Utils.UnixStartTime).TotalMilliseconds / 1000 / 60 / 60 / 24);
				Debug.Log("Days:" + (now - dayStats));
				// On a next-day claim lastUsed is restamped and chainedUse steps up, wrapping from
				// days back to 1; with days set to 7, a value of 3 becomes 4 and 7 becomes 1.
				if (now - dayStats == 1 ) {
					history.lastUsed =  DateTime.UtcNow;
					if (history.chainedUse == ((ChainedBonus) bonus).days) {
						history.chainedUse = 1;	
					} else {
						history.chainedUse = history.chainedUse + 1;
					}
				} else if (now - dayStats > 1) {
					history.lastUsed =  DateTime.UtcNow;
					history.chainedUse = 0;
				} else if (now == dayStats) {
					history.chainedUse = history.chainedUse + 1;
				} else {
					if (history.chainedUse == ((ChainedBonus) bonus).days) {
						history.chainedUse = -1;
					} else {
						if (history.chainedUse == -1) {
							history = new BonusHistory (DateTime.UtcNow, 1);
						} 
					}
				}
			}
			break;
		case BonusType.ONE_TIME:
			// The record is rebuilt with oneTimeAllowed false, so later IsBonusAvailable calls for
			// this bonus read false.
			history = new BonusHistory (DateTime.UtcNow, 1);
			history.oneTimeAllowed = false;
			history.lastUsed = DateTime.UtcNow;
			break;
		}
		// Every path writes the record back under bonusId and saves the whole holder, including
		// types whose record was left unchanged.
		historyHolder.AddHistory(bonus.bonusId, history);
		SetHistoryInPrefs(historyHolder);
	}

	/// <summary>
	/// A null reward throws NotImplementedException naming the bonusId.
	/// </summary>
	public static BonusResponse GetAsBonusResponse(Bonus bonus) {
		var reward = bonus.GetReward();
		if (reward == null)
			throw new NotImplementedException("Bonus" + bonus.bonusId + " cannot be converted to BonusResponse");
		return new BonusResponse(bonus, reward);
	}

	public static BonusResponse GetAsBonusResponse(Bonus bonus, int day) {
		var reward = bonus.GetReward(day);
		if (reward == null)
			throw new NotImplementedException("Bonus" + bonus.bonusId + " cannot be converted to BonusResponse");
		return new BonusResponse(bonus, reward, day);
	}

	#endregion

}
