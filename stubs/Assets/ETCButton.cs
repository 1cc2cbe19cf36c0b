// Stand-in for EasyTouch's button (outside package, not its source): only whether it shows.
using UnityEngine;

public class ETCButton : MonoBehaviour {
    public bool visible = true;
}
