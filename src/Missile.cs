using UnityEngine;

/// <summary>
/// A shot: flies along its forward and hits the first other fighter its trigger meets, for mono,
/// the fighter that shot it.
/// </summary>
public class Missile : MonoBehaviour {

    public Basic_anim mono;
    public float speed = 20;

    void Update() {
        transform.position += transform.forward * speed * Time.deltaTime;
    }

    void OnTriggerEnter(Collider other) {
        Basic_anim victim = other.transform.root.GetComponent<Basic_anim>();
        if (victim != null && victim != mono) {
            other.transform.root.gameObject.SendMessage("takedmg", mono);
            // Gone at once: no second collider of the same fighter is hit in this frame.
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }
}
