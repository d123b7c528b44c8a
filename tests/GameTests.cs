/*
 * The tests play the game by feeding it text command scripts (send, key, move, click, wait, show)
 * and then checking what it prints: scene loads, audio calls, and objects with their positions,
 * colours and texts. NewGame restarts the game through Game.Start, while Play feeds more commands
 * into the same running game through Player.Run. Any test that calls Play therefore depends on the
 * state left by its earlier calls, in order. Lines, Shown and Number turn the printed text into
 * lines, (name, x, y) tuples and floats.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the program does and types a player's commands.
public class GameTests
{
    /// <summary>
    /// A panel prints this colour text when it is the selected one; the selection test finds
    /// selected panels by searching for it.
    /// </summary>
    const string Selected = "color (1.00, 0.85, 0.30, 1.00)";

    // Starts the game afresh with the commands; returns what it printed.
    static string NewGame(string commands)
    {
        // Time.timeScale is static and shared between tests, so it is reset to 1 to stop a value
        // left by an earlier test from slowing or freezing this one.
        Time.timeScale = 1;
        var output = new StringWriter();
        Game.Start(new StringReader(commands), output);
        return output.ToString();
    }

    // Types more commands into the running game.
    static string Play(string commands)
    {
        var output = new StringWriter();
        Player.Run(new StringReader(commands), output);
        return output.ToString();
    }

    /// <summary>
    /// Splitting on '\n' and trimming '\r' makes the lines compare the same under either line
    /// ending, and RemoveEmptyEntries drops the empty piece after the final newline.
    /// </summary>
    static string[] Lines(string output) => output.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();

    // The objects that show printed whose names start with the prefix, with their positions.
    static List<(string name, float x, float y)> Shown(string output, string prefix)
    {
        // The name is matched lazily, so it grows only until a three-number vector follows. For
        // "Tile (3, 3) (3.00, 4.00, 0.00) color ..." the two-number "(3, 3)" fails the vector
        // pattern, so the name becomes "Tile (3, 3)", with x 3 and y 4; z is dropped.
        return Regex.Matches(output, @"^(.*?) \((-?[\d.]+), (-?[\d.]+), -?[\d.]+\)", RegexOptions.Multiline)
            .Where(m => m.Groups[1].Value.StartsWith(prefix))
            .Select(m => (m.Groups[1].Value, Number(m.Groups[2].Value), Number(m.Groups[3].Value))).ToList();
    }

    /// <summary>
    /// The printed numbers always use '.', so parsing with the invariant culture keeps the tests
    /// independent of the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // Acidites that reach the house would end the level before its later waves.
    static void HouseOff() => Player.Objects().Single(o => o.name == "House").SetActive(false);

    [Fact]
    public void MenuButtonsLoadTheScenesAndQuit()
    {
        var output = NewGame("send BeginGame\nkey escape\nsend MainMenu\nsend QuitGame\nshow");
        // QuitGame and the final bare show add no lines, so the expected output ends at the second
        // MainMenu load.
        Assert.Equal(new[] { "[scene] MainMenu", "[audio] PlayOneShot buttonPress 1.00", "[scene] Level", "pause",
            "[audio] PlayOneShot buttonPress 1.00", "[scene] MainMenu" }, Lines(output));
    }

    [Fact]
    public void GridLaysOutColouredTilesAndCentresTheCamera()
    {
        var output = NewGame("send BeginGame\nwait 0.1\nshow Tile\nshow Main Camera");
        // The "Tile (" prefix counts only the numbered tiles, not other objects whose names begin
        // with "Tile".
        Assert.Equal(63, Shown(output, "Tile (").Count);
        // Grid row 6 sits at world y 7, so a tile's world y is its row plus one; rows 5 and 6 of
        // one column print different colours.
        Assert.Contains("Tile (8, 6) (8.00, 7.00, 0.00) color (0.35, 0.60, 0.30, 1.00)", output);
        Assert.Contains("Tile (8, 5) (8.00, 6.00, 0.00) color (0.45, 0.75, 0.35, 1.00)", output);
        Assert.Contains("Main Camera (4.00, 3.00, -10.00)", output);
        var grid = Player.Objects().Single(o => o.name == "GridManager").GetComponent<GridManager>();
        // GetTile looks up by grid coordinates, not by world position, and returns null for column
        // 9, which lies outside the grid.
        Assert.Equal("Tile (3, 2)", grid.GetTile(new Vector2(3, 2)).name);
        Assert.Null(grid.GetTile(new Vector2(9, 0)));
    }

    [Fact]
    public void TileUnderThePointerShowsItsHighlight()
    {
        var output = NewGame("send BeginGame\nwait 0.1\nmove 2 3\nshow Highlight\nmove 5 4\nshow Highlight\nmove 20 20\nshow Highlight");
        // The pointer at (20, 20) is off the grid, so the third show prints no highlight and only
        // two positions are found.
        Assert.Equal(new[] { ("Highlight", 2f, 3f), ("Highlight", 5f, 4f) }, Shown(output, "Highlight"));
    }

    [Fact]
    public void KeysMoveTheSelectionRoundThePanels()
    {
        NewGame("send BeginGame\nwait 0.1");
        var selected = new List<string>();
        var output = "";
        // The keys go a then d (wrap from the first panel to the last and back), right then left
        // (step forward and back), then 5 and 7 (jump straight to a panel by its number).
        foreach (var key in new[] { "a", "d", "right", "left", "5", "7" })
        {
            var shown = Play($"key {key}\nshow");
            // The selected panel's name is the first word of its printed line.
            selected.AddRange(Lines(shown).Where(l => l.Contains(Selected)).Select(l => l.Split(' ')[0]));
            output += shown;
        }
        Assert.Equal(new[] { "BathPanel", "ScrapPanel", "WaterPanel", "ScrapPanel", "BarragePanel", "BathPanel" }, selected);
        // Every key, number keys included, plays the switch sound once, so six keys give six
        // sounds.
        Assert.Equal(6, Regex.Matches(output, "PlayOneShot switchSelection").Count);
    }

    [Fact]
    public void ClickOnAFreeTileBuildsTheSelectedKind()
    {
        // Key 7 picks the bath and key 1 the scrap collector, and clicks use world positions, so
        // click 3 4 lands on tile (3, 3).
        var output = NewGame("send BeginGame\nwait 0.1\nkey 7\nclick 3 4\nkey 1\nclick 4 4\nwait 0.1\nshow Bubble Bath\nshow Scrap Collector\nshow Tile (3, 3)\nshow Resources");
        Assert.Equal(2, Regex.Matches(output, "PlayOneShot machinePlace").Count);
        Assert.Contains("Bubble Bath(Clone) (3.00, 4.00, 0.00)", output);
        // The collector sits half a unit above its tile's world position, unlike the bath.
        Assert.Contains("Scrap Collector(Clone) (4.00, 4.50, 0.00)", output);
        Assert.Contains("Tile (3, 3) (3.00, 4.00, 0.00) color (0.60, 0.50, 0.35, 1.00)", output);
        // These are the totals left after both machines have been paid for.
        Assert.Contains("text \"Scrap: 30\\nWater: 0\\nSoap: 0\"", output);
    }

    [Fact]
    public void NothingIsBuiltWithoutResourcesOnAnOccupiedTileOrWhilePaused()
    {
        // Only the scrap collector at click 0 2 can be built; the blast at 0 1 is refused, the
        // repeated click on 0 2 finds the tile taken, and the click at 1 1 comes while the game is
        // paused.
        var output = NewGame("send BeginGame\nwait 0.1\nkey 6\nclick 0 1\nkey 1\nclick 0 2\nwait 0.1\nclick 0 2\nkey escape\nclick 1 1\nwait 0.1\n" +
            "show Tile (0, 0)\nshow Tile (1, 0)\nshow Bubble Blast\nshow Scrap Collector");
        Assert.Single(Regex.Matches(output, "PlayOneShot machinePlace"));
        // Tiles (0, 0) and (1, 0) keep their unbuilt colours, which shows nothing was placed on
        // them.
        Assert.Contains("Tile (0, 0) (0.00, 1.00, 0.00) color (0.35, 0.60, 0.30, 1.00)", output);
        Assert.Contains("Tile (1, 0) (1.00, 1.00, 0.00) color (0.45, 0.75, 0.35, 1.00)", output);
        Assert.Empty(Shown(output, "Bubble Blast"));
        Assert.Single(Shown(output, "Scrap Collector"));
    }

    [Fact]
    public void CollectorsAddTheirAmountEveryProductionTime()
    {
        var output = NewGame("send BeginGame\nwait 0.1\nkey 1\nclick 0 1\nkey 2\nclick 0 2\nwait 2.2\nkey 3\nclick 0 3\nwait 1.2\nshow Resources\nwait 12\nshow Resources");
        var amounts = Regex.Matches(output, @"text ""Scrap: (\d+)\\nWater: (\d+)\\nSoap: (\d+)""")
            .Select(m => new[] { 1, 2, 3 }.Select(i => int.Parse(m.Groups[i].Value)).ToArray()).ToArray();
        // Subtracting the earlier reading from the later one cancels the starting amounts and
        // build costs, leaving only twelve seconds of production per resource.
        Assert.Equal(new[] { 30, 20, 15 }, amounts[1].Zip(amounts[0], (now, before) => now - before));
    }

    [Fact]
    public void BubbleMachineFiresAtItsIntervalAndBubblesTravelRight()
    {
        var output = NewGame("send BeginGame\nwait 0.1\nkey 4\nclick 0 1\nwait 2\nshow Bubble(\nwait 0.3\nshow Bubble(");
        // The first show prints two bubbles and the second prints the same two, 0.3 s later.
        var bubbles = Shown(output, "Bubble(");
        Assert.Equal(4, bubbles.Count);
        Assert.All(bubbles, b => Assert.Equal(1.5f, b.y));
        // A gap of 6 units at a speed of 1.2 / 0.3 = 4 units per second means the machine fires
        // every 1.5 s.
        Assert.Equal(6f, bubbles[0].x - bubbles[1].x, 0.1f);
        Assert.Equal(1.2f, bubbles[2].x - bubbles[0].x, 0.01f);
    }

    [Fact]
    public void FirstAciditeSpawnsAloneAtTheRightInALane()
    {
        Assert.Empty(Shown(NewGame("send BeginGame\nwait 7.9\nshow Acidite"), "Acidite"));
        var acidite = Shown(Play("wait 0.2\nshow Acidite"), "Acidite").Single();
        Assert.Equal("Acidite1(Clone)", acidite.name);
        // The acidite spawns at the right edge and has moved only a little within the 0.2 s
        // window.
        Assert.InRange(acidite.x, 10.8f, 11f);
        // The lanes are the seven tile rows, shifted up by half a unit to their centres.
        Assert.Contains(acidite.y, new[] { 1.5f, 2.5f, 3.5f, 4.5f, 5.5f, 6.5f, 7.5f });
    }

    [Fact]
    public void SpawnGroupsGrowAndComeFasterWithElapsedTime()
    {
        NewGame("send BeginGame");
        HouseOff();
        var groups = new List<string>();
        List<(string name, float x, float y)> acidites = null;
        // The waits add up to 10, 70, 130, 190 and 250 seconds of play.
        foreach (var wait in new[] { 10, 60, 60, 60, 60 })
        {
            // An empty prefix keeps every shown object, both Acidites and Commangles.
            acidites = Shown(Play($"wait {wait}\nshow Acidite\nshow Commangle"), "");
            // The group with the largest x spawned most recently, because older groups have moved
            // left.
            var newest = acidites.Max(a => a.x);
            groups.Add(string.Join(" ", acidites.Where(a => a.x == newest).Select(a => a.name.Replace("(Clone)", "")).OrderBy(n => n)));
        }
        Assert.Equal(new[] { "Acidite1", "Acidite1 Acidite2", "Acidite1 Acidite2 Acidite3", "Acidite1 Acidite2 Acidite3 Commangle",
            "Acidite1 Acidite2 Acidite2 Acidite2 Acidite3 Acidite3 Acidite3 Acidite3 Commangle Commangle" }, groups);
        var xs = acidites.Select(a => a.x).Distinct().OrderByDescending(x => x).ToList();
        // The gap between the two newest groups is smaller than the gap between the two oldest, so
        // groups now spawn closer together in time.
        Assert.True(xs[0] - xs[1] < xs[^2] - xs[^1]);
    }

    [Fact]
    public void BubblesBathsAndMachinesFightTheAcidites()
    {
        var first = Shown(NewGame("send BeginGame\nwait 8.1\nshow Acidite"), "Acidite").Single();
        // A lane centre minus 0.5 is the world y of a click on that row.
        var row = first.y - 0.5f;
        // A bubble machine goes at the left end of the acidite's lane and a scrap collector at x 8
        // in its path.
        var hit = Play($"key 4\nclick 0 {row}\nkey 1\nclick 8 {row}\nwait 2.5\nshow Bubble(\nshow Acidite\nshow Scrap Collector");
        var acidite = Shown(hit, "Acidite").Single();
        Assert.True(acidite.x < first.x);
        // No bubble is right of the acidite, so bubbles stop at it rather than passing through.
        Assert.All(Shown(hit, "Bubble("), b => Assert.True(b.x < acidite.x));
        Assert.Single(Shown(hit, "Scrap Collector"));
        // The collector is gone two seconds later, and the acidite three seconds after that.
        Assert.Empty(Shown(Play("wait 2\nshow Scrap Collector"), "Scrap Collector"));
        Assert.Empty(Shown(Play("wait 3\nshow Acidite"), "Acidite"));

        var second = Shown(Play("wait 2\nshow Acidite"), "Acidite").Single();
        // The second acidite is handled only by a bath at x 7 in its lane.
        Assert.Empty(Shown(Play($"key 7\nclick 7 {second.y - 0.5f}\nwait 6.5\nshow Acidite"), "Acidite"));
    }

    [Fact]
    public void BathDoesNotHurtTheCommangle()
    {
        NewGame("send BeginGame");
        HouseOff();
        Play("wait 180");
        // This polls every 0.5 s, up to 24 times, until a Commangle shows; First throws if none
        // appears in those twelve seconds, and Single expects exactly one.
        var commangle = Enumerable.Range(0, 24).Select(_ => Shown(Play("wait 0.5\nshow Commangle"), "Commangle")).First(c => c.Count > 0).Single();
        var passed = Shown(Play($"key 7\nclick 8 {commangle.y - 0.5f}\nwait 6\nshow Commangle"), "Commangle");
        // The Commangle is still alive in its lane, left of the bath at x 8.
        Assert.Contains(passed, c => c.y == commangle.y && c.x < 8);
    }

    [Fact]
    public void WallTakesBubblesAndTheHouseEndsTheGame()
    {
        // Nothing defends the house, so within 33 s the game returns to the main menu.
        Assert.EndsWith("[scene] MainMenu", NewGame("send BeginGame\nwait 33").Trim());
        var bubbles = Shown(Play("send BeginGame\nwait 0.1\nkey 4\nclick 0 1\nwait 4\nshow Bubble("), "Bubble(");
        // After 4 s only two bubbles remain, all left of x 12, so bubbles that reach the wall are
        // removed.
        Assert.Equal(2, bubbles.Count);
        Assert.All(bubbles, b => Assert.True(b.x < 12));
    }

    [Fact]
    public void EscapePausesAndResumesAndTheTimerStopsWhilePaused()
    {
        var output = NewGame("send BeginGame\nwait 1.22\nkey escape\nshow PauseScreen\nshow Timer\nshow Cloud\nwait 2\nshow Timer\nshow Cloud\nkey escape\nshow PauseScreen\n" +
            "key escape\nsend Unpause\nwait 1\nshow Timer");
        // The second show PauseScreen prints nothing, so inactive objects are not listed; the
        // timer and cloud hold their values while paused.
        Assert.Equal(new[] { "[scene] MainMenu", "[audio] PlayOneShot buttonPress 1.00", "[scene] Level", "pause", "PauseScreen (0.00, 0.00, 0.00)",
            "Timer (8.00, 9.00, 0.00) text \"1.22\"", "Cloud (4.00, 10.24, 0.00)", "Timer (8.00, 9.00, 0.00) text \"1.22\"", "Cloud (4.00, 10.24, 0.00)",
            "play", "pause", "play",
            "[audio] PlayOneShot buttonPress 1.00", "Timer (8.00, 9.00, 0.00) text \"2.26\"" }, Lines(output));
    }

    [Fact]
    public void LabelsShowTheirMachinesCosts()
    {
        var output = NewGame("send BeginGame\nwait 0.1\nshow");
        var labels = new Dictionary<string, string>
        {
            ["ScrapPanel"] = "Scrap Machine\\n10 scrap",
            ["WaterPanel"] = "Water Extractor\\n15 scrap",
            ["SoapPanel"] = "Soap Machine\\n20 scrap",
            ["MachinePanel"] = "Bubble Machine\\n25 scrap",
            ["BarragePanel"] = "Bubble Barrage\\n30 scrap\\n10 water",
            ["BlastPanel"] = "Bubble Blast\\n40 scrap\\n20 water\\n10 soap",
            ["BathPanel"] = "Bubble Bath\\n20 water\\n20 soap",
        };
        // Regex.Escape turns the label's literal backslash-n, which is how newlines print, into a
        // pattern that matches it exactly.
        Assert.All(labels, label => Assert.Matches($"{label.Key} .* text \"{Regex.Escape(label.Value)}\"", output));
    }

    [Fact]
    public void EachSoundPlaysItsClipAndMusicPlaysOnTheCamera()
    {
        var sounds = new[] { "MACHINEPLACE", "MACHINESHOOT", "MACHINEDESTROYED", "SWITCHSELECTION", "ENEMYHIT", "ENEMYDEATH", "BUTTONPRESS", "GAMEBEGIN" };
        var output = NewGame(string.Concat(sounds.Select(s => $"send PlaySound {s}\n")) +
            "send PlayMusic MENUTHEME\nsend PauseMusic\nsend UnPauseMusic\nsend PlayMusic GAMETHEME");
        // Each PlayMusic stops the current music before playing the new track, so the first one
        // prints "Stop none"; the shoot sound plays at 0.40 and music at 0.50.
        Assert.Equal(new[] { "[scene] MainMenu", "[audio] PlayOneShot machinePlace 1.00", "[audio] PlayOneShot machineShoot 0.40",
            "[audio] PlayOneShot machineDestroyed 1.00", "[audio] PlayOneShot switchSelection 1.00", "[audio] PlayOneShot enemyHit 1.00",
            "[audio] PlayOneShot enemyDeath 1.00", "[audio] PlayOneShot buttonPress 1.00", "[audio] PlayOneShot gameBegin 1.00",
            "[audio] Stop none 1.00", "[audio] Play menuTheme 0.50", "[audio] Pause menuTheme 0.50", "[audio] UnPause menuTheme 0.50",
            "[audio] Stop menuTheme 0.50", "[audio] Play gameTheme 0.50" }, Lines(output));
        // The camera's AudioSource keeps the last music clip that was played.
        Assert.Equal("gameTheme", Camera.main.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void DecorationBobsFasterAndTheBuildBarSinksInTheFinalWaves()
    {
        NewGame("send BeginGame");
        HouseOff();
        // The bar's height at the start is the baseline for the final assertion.
        var bar = Shown(Play("show BuildBar"), "BuildBar").Single().y;
        var before = BobSpeed();
        Play("wait 240");
        Assert.InRange(before, 0.01f, 0.03f);
        Assert.InRange(BobSpeed(), 0.05f, 0.08f);
        // After 240 s the bar has moved down by more than one unit.
        Assert.True(Shown(Play("show BuildBar"), "BuildBar").Single().y < bar - 1);
    }

    // The cloud's largest move in two frames, within one second.
    static float BobSpeed()
    {
        // Twenty-six samples 0.04 s apart cover about 1.04 s.
        var ys = Shown(Play(string.Concat(Enumerable.Repeat("wait 0.04\nshow Cloud\n", 26))), "Cloud").Select(c => c.y).ToList();
        return ys.Zip(ys.Skip(1), (a, b) => System.Math.Abs(b - a)).Max();
    }

    [Fact]
    public void NewGameAfterMainMenuFromThePauseScreenPlays()
    {
        var output = NewGame("send BeginGame\nkey escape\nsend MainMenu\nsend BeginGame\nwait 3\nshow Timer");
        // The timer stops while paused, so a positive reading shows that time runs again in the
        // new level.
        Assert.True(Number(Regex.Match(output, "Timer .* text \"([\\d.]+)\"").Groups[1].Value) > 0);
    }
}
