/*
 * Runs the built example as its own dotnet process with the given arguments and checks that every
 * expected line turns up in its standard output, in any order and among any other lines. The first
 * argument ticks a toggle, and a trailing number sets when ESC is held.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Xunit;

// Each test plays the example comic as a user runs it and looks for lines that it must print.
public class ComicTests
{
    static void Plays(string args, params string[] lines)
    {
        var start = new ProcessStartInfo("dotnet", "example.dll " + args) { RedirectStandardOutput = true };
        string output = Process.Start(start).StandardOutput.ReadToEnd();
        Assert.Subset(output.Split('\n').ToHashSet(), lines.ToHashSet());
    }

    [Fact]
    public void StartScreenIsShownOnLoadAndHiddenOnStart() =>
        Plays("wtf", "0.00 StartCanvas shown", "0.02 StartCanvas hidden");

    [Theory]
    [InlineData("discovery", "Page 1")]
    [InlineData("wtf", "Page 2")]
    [InlineData("investigate", "Page 3")]
    [InlineData("", "Page 4")]
    public void StartBeginsAtTheTickedSection(string toggle, string page) => Plays(toggle, "0.02 " + page + " shown");

    [Fact]
    public void PagePlaysSoundThenEachDialogWithItsClip() =>
        Plays("discovery", "0.02 Page 1 plays sound 1 (volume 1, pan 0)",
            "3.04 Dialog 1 shown", "3.04 Page 1 plays voice 1 (volume 1, pan -0.5)", "4.54 Dialog 1 hidden",
            "5.06 Dialog 2 shown", "5.06 Page 1 plays voice 2 (volume 0.6, pan 0.5)", "6.06 Dialog 2 hidden",
            "6.56 Page 1 hidden", "7.60 Dialog 3 shown", "10.10 Page 2 hidden", "12.12 Page 3 hidden");

    [Fact]
    public void NextPageBeginsHalfASecondLaterAndTheComicEnds() =>
        Plays("discovery", "6.56 Page 1 hidden", "7.08 Page 2 shown", "15.16 Page 4 hidden",
            "15.18 EndDescription: Have some fun every day.", "18.18 quit");

    /// <summary>
    /// The trailing 4 holds ESC from 4 s on.
    /// </summary>
    [Fact]
    public void EscapeEndsTheComicThreeSecondsLater() =>
        Plays("discovery 4", "4.00 EndCanvas shown", "4.00 EndDescription: Ended with ESC key.", "7.00 quit");
}
