/*
 * Builds the arena, then reads each input line as one of two things: an animation event for one
 * fighter (p1 or p2 with a method name, passed to arena.Fire) or a key hold (passed to
 * arena.Hold). After each line it prints a report. Status clears the recorded animator triggers,
 * camera triggers and played sounds once it has printed them, so each report shows only what
 * happened since the one before.
 */
using System;
using System.Linq;
using UnityEngine;

// Reads one command a line from standard input and prints a status line per fighter after each.
arena a = arena.Build();
Console.WriteLine("commands: KEYS [N] holds keys (KeyCode names joined by +, or - for none) for N frames of 1/60 s | p1 EVENT or p2 EVENT fires an animation event");
Status(a);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    try
    {
        if (words[0] == "p1" || words[0] == "p2")
            a.Fire(words[0] == "p1" ? 1 : 2, words[1]);
        else
            a.Hold(words.Length > 1 ? int.Parse(words[1]) : 1, words[0] == "-" ? new KeyCode[0] : words[0].Split('+').Select(k => Enum.Parse<KeyCode>(k, true)).ToArray());
    }
    catch (Exception e)
    {
        // A count that is not a number, an unknown key name, or a p1/p2 line with no event name
        // lands here; the loop goes on and still prints a status.
        Console.WriteLine("error: " + e.Message);
    }
    Status(a);
}

static void Status(arena a)
{
    foreach (GameObject f in new[] { a.naruto, a.sasuke })
    {
        stats1 s = f.GetComponent<stats1>();
        Movesets m = f.GetComponent<Movesets>();
        player_moving p = f.GetComponent<player_moving>();
        Animator an = f.GetComponent<Animator>();
        Console.WriteLine($"{f.name} pos=({f.transform.position.x:0.00},{f.transform.position.y:0.00}) facing={(f.transform.rotation.y == 0 ? "right" : "left")}"
            + $" health={s.health:0.#} energy={s.Energy:0.#} points={s.Special_count} combo={m.combo_count} jumpstate={p.jumpstate} grounded={p.grounded}"
            + $" blocking={m.blocking} charging={m.charging} In_CutScene={s.In_CutScene} is_Dead={s.is_Dead} triggers=[{string.Join(",", an.triggers.Distinct())}]");
        an.triggers.Clear();
    }
    Console.WriteLine($"  camera=[{string.Join(",", a.cutscene_cam.triggers)}] sounds=[{string.Join(",", AudioSource.played.Select(c => c.name))}] cursor={Cursor.lockState} visible={Cursor.visible}");
    a.cutscene_cam.triggers.Clear();
    AudioSource.played.Clear();
    foreach (shuriken p in UnityEngine.Object.FindObjectsOfType<shuriken>())
        Console.WriteLine($"  {p.gameObject.name} at ({p.transform.position.x:0.00},{p.transform.position.y:0.00})");
}
