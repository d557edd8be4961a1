/*
 * Monster ranks, with None as 0 and ranks starting at 100.
 */
using UnityEngine;

public enum MonsterKind {
    None,
    Apprentice = 100,
    Journeyman,
    Artisan,
    GrandMaster
}
