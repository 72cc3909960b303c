/*
 * Plays the arena only through key lines and checks moving, hits and health bars, pickup spawning,
 * carrying and dropping, and realms swapping their castle. xUnit makes a new instance for each
 * test, so the constructor resets the static health, seeds Random with 7 so spawn places repeat,
 * and rebuilds the scene. Walk and WalkTo turn distances into frames, and several tests first wait
 * 101 frames for a pickup to exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Health and bars live in static fields, and the engine's scene is static too.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the arena as the start does and plays it only through key lines and frames.
/// </summary>
public class ArenaTests
{
    // Right, left, up, down and drop.
    static readonly Dictionary<string, string[]> keys = new Dictionary<string, string[]>
    {
        ["Player1"] = new[] { "D", "A", "W", "S", "E" },
        ["Player2"] = new[] { "RightArrow", "LeftArrow", "UpArrow", "DownArrow", "L" },
    };

    public ArenaTests()
    {
        MovePlayer.live = MovePlayer2.live = 100;
        UnityEngine.Random.InitState(7);
        Arena.Build();
    }

    static Vector3 At(string name) => GameObject.Find(name).transform.position;
    static int Live(string name) => name == "Player1" ? MovePlayer.live : MovePlayer2.live;
    static PlayerBag Bag(string name) => GameObject.Find(name).GetComponent<PlayerBag>();
    static IEnumerable<GameObject> Pickups() => Engine.Objects.Where(o => o.GetComponent<ColorCollision>() != null);

    /// <summary>Holds the key for tenths × 0.1 units of walking, then releases it.</summary>
    static void Walk(string key, float distance)
    {
        // By the numbers in PlayersMoveOnTheirKeys, a held key moves 0.1 a frame, with nothing on
        // the press frame and one step on the release frame. So tenths - 1 extra frames plus the
        // release give tenths steps: 19.5 becomes "+D 194" then "-D", 195 steps. The key gives the
        // direction, and under 0.05 no frame runs.
        int tenths = (int)MathF.Round(MathF.Abs(distance) * 10);
        if (tenths == 0)
            return;
        Arena.Frame($"+{key} {tenths - 1}");
        Arena.Frame($"-{key}");
    }

    static void WalkTo(string name, Vector3 to)
    {
        var from = At(name);
        // Moves along x first, then y, each rounded to a tenth, so the end can miss the target by
        // up to 0.05 on each axis.
        Walk(keys[name][to.x > from.x ? 0 : 1], to.x - from.x);
        Walk(keys[name][to.y > from.y ? 2 : 3], to.y - from.y);
    }

    [Theory]
    [InlineData("Player1")]
    [InlineData("Player2")]
    public void PlayersMoveOnTheirKeys(string name)
    {
        var start = At(name);
        // Ten frames, of which the press frame moves nothing, give 0.9; the release and nine idle
        // frames add the last 0.1.
        Arena.Frame($"+{keys[name][0]} 9");
        Assert.Equal(start.x + 0.9f, At(name).x, 3);
        Arena.Frame($"-{keys[name][0]} 9");
        Assert.Equal(start.x + 1, At(name).x, 3);
        Arena.Frame($"+{keys[name][1]}");
        Assert.True(GameObject.Find(name).GetComponent<SpriteRenderer>().flipX);
        Arena.Frame($"-{keys[name][1]} +{keys[name][2]} 5");
        Assert.True(At(name).y > start.y);
    }

    [Theory]
    [InlineData("Q", "Player2", -3)]
    [InlineData("Space", "Player1", 3)]
    public void AHitWithinReachCostsTenAndShrinksTheBar(string key, string victim, float shift)
    {
        var bar = "Bar" + victim[^1];
        var barX = At(bar).x;
        // Player1 goes from 18.14 to 37.64, half a unit from Player2 at 38.14, so both attack keys
        // are within reach.
        Walk("D", 19.5f);
        Arena.Frame("+" + key);
        Assert.Equal(90, Live(victim));
        // 90 of 100 health leaves 60 × 0.9 = 54, and the bar's centre moves by half the lost 6, in
        // opposite directions for the two bars.
        Assert.Equal(54, GameObject.Find(bar).transform.localScale.x, 3);
        Assert.Equal(barX + shift, At(bar).x, 3);
    }

    [Theory]
    [InlineData("Q", "Player2")]
    [InlineData("Space", "Player1")]
    public void TenHitsStopAPlayerAndMoreTakeNothing(string key, string victim)
    {
        void Hit()
        {
            Arena.Frame("+" + key);
            Arena.Frame("-" + key);
        }
        Walk("D", 19.5f);
        for (int hit = 0; hit < 9; hit++)
            Hit();
        // The victim is walking up when the tenth hit comes.
        Arena.Frame("+" + keys[victim][2]);
        Hit();
        Hit();
        Assert.Equal(0, Live(victim));
        Assert.Equal(0, GameObject.Find("Bar" + victim[^1]).transform.localScale.x, 3);
        Assert.False(GameObject.Find(victim).GetComponent<Animator>().GetBool("live"));
        var stopped = At(victim);
        Arena.Frame($"+{keys[victim][1]} 5");
        Assert.Equal(stopped, At(victim));
    }

    [Theory]
    [InlineData("Q", "Player2")]
    [InlineData("Space", "Player1")]
    public void AHitNeedsReachAndAFreshPress(string key, string victim)
    {
        Arena.Frame($"+{key}");
        Arena.Frame($"-{key}");
        Assert.Equal(100, Live(victim));
        Walk("D", 19.5f);
        Arena.Frame($"+{key}");
        // A second press with no release in between must not hit again; only a press after the
        // release takes another 10.
        Arena.Frame($"+{key} 5");
        Assert.Equal(90, Live(victim));
        Arena.Frame($"-{key}");
        Arena.Frame($"+{key}");
        Assert.Equal(80, Live(victim));
    }

    [Fact]
    public void APickupSpawnsEveryTwoSeconds()
    {
        // 100 frames bring the clock to 2.00 with no pickup yet. The 101st frame spawns the first
        // and 100 more spawn the second, all inside a 30-wide square around x 28.14, y -5.22.
        Arena.Frame("99");
        Assert.Empty(Pickups());
        Arena.Frame("");
        Assert.Single(Pickups());
        Arena.Frame("99");
        Assert.Equal(2, Pickups().Count());
        foreach (var pickup in Pickups())
        {
            Assert.InRange(pickup.transform.position.x, 28.14f - 15, 28.14f + 15);
            Assert.InRange(pickup.transform.position.y, -5.22f - 15, -5.22f + 15);
            Assert.Contains(pickup.GetComponent<ColorCollision>().color, new[] { "red", "green", "blue", "yellow" });
        }
    }

    [Fact]
    public void WalkingIntoAPickupCarriesItAndNoOther()
    {
        Arena.Frame("100");
        var pickup = Pickups().First();
        WalkTo("Player1", pickup.transform.position);
        Assert.Same(pickup, Bag("Player1").color);
        // A carried pickup is expected at (30, 30), while the second one, walked onto with a full
        // bag, stays where it lay.
        Assert.Equal(new Vector2(30, 30), (Vector2)pickup.transform.position);
        Arena.Frame("100");
        var other = Pickups().Last();
        WalkTo("Player1", other.transform.position);
        Assert.Same(pickup, Bag("Player1").color);
        Assert.NotEqual(new Vector2(30, 30), (Vector2)other.transform.position);
    }

    [Theory]
    [InlineData("Player1")]
    [InlineData("Player2")]
    public void ADropPutsThePickupDownOutOfReachForASecond(string name)
    {
        var drop = keys[name][4];
        Arena.Frame($"+{drop}");
        Assert.True(Bag(name).canGetColor);
        Arena.Frame($"-{drop} 100");
        var pickup = Pickups().First();
        WalkTo(name, pickup.transform.position);
        Arena.Frame($"+{drop}");
        Assert.Null(Bag(name).color);
        Assert.Equal((Vector2)At(name), (Vector2)pickup.transform.position);
        // Each Walk of 1 is eleven frames, so this out-and-back stays within the second after the
        // drop; after 51 more frames the same walk takes the pickup again.
        Walk(keys[name][0], 1);
        Walk(keys[name][1], 1);
        Assert.Null(Bag(name).color);
        Arena.Frame($"-{drop} 50");
        Walk(keys[name][0], 1);
        Walk(keys[name][1], 1);
        Assert.Same(pickup, Bag(name).color);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void ThreeDifferentColoursInTheRealmSwapItsCastle(int n)
    {
        string name = "Player" + n, castle = "castrelobandear_" + n;
        var realm = GameObject.Find("Realm" + n).GetComponent<PlayerInsideRealm>();
        var home = At(name);
        var castleAt = At(castle);
        var dropped = new List<GameObject>();
        void Drop()
        {
            dropped.Add(Bag(name).color);
            Arena.Frame($"+{keys[name][4]}");
            Arena.Frame($"-{keys[name][4]}");
        }
        // Makes up to 30 trips. Each waits 101 frames, takes the free pickup nearest the start
        // below y 30 (which leaves out carried ones at y 30), walks home and drops it.
        for (int trip = 0; trip < 30 && realm.colors.Count < 3; trip++)
        {
            Assert.NotNull(GameObject.Find(castle));
            Arena.Frame("100");
            var pickup = Pickups().Where(p => !dropped.Contains(p) && p.transform.position.y < 30)
                .OrderBy(p => Vector2.Distance(p.transform.position, home)).First();
            WalkTo(name, pickup.transform.position);
            WalkTo(name, home);
            Drop();
            if (trip == 0)
            {
                // The same colour picked up again and dropped a second time.
                Arena.Frame("50");
                Walk(keys[name][0], 1);
                Walk(keys[name][1], 1);
                Assert.Same(dropped[0], Bag(name).color);
                Drop();
                Assert.Single(realm.colors);
            }
            // A bag that came home empty adds null to dropped, so nulls are skipped; the realm
            // must list the distinct colours in the order they were dropped.
            Assert.Equal(dropped.Where(p => p != null).Select(p => p.GetComponent<ColorCollision>().color).Distinct(), realm.colors);
        }
        Assert.Null(GameObject.Find(castle));
        Assert.Equal(castleAt, At("castrelobandearcolorido" + n));
    }

    [Fact]
    public void OnlyADropInsideTheOwnRealmCounts()
    {
        var realm = GameObject.Find("Realm1").GetComponent<PlayerInsideRealm>();
        Arena.Frame("100");
        Assert.True(realm.isInside);
        WalkTo("Player1", Pickups().First().transform.position);
        // The arena's centre is 10 from Realm1's x, beyond the 5.5 overlap, so the drop happens
        // outside the realm.
        WalkTo("Player1", new Vector3(28.14f, -5.22f, 0));
        Assert.False(realm.isInside);
        Arena.Frame("+E");
        Assert.Null(Bag("Player1").color);
        Assert.Empty(realm.colors);
    }
}
