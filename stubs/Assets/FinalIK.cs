// Stand-in for FinalIK's components (outside package, not its source), written from RagDollHelp's
// calls: they only hold what it wires. The arrays are scene data, as the inspector would fill them.
using UnityEngine;

namespace RootMotion.FinalIK {

    public class FullBodyBipedIK : MonoBehaviour { }

    public class AimIK : MonoBehaviour {
        public IKSolverAim solver = new IKSolverAim();
    }

    public class IKSolverAim {
        public Transform transform;
        public Bone[] bones;
    }

    public class Bone {
        public Transform transform;
    }

    public class HitReaction : MonoBehaviour {
        public FullBodyBipedIK ik;
        public HitPoint[] effectorHitPoints;
        public HitPoint[] boneHitPoints;
    }

    public class HitPoint {
        public Collider collider;
        public BoneLink[] boneLinks;
    }

    public class BoneLink {
        public Transform bone;
    }
}

namespace RootMotion.Demos {

    public class FBIKBoxing : MonoBehaviour {
        public Transform target;
        public Transform pin;
        public RootMotion.FinalIK.FullBodyBipedIK ik;
        public RootMotion.FinalIK.AimIK aim;
        public Animator animator;
    }
}
