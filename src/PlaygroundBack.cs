/*
 * Empty scene component whose Start and Update do nothing.
 */
using UnityEngine;

public class PlaygroundBack : MonoBehaviour {
    public PlaygroundBack() { }

    void Start() {
    }

    void Update() {
    }
}
