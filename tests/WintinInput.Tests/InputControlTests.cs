/*
 * Shows an InputControl in a real form and types into it with the xdotool command, so keys arrive
 * the way a user's do. The tests check the Input event, the line history and Insert. Xdotool waits
 * for the process while pumping messages, then pumps a little longer so that the key events are
 * handled before anything is asserted.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using WintinInput;
using Xunit;

public class InputControlTests
{
    // Real X key events through xdotool, as a user types them into the focused window.
    static void Xdotool(string args)
    {
        var p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false });
        // Pumping while waiting keeps the form handling its messages, which a blocking wait would
        // stop.
        while (!p.HasExited) { Application.DoEvents(); Thread.Sleep(10); }
        for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(10); }
    }

    // An input line filling a shown, focused form; each entered line is added to entered.
    static InputControl ShowInput(Form form, List<string> entered)
    {
        var input = new InputControl { Dock = DockStyle.Fill };
        form.Controls.Add(input);
        // Special inputs are skipped, so entered holds only plain lines.
        input.Input += (s, e) => { if (!e.special) entered.Add(e.text); };
        form.Show();
        input.Focus();
        Application.DoEvents();
        return input;
    }

    [Fact]
    public void TypedLineRaisesInputAndIsRecalledFromHistory()
    {
        using (var form = new Form { Text = "input-line-test" })
        {
            var entered = new List<string>();
            var input = ShowInput(form, entered);
            // The window is found by the form's title, and --sync waits for focus before typing.
            Xdotool("search --name input-line-test windowfocus --sync type \"look north\"");
            Xdotool("key Return");
            Assert.Equal(new[] { "look north" }, entered);
            Assert.Equal("", input.Controls[0].Text);
            Xdotool("key Up");
            Assert.Equal("look north", input.Controls[0].Text);
        }
    }

    [Fact]
    public void InsertPutsTextAtTheCaretAndCarriageReturnSubmits()
    {
        using (var form = new Form { Text = "input-insert-test" })
        {
            var entered = new List<string>();
            var input = ShowInput(form, entered);
            Xdotool("search --name input-insert-test windowfocus --sync type \"sayld\"");
            // Two Left presses leave the caret between "say" and "ld".
            Xdotool("key Left Left");
            input.Insert(" wor");
            Assert.Equal("say world", input.Controls[0].Text);
            // A carriage return through Insert submits the line.
            input.Insert("\r");
            Assert.Equal(new[] { "say world" }, entered);
        }
    }
}
