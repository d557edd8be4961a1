/*
 * Contract for a player's resources: getting and setting amounts by WealthType, enchant flags,
 * typed consumption, time-stamped local additions, and the time of the last heart increase.
 */
using System;

using UnityEngine;

public interface PlayerWealth {

	int Get(WealthType resourceType);

	void Set(WealthType resourceType, int amount);

	bool HasEnchant(WealthType itemType);

	void GiveEnchant(WealthType itemType);

	bool Consume(WealthType resourceType, int value, TransactionType type);

	DateTime LastHeartIncrease {

		get;

		set;

	}

	void AddLocally(WealthType key, int amount, TransactionType txType, DateTime when);

}
