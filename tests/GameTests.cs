/*
 * Drives the game through Program.Run and the engine's frame loop, then checks the loaded scene,
 * objects found in Engine.objects and the lines written to the screen. Each test points
 * Engine.screen at its own StringWriter. All engine state is static, so several Run calls within
 * one test reuse the same writer. Reading state after Run sees the frame after the last event's
 * time: Run ends with one extra Step, and each Step advances Time.time by 1/50 s.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test plays the game as the example does: its build settings and scenes, the stand-in's loop
/// on game time, events as in the input file. The tests share the engine, so they run one at a time.
/// </summary>
public class GameTests {
    readonly StringWriter screen = new StringWriter();

    public GameTests() {
        Engine.screen = screen;
    }

    /// <summary>
    /// First throws when no loaded object has a T; the wave prefab is not in Engine.objects, so it
    /// is never found here.
    /// </summary>
    static T Find<T>() => Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    /// <summary>
    /// Waves come back in Engine.objects order, which is the order they were created.
    /// </summary>
    static Wave[] Waves() => Engine.objects.Select(o => o.GetComponent<Wave>()).Where(w => w != null).ToArray();

    static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>
    /// Stops once Time.time reaches time, before the frame at that time has run; for example,
    /// Until(2) runs frames 0 to 1.98.
    /// </summary>
    static void Until(float time) {
        while (Time.time < time) Engine.Step();
    }

    [Fact]
    public void TitleStartsLevelOneKeepsTitleForUnknownSceneAndQuits() {
        // The click comes at 1 s. Run's final Step is the frame that can load a scene queued by
        // that click.
        Program.Run(new[] { "1 click StartGame" }, 0);
        Assert.Equal(1, Scene);

        Program.Run(new[] { "1 up A" }, 0);
        // With an unknown name, SceneManager.LoadScene(string) writes the error below and queues
        // nothing, so the title stays loaded.
        Find<UITitle>().level1 = "Nowhere";
        Find<UITitle>().StartGame();
        Until(2);
        Assert.Equal(0, Scene);
        Assert.Contains("error: Scene 'Nowhere'", screen.ToString());

        // The quit at 1 s ends Run before it steps toward 9 s. Time stays at exactly 50/50 and the
        // second click never happens.
        Program.Run(new[] { "1 click QuitGame", "9 click StartGame" }, 0);
        Assert.True(Engine.quit);
        Assert.Equal(1, Time.time);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void LevelsStartTheirMusicAndFirstWaveOnTimeAndWavesKeepSpeed() {
        // After Run, Time.time is 0.5 and no frame has run at 0.5 yet. The next Step, at 0.5 s, is
        // the first with a wave.
        Program.Run(new[] { "0.48 up A" }, 1);
        Assert.Empty(Waves());
        Engine.Step();
        Assert.Single(Waves());
        Assert.Equal("Sound/lv1", Find<Spawner>().aud.clip.name);

        screen.GetStringBuilder().Clear();
        Program.Run(new[] { "5.98 up A" }, 2);
        Assert.Empty(Waves());
        Engine.Step();
        Wave wave = Waves().Single();
        // Between this read and Until(7.02f), 50 frames run, which is one second. A wave moving 21
        // units in 1.74 s would cover the spawner-to-player distance by 7.74 s.
        float x = wave.transform.position.x;
        Until(7.02f);
        Assert.Equal(21 / (7.74f - 6), x - wave.transform.position.x, 3);
        Assert.Equal("Sound/lv2", Find<Spawner>().aud.clip.name);
        // The ninth level 2 wave starts 10.37 - 7.74 s after the first.
        Until(8.7f);
        // Clearing the writer first drops level 1's lines. The count is the number of lines
        // containing "Wave(Clone) colour".
        Assert.Equal(9, screen.ToString().Split("Wave(Clone) colour").Length - 1);
    }

    [Fact]
    public void WavesTakeColourAndHeightBySizeAndGoOncePastThePlayer() {
        Program.Run(new[] { "2.1 up A" }, 1);
        Wave[] waves = Waves();
        Assert.Equal(new[] { 1.5f, 0, -1.5f }, waves.Select(w => w.transform.position.y));
        Assert.Equal(new[] { new Color(0, 0, 255), new Color(0, 255, 0), new Color(255, 0, 0) },
            waves.Select(w => w.GetComponent<Renderer>().material.color));
        Until(2.6f);
        Assert.Equal(3, Waves().Length);
        Until(2.7f);
        // Destroy takes effect at the end of a frame, so the first wave is gone by 2.7 s. The rest
        // remain the same objects, in the same order.
        Assert.Equal(waves.Skip(1), Waves());
    }

    [Fact]
    public void MatchingShieldBlocksWrongOrReleasedShieldLetsWavesThrough() {
        // Large, Medium and Small waves cross the player at 2.5, 3.2 and 4 s.
        Program.Run(new[] { "2.3 down D", "2.8 up D", "3 down A", "3.6 up A", "4.3 up A" }, 1);
        Assert.Equal(80, Find<Player>().health);
        Assert.Equal(new Color(255, 255, 255), Find<Shield>().GetComponent<Renderer>().material.color);
        string shown = screen.ToString();
        Assert.Contains("Shield animation ShieldHighOut", shown);
        Assert.Contains("Shield plays SFX/Shield Hit High", shown);
        Assert.Contains("Shield animation ShieldLowIn", shown);
        Assert.Contains("Shield plays SFX/Damage Taken", shown);
    }

    [Fact]
    public void EachUnblockedStepCostsOneHealthAndTheBarFollowsWithinRange() {
        Program.Run(new[] { "2.56 up A" }, 1);
        Player player = Find<Player>();
        Image bar = Find<UIFill>().GetComponent<Image>();
        int health = player.health;
        // One frame while an unshielded wave overlaps the player costs exactly one health. The bar
        // matches health/100 one frame later.
        Engine.Step();
        Assert.Equal(health - 1, player.health);
        Engine.Step();
        Assert.Equal(player.health / 100f, bar.fillAmount, 4);

        UIFill fill = Find<UIFill>();
        // Whatever the starting fill, Increment, Decrement and SetFill keep fillPercentage clamped
        // within 0 to 1.
        fill.Increment(0.5f);
        Assert.Equal(1, fill.fillPercentage);
        fill.Decrement(2);
        Assert.Equal(0, fill.fillPercentage);
        fill.SetFill(3);
        Assert.Equal(1, fill.fillPercentage);
    }

    [Fact]
    public void NoShieldAtAllLosesLevelOneOnceAndReturnsToTitle() {
        Program.Run(new[] { "13.5 up A" }, 1);
        Player player = Find<Player>();
        Assert.Equal(0, player.health);
        Assert.True(player.defeat.enabled);
        Assert.False(player.victory.enabled);
        Assert.False(Find<Shield>().enabled);
        Assert.Equal(Vector3.zero, player.panel.transform.localScale);
        Assert.Equal("Sound/lv_fail_REAL", player.aud.clip.name);
        Assert.Equal("SFX/Death", player.sfx.clip.name);
        string shown = screen.ToString();
        // Exactly one matching line each means the death animation and the game-over message fire
        // once, not once per frame.
        Assert.Single(shown.Split('\n'), line => line.EndsWith("Player animation Death"));
        Assert.Single(shown.Split('\n'), line => line.EndsWith("game over maaaan"));
        Until(17.4f);
        Assert.Equal(1, Scene);
        // The title loads in one of the frames from 17.4 to 17.48 s.
        Until(17.5f);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void SurvivedChartWinsAndLeadsOnFiveSecondsLater() {
        Program.Run(new[] { "2.3 down D", "3 down S", "3.6 up S", "13.1 up A" }, 1);
        Player player = Find<Player>();
        Assert.True(player.health > 0);
        Assert.True(player.victory.enabled);
        Assert.Equal(Vector3.zero, player.panel.transform.localScale);
        Assert.Equal("Sound/lv_win_REAL", player.aud.clip.name);
        Assert.Contains("Player animation Victory", screen.ToString());
        Until(18);
        Assert.Equal(1, Scene);
        Until(18.1f);
        Assert.Equal(2, Scene);

        // Calling Victory again at 18.1 s, on level 2, leads to the title rather than to scene 3.
        Find<Player>().Victory();
        Until(23.2f);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void ToColorGivesEachSizeItsChannelAndRandomWaveYieldsEachSize() {
        Assert.Equal(new Color(255, 0, 0), Constants.ToColor(Constants.WaveType.Small));
        Assert.Equal(new Color(0, 255, 0), Constants.ToColor(Constants.WaveType.Medium));
        Assert.Equal(new Color(0, 0, 255), Constants.ToColor(Constants.WaveType.Large));
        // Three distinct values in 300 draws means every WaveType appears.
        Assert.Equal(3, Enumerable.Range(0, 300).Select(i => Constants.RandomWave()).Distinct().Count());
    }

    [Fact]
    public void SinTestMovesTheThingAlongTheSineAndPrintsTheTime() {
        Program.Run(new[] { "25 up A" }, 3);
        Vector3 end = Find<zzSinTest>().thing.transform.position;
        Assert.Equal(20, end.x);
        Assert.Equal(Mathf.Sin(20), end.y);
        // Show pads the time to six characters, giving " 25.00". The last line written is the "25"
        // printed in the frame at 25 s.
        Assert.EndsWith(" 25.00  25\n", screen.ToString());
    }
}
