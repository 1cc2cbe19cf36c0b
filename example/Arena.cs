// The host's part, on the engine stand-in: builds the arena as a Unity scene would hold it, with two
// fighters as their prefab would be. Art is blank GameObjects. The tests build their scenes here too.
using System.Collections.Generic;
using UnityEngine;
using RootMotion.FinalIK;
using RootMotion.Demos;

/// <summary>
/// Holds the scene in static fields. Build must run before any of them is read. Each Build starts
/// with Engine.Reset, so a second call drops the earlier objects and points the fields at new ones.
/// </summary>
public static class Arena {

    public static easy manager;
    public static GameObject build;
    public static GameObject saloon;
    public static Basic_anim player;
    public static Basic_anim bot;

    // The ragdoll's bodies (after "mixamorig:") and where they sit on a fighter facing +z.
    static readonly string[] bones = { "Hips", "Spine", "Spine1", "Spine2", "Head", "LeftUpLeg", "LeftLeg",
        "RightUpLeg", "RightLeg", "LeftArm", "LeftForeArm", "RightArm", "RightForeArm" };
    /// <summary>
    /// Row i gives the local x, y and z of bones[i], so the two arrays must keep the same length
    /// and order. Fighter reads both with one counter, for example i = 9 pairs LeftArm with (-0.35,
    /// 1.5, 0.1).
    /// </summary>
    static readonly float[,] places = { { 0, 1, 0 }, { 0, 1.2f, 0 }, { 0, 1.4f, 0 }, { 0, 1.6f, 0 }, { 0, 1.85f, 0 },
        { -0.15f, 0.7f, 0 }, { -0.15f, 0.3f, 0 }, { 0.15f, 0.7f, 0 }, { 0.15f, 0.3f, 0 },
        { -0.35f, 1.5f, 0.1f }, { -0.35f, 1.4f, 0.5f }, { 0.35f, 1.5f, 0.1f }, { 0.35f, 1.4f, 0.5f } };

