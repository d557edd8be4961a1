/*
 * Component holding a rocket's body and explosion object references.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {
    public Rocket() { }

    public GameObject explode;
    public GameObject body;
}
