/*
 * Runs the whole game through Player.Main on scripted console lines and checks the lines it
 * prints. Each command prints one status line. A refused delay prints its error message before
 * that status line. So in the delay test screen[1] is the message and screen[4] is the status
 * after the fourth command.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    static string[] Play(string input)
    {
        StringWriter output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        Player.Main();
        return output.ToString().Trim().Split('\n');
    }

    [Fact]
    public void DraggingAimsThatMassOnly()
    {
        string[] screen = Play("mouse 0 0\nmouse -3 0\nup\nmouse -6 0\nup\n");
        // The printed aim is opposite to the drag, 3 after dragging to -3, and the second mass
        // keeps a zero aim.
        Assert.EndsWith("| 0.0 0.0 aim 3.0 0.0 1 | 0.0 3.0 aim 0.0 0.0 1", screen[4]);
    }

    [Fact]
    public void TypedDelayIsCountedDownAndAnEmptyOneIsRefused()
    {
        string[] screen = Play("delay 1 2\ndelay 0\nkey space\nup\n");
        Assert.Contains("format", screen[1]);
        Assert.EndsWith("0.96000004 | 0.0 3.0 aim 0.0 0.0 1.96", screen[4]);
    }

    [Fact]
    public void MassesRestOnTheGoalsThenAnyKeyLoadsTheNextLevel()
    {
        string[] screen = Play("mouse 0 0\nmouse -3 0\nup\nmouse 0 3\nmouse -3 3\nup\nkey space\nwait 400\nkey r\nwait 25\nwait 50\n");
        Assert.EndsWith("| 3.0 0.0 aim 3.0 0.0 | 3.0 3.0 aim 3.0 0.0", screen[7]);
        Assert.StartsWith("Level2", screen[8]);
        Assert.NotEqual(screen[9].Contains('*'), screen[10].Contains('*'));
    }

    [Fact]
    public void RBeforeAWinPutsTheMassesBack()
    {
        string[] screen = Play("mouse 0 0\nmouse -3 0\nup\nkey space\nwait 60\nkey r\nwait 10\n");
        Assert.EndsWith("| 0.0 0.0 aim 3.0 0.0 1 | 0.0 3.0 aim 0.0 0.0 1", screen[6]);
    }

    [Fact]
    public void EscapeEndsTheInput()
    {
        Assert.Single(Play("key escape\nup\n"));
        // quitting is static and checked before each read, so it is cleared here for later Play
        // calls.
        Application.quitting = false;
    }

    [Fact]
    public void HintBlinksEachSecond()
    {
        // 25 frames of 0.02 s make 0.5 s, and 50 more reach 1.5 s, a whole second later.
        string[] screen = Play("wait 25\nwait 50\n");
        Assert.DoesNotContain("*", screen[0]);
        Assert.Contains("*", screen[1]);
    }
}
