/*
 * Validates and renders highlight colour specifications for the script engine. The nested
 * ColourCodes table maps 542 names, each with a selection number (sel), to SGR parameter strings.
 * HighList builds that table, plus foreground, background and style name arrays, when the base
 * class raises Initialize, and every other method needs that to have happened. The highlight
 * command checks a comma-separated list of up to three codes with ParseHighlightCode and stores
 * the normalised list as the new item's payload. ConvertHighlightCode turns such a list into
 * escape sequences, and Apply runs every HighItem over a line. The remaining helpers translate
 * payloads to and from selector indices and xterm palette numbers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace ScriptEngine
{
    /// <summary>
    /// Holds the highlight items and the colour name table, and turns a colour specification such
    /// as "red, b blue, bold" into terminal escape sequences.
    /// </summary>
    public class HighList : AbstractScriptList, ICommand
    {
        /// <summary>
        /// One entry of the colour table: the name users type, the SGR parameter string placed
        /// between ESC[ and m, the selection number, and the CodeType value stored as an int.
        /// </summary>
        public class ColourCode
        {
            /// <summary>
            /// escape holds only the parameters; ConvertHighlightCode wraps it as ESC[ + escape +
            /// m, so 'b xterm042' becomes ESC[48;5;42m.
            /// </summary>
            public string name, escape;
            /// <summary>
            /// sel is what a user types in the number form, so '18' selects 'b red'. Its range also
            /// tells the xterm helpers which offset to subtract or add.
            /// </summary>
            public int sel;
            /// <summary>
            /// Stored as int, so every comparison elsewhere casts the CodeType value to int before
            /// comparing.
            /// </summary>
            public int type;

            /// <summary>
            /// No checks are made here. Every call in SetupCodes passes the same string as key and
            /// name, and IndexOf relies on that when it looks up code.name in a selector array.
            /// </summary>
            public ColourCode(string _name, string _escape, int _sel, int _type)
            {
                name = _name;
                escape = _escape;
                sel = _sel;
                type = _type;
            }
        }

        /// <summary>
        /// Lookup table of every named colour and style. It is keyed by name, so every name must be
        /// unique, and every sel must be unique too because FindByIndex returns the first match.
        /// </summary>
        public class ColourCodes
        {
            /// <summary>
            /// FORE, BACK and STYLE take the values 0, 1 and 2, which Colours receives as its int
            /// argument.
            /// </summary>
            public enum CodeType { FORE, BACK, STYLE };

            /// <summary>
            /// SortedList keeps its entries in key order, not sel order. Every loop over it, and so
            /// every selector list built here, comes out sorted by name.
            /// </summary>
            SortedList highCodes;

            /// <summary>
            /// Each instance builds its own 542-entry table, and HighList_Initialize creates a new
            /// instance every time it runs.
            /// </summary>
            public ColourCodes()
            {
                SetupCodes();
            }

            /// <summary>
            /// Requires an exact key match, spaces included, as in "light red" or "b xterm010". The
            /// non-generic SortedList indexer returns null for an unknown key instead of throwing.
            /// </summary>
            public ColourCode FindByName(string name)
            {
                // The default comparer is case-sensitive, so 'Red' gives null. A null name makes
                // the SortedList indexer throw ArgumentNullException instead of returning null.
                return (ColourCode)highCodes[name];
            }

            /// <summary>
            /// Linear scan over all 542 entries. It returns null when no entry has this sel, for
            /// example 25–32, 39–999 or 1256–1999.
            /// </summary>
            public ColourCode FindByIndex(int index)
            {
                ColourCode code;

                // The table is keyed by name, so a lookup by sel has to walk every entry.
                // FindByIndexOrName and XtermNumberToIndex both pay for this scan.
                foreach (DictionaryEntry e in highCodes)
                {
                    code = (ColourCode)e.Value;
                    if (code.sel == index)
                        return code;
                }

                return null;
            }

            /// <summary>
            /// Tries the name first, then the number. " 2 " is trimmed and resolves to "red" (sel
            /// 2); " b red " resolves by name.
            /// </summary>
            public ColourCode FindByIndexOrName(string text)
            {
                // A null text makes Trim throw, so callers must pass a string. An empty one fails
                // both lookups and ends as null.
                text = text.Trim();
                ColourCode code = FindByName(text);
                if (code != null)
                    return code;

                // Text that is not a number, or that overflows int, makes int.Parse throw. The
                // empty catch turns that into a null result, so no exception ever leaves this
                // method.
                try
                {
                    // int.Parse accepts a leading sign and leading zeros, so '0002' resolves to
                    // 'red' and '1010' to 'xterm010'. '-1' parses but matches no sel.
                    code = FindByIndex(int.Parse(text));
                }
                catch
                {
                }
                // Still holds the null from FindByName unless the number matched, so the result is
                // null when both lookups fail.
                return code;
            }

            /// <summary>
            /// Reports the sel number and name of each entry, sorted by name, as error output
            /// grouped five entries to a line.
            /// </summary>
            public void ListValidValues(Interpreter interpreter)
            {
                // Everything, header included, goes through DisplayError, so the whole listing
                // appears as error text.
                interpreter.DisplayError("Invalid Highlighting color or effect, valid types are numbers or names as below:\r\n");

                int count = 0;
                string output = "";

                foreach (DictionaryEntry e in highCodes)
                {
                    ColourCode code = (ColourCode)e.Value;
                    // Each entry appears as sel, a colon and the name, so 'red' shows as '2:red'
                    // and 'b xterm042' as '2042:b xterm042'.
                    output += (output == "" ? "" : ", ") + code.sel + ":" + (string)e.Key;
                    count++;
                    // Sends a line each time the fifth, tenth, fifteenth entry and so on has been
                    // added.
                    if ((count != 0) && (count % 5 == 0))
                    {
                        // With all 542 entries this sends 108 lines of five, and the trailing
                        // check below sends a last line of two.
                        interpreter.DisplayError(output + "\r\n");
                        output = "";
                    }
                }
                // The entries after the last full line of five.
                if (output != "")
                    interpreter.DisplayError(output + "\r\n");
            }

            /// <summary>
            /// Builds the list for one selector (foreground, background or style). Index 0 is
            /// always "&lt;undefined&gt;", so index 0 means "nothing chosen". ColourSelections and
            /// PayloadFromSelections both rely on this, and real entries start at index 1.
            /// </summary>
            public string[] Colours(int type)
            {
                // With the table as built, the three calls from HighList_Initialize give arrays of
                // 273, 265 and 7 names, '<undefined>' included.
                ArrayList names = new ArrayList();

                names.Add("<undefined>");
                foreach (DictionaryEntry e in highCodes)
                {
                    ColourCode code = (ColourCode)e.Value;
                    // Entries arrive in key order. Foreground names run black (1), blue (2), brown
                    // (3) and so on to red (14) and white (15), then xterm000 to xterm255 (16 to
                    // 271), and finally yellow (272).
                    if (code.type == type)
                        names.Add((string)e.Key);
                }

                // The position of a name in this array is the combo-box index used by
                // ColourSelections, PayloadFromSelections and XtermNumberToIndex. That position
                // follows alphabetical order, not sel.
                return (string[])names.ToArray(typeof(string));
            }

            #region Setup useful highlighting codes
            /// <summary>
            /// The sel ranges set here are a rule other code depends on: 1–16 basic foreground,
            /// 17–24 basic background, 33–38 styles, 1000–1255 xterm foreground and 2000–2255 xterm
            /// background. StringToXtermNumber and XtermNumberToIndex compute xterm numbers from
            /// these offsets. SortedList.Add throws on a duplicate name.
            /// </summary>
            private void SetupCodes()
            {
                // Entries are added here in sel order, but the SortedList reorders them by name,
                // so the order of these Add calls has no effect on any list built from the table.
                highCodes = new SortedList();

                // Foreground colours = 0, first is 1
                highCodes.Add("black", new ColourCode("black", "30", 1, (int)CodeType.FORE));
                // 'red' is sel 2, so typing '2' selects it and StringToXtermNumber returns 2 - 1 =
                // 1. In foreColours it sits at index 14.
                highCodes.Add("red", new ColourCode("red", "31", 2, (int)CodeType.FORE));
                highCodes.Add("green", new ColourCode("green", "32", 3, (int)CodeType.FORE));
                highCodes.Add("brown", new ColourCode("brown", "33", 4, (int)CodeType.FORE));
                highCodes.Add("blue", new ColourCode("blue", "34", 5, (int)CodeType.FORE));
                highCodes.Add("magenta", new ColourCode("magenta", "35", 6, (int)CodeType.FORE));
                highCodes.Add("cyan", new ColourCode("cyan", "36", 7, (int)CodeType.FORE));
                // 'grey' (sel 8, code 37) closes the plain foreground run; StringToXtermNumber
                // maps it to 7.
                highCodes.Add("grey", new ColourCode("grey", "37", 8, (int)CodeType.FORE));
                // The bright variants add ";1" (bold/intense) to the basic code, so "charcoal"
                // sends ESC[30;1m.
                highCodes.Add("charcoal", new ColourCode("charcoal", "30;1", 9, (int)CodeType.FORE));
                highCodes.Add("light red", new ColourCode("light red", "31;1", 10, (int)CodeType.FORE));
                highCodes.Add("light green", new ColourCode("light green", "32;1", 11, (int)CodeType.FORE));
                // 'yellow' is the bright form of the same 33 that 'brown' uses, so the two differ
                // only by the ';1' suffix.
                highCodes.Add("yellow", new ColourCode("yellow", "33;1", 12, (int)CodeType.FORE));
                highCodes.Add("light blue", new ColourCode("light blue", "34;1", 13, (int)CodeType.FORE));
                highCodes.Add("light magenta", new ColourCode("light magenta", "35;1", 14, (int)CodeType.FORE));
                highCodes.Add("light cyan", new ColourCode("light cyan", "36;1", 15, (int)CodeType.FORE));
                // sel 16 is the top of the basic foreground range, and StringToXtermNumber's test
                // of sel < 17 depends on this being the last one.
                highCodes.Add("white", new ColourCode("white", "37;1", 16, (int)CodeType.FORE));

                // Background colours = 1, first is 17
                highCodes.Add("b black", new ColourCode("b black", "40", 17, (int)CodeType.BACK));
                // Background names repeat the foreground names with a 'b ' prefix and use codes
                // 40–47. 'b red' (sel 18) maps to palette number 1.
                highCodes.Add("b red", new ColourCode("b red", "41", 18, (int)CodeType.BACK));
                highCodes.Add("b green", new ColourCode("b green", "42", 19, (int)CodeType.BACK));
                highCodes.Add("b brown", new ColourCode("b brown", "43", 20, (int)CodeType.BACK));
                highCodes.Add("b blue", new ColourCode("b blue", "44", 21, (int)CodeType.BACK));
                highCodes.Add("b magenta", new ColourCode("b magenta", "45", 22, (int)CodeType.BACK));
                highCodes.Add("b cyan", new ColourCode("b cyan", "46", 23, (int)CodeType.BACK));
                // sel 24 ends the basic backgrounds. Nothing is defined for 25–32, so typing one
                // of those numbers is rejected by ParseHighlightCode.
                highCodes.Add("b grey", new ColourCode("b grey", "47", 24, (int)CodeType.BACK));

                // Effect colours = 2, first is 33
                highCodes.Add("bold", new ColourCode("bold", "1", 33, (int)CodeType.STYLE));	// also known as intense (bold does not really exist on xterm)
                // 'faint' (sel 34) sends ESC[2m; as a STYLE it lands in the styles array at index
                // 3.
                highCodes.Add("faint", new ColourCode("faint", "2", 34, (int)CodeType.STYLE));
                highCodes.Add("blink", new ColourCode("blink", "5", 35, (int)CodeType.STYLE));	// not supported in xterm
                highCodes.Add("italic", new ColourCode("italic", "3", 36, (int)CodeType.STYLE));	// not supported in xterm
                // 'reverse' sends ESC[7m and is index 5 in styles; ColourSelections maps the
                // number form '37' to that same index.
                highCodes.Add("reverse", new ColourCode("reverse", "7", 37, (int)CodeType.STYLE));
                // 'underline' sends ESC[4m and sorts last of the six styles, at index 6.
                highCodes.Add("underline", new ColourCode("underline", "4", 38, (int)CodeType.STYLE));	// not supported in xterm

                // OK, that's the standard ones, now xterm 256 colour codes

                // Foreground xterm colours, first is 1000, last is 1255
                highCodes.Add("xterm000", new ColourCode("xterm000", "38;5;0", 1000, (int)CodeType.FORE));
                // '38;5;n' is the standard SGR form that picks colour n from the 256-colour
                // palette. In every xterm foreground entry, n is sel minus 1000, here 1001 - 1000
                // = 1.
                highCodes.Add("xterm001", new ColourCode("xterm001", "38;5;1", 1001, (int)CodeType.FORE));
                highCodes.Add("xterm002", new ColourCode("xterm002", "38;5;2", 1002, (int)CodeType.FORE));
                highCodes.Add("xterm003", new ColourCode("xterm003", "38;5;3", 1003, (int)CodeType.FORE));
                highCodes.Add("xterm004", new ColourCode("xterm004", "38;5;4", 1004, (int)CodeType.FORE));
                highCodes.Add("xterm005", new ColourCode("xterm005", "38;5;5", 1005, (int)CodeType.FORE));
                highCodes.Add("xterm006", new ColourCode("xterm006", "38;5;6", 1006, (int)CodeType.FORE));
                highCodes.Add("xterm007", new ColourCode("xterm007", "38;5;7", 1007, (int)CodeType.FORE));
                // Palette numbers 0–15 are the terminal's sixteen system colours. These are still
                // separate entries from the basic names, so 'xterm009' sends ESC[38;5;9m while
                // 'light red' sends ESC[31;1m.
                highCodes.Add("xterm008", new ColourCode("xterm008", "38;5;8", 1008, (int)CodeType.FORE));
                highCodes.Add("xterm009", new ColourCode("xterm009", "38;5;9", 1009, (int)CodeType.FORE));
                highCodes.Add("xterm010", new ColourCode("xterm010", "38;5;10", 1010, (int)CodeType.FORE));
                highCodes.Add("xterm011", new ColourCode("xterm011", "38;5;11", 1011, (int)CodeType.FORE));
                highCodes.Add("xterm012", new ColourCode("xterm012", "38;5;12", 1012, (int)CodeType.FORE));
                highCodes.Add("xterm013", new ColourCode("xterm013", "38;5;13", 1013, (int)CodeType.FORE));
                highCodes.Add("xterm014", new ColourCode("xterm014", "38;5;14", 1014, (int)CodeType.FORE));
                highCodes.Add("xterm015", new ColourCode("xterm015", "38;5;15", 1015, (int)CodeType.FORE));
                // From 16 to 231 the palette is the 6×6×6 colour cube: number = 16 + 36r + 6g + b,
                // with r, g and b each from 0 to 5. This entry is r = g = b = 0.
                highCodes.Add("xterm016", new ColourCode("xterm016", "38;5;16", 1016, (int)CodeType.FORE));
                highCodes.Add("xterm017", new ColourCode("xterm017", "38;5;17", 1017, (int)CodeType.FORE));
                highCodes.Add("xterm018", new ColourCode("xterm018", "38;5;18", 1018, (int)CodeType.FORE));
                highCodes.Add("xterm019", new ColourCode("xterm019", "38;5;19", 1019, (int)CodeType.FORE));
                highCodes.Add("xterm020", new ColourCode("xterm020", "38;5;20", 1020, (int)CodeType.FORE));
                // 21 = 16 + 5, so this is r = 0, g = 0, b = 5 in the cube; its foreColours index
                // is 37.
                highCodes.Add("xterm021", new ColourCode("xterm021", "38;5;21", 1021, (int)CodeType.FORE));
                highCodes.Add("xterm022", new ColourCode("xterm022", "38;5;22", 1022, (int)CodeType.FORE));
                highCodes.Add("xterm023", new ColourCode("xterm023", "38;5;23", 1023, (int)CodeType.FORE));
                highCodes.Add("xterm024", new ColourCode("xterm024", "38;5;24", 1024, (int)CodeType.FORE));
                highCodes.Add("xterm025", new ColourCode("xterm025", "38;5;25", 1025, (int)CodeType.FORE));
                highCodes.Add("xterm026", new ColourCode("xterm026", "38;5;26", 1026, (int)CodeType.FORE));
                highCodes.Add("xterm027", new ColourCode("xterm027", "38;5;27", 1027, (int)CodeType.FORE));
                highCodes.Add("xterm028", new ColourCode("xterm028", "38;5;28", 1028, (int)CodeType.FORE));
                highCodes.Add("xterm029", new ColourCode("xterm029", "38;5;29", 1029, (int)CodeType.FORE));
                highCodes.Add("xterm030", new ColourCode("xterm030", "38;5;30", 1030, (int)CodeType.FORE));
                highCodes.Add("xterm031", new ColourCode("xterm031", "38;5;31", 1031, (int)CodeType.FORE));
                highCodes.Add("xterm032", new ColourCode("xterm032", "38;5;32", 1032, (int)CodeType.FORE));
                highCodes.Add("xterm033", new ColourCode("xterm033", "38;5;33", 1033, (int)CodeType.FORE));
                highCodes.Add("xterm034", new ColourCode("xterm034", "38;5;34", 1034, (int)CodeType.FORE));
                highCodes.Add("xterm035", new ColourCode("xterm035", "38;5;35", 1035, (int)CodeType.FORE));
                highCodes.Add("xterm036", new ColourCode("xterm036", "38;5;36", 1036, (int)CodeType.FORE));
                highCodes.Add("xterm037", new ColourCode("xterm037", "38;5;37", 1037, (int)CodeType.FORE));
                highCodes.Add("xterm038", new ColourCode("xterm038", "38;5;38", 1038, (int)CodeType.FORE));
                highCodes.Add("xterm039", new ColourCode("xterm039", "38;5;39", 1039, (int)CodeType.FORE));
                highCodes.Add("xterm040", new ColourCode("xterm040", "38;5;40", 1040, (int)CodeType.FORE));
                highCodes.Add("xterm041", new ColourCode("xterm041", "38;5;41", 1041, (int)CodeType.FORE));
                highCodes.Add("xterm042", new ColourCode("xterm042", "38;5;42", 1042, (int)CodeType.FORE));
                highCodes.Add("xterm043", new ColourCode("xterm043", "38;5;43", 1043, (int)CodeType.FORE));
                highCodes.Add("xterm044", new ColourCode("xterm044", "38;5;44", 1044, (int)CodeType.FORE));
                highCodes.Add("xterm045", new ColourCode("xterm045", "38;5;45", 1045, (int)CodeType.FORE));
                // 46 = 16 + 6×5, the cube corner with only g at 5; StringToXtermNumber('xterm046')
                // gives 46.
                highCodes.Add("xterm046", new ColourCode("xterm046", "38;5;46", 1046, (int)CodeType.FORE));
                highCodes.Add("xterm047", new ColourCode("xterm047", "38;5;47", 1047, (int)CodeType.FORE));
                highCodes.Add("xterm048", new ColourCode("xterm048", "38;5;48", 1048, (int)CodeType.FORE));
                highCodes.Add("xterm049", new ColourCode("xterm049", "38;5;49", 1049, (int)CodeType.FORE));
                // xterm050 has sel 1050, so StringToXtermNumber returns 50. It sits at foreColours
                // index 66, sixteen places after its number, as every xterm foreground does.
                highCodes.Add("xterm050", new ColourCode("xterm050", "38;5;50", 1050, (int)CodeType.FORE));
                highCodes.Add("xterm051", new ColourCode("xterm051", "38;5;51", 1051, (int)CodeType.FORE));
                highCodes.Add("xterm052", new ColourCode("xterm052", "38;5;52", 1052, (int)CodeType.FORE));
                highCodes.Add("xterm053", new ColourCode("xterm053", "38;5;53", 1053, (int)CodeType.FORE));
                highCodes.Add("xterm054", new ColourCode("xterm054", "38;5;54", 1054, (int)CodeType.FORE));
                highCodes.Add("xterm055", new ColourCode("xterm055", "38;5;55", 1055, (int)CodeType.FORE));
                highCodes.Add("xterm056", new ColourCode("xterm056", "38;5;56", 1056, (int)CodeType.FORE));
                highCodes.Add("xterm057", new ColourCode("xterm057", "38;5;57", 1057, (int)CodeType.FORE));
                highCodes.Add("xterm058", new ColourCode("xterm058", "38;5;58", 1058, (int)CodeType.FORE));
                highCodes.Add("xterm059", new ColourCode("xterm059", "38;5;59", 1059, (int)CodeType.FORE));
                highCodes.Add("xterm060", new ColourCode("xterm060", "38;5;60", 1060, (int)CodeType.FORE));
                highCodes.Add("xterm061", new ColourCode("xterm061", "38;5;61", 1061, (int)CodeType.FORE));
                highCodes.Add("xterm062", new ColourCode("xterm062", "38;5;62", 1062, (int)CodeType.FORE));
                highCodes.Add("xterm063", new ColourCode("xterm063", "38;5;63", 1063, (int)CodeType.FORE));
                highCodes.Add("xterm064", new ColourCode("xterm064", "38;5;64", 1064, (int)CodeType.FORE));
                highCodes.Add("xterm065", new ColourCode("xterm065", "38;5;65", 1065, (int)CodeType.FORE));
                highCodes.Add("xterm066", new ColourCode("xterm066", "38;5;66", 1066, (int)CodeType.FORE));
                highCodes.Add("xterm067", new ColourCode("xterm067", "38;5;67", 1067, (int)CodeType.FORE));
                highCodes.Add("xterm068", new ColourCode("xterm068", "38;5;68", 1068, (int)CodeType.FORE));
                highCodes.Add("xterm069", new ColourCode("xterm069", "38;5;69", 1069, (int)CodeType.FORE));
                highCodes.Add("xterm070", new ColourCode("xterm070", "38;5;70", 1070, (int)CodeType.FORE));
                highCodes.Add("xterm071", new ColourCode("xterm071", "38;5;71", 1071, (int)CodeType.FORE));
                highCodes.Add("xterm072", new ColourCode("xterm072", "38;5;72", 1072, (int)CodeType.FORE));
                highCodes.Add("xterm073", new ColourCode("xterm073", "38;5;73", 1073, (int)CodeType.FORE));
                highCodes.Add("xterm074", new ColourCode("xterm074", "38;5;74", 1074, (int)CodeType.FORE));
                highCodes.Add("xterm075", new ColourCode("xterm075", "38;5;75", 1075, (int)CodeType.FORE));
                highCodes.Add("xterm076", new ColourCode("xterm076", "38;5;76", 1076, (int)CodeType.FORE));
                highCodes.Add("xterm077", new ColourCode("xterm077", "38;5;77", 1077, (int)CodeType.FORE));
                highCodes.Add("xterm078", new ColourCode("xterm078", "38;5;78", 1078, (int)CodeType.FORE));
                highCodes.Add("xterm079", new ColourCode("xterm079", "38;5;79", 1079, (int)CodeType.FORE));
                highCodes.Add("xterm080", new ColourCode("xterm080", "38;5;80", 1080, (int)CodeType.FORE));
                highCodes.Add("xterm081", new ColourCode("xterm081", "38;5;81", 1081, (int)CodeType.FORE));
                highCodes.Add("xterm082", new ColourCode("xterm082", "38;5;82", 1082, (int)CodeType.FORE));
                highCodes.Add("xterm083", new ColourCode("xterm083", "38;5;83", 1083, (int)CodeType.FORE));
                highCodes.Add("xterm084", new ColourCode("xterm084", "38;5;84", 1084, (int)CodeType.FORE));
                highCodes.Add("xterm085", new ColourCode("xterm085", "38;5;85", 1085, (int)CodeType.FORE));
                highCodes.Add("xterm086", new ColourCode("xterm086", "38;5;86", 1086, (int)CodeType.FORE));
                highCodes.Add("xterm087", new ColourCode("xterm087", "38;5;87", 1087, (int)CodeType.FORE));
                highCodes.Add("xterm088", new ColourCode("xterm088", "38;5;88", 1088, (int)CodeType.FORE));
                highCodes.Add("xterm089", new ColourCode("xterm089", "38;5;89", 1089, (int)CodeType.FORE));
                highCodes.Add("xterm090", new ColourCode("xterm090", "38;5;90", 1090, (int)CodeType.FORE));
                highCodes.Add("xterm091", new ColourCode("xterm091", "38;5;91", 1091, (int)CodeType.FORE));
                highCodes.Add("xterm092", new ColourCode("xterm092", "38;5;92", 1092, (int)CodeType.FORE));
                highCodes.Add("xterm093", new ColourCode("xterm093", "38;5;93", 1093, (int)CodeType.FORE));
                highCodes.Add("xterm094", new ColourCode("xterm094", "38;5;94", 1094, (int)CodeType.FORE));
                highCodes.Add("xterm095", new ColourCode("xterm095", "38;5;95", 1095, (int)CodeType.FORE));
                highCodes.Add("xterm096", new ColourCode("xterm096", "38;5;96", 1096, (int)CodeType.FORE));
                highCodes.Add("xterm097", new ColourCode("xterm097", "38;5;97", 1097, (int)CodeType.FORE));
                highCodes.Add("xterm098", new ColourCode("xterm098", "38;5;98", 1098, (int)CodeType.FORE));
                highCodes.Add("xterm099", new ColourCode("xterm099", "38;5;99", 1099, (int)CodeType.FORE));
                // XtermNumberToIndex(100, true) looks up sel 1100, finds this entry and returns
                // its foreColours index, 116.
                highCodes.Add("xterm100", new ColourCode("xterm100", "38;5;100", 1100, (int)CodeType.FORE));
                highCodes.Add("xterm101", new ColourCode("xterm101", "38;5;101", 1101, (int)CodeType.FORE));
                highCodes.Add("xterm102", new ColourCode("xterm102", "38;5;102", 1102, (int)CodeType.FORE));
                highCodes.Add("xterm103", new ColourCode("xterm103", "38;5;103", 1103, (int)CodeType.FORE));
                highCodes.Add("xterm104", new ColourCode("xterm104", "38;5;104", 1104, (int)CodeType.FORE));
                highCodes.Add("xterm105", new ColourCode("xterm105", "38;5;105", 1105, (int)CodeType.FORE));
                highCodes.Add("xterm106", new ColourCode("xterm106", "38;5;106", 1106, (int)CodeType.FORE));
                highCodes.Add("xterm107", new ColourCode("xterm107", "38;5;107", 1107, (int)CodeType.FORE));
                highCodes.Add("xterm108", new ColourCode("xterm108", "38;5;108", 1108, (int)CodeType.FORE));
                highCodes.Add("xterm109", new ColourCode("xterm109", "38;5;109", 1109, (int)CodeType.FORE));
                highCodes.Add("xterm110", new ColourCode("xterm110", "38;5;110", 1110, (int)CodeType.FORE));
                highCodes.Add("xterm111", new ColourCode("xterm111", "38;5;111", 1111, (int)CodeType.FORE));
                highCodes.Add("xterm112", new ColourCode("xterm112", "38;5;112", 1112, (int)CodeType.FORE));
                highCodes.Add("xterm113", new ColourCode("xterm113", "38;5;113", 1113, (int)CodeType.FORE));
                highCodes.Add("xterm114", new ColourCode("xterm114", "38;5;114", 1114, (int)CodeType.FORE));
                highCodes.Add("xterm115", new ColourCode("xterm115", "38;5;115", 1115, (int)CodeType.FORE));
                highCodes.Add("xterm116", new ColourCode("xterm116", "38;5;116", 1116, (int)CodeType.FORE));
                highCodes.Add("xterm117", new ColourCode("xterm117", "38;5;117", 1117, (int)CodeType.FORE));
                highCodes.Add("xterm118", new ColourCode("xterm118", "38;5;118", 1118, (int)CodeType.FORE));
                highCodes.Add("xterm119", new ColourCode("xterm119", "38;5;119", 1119, (int)CodeType.FORE));
                highCodes.Add("xterm120", new ColourCode("xterm120", "38;5;120", 1120, (int)CodeType.FORE));
                highCodes.Add("xterm121", new ColourCode("xterm121", "38;5;121", 1121, (int)CodeType.FORE));
                highCodes.Add("xterm122", new ColourCode("xterm122", "38;5;122", 1122, (int)CodeType.FORE));
                highCodes.Add("xterm123", new ColourCode("xterm123", "38;5;123", 1123, (int)CodeType.FORE));
                highCodes.Add("xterm124", new ColourCode("xterm124", "38;5;124", 1124, (int)CodeType.FORE));
                // Every line in this run follows one pattern, so an added or edited entry must
                // keep the key, the name, the number after '38;5;' and sel - 1000 in agreement.
                // Otherwise StringToXtermNumber and the escape sent would disagree.
                highCodes.Add("xterm125", new ColourCode("xterm125", "38;5;125", 1125, (int)CodeType.FORE));
                highCodes.Add("xterm126", new ColourCode("xterm126", "38;5;126", 1126, (int)CodeType.FORE));
                highCodes.Add("xterm127", new ColourCode("xterm127", "38;5;127", 1127, (int)CodeType.FORE));
                highCodes.Add("xterm128", new ColourCode("xterm128", "38;5;128", 1128, (int)CodeType.FORE));
                highCodes.Add("xterm129", new ColourCode("xterm129", "38;5;129", 1129, (int)CodeType.FORE));
                highCodes.Add("xterm130", new ColourCode("xterm130", "38;5;130", 1130, (int)CodeType.FORE));
                highCodes.Add("xterm131", new ColourCode("xterm131", "38;5;131", 1131, (int)CodeType.FORE));
                highCodes.Add("xterm132", new ColourCode("xterm132", "38;5;132", 1132, (int)CodeType.FORE));
                highCodes.Add("xterm133", new ColourCode("xterm133", "38;5;133", 1133, (int)CodeType.FORE));
                highCodes.Add("xterm134", new ColourCode("xterm134", "38;5;134", 1134, (int)CodeType.FORE));
                highCodes.Add("xterm135", new ColourCode("xterm135", "38;5;135", 1135, (int)CodeType.FORE));
                highCodes.Add("xterm136", new ColourCode("xterm136", "38;5;136", 1136, (int)CodeType.FORE));
                highCodes.Add("xterm137", new ColourCode("xterm137", "38;5;137", 1137, (int)CodeType.FORE));
                highCodes.Add("xterm138", new ColourCode("xterm138", "38;5;138", 1138, (int)CodeType.FORE));
                highCodes.Add("xterm139", new ColourCode("xterm139", "38;5;139", 1139, (int)CodeType.FORE));
                highCodes.Add("xterm140", new ColourCode("xterm140", "38;5;140", 1140, (int)CodeType.FORE));
                highCodes.Add("xterm141", new ColourCode("xterm141", "38;5;141", 1141, (int)CodeType.FORE));
                highCodes.Add("xterm142", new ColourCode("xterm142", "38;5;142", 1142, (int)CodeType.FORE));
                highCodes.Add("xterm143", new ColourCode("xterm143", "38;5;143", 1143, (int)CodeType.FORE));
                highCodes.Add("xterm144", new ColourCode("xterm144", "38;5;144", 1144, (int)CodeType.FORE));
                highCodes.Add("xterm145", new ColourCode("xterm145", "38;5;145", 1145, (int)CodeType.FORE));
                highCodes.Add("xterm146", new ColourCode("xterm146", "38;5;146", 1146, (int)CodeType.FORE));
                highCodes.Add("xterm147", new ColourCode("xterm147", "38;5;147", 1147, (int)CodeType.FORE));
                highCodes.Add("xterm148", new ColourCode("xterm148", "38;5;148", 1148, (int)CodeType.FORE));
                highCodes.Add("xterm149", new ColourCode("xterm149", "38;5;149", 1149, (int)CodeType.FORE));
                highCodes.Add("xterm150", new ColourCode("xterm150", "38;5;150", 1150, (int)CodeType.FORE));
                highCodes.Add("xterm151", new ColourCode("xterm151", "38;5;151", 1151, (int)CodeType.FORE));
                highCodes.Add("xterm152", new ColourCode("xterm152", "38;5;152", 1152, (int)CodeType.FORE));
                highCodes.Add("xterm153", new ColourCode("xterm153", "38;5;153", 1153, (int)CodeType.FORE));
                highCodes.Add("xterm154", new ColourCode("xterm154", "38;5;154", 1154, (int)CodeType.FORE));
                highCodes.Add("xterm155", new ColourCode("xterm155", "38;5;155", 1155, (int)CodeType.FORE));
                highCodes.Add("xterm156", new ColourCode("xterm156", "38;5;156", 1156, (int)CodeType.FORE));
                highCodes.Add("xterm157", new ColourCode("xterm157", "38;5;157", 1157, (int)CodeType.FORE));
                highCodes.Add("xterm158", new ColourCode("xterm158", "38;5;158", 1158, (int)CodeType.FORE));
                highCodes.Add("xterm159", new ColourCode("xterm159", "38;5;159", 1159, (int)CodeType.FORE));
                highCodes.Add("xterm160", new ColourCode("xterm160", "38;5;160", 1160, (int)CodeType.FORE));
                highCodes.Add("xterm161", new ColourCode("xterm161", "38;5;161", 1161, (int)CodeType.FORE));
                highCodes.Add("xterm162", new ColourCode("xterm162", "38;5;162", 1162, (int)CodeType.FORE));
                highCodes.Add("xterm163", new ColourCode("xterm163", "38;5;163", 1163, (int)CodeType.FORE));
                highCodes.Add("xterm164", new ColourCode("xterm164", "38;5;164", 1164, (int)CodeType.FORE));
                highCodes.Add("xterm165", new ColourCode("xterm165", "38;5;165", 1165, (int)CodeType.FORE));
                highCodes.Add("xterm166", new ColourCode("xterm166", "38;5;166", 1166, (int)CodeType.FORE));
                highCodes.Add("xterm167", new ColourCode("xterm167", "38;5;167", 1167, (int)CodeType.FORE));
                highCodes.Add("xterm168", new ColourCode("xterm168", "38;5;168", 1168, (int)CodeType.FORE));
                highCodes.Add("xterm169", new ColourCode("xterm169", "38;5;169", 1169, (int)CodeType.FORE));
                highCodes.Add("xterm170", new ColourCode("xterm170", "38;5;170", 1170, (int)CodeType.FORE));
                highCodes.Add("xterm171", new ColourCode("xterm171", "38;5;171", 1171, (int)CodeType.FORE));
                highCodes.Add("xterm172", new ColourCode("xterm172", "38;5;172", 1172, (int)CodeType.FORE));
                highCodes.Add("xterm173", new ColourCode("xterm173", "38;5;173", 1173, (int)CodeType.FORE));
                highCodes.Add("xterm174", new ColourCode("xterm174", "38;5;174", 1174, (int)CodeType.FORE));
                // The names are zero-padded to three digits, so name order equals number order.
                // Each xterm entry's foreColours index is therefore its number plus 16; xterm175
                // is at 191.
                highCodes.Add("xterm175", new ColourCode("xterm175", "38;5;175", 1175, (int)CodeType.FORE));
                highCodes.Add("xterm176", new ColourCode("xterm176", "38;5;176", 1176, (int)CodeType.FORE));
                highCodes.Add("xterm177", new ColourCode("xterm177", "38;5;177", 1177, (int)CodeType.FORE));
                highCodes.Add("xterm178", new ColourCode("xterm178", "38;5;178", 1178, (int)CodeType.FORE));
                highCodes.Add("xterm179", new ColourCode("xterm179", "38;5;179", 1179, (int)CodeType.FORE));
                highCodes.Add("xterm180", new ColourCode("xterm180", "38;5;180", 1180, (int)CodeType.FORE));
                highCodes.Add("xterm181", new ColourCode("xterm181", "38;5;181", 1181, (int)CodeType.FORE));
                highCodes.Add("xterm182", new ColourCode("xterm182", "38;5;182", 1182, (int)CodeType.FORE));
                highCodes.Add("xterm183", new ColourCode("xterm183", "38;5;183", 1183, (int)CodeType.FORE));
                highCodes.Add("xterm184", new ColourCode("xterm184", "38;5;184", 1184, (int)CodeType.FORE));
                highCodes.Add("xterm185", new ColourCode("xterm185", "38;5;185", 1185, (int)CodeType.FORE));
                highCodes.Add("xterm186", new ColourCode("xterm186", "38;5;186", 1186, (int)CodeType.FORE));
                highCodes.Add("xterm187", new ColourCode("xterm187", "38;5;187", 1187, (int)CodeType.FORE));
                highCodes.Add("xterm188", new ColourCode("xterm188", "38;5;188", 1188, (int)CodeType.FORE));
                highCodes.Add("xterm189", new ColourCode("xterm189", "38;5;189", 1189, (int)CodeType.FORE));
                highCodes.Add("xterm190", new ColourCode("xterm190", "38;5;190", 1190, (int)CodeType.FORE));
                highCodes.Add("xterm191", new ColourCode("xterm191", "38;5;191", 1191, (int)CodeType.FORE));
                highCodes.Add("xterm192", new ColourCode("xterm192", "38;5;192", 1192, (int)CodeType.FORE));
                highCodes.Add("xterm193", new ColourCode("xterm193", "38;5;193", 1193, (int)CodeType.FORE));
                highCodes.Add("xterm194", new ColourCode("xterm194", "38;5;194", 1194, (int)CodeType.FORE));
                highCodes.Add("xterm195", new ColourCode("xterm195", "38;5;195", 1195, (int)CodeType.FORE));
                // 196 = 16 + 36×5, which is r = 5, g = 0, b = 0 in the cube; its foreColours index
                // is 212.
                highCodes.Add("xterm196", new ColourCode("xterm196", "38;5;196", 1196, (int)CodeType.FORE));
                highCodes.Add("xterm197", new ColourCode("xterm197", "38;5;197", 1197, (int)CodeType.FORE));
                highCodes.Add("xterm198", new ColourCode("xterm198", "38;5;198", 1198, (int)CodeType.FORE));
                highCodes.Add("xterm199", new ColourCode("xterm199", "38;5;199", 1199, (int)CodeType.FORE));
                highCodes.Add("xterm200", new ColourCode("xterm200", "38;5;200", 1200, (int)CodeType.FORE));
                highCodes.Add("xterm201", new ColourCode("xterm201", "38;5;201", 1201, (int)CodeType.FORE));
                highCodes.Add("xterm202", new ColourCode("xterm202", "38;5;202", 1202, (int)CodeType.FORE));
                highCodes.Add("xterm203", new ColourCode("xterm203", "38;5;203", 1203, (int)CodeType.FORE));
                highCodes.Add("xterm204", new ColourCode("xterm204", "38;5;204", 1204, (int)CodeType.FORE));
                highCodes.Add("xterm205", new ColourCode("xterm205", "38;5;205", 1205, (int)CodeType.FORE));
                highCodes.Add("xterm206", new ColourCode("xterm206", "38;5;206", 1206, (int)CodeType.FORE));
                highCodes.Add("xterm207", new ColourCode("xterm207", "38;5;207", 1207, (int)CodeType.FORE));
                highCodes.Add("xterm208", new ColourCode("xterm208", "38;5;208", 1208, (int)CodeType.FORE));
                highCodes.Add("xterm209", new ColourCode("xterm209", "38;5;209", 1209, (int)CodeType.FORE));
                highCodes.Add("xterm210", new ColourCode("xterm210", "38;5;210", 1210, (int)CodeType.FORE));
                highCodes.Add("xterm211", new ColourCode("xterm211", "38;5;211", 1211, (int)CodeType.FORE));
                highCodes.Add("xterm212", new ColourCode("xterm212", "38;5;212", 1212, (int)CodeType.FORE));
                highCodes.Add("xterm213", new ColourCode("xterm213", "38;5;213", 1213, (int)CodeType.FORE));
                highCodes.Add("xterm214", new ColourCode("xterm214", "38;5;214", 1214, (int)CodeType.FORE));
                highCodes.Add("xterm215", new ColourCode("xterm215", "38;5;215", 1215, (int)CodeType.FORE));
                highCodes.Add("xterm216", new ColourCode("xterm216", "38;5;216", 1216, (int)CodeType.FORE));
                highCodes.Add("xterm217", new ColourCode("xterm217", "38;5;217", 1217, (int)CodeType.FORE));
                highCodes.Add("xterm218", new ColourCode("xterm218", "38;5;218", 1218, (int)CodeType.FORE));
                highCodes.Add("xterm219", new ColourCode("xterm219", "38;5;219", 1219, (int)CodeType.FORE));
                highCodes.Add("xterm220", new ColourCode("xterm220", "38;5;220", 1220, (int)CodeType.FORE));
                highCodes.Add("xterm221", new ColourCode("xterm221", "38;5;221", 1221, (int)CodeType.FORE));
                highCodes.Add("xterm222", new ColourCode("xterm222", "38;5;222", 1222, (int)CodeType.FORE));
                highCodes.Add("xterm223", new ColourCode("xterm223", "38;5;223", 1223, (int)CodeType.FORE));
                highCodes.Add("xterm224", new ColourCode("xterm224", "38;5;224", 1224, (int)CodeType.FORE));
                highCodes.Add("xterm225", new ColourCode("xterm225", "38;5;225", 1225, (int)CodeType.FORE));
                // 226 = 16 + 36×5 + 6×5, which is r = 5, g = 5, b = 0 in the cube.
                highCodes.Add("xterm226", new ColourCode("xterm226", "38;5;226", 1226, (int)CodeType.FORE));
                highCodes.Add("xterm227", new ColourCode("xterm227", "38;5;227", 1227, (int)CodeType.FORE));
                highCodes.Add("xterm228", new ColourCode("xterm228", "38;5;228", 1228, (int)CodeType.FORE));
                highCodes.Add("xterm229", new ColourCode("xterm229", "38;5;229", 1229, (int)CodeType.FORE));
                highCodes.Add("xterm230", new ColourCode("xterm230", "38;5;230", 1230, (int)CodeType.FORE));
                // 231 = 16 + 36×5 + 6×5 + 5 is the last cube entry, with r, g and b all at 5.
                highCodes.Add("xterm231", new ColourCode("xterm231", "38;5;231", 1231, (int)CodeType.FORE));
                // From 232 to 255 the palette is a 24-step grey ramp outside the cube.
                highCodes.Add("xterm232", new ColourCode("xterm232", "38;5;232", 1232, (int)CodeType.FORE));
                highCodes.Add("xterm233", new ColourCode("xterm233", "38;5;233", 1233, (int)CodeType.FORE));
                highCodes.Add("xterm234", new ColourCode("xterm234", "38;5;234", 1234, (int)CodeType.FORE));
                highCodes.Add("xterm235", new ColourCode("xterm235", "38;5;235", 1235, (int)CodeType.FORE));
                highCodes.Add("xterm236", new ColourCode("xterm236", "38;5;236", 1236, (int)CodeType.FORE));
                highCodes.Add("xterm237", new ColourCode("xterm237", "38;5;237", 1237, (int)CodeType.FORE));
                highCodes.Add("xterm238", new ColourCode("xterm238", "38;5;238", 1238, (int)CodeType.FORE));
                highCodes.Add("xterm239", new ColourCode("xterm239", "38;5;239", 1239, (int)CodeType.FORE));
                highCodes.Add("xterm240", new ColourCode("xterm240", "38;5;240", 1240, (int)CodeType.FORE));
                highCodes.Add("xterm241", new ColourCode("xterm241", "38;5;241", 1241, (int)CodeType.FORE));
                highCodes.Add("xterm242", new ColourCode("xterm242", "38;5;242", 1242, (int)CodeType.FORE));
                highCodes.Add("xterm243", new ColourCode("xterm243", "38;5;243", 1243, (int)CodeType.FORE));
                highCodes.Add("xterm244", new ColourCode("xterm244", "38;5;244", 1244, (int)CodeType.FORE));
                highCodes.Add("xterm245", new ColourCode("xterm245", "38;5;245", 1245, (int)CodeType.FORE));
                highCodes.Add("xterm246", new ColourCode("xterm246", "38;5;246", 1246, (int)CodeType.FORE));
                highCodes.Add("xterm247", new ColourCode("xterm247", "38;5;247", 1247, (int)CodeType.FORE));
                highCodes.Add("xterm248", new ColourCode("xterm248", "38;5;248", 1248, (int)CodeType.FORE));
                highCodes.Add("xterm249", new ColourCode("xterm249", "38;5;249", 1249, (int)CodeType.FORE));
                highCodes.Add("xterm250", new ColourCode("xterm250", "38;5;250", 1250, (int)CodeType.FORE));
                highCodes.Add("xterm251", new ColourCode("xterm251", "38;5;251", 1251, (int)CodeType.FORE));
                highCodes.Add("xterm252", new ColourCode("xterm252", "38;5;252", 1252, (int)CodeType.FORE));
                highCodes.Add("xterm253", new ColourCode("xterm253", "38;5;253", 1253, (int)CodeType.FORE));
                highCodes.Add("xterm254", new ColourCode("xterm254", "38;5;254", 1254, (int)CodeType.FORE));
                // This is the last foreground xterm entry and the last foreground name before
                // 'yellow' in sorted order, so it sits at foreColours index 271.
                highCodes.Add("xterm255", new ColourCode("xterm255", "38;5;255", 1255, (int)CodeType.FORE));

                // Background xterm colours, first is 2000, last is 2255
                highCodes.Add("b xterm000", new ColourCode("b xterm000", "48;5;0", 2000, (int)CodeType.BACK));
                // '48;5;n' is the background form of the palette selector. Here n is sel minus
                // 2000, so this entry is palette number 1.
                highCodes.Add("b xterm001", new ColourCode("b xterm001", "48;5;1", 2001, (int)CodeType.BACK));
                highCodes.Add("b xterm002", new ColourCode("b xterm002", "48;5;2", 2002, (int)CodeType.BACK));
                highCodes.Add("b xterm003", new ColourCode("b xterm003", "48;5;3", 2003, (int)CodeType.BACK));
                highCodes.Add("b xterm004", new ColourCode("b xterm004", "48;5;4", 2004, (int)CodeType.BACK));
                highCodes.Add("b xterm005", new ColourCode("b xterm005", "48;5;5", 2005, (int)CodeType.BACK));
                highCodes.Add("b xterm006", new ColourCode("b xterm006", "48;5;6", 2006, (int)CodeType.BACK));
                highCodes.Add("b xterm007", new ColourCode("b xterm007", "48;5;7", 2007, (int)CodeType.BACK));
                highCodes.Add("b xterm008", new ColourCode("b xterm008", "48;5;8", 2008, (int)CodeType.BACK));
                highCodes.Add("b xterm009", new ColourCode("b xterm009", "48;5;9", 2009, (int)CodeType.BACK));
                highCodes.Add("b xterm010", new ColourCode("b xterm010", "48;5;10", 2010, (int)CodeType.BACK));
                highCodes.Add("b xterm011", new ColourCode("b xterm011", "48;5;11", 2011, (int)CodeType.BACK));
                highCodes.Add("b xterm012", new ColourCode("b xterm012", "48;5;12", 2012, (int)CodeType.BACK));
                highCodes.Add("b xterm013", new ColourCode("b xterm013", "48;5;13", 2013, (int)CodeType.BACK));
                highCodes.Add("b xterm014", new ColourCode("b xterm014", "48;5;14", 2014, (int)CodeType.BACK));
                highCodes.Add("b xterm015", new ColourCode("b xterm015", "48;5;15", 2015, (int)CodeType.BACK));
                // The background cube starts here too, so the same 16 + 36r + 6g + b rule applies
                // to each 'b xterm' number.
                highCodes.Add("b xterm016", new ColourCode("b xterm016", "48;5;16", 2016, (int)CodeType.BACK));
                highCodes.Add("b xterm017", new ColourCode("b xterm017", "48;5;17", 2017, (int)CodeType.BACK));
                highCodes.Add("b xterm018", new ColourCode("b xterm018", "48;5;18", 2018, (int)CodeType.BACK));
                highCodes.Add("b xterm019", new ColourCode("b xterm019", "48;5;19", 2019, (int)CodeType.BACK));
                highCodes.Add("b xterm020", new ColourCode("b xterm020", "48;5;20", 2020, (int)CodeType.BACK));
                highCodes.Add("b xterm021", new ColourCode("b xterm021", "48;5;21", 2021, (int)CodeType.BACK));
                highCodes.Add("b xterm022", new ColourCode("b xterm022", "48;5;22", 2022, (int)CodeType.BACK));
                highCodes.Add("b xterm023", new ColourCode("b xterm023", "48;5;23", 2023, (int)CodeType.BACK));
                highCodes.Add("b xterm024", new ColourCode("b xterm024", "48;5;24", 2024, (int)CodeType.BACK));
                highCodes.Add("b xterm025", new ColourCode("b xterm025", "48;5;25", 2025, (int)CodeType.BACK));
                highCodes.Add("b xterm026", new ColourCode("b xterm026", "48;5;26", 2026, (int)CodeType.BACK));
                highCodes.Add("b xterm027", new ColourCode("b xterm027", "48;5;27", 2027, (int)CodeType.BACK));
                highCodes.Add("b xterm028", new ColourCode("b xterm028", "48;5;28", 2028, (int)CodeType.BACK));
                highCodes.Add("b xterm029", new ColourCode("b xterm029", "48;5;29", 2029, (int)CodeType.BACK));
                highCodes.Add("b xterm030", new ColourCode("b xterm030", "48;5;30", 2030, (int)CodeType.BACK));
                highCodes.Add("b xterm031", new ColourCode("b xterm031", "48;5;31", 2031, (int)CodeType.BACK));
                highCodes.Add("b xterm032", new ColourCode("b xterm032", "48;5;32", 2032, (int)CodeType.BACK));
                highCodes.Add("b xterm033", new ColourCode("b xterm033", "48;5;33", 2033, (int)CodeType.BACK));
                highCodes.Add("b xterm034", new ColourCode("b xterm034", "48;5;34", 2034, (int)CodeType.BACK));
                highCodes.Add("b xterm035", new ColourCode("b xterm035", "48;5;35", 2035, (int)CodeType.BACK));
                highCodes.Add("b xterm036", new ColourCode("b xterm036", "48;5;36", 2036, (int)CodeType.BACK));
                highCodes.Add("b xterm037", new ColourCode("b xterm037", "48;5;37", 2037, (int)CodeType.BACK));
                highCodes.Add("b xterm038", new ColourCode("b xterm038", "48;5;38", 2038, (int)CodeType.BACK));
                highCodes.Add("b xterm039", new ColourCode("b xterm039", "48;5;39", 2039, (int)CodeType.BACK));
                highCodes.Add("b xterm040", new ColourCode("b xterm040", "48;5;40", 2040, (int)CodeType.BACK));
                highCodes.Add("b xterm041", new ColourCode("b xterm041", "48;5;41", 2041, (int)CodeType.BACK));
                highCodes.Add("b xterm042", new ColourCode("b xterm042", "48;5;42", 2042, (int)CodeType.BACK));
                highCodes.Add("b xterm043", new ColourCode("b xterm043", "48;5;43", 2043, (int)CodeType.BACK));
                highCodes.Add("b xterm044", new ColourCode("b xterm044", "48;5;44", 2044, (int)CodeType.BACK));
                highCodes.Add("b xterm045", new ColourCode("b xterm045", "48;5;45", 2045, (int)CodeType.BACK));
                highCodes.Add("b xterm046", new ColourCode("b xterm046", "48;5;46", 2046, (int)CodeType.BACK));
                highCodes.Add("b xterm047", new ColourCode("b xterm047", "48;5;47", 2047, (int)CodeType.BACK));
                highCodes.Add("b xterm048", new ColourCode("b xterm048", "48;5;48", 2048, (int)CodeType.BACK));
                highCodes.Add("b xterm049", new ColourCode("b xterm049", "48;5;49", 2049, (int)CodeType.BACK));
                // 'b xterm050' sits at backColours index 59. Background xterm entries are offset
                // by 9, because '<undefined>' and eight basic backgrounds come before them.
                highCodes.Add("b xterm050", new ColourCode("b xterm050", "48;5;50", 2050, (int)CodeType.BACK));
                highCodes.Add("b xterm051", new ColourCode("b xterm051", "48;5;51", 2051, (int)CodeType.BACK));
                highCodes.Add("b xterm052", new ColourCode("b xterm052", "48;5;52", 2052, (int)CodeType.BACK));
                highCodes.Add("b xterm053", new ColourCode("b xterm053", "48;5;53", 2053, (int)CodeType.BACK));
                highCodes.Add("b xterm054", new ColourCode("b xterm054", "48;5;54", 2054, (int)CodeType.BACK));
                highCodes.Add("b xterm055", new ColourCode("b xterm055", "48;5;55", 2055, (int)CodeType.BACK));
                highCodes.Add("b xterm056", new ColourCode("b xterm056", "48;5;56", 2056, (int)CodeType.BACK));
                highCodes.Add("b xterm057", new ColourCode("b xterm057", "48;5;57", 2057, (int)CodeType.BACK));
                highCodes.Add("b xterm058", new ColourCode("b xterm058", "48;5;58", 2058, (int)CodeType.BACK));
                highCodes.Add("b xterm059", new ColourCode("b xterm059", "48;5;59", 2059, (int)CodeType.BACK));
                highCodes.Add("b xterm060", new ColourCode("b xterm060", "48;5;60", 2060, (int)CodeType.BACK));
                highCodes.Add("b xterm061", new ColourCode("b xterm061", "48;5;61", 2061, (int)CodeType.BACK));
                highCodes.Add("b xterm062", new ColourCode("b xterm062", "48;5;62", 2062, (int)CodeType.BACK));
                highCodes.Add("b xterm063", new ColourCode("b xterm063", "48;5;63", 2063, (int)CodeType.BACK));
                highCodes.Add("b xterm064", new ColourCode("b xterm064", "48;5;64", 2064, (int)CodeType.BACK));
                highCodes.Add("b xterm065", new ColourCode("b xterm065", "48;5;65", 2065, (int)CodeType.BACK));
                highCodes.Add("b xterm066", new ColourCode("b xterm066", "48;5;66", 2066, (int)CodeType.BACK));
                highCodes.Add("b xterm067", new ColourCode("b xterm067", "48;5;67", 2067, (int)CodeType.BACK));
                highCodes.Add("b xterm068", new ColourCode("b xterm068", "48;5;68", 2068, (int)CodeType.BACK));
                highCodes.Add("b xterm069", new ColourCode("b xterm069", "48;5;69", 2069, (int)CodeType.BACK));
                highCodes.Add("b xterm070", new ColourCode("b xterm070", "48;5;70", 2070, (int)CodeType.BACK));
                highCodes.Add("b xterm071", new ColourCode("b xterm071", "48;5;71", 2071, (int)CodeType.BACK));
                highCodes.Add("b xterm072", new ColourCode("b xterm072", "48;5;72", 2072, (int)CodeType.BACK));
                highCodes.Add("b xterm073", new ColourCode("b xterm073", "48;5;73", 2073, (int)CodeType.BACK));
                highCodes.Add("b xterm074", new ColourCode("b xterm074", "48;5;74", 2074, (int)CodeType.BACK));
                // Typed as '2075', this entry passes validation, and ParseHighlightCode keeps the
                // text '2075' in the payload rather than the name.
                highCodes.Add("b xterm075", new ColourCode("b xterm075", "48;5;75", 2075, (int)CodeType.BACK));
                highCodes.Add("b xterm076", new ColourCode("b xterm076", "48;5;76", 2076, (int)CodeType.BACK));
                highCodes.Add("b xterm077", new ColourCode("b xterm077", "48;5;77", 2077, (int)CodeType.BACK));
                highCodes.Add("b xterm078", new ColourCode("b xterm078", "48;5;78", 2078, (int)CodeType.BACK));
                highCodes.Add("b xterm079", new ColourCode("b xterm079", "48;5;79", 2079, (int)CodeType.BACK));
                highCodes.Add("b xterm080", new ColourCode("b xterm080", "48;5;80", 2080, (int)CodeType.BACK));
                highCodes.Add("b xterm081", new ColourCode("b xterm081", "48;5;81", 2081, (int)CodeType.BACK));
                highCodes.Add("b xterm082", new ColourCode("b xterm082", "48;5;82", 2082, (int)CodeType.BACK));
                highCodes.Add("b xterm083", new ColourCode("b xterm083", "48;5;83", 2083, (int)CodeType.BACK));
                highCodes.Add("b xterm084", new ColourCode("b xterm084", "48;5;84", 2084, (int)CodeType.BACK));
                highCodes.Add("b xterm085", new ColourCode("b xterm085", "48;5;85", 2085, (int)CodeType.BACK));
                highCodes.Add("b xterm086", new ColourCode("b xterm086", "48;5;86", 2086, (int)CodeType.BACK));
                highCodes.Add("b xterm087", new ColourCode("b xterm087", "48;5;87", 2087, (int)CodeType.BACK));
                highCodes.Add("b xterm088", new ColourCode("b xterm088", "48;5;88", 2088, (int)CodeType.BACK));
                highCodes.Add("b xterm089", new ColourCode("b xterm089", "48;5;89", 2089, (int)CodeType.BACK));
                highCodes.Add("b xterm090", new ColourCode("b xterm090", "48;5;90", 2090, (int)CodeType.BACK));
                highCodes.Add("b xterm091", new ColourCode("b xterm091", "48;5;91", 2091, (int)CodeType.BACK));
                highCodes.Add("b xterm092", new ColourCode("b xterm092", "48;5;92", 2092, (int)CodeType.BACK));
                highCodes.Add("b xterm093", new ColourCode("b xterm093", "48;5;93", 2093, (int)CodeType.BACK));
                highCodes.Add("b xterm094", new ColourCode("b xterm094", "48;5;94", 2094, (int)CodeType.BACK));
                highCodes.Add("b xterm095", new ColourCode("b xterm095", "48;5;95", 2095, (int)CodeType.BACK));
                highCodes.Add("b xterm096", new ColourCode("b xterm096", "48;5;96", 2096, (int)CodeType.BACK));
                highCodes.Add("b xterm097", new ColourCode("b xterm097", "48;5;97", 2097, (int)CodeType.BACK));
                highCodes.Add("b xterm098", new ColourCode("b xterm098", "48;5;98", 2098, (int)CodeType.BACK));
                highCodes.Add("b xterm099", new ColourCode("b xterm099", "48;5;99", 2099, (int)CodeType.BACK));
                // XtermNumberToIndex(100, false) looks up sel 2100 and returns this entry's
                // backColours index, 109.
                highCodes.Add("b xterm100", new ColourCode("b xterm100", "48;5;100", 2100, (int)CodeType.BACK));
                highCodes.Add("b xterm101", new ColourCode("b xterm101", "48;5;101", 2101, (int)CodeType.BACK));
                highCodes.Add("b xterm102", new ColourCode("b xterm102", "48;5;102", 2102, (int)CodeType.BACK));
                highCodes.Add("b xterm103", new ColourCode("b xterm103", "48;5;103", 2103, (int)CodeType.BACK));
                highCodes.Add("b xterm104", new ColourCode("b xterm104", "48;5;104", 2104, (int)CodeType.BACK));
                highCodes.Add("b xterm105", new ColourCode("b xterm105", "48;5;105", 2105, (int)CodeType.BACK));
                highCodes.Add("b xterm106", new ColourCode("b xterm106", "48;5;106", 2106, (int)CodeType.BACK));
                highCodes.Add("b xterm107", new ColourCode("b xterm107", "48;5;107", 2107, (int)CodeType.BACK));
                highCodes.Add("b xterm108", new ColourCode("b xterm108", "48;5;108", 2108, (int)CodeType.BACK));
                highCodes.Add("b xterm109", new ColourCode("b xterm109", "48;5;109", 2109, (int)CodeType.BACK));
                highCodes.Add("b xterm110", new ColourCode("b xterm110", "48;5;110", 2110, (int)CodeType.BACK));
                highCodes.Add("b xterm111", new ColourCode("b xterm111", "48;5;111", 2111, (int)CodeType.BACK));
                highCodes.Add("b xterm112", new ColourCode("b xterm112", "48;5;112", 2112, (int)CodeType.BACK));
                highCodes.Add("b xterm113", new ColourCode("b xterm113", "48;5;113", 2113, (int)CodeType.BACK));
                highCodes.Add("b xterm114", new ColourCode("b xterm114", "48;5;114", 2114, (int)CodeType.BACK));
                highCodes.Add("b xterm115", new ColourCode("b xterm115", "48;5;115", 2115, (int)CodeType.BACK));
                highCodes.Add("b xterm116", new ColourCode("b xterm116", "48;5;116", 2116, (int)CodeType.BACK));
                highCodes.Add("b xterm117", new ColourCode("b xterm117", "48;5;117", 2117, (int)CodeType.BACK));
                highCodes.Add("b xterm118", new ColourCode("b xterm118", "48;5;118", 2118, (int)CodeType.BACK));
                highCodes.Add("b xterm119", new ColourCode("b xterm119", "48;5;119", 2119, (int)CodeType.BACK));
                highCodes.Add("b xterm120", new ColourCode("b xterm120", "48;5;120", 2120, (int)CodeType.BACK));
                highCodes.Add("b xterm121", new ColourCode("b xterm121", "48;5;121", 2121, (int)CodeType.BACK));
                highCodes.Add("b xterm122", new ColourCode("b xterm122", "48;5;122", 2122, (int)CodeType.BACK));
                highCodes.Add("b xterm123", new ColourCode("b xterm123", "48;5;123", 2123, (int)CodeType.BACK));
                highCodes.Add("b xterm124", new ColourCode("b xterm124", "48;5;124", 2124, (int)CodeType.BACK));
                // Background lines carry the 'b ' prefix in key and name, use 48 in the escape,
                // and keep sel - 2000 equal to the escape's last number. XtermNumberToIndex(125,
                // false) gives 134.
                highCodes.Add("b xterm125", new ColourCode("b xterm125", "48;5;125", 2125, (int)CodeType.BACK));
                highCodes.Add("b xterm126", new ColourCode("b xterm126", "48;5;126", 2126, (int)CodeType.BACK));
                highCodes.Add("b xterm127", new ColourCode("b xterm127", "48;5;127", 2127, (int)CodeType.BACK));
                highCodes.Add("b xterm128", new ColourCode("b xterm128", "48;5;128", 2128, (int)CodeType.BACK));
                highCodes.Add("b xterm129", new ColourCode("b xterm129", "48;5;129", 2129, (int)CodeType.BACK));
                highCodes.Add("b xterm130", new ColourCode("b xterm130", "48;5;130", 2130, (int)CodeType.BACK));
                highCodes.Add("b xterm131", new ColourCode("b xterm131", "48;5;131", 2131, (int)CodeType.BACK));
                highCodes.Add("b xterm132", new ColourCode("b xterm132", "48;5;132", 2132, (int)CodeType.BACK));
                highCodes.Add("b xterm133", new ColourCode("b xterm133", "48;5;133", 2133, (int)CodeType.BACK));
                highCodes.Add("b xterm134", new ColourCode("b xterm134", "48;5;134", 2134, (int)CodeType.BACK));
                highCodes.Add("b xterm135", new ColourCode("b xterm135", "48;5;135", 2135, (int)CodeType.BACK));
                highCodes.Add("b xterm136", new ColourCode("b xterm136", "48;5;136", 2136, (int)CodeType.BACK));
                highCodes.Add("b xterm137", new ColourCode("b xterm137", "48;5;137", 2137, (int)CodeType.BACK));
                highCodes.Add("b xterm138", new ColourCode("b xterm138", "48;5;138", 2138, (int)CodeType.BACK));
                highCodes.Add("b xterm139", new ColourCode("b xterm139", "48;5;139", 2139, (int)CodeType.BACK));
                highCodes.Add("b xterm140", new ColourCode("b xterm140", "48;5;140", 2140, (int)CodeType.BACK));
                highCodes.Add("b xterm141", new ColourCode("b xterm141", "48;5;141", 2141, (int)CodeType.BACK));
                highCodes.Add("b xterm142", new ColourCode("b xterm142", "48;5;142", 2142, (int)CodeType.BACK));
                highCodes.Add("b xterm143", new ColourCode("b xterm143", "48;5;143", 2143, (int)CodeType.BACK));
                highCodes.Add("b xterm144", new ColourCode("b xterm144", "48;5;144", 2144, (int)CodeType.BACK));
                highCodes.Add("b xterm145", new ColourCode("b xterm145", "48;5;145", 2145, (int)CodeType.BACK));
                highCodes.Add("b xterm146", new ColourCode("b xterm146", "48;5;146", 2146, (int)CodeType.BACK));
                highCodes.Add("b xterm147", new ColourCode("b xterm147", "48;5;147", 2147, (int)CodeType.BACK));
                highCodes.Add("b xterm148", new ColourCode("b xterm148", "48;5;148", 2148, (int)CodeType.BACK));
                highCodes.Add("b xterm149", new ColourCode("b xterm149", "48;5;149", 2149, (int)CodeType.BACK));
                highCodes.Add("b xterm150", new ColourCode("b xterm150", "48;5;150", 2150, (int)CodeType.BACK));
                highCodes.Add("b xterm151", new ColourCode("b xterm151", "48;5;151", 2151, (int)CodeType.BACK));
                highCodes.Add("b xterm152", new ColourCode("b xterm152", "48;5;152", 2152, (int)CodeType.BACK));
                highCodes.Add("b xterm153", new ColourCode("b xterm153", "48;5;153", 2153, (int)CodeType.BACK));
                highCodes.Add("b xterm154", new ColourCode("b xterm154", "48;5;154", 2154, (int)CodeType.BACK));
                highCodes.Add("b xterm155", new ColourCode("b xterm155", "48;5;155", 2155, (int)CodeType.BACK));
                highCodes.Add("b xterm156", new ColourCode("b xterm156", "48;5;156", 2156, (int)CodeType.BACK));
                highCodes.Add("b xterm157", new ColourCode("b xterm157", "48;5;157", 2157, (int)CodeType.BACK));
                highCodes.Add("b xterm158", new ColourCode("b xterm158", "48;5;158", 2158, (int)CodeType.BACK));
                highCodes.Add("b xterm159", new ColourCode("b xterm159", "48;5;159", 2159, (int)CodeType.BACK));
                highCodes.Add("b xterm160", new ColourCode("b xterm160", "48;5;160", 2160, (int)CodeType.BACK));
                highCodes.Add("b xterm161", new ColourCode("b xterm161", "48;5;161", 2161, (int)CodeType.BACK));
                highCodes.Add("b xterm162", new ColourCode("b xterm162", "48;5;162", 2162, (int)CodeType.BACK));
                highCodes.Add("b xterm163", new ColourCode("b xterm163", "48;5;163", 2163, (int)CodeType.BACK));
                highCodes.Add("b xterm164", new ColourCode("b xterm164", "48;5;164", 2164, (int)CodeType.BACK));
                highCodes.Add("b xterm165", new ColourCode("b xterm165", "48;5;165", 2165, (int)CodeType.BACK));
                highCodes.Add("b xterm166", new ColourCode("b xterm166", "48;5;166", 2166, (int)CodeType.BACK));
                highCodes.Add("b xterm167", new ColourCode("b xterm167", "48;5;167", 2167, (int)CodeType.BACK));
                highCodes.Add("b xterm168", new ColourCode("b xterm168", "48;5;168", 2168, (int)CodeType.BACK));
                highCodes.Add("b xterm169", new ColourCode("b xterm169", "48;5;169", 2169, (int)CodeType.BACK));
                highCodes.Add("b xterm170", new ColourCode("b xterm170", "48;5;170", 2170, (int)CodeType.BACK));
                highCodes.Add("b xterm171", new ColourCode("b xterm171", "48;5;171", 2171, (int)CodeType.BACK));
                highCodes.Add("b xterm172", new ColourCode("b xterm172", "48;5;172", 2172, (int)CodeType.BACK));
                highCodes.Add("b xterm173", new ColourCode("b xterm173", "48;5;173", 2173, (int)CodeType.BACK));
                highCodes.Add("b xterm174", new ColourCode("b xterm174", "48;5;174", 2174, (int)CodeType.BACK));
                // Its backColours index is 184, that is 175 + 9.
                highCodes.Add("b xterm175", new ColourCode("b xterm175", "48;5;175", 2175, (int)CodeType.BACK));
                highCodes.Add("b xterm176", new ColourCode("b xterm176", "48;5;176", 2176, (int)CodeType.BACK));
                highCodes.Add("b xterm177", new ColourCode("b xterm177", "48;5;177", 2177, (int)CodeType.BACK));
                highCodes.Add("b xterm178", new ColourCode("b xterm178", "48;5;178", 2178, (int)CodeType.BACK));
                highCodes.Add("b xterm179", new ColourCode("b xterm179", "48;5;179", 2179, (int)CodeType.BACK));
                highCodes.Add("b xterm180", new ColourCode("b xterm180", "48;5;180", 2180, (int)CodeType.BACK));
                highCodes.Add("b xterm181", new ColourCode("b xterm181", "48;5;181", 2181, (int)CodeType.BACK));
                highCodes.Add("b xterm182", new ColourCode("b xterm182", "48;5;182", 2182, (int)CodeType.BACK));
                highCodes.Add("b xterm183", new ColourCode("b xterm183", "48;5;183", 2183, (int)CodeType.BACK));
                highCodes.Add("b xterm184", new ColourCode("b xterm184", "48;5;184", 2184, (int)CodeType.BACK));
                highCodes.Add("b xterm185", new ColourCode("b xterm185", "48;5;185", 2185, (int)CodeType.BACK));
                highCodes.Add("b xterm186", new ColourCode("b xterm186", "48;5;186", 2186, (int)CodeType.BACK));
                highCodes.Add("b xterm187", new ColourCode("b xterm187", "48;5;187", 2187, (int)CodeType.BACK));
                highCodes.Add("b xterm188", new ColourCode("b xterm188", "48;5;188", 2188, (int)CodeType.BACK));
                highCodes.Add("b xterm189", new ColourCode("b xterm189", "48;5;189", 2189, (int)CodeType.BACK));
                highCodes.Add("b xterm190", new ColourCode("b xterm190", "48;5;190", 2190, (int)CodeType.BACK));
                highCodes.Add("b xterm191", new ColourCode("b xterm191", "48;5;191", 2191, (int)CodeType.BACK));
                highCodes.Add("b xterm192", new ColourCode("b xterm192", "48;5;192", 2192, (int)CodeType.BACK));
                highCodes.Add("b xterm193", new ColourCode("b xterm193", "48;5;193", 2193, (int)CodeType.BACK));
                highCodes.Add("b xterm194", new ColourCode("b xterm194", "48;5;194", 2194, (int)CodeType.BACK));
                highCodes.Add("b xterm195", new ColourCode("b xterm195", "48;5;195", 2195, (int)CodeType.BACK));
                highCodes.Add("b xterm196", new ColourCode("b xterm196", "48;5;196", 2196, (int)CodeType.BACK));
                highCodes.Add("b xterm197", new ColourCode("b xterm197", "48;5;197", 2197, (int)CodeType.BACK));
                highCodes.Add("b xterm198", new ColourCode("b xterm198", "48;5;198", 2198, (int)CodeType.BACK));
                highCodes.Add("b xterm199", new ColourCode("b xterm199", "48;5;199", 2199, (int)CodeType.BACK));
                // 'b xterm200' is backColours index 209 and gives 200 from StringToXtermNumber.
                highCodes.Add("b xterm200", new ColourCode("b xterm200", "48;5;200", 2200, (int)CodeType.BACK));
                highCodes.Add("b xterm201", new ColourCode("b xterm201", "48;5;201", 2201, (int)CodeType.BACK));
                highCodes.Add("b xterm202", new ColourCode("b xterm202", "48;5;202", 2202, (int)CodeType.BACK));
                highCodes.Add("b xterm203", new ColourCode("b xterm203", "48;5;203", 2203, (int)CodeType.BACK));
                highCodes.Add("b xterm204", new ColourCode("b xterm204", "48;5;204", 2204, (int)CodeType.BACK));
                highCodes.Add("b xterm205", new ColourCode("b xterm205", "48;5;205", 2205, (int)CodeType.BACK));
                highCodes.Add("b xterm206", new ColourCode("b xterm206", "48;5;206", 2206, (int)CodeType.BACK));
                highCodes.Add("b xterm207", new ColourCode("b xterm207", "48;5;207", 2207, (int)CodeType.BACK));
                highCodes.Add("b xterm208", new ColourCode("b xterm208", "48;5;208", 2208, (int)CodeType.BACK));
                highCodes.Add("b xterm209", new ColourCode("b xterm209", "48;5;209", 2209, (int)CodeType.BACK));
                highCodes.Add("b xterm210", new ColourCode("b xterm210", "48;5;210", 2210, (int)CodeType.BACK));
                highCodes.Add("b xterm211", new ColourCode("b xterm211", "48;5;211", 2211, (int)CodeType.BACK));
                highCodes.Add("b xterm212", new ColourCode("b xterm212", "48;5;212", 2212, (int)CodeType.BACK));
                highCodes.Add("b xterm213", new ColourCode("b xterm213", "48;5;213", 2213, (int)CodeType.BACK));
                highCodes.Add("b xterm214", new ColourCode("b xterm214", "48;5;214", 2214, (int)CodeType.BACK));
                highCodes.Add("b xterm215", new ColourCode("b xterm215", "48;5;215", 2215, (int)CodeType.BACK));
                highCodes.Add("b xterm216", new ColourCode("b xterm216", "48;5;216", 2216, (int)CodeType.BACK));
                highCodes.Add("b xterm217", new ColourCode("b xterm217", "48;5;217", 2217, (int)CodeType.BACK));
                highCodes.Add("b xterm218", new ColourCode("b xterm218", "48;5;218", 2218, (int)CodeType.BACK));
                highCodes.Add("b xterm219", new ColourCode("b xterm219", "48;5;219", 2219, (int)CodeType.BACK));
                highCodes.Add("b xterm220", new ColourCode("b xterm220", "48;5;220", 2220, (int)CodeType.BACK));
                highCodes.Add("b xterm221", new ColourCode("b xterm221", "48;5;221", 2221, (int)CodeType.BACK));
                highCodes.Add("b xterm222", new ColourCode("b xterm222", "48;5;222", 2222, (int)CodeType.BACK));
                highCodes.Add("b xterm223", new ColourCode("b xterm223", "48;5;223", 2223, (int)CodeType.BACK));
                highCodes.Add("b xterm224", new ColourCode("b xterm224", "48;5;224", 2224, (int)CodeType.BACK));
                highCodes.Add("b xterm225", new ColourCode("b xterm225", "48;5;225", 2225, (int)CodeType.BACK));
                highCodes.Add("b xterm226", new ColourCode("b xterm226", "48;5;226", 2226, (int)CodeType.BACK));
                highCodes.Add("b xterm227", new ColourCode("b xterm227", "48;5;227", 2227, (int)CodeType.BACK));
                highCodes.Add("b xterm228", new ColourCode("b xterm228", "48;5;228", 2228, (int)CodeType.BACK));
                highCodes.Add("b xterm229", new ColourCode("b xterm229", "48;5;229", 2229, (int)CodeType.BACK));
                highCodes.Add("b xterm230", new ColourCode("b xterm230", "48;5;230", 2230, (int)CodeType.BACK));
                highCodes.Add("b xterm231", new ColourCode("b xterm231", "48;5;231", 2231, (int)CodeType.BACK));
                // Start of the background grey ramp, palette numbers 232–255.
                highCodes.Add("b xterm232", new ColourCode("b xterm232", "48;5;232", 2232, (int)CodeType.BACK));
                highCodes.Add("b xterm233", new ColourCode("b xterm233", "48;5;233", 2233, (int)CodeType.BACK));
                highCodes.Add("b xterm234", new ColourCode("b xterm234", "48;5;234", 2234, (int)CodeType.BACK));
                highCodes.Add("b xterm235", new ColourCode("b xterm235", "48;5;235", 2235, (int)CodeType.BACK));
                highCodes.Add("b xterm236", new ColourCode("b xterm236", "48;5;236", 2236, (int)CodeType.BACK));
                highCodes.Add("b xterm237", new ColourCode("b xterm237", "48;5;237", 2237, (int)CodeType.BACK));
                highCodes.Add("b xterm238", new ColourCode("b xterm238", "48;5;238", 2238, (int)CodeType.BACK));
                highCodes.Add("b xterm239", new ColourCode("b xterm239", "48;5;239", 2239, (int)CodeType.BACK));
                highCodes.Add("b xterm240", new ColourCode("b xterm240", "48;5;240", 2240, (int)CodeType.BACK));
                highCodes.Add("b xterm241", new ColourCode("b xterm241", "48;5;241", 2241, (int)CodeType.BACK));
                highCodes.Add("b xterm242", new ColourCode("b xterm242", "48;5;242", 2242, (int)CodeType.BACK));
                highCodes.Add("b xterm243", new ColourCode("b xterm243", "48;5;243", 2243, (int)CodeType.BACK));
                highCodes.Add("b xterm244", new ColourCode("b xterm244", "48;5;244", 2244, (int)CodeType.BACK));
                highCodes.Add("b xterm245", new ColourCode("b xterm245", "48;5;245", 2245, (int)CodeType.BACK));
                highCodes.Add("b xterm246", new ColourCode("b xterm246", "48;5;246", 2246, (int)CodeType.BACK));
                highCodes.Add("b xterm247", new ColourCode("b xterm247", "48;5;247", 2247, (int)CodeType.BACK));
                highCodes.Add("b xterm248", new ColourCode("b xterm248", "48;5;248", 2248, (int)CodeType.BACK));
                highCodes.Add("b xterm249", new ColourCode("b xterm249", "48;5;249", 2249, (int)CodeType.BACK));
                highCodes.Add("b xterm250", new ColourCode("b xterm250", "48;5;250", 2250, (int)CodeType.BACK));
                highCodes.Add("b xterm251", new ColourCode("b xterm251", "48;5;251", 2251, (int)CodeType.BACK));
                highCodes.Add("b xterm252", new ColourCode("b xterm252", "48;5;252", 2252, (int)CodeType.BACK));
                highCodes.Add("b xterm253", new ColourCode("b xterm253", "48;5;253", 2253, (int)CodeType.BACK));
                highCodes.Add("b xterm254", new ColourCode("b xterm254", "48;5;254", 2254, (int)CodeType.BACK));
                // The last of the 542 entries: sel 2255 and backColours index 264, the final
                // element of that array.
                highCodes.Add("b xterm255", new ColourCode("b xterm255", "48;5;255", 2255, (int)CodeType.BACK));
            }
            #endregion
        }

        /// <summary>
        /// The colour table and selector arrays are built only when the base class raises
        /// Initialize. Until then colourTable, foreColours, backColours and styles are null.
        /// </summary>
        public HighList()
        {
            // Each time the event fires, the handler builds a new table and new arrays, replacing
            // any earlier ones.
            base.Initialize += HighList_Initialize;
        }

        /// <summary>
        /// Shared by parsing, conversion and the selector helpers, so all of them agree on one
        /// mapping from names to sel values.
        /// </summary>
        ColourCodes colourTable;
        /// <summary>
        /// Index 0 of each array is '&lt;undefined&gt;'. An xterm foreground entry sits at its
        /// palette number plus 16, and a background one at its number plus 9.
        /// </summary>
        public string[] foreColours, backColours, styles;

        /// <summary>
        /// The three selector arrays are taken from the same table instance, so their indices stay
        /// consistent with later lookups.
        /// </summary>
        void HighList_Initialize(object sender, EventArgs e)
        {
            colourTable = new ColourCodes();
            // All three arrays come from the table just built, and ColourSelections and
            // XtermNumberToIndex later search them by name.
            foreColours = colourTable.Colours((int)ColourCodes.CodeType.FORE);
            backColours = colourTable.Colours((int)ColourCodes.CodeType.BACK);
            styles = colourTable.Colours((int)ColourCodes.CodeType.STYLE);
        }

        #region Interface methods
        /// <summary>
        /// Any verb other than "highlight" or "unhighlight" is ignored without a message.
        /// </summary>
        public void ProcessCommand(string verb,	// highlight/unhighlight
                                   string args,	// args
                                   string session)	// session
        {
            // Verbs are compared exactly, so 'Highlight' or 'HIGHLIGHT' does nothing.
            if (verb == "highlight")
                AddHighlight(args);
            else if (verb == "unhighlight")
                UnaddCommand(args, "a highlight");
        }
        #endregion

        #region /highlight command

        /// <summary>
        /// The first braced argument is the colour specification, the second the text that gets
        /// highlighted; the Ok message shows them the other way round.
        /// </summary>
        void AddHighlight(string args)	// args we need to work it out from
        {
            string colours, text, group;
            // Arguments are read in the order colours, text, group from the same args string,
            // which is passed by reference each time.
            colours = interpreter.GetVArgInBraces(ref args, false);
            text = interpreter.GetArgInBraces(ref args, true);
            group = interpreter.GetArgInBraces(ref args, true);
            // With no text to match, the command lists existing highlights that match the first
            // argument instead of adding one.
            if (text == "")
            {
                ListCommand(colours, "highlight");
                return;
            }
            // Validation runs before the group is read, so an invalid colour gives its error
            // whatever the group looks like, and a malformed group is never an error.
            string colourString = ParseHighlightCode(colours);
            // Stays '' when the third argument is missing or not in the 'G|name' form: 'G|combat'
            // gives 'combat', while 'Gcombat' gives ''.
            string groupName = "";
            // A group is accepted only in the form "G|name". "G|" alone, being two characters,
            // gives an empty group, and any other form is ignored.
            if (group.Length > 2 && group[0] == 'G' && group[1] == '|')
                groupName = group.Substring(2);
            // A null colourString means ParseHighlightCode rejected the specification and has
            // already shown an error.
            if (colourString != null)
            {
                // The stored payload is the normalised colour list, not the raw text the user
                // typed.
                AddItem(new HighItem(this), text, colourString, groupName);

                // The message echoes the colours as typed, so '{red , 33}' is shown with its
                // original spacing even though 'red, 33' is what gets stored.
                interpreter.OptionalDisplay("#Ok. {" + text + "} is now highlighted {" + colours + "}\r\n");
            }
        }

        /// <summary>
        /// Returns the codes rejoined with ", ", keeping the user's own spelling or numbers.
        /// "red , 33" gives "red, 33". An unknown code lists the valid values and gives null; more
        /// than three comma-separated parts gives null.
        /// </summary>
        private string ParseHighlightCode(string input)
        {
            // No other delimiter is recognised, so 'red blue' is a single part that matches no
            // name and is rejected.
            string[] codes = input.Split(',');
            string output = "", code;

            // Split always returns at least one element, so in practice only the upper limit of
            // three applies.
            if (codes.Length < 1 || codes.Length > 3)
            {
                interpreter.DisplayError("#Highlight must contain 1 2 or 3 codes, separated by commas\r\n");
                return null;
            }

            try
            {
                // Each part must resolve on its own, so an empty part, from '' or from
                // 'red,,bold', fails FindByIndexOrName and brings up the list of valid values.
                foreach (string part in codes)
                {
                    code = part.Trim();
                    // The exception only carries control to the shared handler below.
                    // FindByIndexOrName never throws, so this throw is the only source of
                    // FormatException here.
                    if (colourTable.FindByIndexOrName(code) == null)
                        throw new System.FormatException();
                    // Nothing checks that the parts have different types, so 'red, blue' is
                    // accepted and stored, and ColourSelections later keeps only blue for the
                    // foreground.
                    if (output == "")
                        output += code;
                    else
                        output += ", " + code;
                }
            }
            catch (System.FormatException)
            {
                // One bad part rejects the whole list, and the parts already accepted are
                // discarded along with output.
                colourTable.ListValidValues(interpreter);
                return null;
            }

            return output;
        }

        /// <summary>
        /// Builds one escape sequence per recognised code, in the order given. "red, b blue" gives
        /// ESC[31m followed by ESC[44m. Unknown codes add nothing, and more than three parts give
        /// "".
        /// </summary>
        public string ConvertHighlightCode(string input)
        {
            // Uses the same split and limit of three as ParseHighlightCode, so any list that
            // passed validation is converted in full.
            string[] codes = input.Split(',');
            string output = "";
            ColourCode code;

            // Four or more parts give '' without any message, whereas ParseHighlightCode reports
            // the error.
            if (codes.Length < 1 || codes.Length > 3)
                return "";

            foreach (string part in codes)
            {
                code = colourTable.FindByIndexOrName(part.Trim());
                // No reset sequence is added before or after, so the codes combine with whatever
                // attributes are already in effect. '2, 18, 33' gives ESC[31m, then ESC[41m, then
                // ESC[1m.
                if (code != null)
                    output += (char)27 + "[" + code.escape + "m";
            }

            // With two codes of the same type both sequences are sent, and the later one takes
            // effect on the terminal, so 'red, blue' ends up blue, just as ColourSelections keeps
            // blue.
            return output;
        }

        #endregion

        #region Applying highlights

        /// <summary>
        /// Every item is applied in list order to the same string, which is passed by reference, so
        /// a later item can recolour text an earlier one already coloured.
        /// </summary>
        public EncodedString Apply(EncodedString input, ColourState lineStart)
        {
            // With an empty list the input comes back unchanged; lineStart is passed unchanged to
            // every item.
            foreach (HighItem highlight in scriptList)
            {
                // The cast in foreach assumes every entry in scriptList is a HighItem. NewItem and
                // AddHighlight only ever create HighItem.
                highlight.Apply(ref input, lineStart);
            }
            return input;
        }
        #endregion

        #region Property dialog
        /// <summary>
        /// Item fields are changed only when the dialog returns OK. Cancel leaves the item
        /// untouched and returns false.
        /// </summary>
        public override bool PropertyDialog(AbstractScriptItem item)
        {
            // item must be a HighItem, otherwise this cast throws InvalidCastException before the
            // dialog opens.
            HighItemDialog dialog = new HighItemDialog((HighItem)item);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The three fields are copied from the dialog's public results, and none of them
                // is validated here.
                item.Trigger = dialog.trigger;
                item.Payload = dialog.payload;
                item.Group = dialog.group;
                // Groups are rebuilt because the dialog may have changed the item's group. The
                // list-changed notice comes after the rebuild, so listeners see the new groups.
                RebuildGroups();
                interpreter.OnListChanged();
                return true;
            }
            else
                return false;
        }

        public override AbstractScriptItem NewItem()
        {
            return new HighItem(this);
        }

        /// <summary>
        /// ColourSelections on this payload gives foreground 14, with background and style both 0.
        /// </summary>
        public override string DefaultPayload()
        {
            // Payload given to new items. It must be a name that exists in the colour table.
            return "red";
        }
        #endregion

        /// <summary>
        /// Exact, case-sensitive match. Returns -1 when the key is absent.
        /// </summary>
        int IndexOf(string key, string[] table)
        {
            // Linear scan, with at most 273 comparisons for foreColours.
            for (int i = 0; i < table.Length; i++)
                if (key == table[i])
                    return i;
            return -1;
        }

        /// <summary>
        /// Splits a stored payload into selector indices; 0 means "not set". The codes do not need
        /// to follow any order. If two codes have the same type the later one wins, so "red, blue"
        /// sets foreground to blue. Unknown codes leave their slot at 0. Returns false only for
        /// null or more than three parts.
        /// </summary>
        public bool ColourSelections(string colourString, out int foreground, out int background, out int style)
        {
            ColourCode code;
            // All three are set before any return, as out parameters must be, and 0 is the 'not
            // set' index.
            foreground = background = style = 0;

            // A null payload returns false with all three at 0, before Split would be called on
            // it.
            if (colourString == null)
                return false;

            string[] codes = colourString.Split(',');
            // Checked before any part is looked up, so four parts give false with nothing set,
            // even if the first three are valid.
            if (codes.Length < 1 || codes.Length > 3)
                return false;

            // 'b xterm042, italic' splits into two parts and gives background 51 and style 4, with
            // foreground left at 0.
            foreach (string part in codes)
            {
                // The part is not trimmed here because FindByIndexOrName trims it, so payloads
                // written as "red, bold" with spaces still resolve.
                code = colourTable.FindByIndexOrName(part);

                // A number resolves the same way as a name, so '33' and 'bold' both give style
                // index 2.
                if (code != null)
                    if (code.type == (int)ColourCodes.CodeType.FORE)
                        foreground = IndexOf(code.name, foreColours);
                    else if (code.type == (int)ColourCodes.CodeType.BACK)
                        background = IndexOf(code.name, backColours);
                    else if (code.type == (int)ColourCodes.CodeType.STYLE)
                        style = IndexOf(code.name, styles);
            }

            // true does not mean every part was recognised: a payload of 'nonsense' returns true
            // with all three at 0.
            return true;
        }

        /// <summary>
        /// Inverse of ColourSelections. Each selector at index 0 is skipped, and the leading ", "
        /// is stripped, so selecting red, none and bold gives "red, bold" and all zeros give "".
        /// </summary>
        public string PayloadFromSelections(int foreground, int background, int style)
        {
            string result = "";

            // Each index must be 0 or a valid position in its array. A value of -1, which
            // XtermNumberToIndex can return, is not 0 and makes the array access throw
            // IndexOutOfRangeException.
            if (foreground != 0)
                result += ", " + foreColours[foreground];

            if (background != 0)
                result += ", " + backColours[background];

            if (style != 0)
                result += ", " + styles[style];

            // Strips the ', ' in front of the first name added, so (16, 19, 0) gives 'xterm000, b
            // xterm010'.
            if (result != "")
                result = result.Substring(2);

            // The result holds names only, even when the payload it came from used numbers, so '2,
            // 33' goes through ColourSelections and back as 'red, bold'.
            return result;
        }

        /// <summary>
        /// Maps a name to a palette number using the sel ranges from SetupCodes. "white" (sel 16)
        /// gives 15, "b grey" (sel 24) gives 7, "xterm196" (sel 1196) gives 196 and "b xterm042"
        /// (sel 2042) gives 42. Styles (sel 33–38) and unknown names give -1.
        /// </summary>
        public int StringToXtermNumber(string colour)	// given a string returns an xterm colour number from 0 to 255
        {
            // Only FindByName is used, so the text must be an exact name: a number such as '2', or
            // ' red' with a leading space, gives -1.
            ColourCode code = colourTable.FindByName(colour);
            if (code == null)
                return -1;
            // Basic foreground sel 1–16 maps to 0–15. "red" (sel 2) gives 1.
            if (code.sel < 17)
                return code.sel - 1; // foreground
            // Reached only for sel 17 and above, so this covers basic backgrounds 17–24, mapped to
            // 0–7.
            if (code.sel < 25)
                return code.sel - 17; // background
            // 'xterm001' (sel 1001) gives 1, the same number as 'red', although
            // ConvertHighlightCode sends different escapes for the two.
            if (code.sel >= 1000 && code.sel < 2000)
                return code.sel - 1000;
            // The upper bound of 3000 is above the last background sel, 2255, so every background
            // xterm entry is caught here.
            if (code.sel >= 2000 && code.sel < 3000)
                return code.sel - 2000;
            return -1;
        }

        /// <summary>
        /// Maps an xterm number to a combo-box index by adding the range base and looking up that
        /// sel. number 196 with fore true gives sel 1196, which is "xterm196", and then that name's
        /// position in foreColours. Numbers outside 0–255 find no entry and give -1.
        /// </summary>
        public int XtermNumberToIndex(int number, bool fore) // given an xterm number returns its combo-box index, "fore" selects foreground or background
        {
            // Always maps to an xterm entry, never a basic one. The number 1 gives the index of
            // 'xterm001' (17), not of 'red', even though StringToXtermNumber('red') is 1.
            if (fore)
                number += 1000;
            else
                number += 2000;
            ColourCode code = colourTable.FindByIndex(number);
            if (code == null)
                return -1;
            // The name's position in the chosen array, which by the zero-padded ordering is number
            // + 16 for foreground and number + 9 for background; XtermNumberToIndex(42, false)
            // gives 51.
            return IndexOf(code.name, (fore) ? foreColours : backColours);
        }
    }

}
