/*
 * Declares an empty component whose presence alone marks an object, as Arena does for the katana
 * prefab.
 */
using UnityEngine;

public class Katana : MonoBehaviour {

}
