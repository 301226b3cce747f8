using System.Collections.Generic;
using ICSharpCode.Core.Services;
using ScriptEngine;
using Xunit;

[Collection("Program")]
public class InterpreterTests
{
    readonly ProgramFixture program;
    public InterpreterTests(ProgramFixture program) { this.program = program; }

    [Fact]
    public void Smoke()
    {
        var shown = new List<string>();
        var sent = new List<string>();
        program.Run(() =>
        {
            var inter = (Interpreter)ServiceManager.Services.GetService(typeof(Interpreter), program.Session);
            inter.TextToDisplay += (s, e) => shown.Add(e.Text);
            inter.TextToMud += (s, e) => sent.Add(e.Text);
            inter.Interpret("#path;north;#foo", true);
        });
        Assert.Equal("x", program.Session + "|" + string.Join("|", shown) + "||" + string.Join("|", sent));
    }
}
