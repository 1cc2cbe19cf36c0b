using UnityEngine;

/// <summary>
/// The round's manager: the touch point, the action buttons, the score and the player's lives.
/// Scripts reach it through easy.me, set in Awake.
/// </summary>
public class easy : MonoBehaviour {

    public static easy me;

    public GameObject explosion;
    public GameObject hit_pos;
    public GameObject bouton_dynamite;
    public GameObject bouton_shoot;
    public GameObject bouton_start_fight;
    public int score;
    public int life;
    public UIlife UIlife;

    void Awake() {
        me = this;
    }

    /// <summary>
    /// Ends the round: logs the final score and stops play.
    /// </summary>
    public void finish() {
        Debug.Log("Final score " + score);
        Time.timeScale = 0;
    }
}
