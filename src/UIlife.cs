using UnityEngine;

/// <summary>
/// Shows the player's lives: one icon a life, active while that life remains.
/// </summary>
public class UIlife : MonoBehaviour {

    public GameObject[] icons;

    public void change(int life) {
        for (int i = 0; i < icons.Length; i++) {
            icons[i].SetActive(i < life);
        }
    }
}
