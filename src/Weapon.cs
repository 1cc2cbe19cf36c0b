/*
 * Declares an empty component with no fields or messages, so it adds no behaviour of its own.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {

}
