// The start: builds the arena and plays one fight the way the animator's events and the player's input
// would drive it, then prints what the scripts computed.
using System;
using UnityEngine;

static class Program {

    static void Main() {
        Arena.Build();
        Basic_anim player = Arena.player, bot = Arena.bot;
        Engine.Run(0.6f);

        // The attack's events: its start arms the swords as the two close in, its end disarms them.
        Act(player, 0, 1);

        // A shot: the missile flies into the bot.
        Act(player, 2, 0.3f);

        // A jump: the jump attack starts in the air and its explosion goes off on landing.
        player.change_action("Jump_Start");
        player.meca.Play("jump", 0, 0);
        Engine.Step();
        player.change_action("Jump");
        Engine.Run(0.4f);
        Act(player, 1, 0.6f);
        player.change_action("Jump_end");
        Engine.Step();
        player.change_action("no");

        foreach (Basic_anim f in new[] { player, bot }) {
            Console.WriteLine(f.name + ": life " + f.life + ", Energie " + f.Energie + ", combo " + f.combo
                + ", Target " + (f.Target == null ? "none" : f.Target.name));
        }
        Console.WriteLine("score " + Arena.manager.score + ", lives " + Arena.manager.life);
        foreach (GameObject button in new[] { Arena.manager.bouton_dynamite, Arena.manager.bouton_shoot, Arena.manager.bouton_start_fight }) {
            Console.WriteLine(button.name + " button " + (button.GetComponent<ETCButton>().visible ? "shows" : "hidden"));
        }
    }

    // An action's animation events: Every_Start as it begins, Every_End as it ends.
    static void Act(Basic_anim fighter, int action, float seconds) {
        fighter.toutletemps = fighter.Action[action];
        fighter.Every_Start();
        Engine.Run(seconds);
        fighter.Every_End();
    }
}
