/*
 * Each test rebuilds the shared arena with Arena.Build and advances it with Engine.Step or
 * Engine.Run. It then drives the player's actions and damage calls directly. Finally it checks the
 * effects on both fighters, on the manager's score, lives and buttons, and on Time.timeScale. The
 * bot is hurt either by calling its damage methods or by stepping until the player's armed bodies
 * have met it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests {

    static Basic_anim player { get { return Arena.player; } }
    static Basic_anim bot { get { return Arena.bot; } }

    /// <summary>
    /// True when every sword under the fighter is ready; All on an empty sequence gives true, so a
    /// fighter with no swords also counts as armed.
    /// </summary>
    static bool Armed(Basic_anim fighter) { return fighter.GetComponentsInChildren<sword>().All(s => s.ready); }

    // Steps until the bot has lost life, at most 2 s.
    static void UntilHit() {
        // The loop stops as soon as the bot's life differs from 100, so callers set bot.life to
        // 100 first; if it starts at any other value, no step runs.
        for (int i = 0; i < 100 && bot.life == 100; i++) Engine.Step();
    }

    /// <summary>
    /// Records whether Go_Mount or Dis_Mount was the last of them called on its object, so the
    /// mount test can see the fighter reach its mount.
    /// </summary>
    class Horse : MonoBehaviour {
        public bool mounted;
        void Go_Mount() { mounted = true; }
        void Dis_Mount() { mounted = false; }
    }

    [Fact]
    public void Action_starts_once_until_it_ends() {
        Arena.Build();
        Engine.Step();
        Basic_anim.Anim attack = player.Action[0];
        // stop_move is set on the first action before it starts, and the start is then expected to
        // leave can_move false.
        attack.stop_move = true;
        player.Every_Start();
        Transform effect = player.transform.GetComponentsInChildren<Transform>().Single(t => t.name == "slash(Clone)");
        // The slash effect is expected 1.25 above and 0.75 along +z from the player, matched to
        // three decimals.
        Assert.Equal(0, Vector3.Distance(player.transform.position + new Vector3(0, 1.25f, 0.75f), effect.position), 3);
        Assert.Same(attack.soundFX, player.odio.clip);
        Assert.True(player.odio.isPlaying);
        Assert.Equal(45, player.Energie);
        Assert.Equal(1, player.Velo_on_dash);
        Assert.Equal(0.5f, player.velocity_boost_on_impact.z, 3);
        Assert.False(player.can_move);
        Assert.True(Armed(player));
        // A second start while the action runs must not spend energy again, so Energie stays at
        // 45.
        player.Every_Start();
        Assert.Equal(45, player.Energie);

        player.Every_End();
        Assert.True(player.can_move);
        Assert.False(Armed(player));
        // Even with toutletemps replaced by an Anim carrying its own clip, the next start is
        // expected to keep the attack's clip.
        player.toutletemps = new Basic_anim.Anim { soundFX = new AudioClip { length = 1 } };
        player.Every_Start();
        Assert.Same(attack.soundFX, player.odio.clip);
    }

    [Fact]
    public void Armed_body_meeting_the_other_fighter_hits_it() {
        Arena.Build();
        Engine.Step();
        // These values are set just before the hit so each change can be checked: life down from
        // 100, Energie from 95 up to 100, combo from 3 down to 0.
        bot.life = 100;
        bot.Energie = 95;
        bot.combo = 3;
        player.Every_Start();
        UntilHit();
        Assert.InRange(bot.life, 86, 97);
        Assert.Equal(1, player.combo);
        Assert.Equal(0, bot.combo);
        Assert.Equal(100, bot.Energie);
        // One hit is expected to take between 3 and 14 life and to add between 100 and 199 score.
        Assert.InRange(Arena.manager.score, 100, 199);
        Assert.Equal(0, player.Velo_on_dash);
        // Untagged objects are listed to find the spawned explosion; Single demands exactly one.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "explosion(Clone)");
        Assert.False(Armed(player));

        // A second takedmg right after the hit changes nothing; after 0.1 s of engine time the
        // same call hurts again.
        int life = bot.life;
        bot.takedmg(player);
        Assert.Equal(life, bot.life);
        Engine.Run(0.1f);
        bot.takedmg(player);
        Assert.True(bot.life < life);
        bot.takedmg(bot);
        Assert.Equal(3, player.combo);
    }

    [Fact]
    public void Armed_trigger_body_hits_the_fighter_it_stays_in() {
        Arena.Build();
        // With the player's body colliders made triggers, the hit arrives through OnTriggerEnter
        // or OnTriggerStay instead of OnCollisionEnter.
        foreach (Rigidbody body in player.GetComponentsInChildren<Rigidbody>()) body.GetComponent<Collider>().isTrigger = true;
        // This path hurts only the collider's own object: here the bot's controller, with no body in front.
        foreach (Rigidbody body in bot.GetComponentsInChildren<Rigidbody>()) body.gameObject.SetActive(false);
        Engine.Step();
        bot.life = 100;
        player.Every_Start();
        UntilHit();
        Assert.True(bot.life < 100);
        Assert.False(Armed(player));
        // Unlike the collision path, a trigger hit is expected to spawn no explosion.
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "explosion(Clone)");
    }

    [Fact]
    public void Explosion_goes_off_on_landing_and_pushes_less_with_distance() {
        Arena.Build();
        Engine.Step();
        // With the bot unable to move, any change in its z after the blast comes from the push
        // alone.
        bot.can_move = false;
        player.toutletemps = player.Action[1];
        foreach (float distance in new[] { 4f, 12f }) {
            Vector3 start = bot.transform.position = new Vector3(0, 0, player.transform.position.z + distance);
            // Clears any push left over from the previous round.
            bot.velocity = Vector3.zero;
            // Each round starts the player 5 higher, and the blast is expected on landing: no
            // damage after one step, then 1 life and 25 score after the second step.
            player.transform.position += Vector3.up * 5;
            int life = bot.life, score = Arena.manager.score;
            player.Every_Start();
            player.Every_End();
            Engine.Step();
            Assert.Equal(life, bot.life);
            Engine.Step();
            Assert.Equal(life - 1, bot.life);
            Assert.Equal(score + 25, Arena.manager.score);
            Engine.Run(0.2f);
            float pushed = bot.transform.position.z - start.z;
            // At 4 m the bot is pushed about 2.4 along +z within 0.2 s; at 12 m it is not pushed
            // at all.
            Assert.Equal(distance < 10 ? 2.4f : 0f, pushed, 1);
        }
        Assert.Equal(5, player.life);
    }

    [Fact]
    public void Missile_flies_into_the_other_fighter_for_its_shooter() {
        Arena.Build();
        Engine.Step();
        bot.life = 100;
        player.toutletemps = player.Action[2];
        player.Every_Start();
        Missile missile = GameObject.FindGameObjectsWithTag("Missile").Single().GetComponent<Missile>();
        Assert.Same(player, missile.mono);
        // The missile spawns at the player's position plus shootpos and records the player as its
        // mono.
        Assert.Equal(0, Vector3.Distance(player.transform.position + player.shootpos, missile.transform.position), 3);
        UntilHit();
        Assert.True(bot.life < 100);
        Assert.Equal(1, player.combo);
        // The hit is expected to have destroyed the missile, so it now compares equal to null.
        Assert.True(missile == null);
        Assert.Equal(5, player.life);

        player.Every_End();
        // Turned 180 degrees away from the bot, the second missile meets nothing and is expected
        // to last between 0.98 and 1.02 s.
        player.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        player.Every_Start();
        missile = GameObject.FindGameObjectsWithTag("Missile").Single().GetComponent<Missile>();
        Engine.Run(0.98f);
        Assert.False(missile == null);
        Engine.Run(0.04f);
        Assert.True(missile == null);
    }

    [Fact]
    public void Below_zero_a_fighter_dies_then_wakes_or_ends_the_round_after_a_minute() {
        Arena.Build();
        Engine.Step();
        // score reads 5 after takedmg_direct(5) and stays 5 when takedmg_direct2(1) kills the
        // player.
        player.takedmg_direct(5);
        Assert.False(player.dead);
        Assert.Equal(5, Arena.manager.score);
        player.takedmg_direct2(1);
        Assert.True(player.dead);
        Assert.Equal(5, Arena.manager.score);
        Assert.Equal(Animator.StringToHash("Base Layer.dead"), player.meca.GetCurrentAnimatorStateInfo(0).fullPathHash);
        // The dead player wakes between 0.32 and 0.36 s later, with life from 30 to 59.
        Engine.Run(0.32f);
        Assert.True(player.dead);
        Engine.Run(0.04f);
        Assert.False(player.dead);
        Assert.InRange(player.life, 30, 59);

        // After a minute of play, a death ends the round instead: Time.timeScale drops to 0 and
        // the bot stays dead.
        Engine.Run(60);
        bot.takedmg_direct2(100);
        Assert.Equal(0, Time.timeScale);
        Engine.Run(0.5f);
        Assert.True(bot.dead);
    }

    [Fact]
    public void Hazard_takes_the_players_lives_and_ends_the_round_at_none() {
        Arena.Build();
        Engine.Step();
        // The bot's hazard hit leaves manager.life at 3, and each of the player's hits takes one,
        // turning the icons off from the end. The third player hit sets Time.timeScale to 0.
        bot.takedmgB();
        Assert.Equal(3, Arena.manager.life);
        player.takedmgB();
        Assert.Equal(2, Arena.manager.life);
        Assert.Equal(new[] { true, true, false }, Arena.manager.UIlife.icons.Select(i => i.activeSelf));
        Assert.Equal(1, Time.timeScale);
        player.takedmgB();
        player.takedmgB();
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Mount_switches_the_speed_tells_the_mount_and_hides_the_buttons() {
        Arena.Build();
        Horse horse = new GameObject("horse").AddComponent<Horse>();
        player.Mount = horse.gameObject;
        // Mounting sets max_speed to 15 and hides the dynamite, shoot and start-fight buttons;
        // dismounting puts max_speed back to 5.
        player.Go_Mount();
        Assert.Equal(15, player.max_speed);
        Assert.True(horse.mounted);
        GameObject[] buttons = { Arena.manager.bouton_dynamite, Arena.manager.bouton_shoot, Arena.manager.bouton_start_fight };
        Assert.All(buttons, b => Assert.False(b.GetComponent<ETCButton>().visible));
        player.Dis_Mount();
        Assert.Equal(5, player.max_speed);
        Assert.False(horse.mounted);
    }

    [Fact]
    public void Zones_show_their_button_while_a_fighter_is_inside() {
        Arena.Build();
        ETCButton dynamite = Arena.manager.bouton_dynamite.GetComponent<ETCButton>();
        ETCButton fight = Arena.manager.bouton_start_fight.GetComponent<ETCButton>();
        // The build and saloon zones are moved into and out of the fighters' reach, and one
        // Engine.Step is enough for each button's visible flag to follow.
        Arena.build.transform.position = new Vector3(-20, 0, -6);
        Arena.saloon.transform.position = new Vector3(50, 0, 0);
        Engine.Step();
        Assert.True(dynamite.visible);
        Assert.False(fight.visible);
        Arena.build.transform.position = Vector3.zero;
        Arena.saloon.transform.position = new Vector3(0, 0, -16);
        Engine.Step();
        Assert.False(dynamite.visible);
        Assert.True(fight.visible);
        Arena.saloon.transform.position = new Vector3(50, 0, 0);
        Engine.Step();
        Assert.False(fight.visible);
    }
}
