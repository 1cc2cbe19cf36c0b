/*
 * Checks the ragdoll and inverse-kinematics links a fighter sets up on start, the push RagDollHelp
 * gives a body, and the weighted position and rotation constraints, each in a freshly built arena.
 */
using System.Linq;
using RootMotion.Demos;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class RagdollTests {

    [Fact]
    public void Start_wires_swords_hit_points_aim_and_boxing_by_bone_name() {
        Arena.Build();
        Engine.Step();
        Basic_anim fighter = Arena.player;
        // Start once more, as on entering Play mode after the editor has run it.
        fighter.gameObject.SendMessage("Start");
        // Each rigidbody still holds exactly one sword whose action is the fighter, so the
        // repeated Start adds no second sword.
        Assert.All(fighter.GetComponentsInChildren<Rigidbody>(), r => Assert.Same(fighter, r.GetComponentsInChildren<sword>().Single().action));

        HitReaction reaction = fighter.GetComponent<HitReaction>();
        Assert.Same(fighter.GetComponent<FullBodyBipedIK>(), reaction.ik);
        string[] effectors = { "LeftForeArm", "Head", "Hips", "Hips", "Spine1", "LeftArm", "RightArm", "RightForeArm",
            "RightUpLeg", "LeftUpLeg", "LeftLeg", "RightLeg" };
        // Hit points follow this bone order with the mixamorig: prefix, Hips appearing twice.
        Assert.Equal(effectors.Select(b => "mixamorig:" + b), reaction.effectorHitPoints.Select(h => h.collider.name));
        Assert.Equal("mixamorig:Head", reaction.boneHitPoints[0].collider.name);
        Assert.Same(reaction.boneHitPoints[0].collider.transform, reaction.boneHitPoints[0].boneLinks[0].bone);

        AimIK aim = fighter.GetComponent<AimIK>();
        Assert.Equal("GameObject", aim.solver.transform.name);
        Assert.Equal(new[] { "mixamorig:Spine", "mixamorig:Spine1", "mixamorig:Spine2" }, aim.solver.bones.Select(b => b.transform.name));

        FBIKBoxing boxing = fighter.GetComponent<FBIKBoxing>();
        Assert.Equal("Target", boxing.target.name);
        Assert.Equal("Pin", boxing.pin.name);
        Assert.Same(reaction.ik, boxing.ik);
        Assert.Same(aim, boxing.aim);
        Assert.Same(fighter.meca, boxing.animator);
    }

    [Fact]
    public void Body_is_pushed_by_the_fading_car_velocity_and_force() {
        Arena.Build();
        Engine.Step();
        RagDollHelp help = Arena.player.GetComponent<RagDollHelp>();
        help.rig_one = Arena.player.GetComponentInChildren<Rigidbody>();
        help.lerp = 10;
        help.Force = new Vector3(0, 0, 10);
        Engine.Step();
        // Without a car, the body stays still even though Force is set; with a car moving at 10
        // along x, one step gives 0.16 along x and 0.18 along z.
        Assert.Equal(0, help.rig_one.velocity.magnitude);

        help.car = new GameObject("car");
        help.car.AddComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
        Engine.Step();
        Assert.Equal(0.16f, help.rig_one.velocity.x, 4);
        Assert.Equal(0.18f, help.rig_one.velocity.z, 4);
    }

    [Fact]
    public void Constraints_move_their_transform_toward_the_target_by_weight() {
        Arena.Build();
        Transform hand = new GameObject("hand").transform;
        ConstraintPosition position = new ConstraintPosition(hand) { position = new Vector3(4, 0, 0), weight = 0.25f };
        ConstraintRotation rotation = new ConstraintRotation(hand) { rotation = Quaternion.Euler(new Vector3(0, 90, 0)), weight = 1 };
        position.UpdateConstraint();
        rotation.UpdateConstraint();
        // Weight 0.25 moves the hand a quarter of the way from 0 to 4, ending at 1, and rotation
        // weight 1 turns it fully to face +x.
        Assert.Equal(1, hand.position.x, 4);
        Assert.Equal(1, hand.forward.x, 4);
        // A weight above 1 acts as 1: from 1 toward 4 the hand lands on 4, not past it, and weight
        // 0 leaves it there.
        position.weight = 2;
        position.UpdateConstraint();
        Assert.Equal(4, hand.position.x, 4);

        position.position = Vector3.zero;
        position.weight = 0;
        position.UpdateConstraint();
        Assert.Equal(4, hand.position.x, 4);
        // A constraint with no transform, and one whose transform was destroyed, are expected to
        // update without throwing and to move nothing.
        new ConstraintPosition { weight = 1 }.UpdateConstraint();
        position.weight = 1;
        Object.Destroy(hand.gameObject);
        Engine.Step();
        position.UpdateConstraint();
        Assert.Equal(4, hand.position.x, 4);
    }
}
