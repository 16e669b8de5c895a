// Tests of the game's jobs and rules, in the scene that the start builds, with the host's clock.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    private readonly StringWriter output = new StringWriter();
    private readonly ScaleSavantGame game;

    public GameTests()
    {
        // The stand-in's AudioSource prints each clip it plays.
        Console.SetOut(output);
        // BuildScene first calls Host.LoadScene, which empties the static scene list, the pending
        // Invoke calls and the clock, so each test gets a fresh scene.
        game = Program.BuildScene();
        Host.Start(game);
    }

    private string[] Played => output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

    private string Counters => game.correctCounterText.text + " " + game.incorrectCounterText.text;

    private static Button[] Buttons => UnityEngine.Object.FindObjectsOfType<Button>();

    private static void Click(params string[] names)
    {
        foreach (string name in names)
        {
            Program.Click(name);
        }
    }

    [Fact]
    public void StartShowsZeroCountersAndPlaysTheFirstClip()
    {
        Assert.Equal("Correct: 0/20 Incorrect: 0/3", Counters);
        Assert.Equal(new[] { "Plays C4 C4 C4" }, Played);
    }

    [Fact]
    public void AnswersCountAfterTheDelayAndTheNextClipPlays()
    {
        // Clip 0 is sequence {0,0,0}, C4 C4 C4, so do do do is correct; the next, i=1, gives
        // {0,0,1}, C4 C4 E4.
        Click("do", "do", "do");
        Host.Advance(1.5f);
        Assert.Equal("Correct: 1/20 Incorrect: 0/3", Counters);
        Assert.Equal("Plays C4 C4 E4", Played.Last());

        // Clip 1 needs do do mi, so so so so adds one incorrect; clip 2 is {0,0,2}, C4 C4 G4.
        Click("so", "so", "so");
        Host.Advance(1.5f);
        Assert.Equal("Correct: 1/20 Incorrect: 1/3", Counters);
        Assert.Equal("Plays C4 C4 G4", Played.Last());
    }

    [Fact]
    public void ReplayPlaysTheClipAgainAndClearsAPartialAnswer()
    {
        // The mi before replay is expected to be dropped, so the three do clicks that follow still
        // score as correct for clip 0.
        Click("mi", "replay", "do", "do", "do");
        Host.Advance(1.5f);
        Assert.Equal(new[] { "Plays C4 C4 C4", "Plays C4 C4 C4", "Plays C4 C4 E4" }, Played);
        Assert.Equal("Correct: 1/20 Incorrect: 0/3", Counters);
    }

    [Theory]
    [InlineData(true, "Correct: 20/20 Incorrect: 0/3")]
    [InlineData(false, "Correct: 0/20 Incorrect: 3/3")]
    public void TheEndShowsItsScreenAndDisablesEveryButton(bool win, string counters)
    {
        // Runs rounds until either end screen is active: the winning run feeds correctSyllables
        // three at a time, the triple at 3*i matching clip i, and takes 20 rounds; the losing run
        // repeats so do do and takes 3.
        for (int i = 0; !game.winScreen.activeSelf && !game.lossScreen.activeSelf; i++)
        {
            Click(win ? game.correctSyllables.Skip(3 * i).Take(3).ToArray() : new[] { "so", "do", "do" });
            Host.Advance(1.5f);
        }
        Assert.Equal(win, game.winScreen.activeSelf);
        Assert.Equal(counters, Counters);
        Assert.All(Buttons, b => Assert.False(b.interactable));
    }

    [Fact]
    public void NothingIsJudgedBeforeTheThirdSyllableAndTheDelay()
    {
        Click("do", "do");
        Host.Advance(1.5f);
        Click("do");
        // 1.4 s is just short of the delay after the third syllable, so nothing has been judged
        // and only the first clip has played.
        Host.Advance(1.4f);
        Assert.Equal("Correct: 0/20 Incorrect: 0/3", Counters);
        Assert.Single(Played);

        Host.Advance(0.1f);
        Assert.Equal("Correct: 1/20 Incorrect: 0/3", Counters);
    }

    [Fact]
    public void OrderAndCaseCount()
    {
        // Do and do do together make three syllables, and the expected two incorrect show that
        // case matters; do mi do against do do mi shows that order matters.
        game.CheckSyllable("Do");
        Click("do", "do");
        Host.Advance(1.5f);
        Click("do", "mi", "do");
        Host.Advance(1.5f);
        Assert.Equal("Correct: 0/20 Incorrect: 2/3", Counters);
    }

    [Fact]
    public void OnceEverySequenceIsUsedClicksAreIgnoredAndNothingPlays()
    {
        // Leaves only clip 0. After it is answered, the test expects no further clip, and the
        // later answers and replay are neither counted nor played.
        game.pitchSequences = game.pitchSequences.Take(1).ToArray();
        Click("do", "do", "do");
        Host.Advance(1.5f);
        Click("do", "do", "do", "replay");
        Host.Advance(1.5f);
        Assert.Equal("Correct: 1/20 Incorrect: 0/3", Counters);
        Assert.Single(Played);
    }
}