    public static void Build() {
        Engine.Reset();
        // Centre (0, -1, 0) and size (400, 2, 400) span y from -2 to 0, so the ground's top face
        // is at height 0, where the fighters stand.
        Box(new GameObject("Ground") { tag = "Terrain" }, new Vector3(0, -1, 0), new Vector3(400, 2, 400), false);
        new GameObject("Respawn") { tag = "Respawn" };

        // The object is active, so Awake runs inside AddComponent and sets easy.me before any
        // field below is filled.
        manager = new GameObject("easy").AddComponent<easy>();
        manager.hit_pos = new GameObject("hit_pos");
        manager.bouton_dynamite = Button("dynamite", false);
        manager.bouton_shoot = Button("shoot", true);
        manager.bouton_start_fight = Button("start_fight", false);
        manager.UIlife = new GameObject("UIlife").AddComponent<UIlife>();
        // There are three icons to match life 3. UIlife.change shows icon i while i is below the
        // life count, so life 2 hides only the third icon.
        manager.UIlife.icons = new[] { new GameObject("life 1"), new GameObject("life 2"), new GameObject("life 3") };
        manager.life = 3;
        manager.explosion = Prefab("explosion");
        // incar 0 picks the single item each fighter gets in stuff_obj.
        new GameObject("GameManager").AddComponent<GameManager>().incar = 0;

        // The zones are on layer 2, Ignore Raycast, so that the fighters' rays pass through them.
        build = Box(new GameObject("Build") { tag = "Build", layer = 2 }, new Vector3(20, 1, 0), new Vector3(4, 4, 4), true);
        // Centre z 10 and size 30 span z from -5 to 25. The player at z -6 starts just outside the
        // saloon, and the bot at z 6 starts inside it.
        saloon = Box(new GameObject("Saloon") { tag = "Saloon", layer = 2 }, new Vector3(0, 1, 10), new Vector3(10, 4, 30), true);

        // Prefabs stay inactive, so components added to them get no Awake here and no frame
        // messages. Instantiate later copies them into active objects.
        GameObject katana = Prefab("Katana");
        katana.AddComponent<Katana>();
        GameObject missile = Prefab("Missile");
        missile.tag = "Missile";
        // The missile's box is a trigger, as Missile.OnTriggerEnter expects.
        Box(missile, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f), true);
        missile.AddComponent<Missile>();
        GameObject[] effects = { Prefab("slash"), Prefab("dynamite") };
        // The two fighters start 12 apart on the z axis and face each other: yaw 0 looks along +z
        // and yaw 180 along -z.
        player = Fighter("Player", new Vector3(0, 0, -6), 0, false, katana, missile, effects);
        bot = Fighter("Bot", new Vector3(0, 0, 6), 180, true, katana, missile, effects);
    }

    static Basic_anim Fighter(string name, Vector3 position, float yaw, bool isBot, GameObject item, GameObject missile, GameObject[] effects) {
        GameObject f = new GameObject(name) { tag = "Player" };
        f.transform.position = position;
        f.transform.rotation = Quaternion.Euler(new Vector3(0, yaw, 0));
        // Passing the CharacterController makes it the fighter's body box, from height 0 to 2,
        // instead of adding a second plain Collider.
        Box(f, new Vector3(0, 1, 0), new Vector3(1, 2, 1), false, f.AddComponent<CharacterController>());
        f.AddComponent<Animator>().Play("move");
        f.AddComponent<AudioSource>();

        for (int i = 0; i < bones.Length; i++) {
            // Child sets local positions, so the bones turn with the fighter. The bot's LeftArm,
            // at local (-0.35, 1.5, 0.1), lands at world (0.35, 1.5, 5.9) after the 180 degree yaw
            // and the move to z 6.
            GameObject body = Child(f, "mixamorig:" + bones[i], new Vector3(places[i, 0], places[i, 1], places[i, 2]));
            body.AddComponent<Rigidbody>();
            Box(body, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f), false);
        }
        Child(f, "Target", new Vector3(0, 1.5f, 2));
        Child(f, "Pin", new Vector3(0, 1.5f, 1));
        Child(f, "GameObject", new Vector3(0, 1.6f, 1));
        HitReaction reaction = f.AddComponent<HitReaction>();
        // All twelve effector hit points and the single bone hit point are created, so no array
        // slot is null. Their colliders and bones are left unset here.
        reaction.effectorHitPoints = new HitPoint[12];
        for (int i = 0; i < reaction.effectorHitPoints.Length; i++) reaction.effectorHitPoints[i] = new HitPoint();
        reaction.boneHitPoints = new[] { new HitPoint { boneLinks = new[] { new BoneLink() } } };
        f.AddComponent<FullBodyBipedIK>();
        f.AddComponent<AimIK>().solver.bones = new[] { new Bone(), new Bone(), new Bone() };
        f.AddComponent<FBIKBoxing>();
        f.AddComponent<RagDollHelp>();

        // Basic_anim's Awake, if it has one, runs inside this AddComponent, before the fields
        // below are set. Its Start waits for the next Engine.Step, which comes after them.
        Basic_anim fighter = f.AddComponent<Basic_anim>();
        fighter.bot = isBot;
        fighter.make = "atk";
        fighter.Energie = 50;
        fighter.lerpSpeed = 5;
        fighter.jump_power = 4;
        fighter.Jump_curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        fighter.shootpos = new Vector3(0, 1.2f, 0);
        // This order fixes the indexes that Program's Act uses: 0 is the attack, 1 the explosion
        // and 2 the shot.
        fighter.Action = new List<Basic_anim.Anim> {
            new Basic_anim.Anim { mode = Basic_anim.Imake.atk, attackFX = effects[0], soundFX = new AudioClip { length = 0.5f },
                ready = true, direct = Basic_anim.Direction_vector.forward, boost = 0.5f, Velo_on_dash = 1, Dmg_on_dash = 5, Energie_cost = 5 },
            new Basic_anim.Anim { mode = Basic_anim.Imake.Explosion, Explosion = effects[1], Energie_cost = 10 },
            new Basic_anim.Anim { mode = Basic_anim.Imake.shoot, shoot = missile, Energie_cost = 5 }
        };
        fighter.toutletemps = fighter.Action[0];
        fighter.get_stuff = true;
        // This is a single item, at the index that GameManager.incar holds.
        fighter.stuff_obj = new[] { item };
        fighter.stuffpos = Child(f, "hand", new Vector3(0.35f, 1.4f, 0.7f));
        return fighter;
    }

    static GameObject Box(GameObject g, Vector3 center, Vector3 size, bool trigger, Collider collider = null) {
        // Without a given collider, a plain Collider is added. The method returns g so calls can
        // be written inline, as Build does for the zones.
        collider = collider ?? g.AddComponent<Collider>();
        collider.center = center;
        collider.size = size;
        collider.isTrigger = trigger;
        return g;
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition) {
        GameObject child = new GameObject(name);
        // The parent is set before the local position because the parent setter keeps the world
        // pose. If localPosition came first, the value would end up measured from the world origin
        // instead of from the parent.
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    static GameObject Button(string name, bool visible) {
        GameObject button = new GameObject(name);
        button.AddComponent<ETCButton>().visible = visible;
        return button;
    }

    // A prefab: an inactive GameObject that Instantiate copies.
    static GameObject Prefab(string name) {
        GameObject prefab = new GameObject(name);
        // Being inactive keeps the prefab out of finds, messages and physics; Instantiate
        // activates only the copy.
        prefab.SetActive(false);
        return prefab;
    }
}
