// The example host: does the part of Unity's editor and player for this game. It hands the Unity
// stand-in the build settings, builds in code the objects each scene would hold, with their
// inspector fields set, and feeds keyboard and button input from a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    public static void Main(string[] args) => Run(File.ReadAllLines(args[0]), args.Length > 1 ? int.Parse(args[1]) : 0);

    /// <summary>
    /// Plays the game from the scene given, one event a line (`seconds down|up A|S|D` or
    /// `seconds click StartGame|QuitGame`), until it quits or through the frame of the last line's time.
    /// </summary>
    public static void Run(IEnumerable<string> lines, int scene) {
        var buildSettings = new List<(string, Action)> { ("Title", Title), ("Level1", Level), ("Level2", Level), ("SinTest", SinTest) };
        Engine.Play(buildSettings, scene);
        foreach (var words in lines.Select(line => line.Split(' '))) {
            float at = float.Parse(words[0], CultureInfo.InvariantCulture);
            while (!Engine.quit && Time.time < at) Engine.Step();
            if (Engine.quit) return;
            if (words[1] == "down") Engine.Press(Enum.Parse<KeyCode>(words[2]));
            else if (words[1] == "up") Engine.Release(Enum.Parse<KeyCode>(words[2]));
            else if (words[1] == "click") Click(words[2]);
        }
        if (!Engine.quit) Engine.Step();
    }

    /// <summary>
    /// The title's buttons, there only while the title is loaded.
    /// </summary>
    static void Click(string button) {
        var title = Engine.objects.Select(o => o.GetComponent<UITitle>()).FirstOrDefault(t => t);
        if (button == "StartGame") title?.StartGame();
        else if (button == "QuitGame") title?.QuitGame();
    }

    static void Title() => new GameObject("Title").AddComponent<UITitle>().level1 = "Level1";

    /// <summary>
    /// Both levels: the player at the origin, its shield in front toward the spawner and overlapping
    /// it, the spawner 21 units along +x with the wave prefab, and the HUD.
    /// </summary>
    static void Level() {
        var music = new GameObject("Music").AddComponent<AudioSource>();
        var hud = new GameObject("HUD");
        var bar = new GameObject("Health");
        bar.transform.parent = hud.transform;
        bar.AddComponent<Image>();

        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Collider>().size = new Vector3(1, 5, 1);
        player.AddComponent<Animation>();
        var shield = new GameObject("Shield") { tag = "Shield" };
        shield.transform.parent = player.transform;
        shield.transform.position = new Vector3(0.5f, 0);
        shield.AddComponent<Collider>().size = new Vector3(2, 5, 1);
        shield.AddComponent<Renderer>();
        var shielding = shield.AddComponent<Shield>();
        shielding.asource = shield.AddComponent<AudioSource>();
        shielding.ani = shield.AddComponent<Animation>();

        var playing = player.AddComponent<Player>();
        playing.aud = music;
        playing.sfx = new GameObject("SFX").AddComponent<AudioSource>();
        playing.panel = hud;
        playing.uiHealth = bar.AddComponent<UIFill>();
        playing.defeat = Hidden("Defeat");
        playing.victory = Hidden("Victory");

        var spawner = new GameObject("Spawner").AddComponent<Spawner>();
        spawner.transform.position = new Vector3(21, 0);
        spawner.player = playing;
        spawner.aud = music;
        spawner.wave = new GameObject("Wave");
        spawner.wave.transform.position = spawner.transform.position;
        spawner.wave.AddComponent<Renderer>();
        spawner.wave.AddComponent<Collider>();
        spawner.wave.AddComponent<Wave>();
        // A prefab is an asset, not an object of the scene.
        Engine.objects.Remove(spawner.wave);
    }

    static Image Hidden(string name) {
        var image = new GameObject(name).AddComponent<Image>();
        image.enabled = false;
        return image;
    }

    static void SinTest() => new GameObject("SinTest").AddComponent<zzSinTest>().thing = new GameObject("Thing");
}
