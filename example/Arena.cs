/*
 * Builds the game's arena in the engine: two players tagged Player with their movement scripts,
 * two bars, two realms tied to their players, four castle objects, and a spawner whose prefabs are
 * four off-scene coloured pickups. Frame turns a line of keys into Engine.Press and Release calls
 * and steps the engine, and State reads the scene back as one line. Build must run first, because
 * Frame and State find objects by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static System.FormattableString;

/// <summary>
/// The host's part: builds in code the arena that the Unity scene would hold, with the real scripts,
/// and runs frames on lines of keys. The start and the tests both use it.
/// </summary>
public static class Arena
{
    // Realms, players and castles stand left and right of ColorSpawner's centre, inside its spawn square.
    const float left = 18.14f, right = 38.14f, middleY = -5.22f;

    public static void Build()
    {
        // Clears the scene, pending invokes, touching pairs, keys and clock, so a second Build
        // starts from nothing. The players' static health is not touched here, which is why the
        // tests reset it before building.
        Engine.Reset();
        var player1 = Player("Player1", left);
        player1.AddComponent<MovePlayer>();
        var player2 = Player("Player2", right);
        player2.AddComponent<MovePlayer2>();
        // Each bar starts 60 wide, and the tests expect a hit of 10 out of 100 health to leave 54.
        Make("Bar1", left, 12).AddComponent<Bar1>().transform.localScale = new Vector3(60, 1, 1);
        Make("Bar2", right, 12).AddComponent<Bar2>().transform.localScale = new Vector3(60, 1, 1);
        Realm("Realm1", player1, left);
        Realm("Realm2", player2, right);
        Make("castrelobandear_1", left, 5);
        Make("castrelobandear_2", right, 5);
        // The coloured castles start far off at x -40. Once a realm holds three colours, the tests
        // expect the one with the same number at its plain castle's spot and the plain castle
        // gone.
        Make("castrelobandearcolorido1", -40, 40);
        Make("castrelobandearcolorido2", -40, 50);
        Make("ColorSpawner", 0, 0).AddComponent<ColorSpawner>().colors =
            new[] { "red", "green", "blue", "yellow" }.Select(Pickup).ToArray();
    }

    /// <summary>
    /// With inScene false the object stays out of Engine.objects, so it is never stepped or found
    /// by GameObject.Find and serves only as a prefab.
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged", bool inScene = true)
    {
        var made = new GameObject(name, tag, inScene);
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    static GameObject Player(string name, float x)
    {
        var player = Make(name, x, middleY, "Player");
        player.AddComponent<SpriteRenderer>();
        // The animator controller's default for the live parameter.
        player.AddComponent<Animator>().SetBool("live", true);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<PlayerBag>().player = player;
        return player;
    }

    static void Realm(string name, GameObject player, float x)
    {
        // The realm sits on its player's start with a 10 by 30 box. A player's default 1 by 1 box
        // overlaps it while |dx| < 5.5 and |dy| < 15.5, so each player starts inside.
        var realm = Make(name, x, middleY);
        var inside = realm.AddComponent<PlayerInsideRealm>();
        inside.player = player;
        inside.colors = new List<string>();
        realm.AddComponent<Collider2D>().size = new Vector2(10, 30);
    }

    static GameObject Pickup(string color)
    {
        var pickup = Make(color, 0, 0, inScene: false);
        // With this half-unit box, a player touches the pickup only while both |dx| and |dy| are
        // under 0.75.
        pickup.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        pickup.AddComponent<ColorCollision>().color = color;
        return pickup;
    }

    /// <summary>
    /// One frame with the line's key changes (+Key presses, -Key releases), then as many more as a
    /// plain number in the line says.
    /// </summary>
    public static void Frame(string line)
    {
        int more = 0;
        foreach (var token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (token[0] == '+')
                Engine.Press(Enum.Parse<KeyCode>(token.Substring(1)));
            else if (token[0] == '-')
                Engine.Release(Enum.Parse<KeyCode>(token.Substring(1)));
            else
                more += int.Parse(token);
        }
        // Runs more + 1 steps, and the key changes reach only the first, since Step clears input
        // after each frame: "+D 9" is ten frames, or 0.2 s, and an empty line is one.
        for (int i = 0; i <= more; i++)
            Engine.Step();
    }

    public static string State()
    {
        // Pickups held in a bag, left out of the pickup list below so that it shows only the ones
        // lying free.
        var carried = new List<GameObject>();
        var parts = new List<string> { Invariant($"t={Engine.time:0.00}") };
        foreach (var name in new[] { "Player1", "Player2" })
        {
            var player = GameObject.Find(name);
            var color = player.GetComponent<PlayerBag>().color;
            carried.Add(color);
            var live = name == "Player1" ? MovePlayer.live : MovePlayer2.live;
            parts.Add($"{name}{At(player)} health {live} carries {ColorOf(color) ?? "-"}");
        }
        foreach (var name in new[] { "Bar1", "Bar2" })
        {
            var bar = GameObject.Find(name).transform;
            parts.Add(Invariant($"{name} width {bar.localScale.x:0.##} x {bar.position.x:0.##}"));
        }
        foreach (var name in new[] { "Realm1", "Realm2" })
        {
            var realm = GameObject.Find(name).GetComponent<PlayerInsideRealm>();
            parts.Add($"{name} [{string.Join(",", realm.colors)}] {(realm.isInside ? "inside" : "outside")}");
        }
        var pickups = Engine.Objects.Where(o => ColorOf(o) != null && !carried.Contains(o));
        parts.Add("pickups " + string.Join(" ", pickups.Select(p => ColorOf(p) + At(p))));
        // Find gives null for a destroyed castle, which prints as (gone).
        parts.Add(string.Join(" ", new[] { "castrelobandear_1", "castrelobandear_2", "castrelobandearcolorido1",
            "castrelobandearcolorido2" }.Select(c => c + (GameObject.Find(c) is GameObject castle ? At(castle) : "(gone)"))));
        return string.Join(" | ", parts);
    }

    static string ColorOf(GameObject pickup) => pickup?.GetComponent<ColorCollision>()?.color;

    /// <summary>
    /// Invariant keeps a decimal point whatever the machine's culture.
    /// </summary>
    static string At(GameObject o) => Invariant($"({o.transform.position.x:0.00},{o.transform.position.y:0.00})");
}
