using System;
using System.Collections.Generic;
using ScriptEngine;
using Xunit;

// The script engine's own classes (groups, gags, timers, highlights, variables) in the running
// program: MUD text comes in through the fake MUD and the main page's terminal.
[Collection("Program")]
public class ScriptClassesTests
{
    readonly ProgramFixture program;

    public ScriptClassesTests(ProgramFixture program)
    {
        this.program = program;
    }

    void Interpret(string line)
    {
        program.Run(() => program.Service<Interpreter>().Interpret(line, false));
    }

    [Fact]
    public void DisabledGroupKeepsItsActionsFromFiring()
    {
        Interpret("#action {The troll attacks} {flee} {G|combat}");
        program.MudLinesUntil("mark group 0");

        program.Run(() => program.Service<GroupManager>().EnableGroup("combat", false));
        // An action added to a disabled group starts disabled.
        Interpret("#action {The ogre attacks} {hide} {G|combat}");
        program.MudSends("The troll attacks you.\r\nThe ogre attacks you.\r\n", "ogre");
        Assert.Empty(program.MudLinesUntil("mark group 1"));

        program.Run(() => program.Service<GroupManager>().EnableGroup("combat", true));
        program.MudSends("The troll attacks you.\r\nThe ogre attacks you.\r\n", "ogre");
        Assert.Equal(new[] { "flee", "hide" }, program.MudLinesUntil("mark group 2"));

        program.Run(() => program.Service<GroupManager>().RefreshGroupList());
        Assert.Contains("combat", program.Run(() => program.Service<GroupManager>().GroupList.ToArray()));
    }

    [Fact]
    public void LineSubstitutedToADotIsGagged()
    {
        Interpret("#substitute {The guard whispers %1} {.}");
        Interpret("#substitute {spy} {.}");

        var shown = program.MudSends("The guard whispers the password\r\nA spy waves.\r\n", "waves");

        Assert.DoesNotContain(shown, s => s.Contains("whispers") || s.StartsWith(".\r"));
        // Only a line reduced to "." as a whole is gagged.
        Assert.Contains(shown, s => s.StartsWith("A . waves."));
        Interpret("#unsubstitute {*}");
    }

    [Fact]
    public void TimerRunsItsCommandsWhenItsTimeComes()
    {
        program.MudLinesUntil("mark timer 0");
        // Relative: once, two seconds after it is set; %1..%3 are the matched h, m, s.
        Interpret("#timer {soon} {2} {say soon %1 %2 %3}");
        Assert.Equal("say soon 0 0 2", program.Mud.NextLine());

        // Absolute: '@' means clock time, here every second, until the timer is deleted.
        Interpret("#timer {clock} {@*:*:*} {say clock %1:%2:%3}");
        string got = program.Mud.NextLine();
        program.Run(() => program.Service<TimerList>().UnaddCommand("{clock}", ""));
        Assert.StartsWith("say clock ", got);
        DateTime at = DateTime.Today.Add(TimeSpan.Parse(got.Substring(10)));
        Assert.InRange((DateTime.Now - at).TotalSeconds, 0, 3);

        var shown = new List<string>();
        InterpreterEventHandler onShow = (s, e) => shown.Add(e.Text);
        program.Run(() => program.Service<Interpreter>().TextToDisplay += onShow);
        Interpret("#timer {bad} {soon} {say never}");
        program.Run(() => program.Service<Interpreter>().TextToDisplay -= onShow);
        Assert.Contains(shown, s => s.StartsWith("#Bad time {soon}"));
        Assert.Null(program.Run(() => program.Service<TimerList>().Search("bad")));
        program.MudLinesUntil("mark timer 1");
    }

    [Fact]
    public void HighlightColoursTheTextAndRestoresTheLineColour()
    {
        Interpret("#highlight {light red} {dragon}");

        var shown = program.MudSends("A dragon appears.\r\n\x1B[32mThe green dragon sleeps.\r\n", "sleeps");

        Assert.Contains(shown, s => s.StartsWith("A \x1B[31;1mdragon\x1B[") && s.Contains("m appears."));
        // After the highlight the line's own green comes back.
        Assert.Contains(shown, s => s.StartsWith("\x1B[32mThe green \x1B[31;1mdragon\x1B[32m") && s.Contains("m sleeps."));

        // A reset keeps the background that follows it; a 256-colour foreground stays through
        // style codes, also when it comes after another code.
        shown = program.MudSends("\x1B[0m\x1B[44mThe blue dragon dozes.\r\n\x1B[38;5;196m\x1B[1mThe red dragon roars.\r\n"
            + "\x1B[38;5;196m\x1B[22mThe red dragon rests.\r\n\x1B[0;1;38;5;196mThe red dragon flies.\r\n", "flies");
        Assert.Contains(shown, s => s.StartsWith("\x1B[0m\x1B[44mThe blue \x1B[31;1mdragon\x1B[37m\x1B[25;22;24;27m dozes."));
        Assert.Contains(shown, s => s.StartsWith("\x1B[38;5;196m\x1B[1mThe red \x1B[31;1mdragon\x1B[38;5;196m\x1B[25;1;24;27m roars."));
        Assert.Contains(shown, s => s.StartsWith("\x1B[38;5;196m\x1B[22mThe red \x1B[31;1mdragon\x1B[38;5;196m\x1B[25;22;24;27m rests."));
        Assert.Contains(shown, s => s.StartsWith("\x1B[0;1;38;5;196mThe red \x1B[31;1mdragon\x1B[38;5;196m\x1B[25;1;24;27m flies."));
        Interpret("#unhighlight {dragon}");
    }

    [Fact]
    public void ColourNameAndColourFilterGiveWholeText()
    {
        Assert.Equal("LightCyan  (Exact)", new ColourName().Match(224, 255, 255));
        // Text before the first escape code, and text after a reset, has the default colour.
        Assert.Equal("A  word", new EncodedString("A \x1B[31mred\x1B[0m word").ColourFilter(new ColourState()).ClearText);
    }

    [Fact]
    public void VariableChangeTriggerRunsWhenTheValueChanges()
    {
        program.MudLinesUntil("mark var 0");
        Interpret("#variable {mana} {10} {T|say mana changed}");
        Interpret("#variable {mana} {5}");
        Interpret("#variable {mana} {5}");

        Assert.Equal(new[] { "say mana changed", "say mana changed" }, program.MudLinesUntil("mark var 1"));
    }
}
