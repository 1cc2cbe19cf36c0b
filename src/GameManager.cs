using UnityEngine;

/// <summary>
/// Carries the player's choice between scenes: incar is the index of its item in stuff_obj.
/// </summary>
public class GameManager : MonoBehaviour {

    public static GameManager me;

    public int incar;

    void Awake() {
        me = this;
    }
}
