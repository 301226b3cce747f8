using System;
using System.Collections.Generic;
using System.Threading;
using ICSharpCode.Core.Services;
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

    T Service<T>()
    {
        return (T)ServiceManager.Services.GetService(typeof(T), program.Session);
    }

    void Interpret(string line)
    {
        program.Run(() => Service<Interpreter>().Interpret(line, false));
    }

    // Types the marker and returns what the MUD received before it.
    List<string> MudLinesUntil(string marker)
    {
        program.Run(() => Service<Interpreter>().Interpret(marker, true));
        var lines = new List<string>();
        string got;
        while ((got = program.Mud.NextLine()) != null && got != marker)
            lines.Add(got);
        Assert.Equal(marker, got);
        return lines;
    }

    // The MUD sends the text; returns what was displayed until a display holding last.
    List<string> MudSends(string text, string last)
    {
        var shown = new List<string>();
        InterpreterEventHandler onShow = (s, e) => shown.Add(e.Text);
        program.Run(() => Service<Interpreter>().TextToDisplay += onShow);
        try
        {
            program.Mud.Send(text);
            for (int i = 0; i < 100 && !program.Run(() => shown.Exists(s => s.Contains(last))); i++)
                Thread.Sleep(50);
        }
        finally
        {
            program.Run(() => Service<Interpreter>().TextToDisplay -= onShow);
        }
        Assert.Contains(shown, s => s.Contains(last));
        return shown;
    }

    [Fact]
    public void DisabledGroupKeepsItsActionsFromFiring()
    {
        Interpret("#action {The troll attacks} {flee} {G|combat}");
        MudLinesUntil("mark group 0");

        program.Run(() => Service<GroupManager>().EnableGroup("combat", false));
        // An action added to a disabled group starts disabled.
        Interpret("#action {The ogre attacks} {hide} {G|combat}");
        MudSends("The troll attacks you.\r\nThe ogre attacks you.\r\n", "ogre");
        Assert.Empty(MudLinesUntil("mark group 1"));

        program.Run(() => Service<GroupManager>().EnableGroup("combat", true));
        MudSends("The troll attacks you.\r\nThe ogre attacks you.\r\n", "ogre");
        Assert.Equal(new[] { "flee", "hide" }, MudLinesUntil("mark group 2"));

        program.Run(() => Service<GroupManager>().RefreshGroupList());
        Assert.Contains("combat", program.Run(() => Service<GroupManager>().GroupList.ToArray()));
    }

    [Fact]
    public void LineSubstitutedToADotIsGagged()
    {
        Interpret("#substitute {The guard whispers %1} {.}");
        Interpret("#substitute {spy} {.}");

        var shown = MudSends("The guard whispers the password\r\nA spy waves.\r\n", "waves");

        Assert.DoesNotContain(shown, s => s.Contains("whispers") || s.StartsWith(".\r"));
        // Only a line reduced to "." as a whole is gagged.
        Assert.Contains(shown, s => s.StartsWith("A . waves."));
        Interpret("#unsubstitute {*}");
    }

    [Fact]
    public void TimerRunsItsCommandsWhenItsTimeComes()
    {
        MudLinesUntil("mark timer 0");
        // Relative: once, two seconds after it is set; %1..%3 are the matched h, m, s.
        Interpret("#timer {soon} {2} {say soon %1 %2 %3}");
        Assert.Equal("say soon 0 0 2", program.Mud.NextLine());

        // Absolute: '@' means clock time, here every second, until the timer is deleted.
        Interpret("#timer {clock} {@*:*:*} {say clock %1:%2:%3}");
        string got = program.Mud.NextLine();
        program.Run(() => Service<TimerList>().UnaddCommand("{clock}", ""));
        Assert.StartsWith("say clock ", got);
        DateTime at = DateTime.Today.Add(TimeSpan.Parse(got.Substring(10)));
        Assert.InRange((DateTime.Now - at).TotalSeconds, 0, 3);

        var shown = new List<string>();
        InterpreterEventHandler onShow = (s, e) => shown.Add(e.Text);
        program.Run(() => Service<Interpreter>().TextToDisplay += onShow);
        Interpret("#timer {bad} {soon} {say never}");
        program.Run(() => Service<Interpreter>().TextToDisplay -= onShow);
        Assert.Contains(shown, s => s.StartsWith("#Bad time {soon}"));
        Assert.Null(program.Run(() => Service<TimerList>().Search("bad")));
        MudLinesUntil("mark timer 1");
    }

    [Fact]
    public void HighlightColoursTheTextAndRestoresTheLineColour()
    {
        Interpret("#highlight {light red} {dragon}");

        var shown = MudSends("A dragon appears.\r\n\x1B[32mThe green dragon sleeps.\r\n", "sleeps");

        Assert.Contains(shown, s => s.StartsWith("A \x1B[31;1mdragon\x1B[") && s.Contains("m appears."));
        // After the highlight the line's own green comes back.
        Assert.Contains(shown, s => s.StartsWith("\x1B[32mThe green \x1B[31;1mdragon\x1B[32m") && s.Contains("m sleeps."));
        Interpret("#unhighlight {dragon}");
    }

    [Fact]
    public void VariableChangeTriggerRunsWhenTheValueChanges()
    {
        MudLinesUntil("mark var 0");
        Interpret("#variable {mana} {10} {T|say mana changed}");
        Interpret("#variable {mana} {5}");
        Interpret("#variable {mana} {5}");

        Assert.Equal(new[] { "say mana changed", "say mana changed" }, MudLinesUntil("mark var 1"));
    }
}
