// The start: plays the Unity host's part. It builds the scene as the editor would, starts the game
// and turns each typed line into a click on the button it names; each line is one 1.5 s frame.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    private static readonly string[] syllables = { "do", "mi", "so" };
    private static readonly string[] pitches = { "C4", "E4", "G4" };

    // The scene, in one place for the start and the tests.
    public static ScaleSavantGame BuildScene()
    {
        Host.LoadScene();
        GameObject gameObject = new GameObject("Game");
        gameObject.AddComponent<AudioSource>();
        ScaleSavantGame game = gameObject.AddComponent<ScaleSavantGame>();
        game.correctCounterText = new GameObject("Correct").AddComponent<Text>();
        game.incorrectCounterText = new GameObject("Incorrect").AddComponent<Text>();
        game.winScreen = new GameObject("You win!");
        game.winScreen.SetActive(false);
        game.lossScreen = new GameObject("You lose.");
        game.lossScreen.SetActive(false);

        // One clip for each three-note sequence of do, mi and so, its syllables in order.
        int[][] sequences = Enumerable.Range(0, 27).Select(i => new[] { i / 9, i / 3 % 3, i % 3 }).ToArray();
        game.pitchSequences = sequences.Select(s => new AudioClip { name = string.Join(" ", s.Select(n => pitches[n])) }).ToArray();
        game.correctSyllables = sequences.SelectMany(s => s.Select(n => syllables[n])).ToArray();

        AddButton("do", game.OnDoButtonClick);
        AddButton("mi", game.OnMiButtonClick);
        AddButton("so", game.OnSoButtonClick);
        AddButton("replay", game.PlayPitchSequence);
        return game;
    }

    private static void AddButton(string name, Action onClick)
    {
        new GameObject(name).AddComponent<Button>().onClick = onClick;
    }

    // Clicks the button of that name, if any.
    public static void Click(string name)
    {
        UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name)?.Click();
    }

    public static void Main()
    {
        Console.WriteLine("C4 is do, E4 mi, G4 so. Type do, mi or so for each note, or replay.");
        ScaleSavantGame game = BuildScene();
        Host.Start(game);
        string shown = Report(game, "");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Click(line.Trim());
            Host.Advance(1.5f);
            shown = Report(game, shown);
        }
    }

    // Prints the counters and a shown end screen when they have changed.
    private static string Report(ScaleSavantGame game, string shown)
    {
        string state = game.correctCounterText.text + "  " + game.incorrectCounterText.text;
        foreach (GameObject screen in new[] { game.winScreen, game.lossScreen }.Where(s => s.activeSelf))
        {
            state += "  " + screen.name;
        }
        if (state != shown)
        {
            Console.WriteLine(state);
        }
        return state;
    }
}
