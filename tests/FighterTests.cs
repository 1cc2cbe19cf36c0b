/*
 * Each test rebuilds the shared arena, steps or runs the engine, and checks how a fighter spawns,
 * targets, moves, jumps and answers queries. It reads the player's and bot's position, pause,
 * Target, bv, Magnitude and animator values. Several worked distances take the player at z −6,
 * where it stays while the touch point sits on it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One global scene: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FighterTests {

    static Basic_anim player { get { return Arena.player; } }
    static Basic_anim bot { get { return Arena.bot; } }

    [Fact]
    public void Spawn_equips_the_item_starts_the_bot_timers_and_picks_targets() {
        Arena.Build();
        // Both are paused so nothing moves while the items are checked; after 3.2 s in all, the
        // bot has unpaused while the player has not.
        player.pause = bot.pause = true;
        Engine.Run(0.6f);
        foreach (Basic_anim f in new[] { player, bot }) {
            Katana item = f.stuffpos.GetComponentInChildren<Katana>();
            Assert.Equal("Katana(Clone)", item.name);
            Assert.Equal(0, Vector3.Distance(item.transform.position, f.stuffpos.transform.position), 3);
        }
        Assert.Same(bot.gameObject, player.Target);
        Assert.Same(player.gameObject, bot.Target);
        Engine.Run(2.6f);
        Assert.False(bot.pause);
        Assert.True(player.pause);
    }

    [Fact]
    public void Target_is_another_fighter_tagged_Player_or_stays_unset() {
        Arena.Build();
        // With both fighters untagged, neither gets a target, and the other object tagged Player
        // isn't picked either.
        new GameObject("statue") { tag = "Player" };
        bot.tag = player.tag = "Untagged";
        // Both are lifted by 1, and one step brings them back to y 0.
        player.transform.position += Vector3.up;
        bot.transform.position += Vector3.up;
        Engine.Step();
        Assert.Null(player.Target);
        Assert.Null(bot.Target);
        Assert.Equal(0, player.transform.position.y, 3);
        Assert.Equal(0, bot.transform.position.y, 3);
        bot.tag = "Player";
        // The bot's new tag is picked up within 0.6 s.
        Engine.Run(0.6f);
        Assert.Same(bot.gameObject, player.Target);
    }

    [Fact]
    public void Fighters_close_in_on_the_ground_facing_each_other() {
        Arena.Build();
        Engine.Run(1);
        // After a second they are within 3 of the middle, grounded and facing each other along z;
        // after another second they still keep more than 1 apart.
        Assert.True(player.transform.position.z > -3 && bot.transform.position.z < 3);
        Assert.True(player.OnGroud && bot.OnGroud);
        Assert.Equal(0, player.transform.position.y, 3);
        Assert.True(player.transform.forward.z > 0.99f && bot.transform.forward.z < -0.99f);
        Engine.Run(1);
        Assert.True(bot.transform.position.z - player.transform.position.z > 1);

        // Falling to y −150 kills the bot within one step.
        bot.transform.position = new Vector3(0, -150, 0);
        Engine.Step();
        Assert.True(bot.dead);
    }

    [Fact]
    public void Player_speed_follows_its_distance_to_the_touch_point() {
        Arena.Build();
        Transform touch = Arena.manager.hit_pos.transform;
        touch.position = player.transform.position;
        Engine.Run(0.5f);
        Assert.Equal(-6, player.transform.position.z, 3);
        // A touch point 2.5 ahead of the player gives bv 0.5; one 16 ahead gives bv 2.
        touch.position = new Vector3(0, 0, -3.5f);
        Engine.Step();
        Assert.Equal(0.5f, player.bv, 2);
        touch.position = new Vector3(0, 0, 10);
        Engine.Step();
        Assert.Equal(2, player.bv, 2);
    }

    [Fact]
    public void Chosen_mode_runs_every_frame_while_alive() {
        Arena.Build();
        Engine.Step();
        player.change_action("Jump_Start");
        for (int i = 0; i < 2; i++) {
            // jump_start is overwritten with the current height each frame while Jump_Start is the
            // mode; once the player is dead, it keeps the 99 written here.
            player.jump_start = 99;
            Engine.Step();
            Assert.Equal(player.transform.position.y, player.jump_start);
        }
        player.dead = true;
        player.jump_start = 99;
        Engine.Step();
        Assert.Equal(99, player.jump_start);
    }

    [Fact]
    public void Jump_follows_the_curve_from_its_start_height_then_ends_moving() {
        Arena.Build();
        Engine.Step();
        player.change_action("Jump_Start");
        player.meca.Play("jump", 0, 0);
        Engine.Step();
        player.change_action("Jump");
        Engine.Run(0.2f);
        // % 1 keeps only the fraction of the normalized time (1.3 gives 0.3), and the height is
        // jump_start plus 4 times the curve there.
        float t = player.meca.GetCurrentAnimatorStateInfo(0).normalizedTime % 1;
        Assert.Equal(player.jump_start + 4 * player.Jump_curve.Evaluate(t), player.transform.position.y, 3);
        Assert.True(player.transform.position.y > 1);
        Assert.False(player.gravity);

        // Jump_end brings the animator back to the move state and the player to the ground within
        // 0.1 s.
        player.change_action("Jump_end");
        Engine.Run(0.1f);
        Assert.Equal(Animator.StringToHash("Base Layer.move"), player.meca.GetCurrentAnimatorStateInfo(0).fullPathHash);
        Assert.Equal(0, player.transform.position.y, 3);
    }

    [Fact]
    public void Nav_agent_follows_the_touch_point_and_speed_drives_the_animator() {
        Arena.Build();
        NavMeshAgent nav = player.gameObject.AddComponent<NavMeshAgent>();
        Arena.manager.hit_pos.transform.position = player.transform.position;
        Engine.Run(1);
        Assert.Equal(-6, nav.destination.z);
        // With the touch point on the player, its Magnitude reads 0, while the walking bot reads
        // about 5 and sets a larger move float.
        Assert.Equal(0, player.Magnitude, 3);
        Assert.Equal(5, bot.Magnitude, 0);
        Assert.True(bot.meca.GetFloat("move") > player.meca.GetFloat("move"));
    }

    [Fact]
    public void Queries_answer_from_the_actions_the_directions_and_rays() {
        Arena.Build();
        Engine.Step();
        // select_action gives 2 for shoot and −1 for no or dash, and throws ArgumentException for
        // kick.
        Assert.Equal(2, player.select_action("shoot"));
        Assert.Equal(-1, player.select_action("no"));
        Assert.Equal(-1, player.select_action("dash"));
        Assert.Throws<ArgumentException>(() => player.select_action("kick"));

        // Index 7, hit, points toward the target: +z while the bot is ahead, even after a 90
        // degree turn. With no target it gives the player's forward, which is +x after the turn.
        var expected = new[] { Vector3.zero, Vector3.forward, -Vector3.forward, -Vector3.right, Vector3.right, Vector3.up, -Vector3.up, Vector3.forward };
        for (int i = 0; i < expected.Length; i++) {
            Assert.Equal(0, Vector3.Distance(expected[i], player.direction_vector((Basic_anim.Direction_vector)i)), 3);
        }
        player.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        Assert.Equal(1, player.direction_vector(Basic_anim.Direction_vector.hit).z, 3);
        player.Target = null;
        Assert.Equal(1, player.direction_vector(Basic_anim.Direction_vector.hit).x, 3);

        Assert.Null(player.hit_forward());
        // A default 1-unit wall centred 0.8 along +x, the turned forward, is seen on layer 8 by
        // hit_forward and check_player, and by neither once it is on layer 0.
        GameObject wall = new GameObject("wall") { layer = 8 };
        wall.AddComponent<Collider>();
        wall.transform.position = player.transform.position + new Vector3(0.8f, 0.35f, 0);
        Assert.Same(wall, player.hit_forward());
        Assert.True(player.check_player(player.transform.position + Vector3.up * 0.35f, Vector3.right));
        wall.layer = 0;
        Assert.False(player.check_player(player.transform.position + Vector3.up * 0.35f, Vector3.right));
        Assert.Null(player.hit_forward());
    }
}
