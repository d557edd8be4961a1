/*
 * Maps a Race to a localized name, reads a saved race choice from an integer pref, and looks up a
 * race's MonsterKind; Race.None uses the "Random" key and yields MonsterKind.None.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public static class Races {

	public static string RaceString(Race race){
		return Localization.Get(RaceKey(race));
	}

	public static string RaceKey(Race race){
		if(race == Race.None) return "Random";
		return race.ToString();
	}

	public static Race GetRaceFromPrefs(string key){
		// Slot 0 is Race.None, so a saved index of 1 means the first allowed race.
		var races = new List<Race>();
		races.Add(Race.None);
		races.AddRange(The.setup.AllowedRaces);
		var index = new PrefsInt(key, 0);
		var race = Race.None;
		// An index past the end of the list is logged and falls back to None.
		if(races.Count > index){
			race = races[index];
		} else {
			Debug.Log("Current race not found:"+index);
		}
		return race;
	}
	
	public static MonsterKind RaceMonster(Race currentRace) {
		if(currentRace == Race.None) return MonsterKind.None;
		if(EnumHelper.RaceMonsterKinds.ContainsKey(currentRace)) return EnumHelper.RaceMonsterKinds[currentRace];
		Debug.LogWarning("Not found kind for race:"+currentRace);
		return MonsterKind.None;
	}
	
	
}
