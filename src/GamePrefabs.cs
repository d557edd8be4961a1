/*
 * Holds prefab references assigned on one scene object and exposes the most recently awakened
 * instance statically. GetPiece looks up a candy prefab by kind.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefabs the board spawns.
/// </summary>
public class GamePrefabs : MonoBehaviour
{
    internal static GamePrefabs instance;

    public GameObject cage;
    public GameObject starParticles;
    public Shader ObjectsShader;
    public List<CandyObject> pieces;
    public UISprite cell;
    public TextAnimation textAnimation;
    public Rocket rocket;
    public Corners corners;

    void Awake()
    {
        instance = this;
    }

    public CandyObject GetPiece(ItemKind kind)
    {
        // NormalX2 is looked up as Normal, so both kinds get the same prefab. Find returns null
        // when no piece matches.
        if (kind == ItemKind.NormalX2)
        {
            kind = ItemKind.Normal;
        }
        return pieces.Find(p => p.GetKind() == kind);
    }
}
