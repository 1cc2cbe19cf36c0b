/*
 * Sets up a ragdoll character by finding its IK, aim, animator, hit-reaction and boxing components
 * below this object and wiring them to one another. Bones are matched by exact name, and their
 * colliders and transforms are placed into fixed hit-point and aim-bone slots. LateUpdate then
 * pushes rig_one each frame with a force taken from the car's velocity plus Force.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using RootMotion.FinalIK;
using RootMotion.Demos;

/// <summary>
/// Start and LateUpdate also run in the Editor outside Play mode, so this wiring and any added
/// components apply there too.
/// </summary>
[ExecuteInEditMode]
public class RagDollHelp : MonoBehaviour {

	public List<Rigidbody> rig;
	public GameObject car;
	public float lerp;
	public Vector3 Force;
	public Rigidbody rig_one;
	public HitReaction hitreaction;
	public FullBodyBipedIK full;
	public AimIK aim;
	public FBIKBoxing[] box;
	public Animator meca;
	public GameObject last;
	public GameObject next;



	// Use this for initialization
	void Start () {

		full=gameObject.GetComponentInChildren<FullBodyBipedIK>();
		box=gameObject.GetComponentsInChildren<FBIKBoxing>();
		aim=gameObject.GetComponentInChildren<AimIK>();
		meca=gameObject.GetComponentInChildren<Animator>();

		// Every Rigidbody under this object, at any depth, gets a sword component unless it has one.
		rig = gameObject.GetComponentsInChildren<Rigidbody>().ToList();
		foreach( Rigidbody L in rig){
			if(L.GetComponent< sword >()==null){ L.gameObject.AddComponent< sword >(); }
		}

		hitreaction=gameObject.GetComponentInChildren<HitReaction>();
		// Start needs a HitReaction and AimIK below this object; otherwise these assignments
		// throw.
		hitreaction.ik = full;



		Transform target=null;
		Transform pin=null;
		// If several transforms share a name, the last one visited wins. HitReaction needs at
		// least 12 effector hit points and AimIK at least 3 bones.
		foreach( Transform T in transform.GetComponentsInChildren<Transform>()){
			if(T.name=="Target"){ target=T;}
			if(T.name=="Pin"){ pin=T;}
			if(T.name=="GameObject"){aim.solver.transform=T.transform;}
			// The hips collider fills two effector slots, 2 and 3.
			if(T.name=="mixamorig:Hips"){ hitreaction.effectorHitPoints[2].collider = T.GetComponent<Collider>() ; hitreaction.effectorHitPoints[3].collider = T.GetComponent<Collider>() ; }
			if(T.name=="mixamorig:Spine1"){ hitreaction.effectorHitPoints[4].collider = T.GetComponent<Collider>() ; }
			if(T.name=="mixamorig:Spine"){aim.solver.bones[0].transform=T.transform;}
			if(T.name=="mixamorig:Spine1"){aim.solver.bones[1].transform=T.transform;}
			if(T.name=="mixamorig:Spine2"){aim.solver.bones[2].transform=T.transform;}
			if(T.name=="mixamorig:LeftUpLeg"){ hitreaction.effectorHitPoints[9].collider = T.GetComponent<Collider>() ;}
			if(T.name=="mixamorig:LeftLeg"){hitreaction.effectorHitPoints[10].collider = T.GetComponent<Collider>() ;}
			if(T.name=="mixamorig:RightUpLeg"){ hitreaction.effectorHitPoints[8].collider = T.GetComponent<Collider>() ;}
			if(T.name=="mixamorig:RightLeg"){hitreaction.effectorHitPoints[11].collider = T.GetComponent<Collider>() ;}
			if(T.name=="mixamorig:LeftArm"){hitreaction.effectorHitPoints[5].collider = T.GetComponent<Collider>() ;}
			if(T.name=="mixamorig:LeftForeArm"){hitreaction.effectorHitPoints[0].collider = T.GetComponent<Collider>() ;}
			if(T.name=="mixamorig:RightArm"){hitreaction.effectorHitPoints[6].collider = T.GetComponent<Collider>() ;}
			if(T.name=="mixamorig:RightForeArm"){hitreaction.effectorHitPoints[7].collider = T.GetComponent<Collider>() ;}
			if(T.name=="mixamorig:Head"){hitreaction.effectorHitPoints[1].collider = T.GetComponent<Collider>() ; hitreaction.boneHitPoints[0].collider = T.GetComponent<Collider>(); hitreaction.boneHitPoints[0].boneLinks[0].bone = T.transform;}

		}
		// Every boxing component shares one target, pin and solver set; these stay null if no
		// transform matched.
		foreach( FBIKBoxing C in box){
			C.target = target;
			C.pin = pin;
			C.ik = full;
			C.aim = aim;
			C.animator = meca;
		}



	}

	void LateUpdate () {

		if(car!=null){
			// Lerp clamps t to 1. For example, deltaTime 0.02 and lerp 10 give t = 0.2, so F = 0.8
			// × velocity. FF uses half that t, giving 0.9 × Force. Force itself is never changed,
			// so this factor does not build up across frames.
			Vector3 F = Vector3.Lerp(car.GetComponent<Rigidbody>().velocity, Vector3.zero  , Time.deltaTime*lerp );
			Vector3 FF = Vector3.Lerp(Force, Vector3.zero  , (Time.deltaTime*lerp)/2 );
			rig_one.GetComponent<Rigidbody>().AddForce( F+FF );
		}

	}

}
