/*
 * Maps an RGB triple to the name of the nearest entry in a built-in table of named colours. The
 * constructor fills one list with ColourCode entries through Add, in a fixed order. Match then
 * scans that list and compares each entry with the query by squared RGB distance. It returns the
 * first entry with the smallest distance, marked as exact or followed by that distance, so the
 * order of the table settles ties between equal triples. Add stays public, so callers can add
 * entries later and Match will search them too.
 */
namespace ScriptEngine
{
    using System.Collections;

    /// <summary>
    /// Holds the colour table and answers nearest-name queries. All state is the single list that
    /// the constructor fills and Add appends to.
    /// </summary>
    public class ColourName
    {
        /// <summary>
        /// Non-generic list whose elements are all ColourCode instances, because Add is the only
        /// code that writes to it. The typed foreach in Match casts each element back to
        /// ColourCode. The constructor creates the list before its first Add, so it is never null
        /// when Add or Match runs.
        /// </summary>
        ArrayList colourList;
        #region ColourCodeDataset 
        /// <summary>
        /// Appends one named triple to the end of the list. It does not look for duplicate names or
        /// values. An appended entry beats an earlier one in Match only if it is strictly closer to
        /// the query, so re-adding an existing triple under a new name has no effect on results.
        /// </summary>
        public void Add(string name, int r, int g, int b)

        {

            // The channel values are stored as given, with no clamping to 0..255. Distance squares
            // the differences, so the table relies on callers passing byte-range values.
            colourList.Add(new ColourCode(name, r, g, b));

        }

        #endregion
        #region Match
        /// <summary>
        /// Linear search over the whole list that keeps the closest entry seen so far. For example,
        /// Match(1, 1, 1) measures black at 3 and grey0 also at 3, which does not replace black. It
        /// measures grey1 at 12 and nothing closer later, so it returns "black   (3)". Each call
        /// costs one pass over the few hundred entries, with no index or cache.
        /// </summary>
        public string Match(int r, int g, int b)

        {

            // Starts above any reachable distance, so the first entry is always taken as the
            // nearest. With channels in 0..255 the largest possible value is 3 * 255 * 255 =
            // 195075.
            int dist = int.MaxValue;

            // Wraps the query so it can use the same Distance method as the table entries. Its
            // empty name is never read.
            ColourCode query = new ColourCode("", r, g, b);

            // Stays null only until the first entry is checked. The constructor always adds
            // entries, so the list is never empty when Match runs and nearest is set before the
            // return below.
            ColourCode nearest = null;

            // Entries are visited in insertion order, which is the order of the Add calls in the
            // constructor followed by any later Add calls.
            foreach (ColourCode entry in colourList)

            {

                // The comparison is strict, so when two entries are equally close the earlier one
                // is kept. This is why duplicate triples later in the table, such as grey0 after
                // black, are never returned.
                if (query.Distance(entry) < dist)

                {

                    // Distance is computed a second time here rather than stored from the test
                    // above. It is cheap and gives the same value.
                    dist = query.Distance(entry);

                    nearest = entry;

                }

                // A distance of zero cannot be beaten, so the scan stops at the first exact match.
                // At that point entry is the one that was just stored in nearest.
                if (dist == 0)

                    return entry.name + "  (Exact)";

            }

            // Reached only when no entry matched exactly. The number shown is the squared
            // distance, not its square root. For example, Match(254, 0, 0) finds red at (255-254)²
            // = 1 and returns "red   (1)". The exact and non-exact results use different spacing
            // before the parenthesis.
            return nearest.name + "   (" + dist + ")";

        }

        #endregion

        /// <summary>
        /// One named colour with its three channel values. It is also used as a nameless query
        /// object inside Match.
        /// </summary>
        public class ColourCode

        {

            /// <summary>
            /// Public because Match reads it directly to build the returned text. The channel
            /// fields below are private, so nothing outside this class reads them.
            /// </summary>
            public string name;

            /// <summary>
            /// These fields are private, but Distance can read them from the other instance because
            /// C# access is checked per class, not per object.
            /// </summary>
            int red;

            int green;

            int blue;

            /// <summary>
            /// Stores the values unchanged. Nothing changes them afterwards, so an entry keeps the
            /// same triple for its whole life.
            /// </summary>
            public ColourCode(string name, int r, int g, int b)

            {

                this.name = name;

                red = r;

                green = g;

                blue = b;

            }

            /// <summary>
            /// Squared Euclidean distance in RGB space, with no square root and equal weight for
            /// each channel. It is symmetric, so query.Distance(entry) equals
            /// entry.Distance(query). It is zero only when all three channels are equal. For
            /// example, red (255,0,0) against red2 (238,0,0) gives 17² = 289, and against red3
            /// (205,0,0) gives 50² = 2500.
            /// </summary>
            public int Distance(ColourCode other)

            {

                // The sum is done in int. For byte-range inputs the result stays far below
                // int.MaxValue, so the ordering of distances holds.
                return (((other.red - red) * (other.red - red)) + ((other.blue - blue) * (other.blue - blue)) + ((other.green - green) * (other.green - green)));
            }

        }

        #region Constructor

        /// <summary>
        /// Builds the whole table in memory with one Add per entry. The call order matters because
        /// Match keeps the earlier of two equally close entries, so moving a line can change which
        /// name an input returns.
        /// </summary>
        public ColourName()

        {

            // Must be created before the first Add below, because Add writes to this list.
            colourList = new ArrayList();
			
			// use of a DataSet was just way too slow (3-6 seconds startup) so hardcoded it
			
			Add("black",    0, 0, 0  );
			// This entry is (190,190,190). It falls between grey74 (189) and grey75 (191), so
			// Match(190,190,190) returns it as exact.
			Add("grey",   190, 190, 190  );
			// This entry has the same triple as grey41, which comes later. Because of the strict
			// comparison in Match, this name is returned for (105,105,105) and grey41 never is.
			Add("DimGrey",   105, 105, 105  );
			Add("LightGray",  211, 211, 211  );
			Add("LightSlateGrey",  119, 136, 153  );
			Add("SlateGray",  112, 128, 144  );
			Add("SlateGray1",  198, 226, 255  );
			Add("SlateGray2",  185, 211, 238  );
			Add("SlateGray3",  159, 182, 205  );
			Add("SlateGray4",  108, 123, 139  );
			// Same triple as SlateGray just above, so Match always reports SlateGray for this
			// value.
			Add("SlateGrey",  112, 128, 144  );
			// Same triple as black above, so an all-zero query returns "black  (Exact)" and grey0
			// is never returned.
			Add("grey0",  0, 0, 0  );
			Add("grey1",  3, 3, 3  );
			Add("grey2",  5, 5, 5  );
			Add("grey3",  8, 8, 8  );
			Add("grey4",  10, 10, 10  );
			Add("grey5",  13, 13, 13  );
			Add("grey6",  15, 15, 15  );
			Add("grey7",  18, 18, 18  );
			Add("grey8",  20, 20, 20  );
			Add("grey9",  23, 23, 23  );
			Add("grey10",  26, 26, 26  );
			Add("grey11",  28, 28, 28  );
			Add("grey12",  31, 31, 31  );
			Add("grey13",  33, 33, 33  );
			Add("grey14",  36, 36, 36  );
			Add("grey15",  38, 38, 38  );
			Add("grey16",  41, 41, 41  );
			Add("grey17",  43, 43, 43  );
			Add("grey18",  46, 46, 46  );
			Add("grey19",  48, 48, 48  );
			Add("grey20",  51, 51, 51  );
			Add("grey21",  54, 54, 54  );
			Add("grey22",  56, 56, 56  );
			Add("grey23",  59, 59, 59  );
			Add("grey24",  61, 61, 61  );
			Add("grey25",  64, 64, 64  );
			Add("grey26",  66, 66, 66  );
			Add("grey27",  69, 69, 69  );
			Add("grey28",  71, 71, 71  );
			Add("grey29",  74, 74, 74  );
			Add("grey30",  77, 77, 77  );
			Add("grey31",  79, 79, 79  );
			Add("grey32",  82, 82, 82  );
			Add("grey33",  84, 84, 84  );
			Add("grey34",  87, 87, 87  );
			Add("grey35",  89, 89, 89  );
			Add("grey36",  92, 92, 92  );
			Add("grey37",  94, 94, 94  );
			Add("grey38",  97, 97, 97  );
			Add("grey39",  99, 99, 99  );
			Add("grey40",  102, 102, 102  );
			Add("grey41",  105, 105, 105  );
			Add("grey42",  107, 107, 107  );
			Add("grey43",  110, 110, 110  );
			Add("grey44",  112, 112, 112  );
			Add("grey45",  115, 115, 115  );
			Add("grey46",  117, 117, 117  );
			Add("grey47",  120, 120, 120  );
			Add("grey48",  122, 122, 122  );
			Add("grey49",  125, 125, 125  );
			// The numbered greys step by 2 or 3 per level. For example, Match(128,128,128) finds
			// grey50 (127) at distance 3 and grey51 (130) at distance 12, and returns "grey50
			// (3)".
			Add("grey50",  127, 127, 127  );
			Add("grey51",  130, 130, 130  );
			Add("grey52",  133, 133, 133  );
			Add("grey53",  135, 135, 135  );
			Add("grey54",  138, 138, 138  );
			Add("grey55",  140, 140, 140  );
			Add("grey56",  143, 143, 143  );
			Add("grey57",  145, 145, 145  );
			Add("grey58",  148, 148, 148  );
			Add("grey59",  150, 150, 150  );
			Add("grey60",  153, 153, 153  );
			Add("grey61",  156, 156, 156  );
			Add("grey62",  158, 158, 158  );
			Add("grey63",  161, 161, 161  );
			Add("grey64",  163, 163, 163  );
			Add("grey65",  166, 166, 166  );
			Add("grey66",  168, 168, 168  );
			Add("grey67",  171, 171, 171  );
			Add("grey68",  173, 173, 173  );
			Add("grey69",  176, 176, 176  );
			Add("grey70",  179, 179, 179  );
			Add("grey71",  181, 181, 181  );
			Add("grey72",  184, 184, 184  );
			Add("grey73",  186, 186, 186  );
			Add("grey74",  189, 189, 189  );
			Add("grey75",  191, 191, 191  );
			Add("grey76",  194, 194, 194  );
			Add("grey77",  196, 196, 196  );
			Add("grey78",  199, 199, 199  );
			Add("grey79",  201, 201, 201  );
			Add("grey80",  204, 204, 204  );
			Add("grey81",  207, 207, 207  );
			Add("grey82",  209, 209, 209  );
			Add("grey83",  212, 212, 212  );
			Add("grey84",  214, 214, 214  );
			Add("grey85",  217, 217, 217  );
			Add("grey86",  219, 219, 219  );
			Add("grey87",  222, 222, 222  );
			Add("grey88",  224, 224, 224  );
			Add("grey89",  227, 227, 227  );
			Add("grey90",  229, 229, 229  );
			Add("grey91",  232, 232, 232  );
			Add("grey92",  235, 235, 235  );
			Add("grey93",  237, 237, 237  );
			Add("grey94",  240, 240, 240  );
			Add("grey95",  242, 242, 242  );
			Add("grey96",  245, 245, 245  );
			Add("grey97",  247, 247, 247  );
			Add("grey98",  250, 250, 250  );
			Add("grey99",  252, 252, 252  );
			// This (255,255,255) entry comes before white near the end of the table. An all-255
			// query therefore returns "grey100  (Exact)".
			Add("grey100",  255, 255, 255  );
			Add("AliceBlue",  240, 248, 255  );
			Add("BlueViolet",  138, 43, 226  );
			Add("CadetBlue",  95, 158, 160  );
			Add("CadetBlue1",  152, 245, 255  );
			Add("CadetBlue2",  142, 229, 238  );
			Add("CadetBlue3",  122, 197, 205  );
			Add("CadetBlue4",  83, 134, 139  );
			Add("CornflowerBlue",  100, 149, 237  );
			Add("DarkSlateBlue",  72, 61, 139  );
			Add("DarkTurquoise",  0, 206, 209  );
			Add("DeepSkyBlue",  0, 191, 255  );
			// Many numbered variants, such as this one, repeat the triple of the unnumbered name
			// before them. Only the earlier name is ever returned for that value.
			Add("DeepSkyBlue1",  0, 191, 255  );
			Add("DeepSkyBlue2",  0, 178, 238  );
			Add("DeepSkyBlue3",  0, 154, 205  );
			Add("DeepSkyBlue4",  0, 104, 139  );
			Add("DodgerBlue",  30, 144, 255  );
			Add("DodgerBlue1",  30, 144, 255  );
			Add("DodgerBlue2",  28, 134, 238  );
			Add("DodgerBlue3",  24, 116, 205  );
			Add("DodgerBlue4",  16, 78, 139  );
			Add("LightBlue",  173, 216, 230  );
			Add("LightBlue1",  191, 239, 255  );
			Add("LightBlue2",  178, 223, 238  );
			Add("LightBlue3",  154, 192, 205  );
			Add("LightBlue4",  104, 131, 139  );
			Add("LightCyan",  224, 255, 255  );
			Add("LightCyan1",  224, 255, 255  );
			Add("LightCyan2",  209, 238, 238  );
			Add("LightCyan3",  180, 205, 205  );
			Add("LightCyan4",  122, 139, 139  );
			Add("LightSkyBlue",  135, 206, 250  );
			Add("LightSkyBlue1",  176, 226, 255  );
			Add("LightSkyBlue2",  164, 211, 238  );
			Add("LightSkyBlue3",  141, 182, 205  );
			Add("LightSkyBlue4",  96, 123, 139  );
			Add("LightSlateBlue",  132, 112, 255  );
			Add("LightSteelBlue",  176, 196, 222  );
			Add("LightSteelBlue1",  202, 225, 255  );
			Add("LightSteelBlue2",  188, 210, 238  );
			Add("LightSteelBlue3",  162, 181, 205  );
			Add("LightSteelBlue4",  110, 123, 139  );
			Add("MediumAquamarine",  102, 205, 170  );
			Add("MediumBlue",  0, 0, 205  );
			Add("MediumSlateBlue",  123, 104, 238  );
			Add("MediumTurquoise",  72, 209, 204  );
			Add("MidnightBlue",  25, 25, 112  );
			Add("NavyBlue",  0, 0, 128  );
			Add("PaleTurquoise",  175, 238, 238  );
			Add("PaleTurquoise1",  187, 255, 255  );
			Add("PaleTurquoise2",  174, 238, 238  );
			Add("PaleTurquoise3",  150, 205, 205  );
			Add("PaleTurquoise4",  102, 139, 139  );
			Add("PowderBlue",  176, 224, 230  );
			Add("RoyalBlue",  65, 105, 225  );
			Add("RoyalBlue1",  72, 118, 255  );
			Add("RoyalBlue2",  67, 110, 238  );
			Add("RoyalBlue3",  58, 95, 205  );
			Add("RoyalBlue4",  39, 64, 139  );
			// Appended last in its group. Its triple differs from the other RoyalBlue entries, so
			// it can be an exact match in its own right.
			Add("RoyalBlue5",  0, 34, 102  );
			Add("SkyBlue",  135, 206, 235  );
			Add("SkyBlue1",  135, 206, 255  );
			Add("SkyBlue2",  126, 192, 238  );
			Add("SkyBlue3",  108, 166, 205  );
			Add("SkyBlue4",  74, 112, 139  );
			Add("SlateBlue",  106, 90, 205  );
			Add("SlateBlue1",  131, 111, 255  );
			Add("SlateBlue2",  122, 103, 238  );
			Add("SlateBlue3",  105, 89, 205  );
			Add("SlateBlue4",  71, 60, 139  );
			Add("SteelBlue",  70, 130, 180  );
			Add("SteelBlue1",  99, 184, 255  );
			Add("SteelBlue2",  92, 172, 238  );
			Add("SteelBlue3",  79, 148, 205  );
			Add("SteelBlue4",  54, 100, 139  );
			Add("aquamarine",  127, 255, 212  );
			Add("aquamarine1",  127, 255, 212  );
			Add("aquamarine2",  118, 238, 198  );
			// Same triple as MediumAquamarine, which is added earlier, so that name wins for
			// (102,205,170).
			Add("aquamarine3",  102, 205, 170  );
			Add("aquamarine4",  69, 139, 116  );
			Add("azure",  240, 255, 255  );
			Add("azure1",  240, 255, 255  );
			Add("azure2",  224, 238, 238  );
			Add("azure3",  193, 205, 205  );
			Add("azure4",  131, 139, 139  );
			Add("blue",  0, 0, 255  );
			Add("blue1",  0, 0, 255  );
			Add("blue2",  0, 0, 238  );
			// Same triple as MediumBlue, which comes earlier, so Match returns MediumBlue for
			// (0,0,205).
			Add("blue3",  0, 0, 205  );
			Add("blue4",  0, 0, 139  );
			Add("cyan",  0, 255, 255  );
			Add("cyan1",  0, 255, 255  );
			Add("cyan2",  0, 238, 238  );
			Add("cyan3",  0, 205, 205  );
			Add("cyan4",  0, 139, 139  );
			// Same triple as NavyBlue above, so this name is never returned by Match.
			Add("navy",  0, 0, 128  );
			Add("turquoise",  64, 224, 208  );
			Add("turquoise1",  0, 245, 255  );
			Add("turquoise2",  0, 229, 238  );
			Add("turquoise3",  0, 197, 205  );
			Add("turquoise4",  0, 134, 139  );
			Add("DarkSlateGray",  47, 79, 79  );
			Add("DarkSlateGray1",  151, 255, 255  );
			Add("DarkSlateGray2",  141, 238, 238  );
			Add("DarkSlateGray3",  121, 205, 205  );
			Add("DarkSlateGray4",  82, 139, 139  );
			Add("RosyBrown",  188, 143, 143  );
			Add("RosyBrown1",  255, 193, 193  );
			Add("RosyBrown2",  238, 180, 180  );
			Add("RosyBrown3",  205, 155, 155  );
			Add("RosyBrown4",  139, 105, 105  );
			Add("SaddleBrown",  139, 69, 19  );
			Add("SandyBrown",  244, 164, 96  );
			Add("beige",  245, 245, 220  );
			Add("brown",  165, 42, 42  );
			Add("brown1",  255, 64, 64  );
			Add("brown2",  238, 59, 59  );
			Add("brown3",  205, 51, 51  );
			Add("brown4",  139, 35, 35  );
			Add("burlywood",  222, 184, 135  );
			Add("burlywood1",  255, 211, 155  );
			Add("burlywood2",  238, 197, 145  );
			Add("burlywood3",  205, 170, 125  );
			Add("burlywood4",  139, 115, 85  );
			Add("chocolate",  210, 105, 30  );
			Add("chocolate1",  255, 127, 36  );
			Add("chocolate2",  238, 118, 33  );
			Add("chocolate3",  205, 102, 29  );
			// Same triple as SaddleBrown, which comes earlier and is the one reported.
			Add("chocolate4",  139, 69, 19  );
			Add("peru",  205, 133, 63  );
			Add("tan",  210, 180, 140  );
			Add("tan1",  255, 165, 79  );
			Add("tan2",  238, 154, 73  );
			// Same triple as peru just above, so peru is reported for (205,133,63).
			Add("tan3",  205, 133, 63  );
			Add("tan4",  139, 90, 43  );
			Add("DarkGreen",  0, 100, 0  );
			Add("DarkKhaki",  189, 183, 107  );
			Add("DarkOliveGreen",  85, 107, 47  );
			Add("DarkOliveGreen1",  202, 255, 112  );
			Add("DarkOliveGreen2",  188, 238, 104  );
			Add("DarkOliveGreen3",  162, 205, 90  );
			Add("DarkOliveGreen4",  110, 139, 61  );
			Add("DarkSeaGreen",  143, 188, 143  );
			Add("DarkSeaGreen1",  193, 255, 193  );
			Add("DarkSeaGreen2",  180, 238, 180  );
			Add("DarkSeaGreen3",  155, 205, 155  );
			Add("DarkSeaGreen4",  105, 139, 105  );
			Add("ForestGreen",  34, 139, 34  );
			Add("GreenYellow",  173, 255, 47  );
			Add("LawnGreen",  124, 252, 0  );
			Add("LightSeaGreen",  32, 178, 170  );
			Add("LimeGreen",  50, 205, 50  );
			Add("MediumSeaGreen",  60, 179, 113  );
			Add("MediumSpringGreen",  0, 250, 154  );
			Add("MintCream",  245, 255, 250  );
			Add("OliveDrab",  107, 142, 35  );
			Add("OliveDrab1",  192, 255, 62  );
			Add("OliveDrab2",  179, 238, 58  );
			Add("OliveDrab3",  154, 205, 50  );
			Add("OliveDrab4",  105, 139, 34  );
			Add("PaleGreen",  152, 251, 152  );
			Add("PaleGreen1",  154, 255, 154  );
			Add("PaleGreen2",  144, 238, 144  );
			Add("PaleGreen3",  124, 205, 124  );
			Add("PaleGreen4",  84, 139, 84  );
			Add("SeaGreen",  46, 139, 87  );
			Add("SeaGreen1",  84, 255, 159  );
			Add("SeaGreen2",  78, 238, 148  );
			Add("SeaGreen3",  67, 205, 128  );
			// Same triple as SeaGreen at the head of its group, which wins the tie.
			Add("SeaGreen4",  46, 139, 87  );
			Add("SpringGreen",  0, 255, 127  );
			Add("SpringGreen1",  0, 255, 127  );
			Add("SpringGreen2",  0, 238, 118  );
			Add("SpringGreen3",  0, 205, 102  );
			Add("SpringGreen4",  0, 139, 69  );
			// Same triple as OliveDrab3 above, so this name is never returned by Match.
			Add("YellowGreen",  154, 205, 50  );
			Add("chartreuse",  127, 255, 0  );
			Add("chartreuse1",  127, 255, 0  );
			Add("chartreuse2",  118, 238, 0  );
			Add("chartreuse3",  102, 205, 0  );
			Add("chartreuse4",  69, 139, 0  );
			Add("green",  0, 255, 0  );
			Add("green1",  0, 255, 0  );
			Add("green2",  0, 238, 0  );
			Add("green3",  0, 205, 0  );
			Add("green4",  0, 139, 0  );
			Add("khaki",  240, 230, 140  );
			Add("khaki1",  255, 246, 143  );
			Add("khaki2",  238, 230, 133  );
			Add("khaki3",  205, 198, 115  );
			Add("khaki4",  139, 134, 78  );
			Add("DarkOrange",  255, 140, 0  );
			Add("DarkOrange1",  255, 127, 0  );
			Add("DarkOrange2",  238, 118, 0  );
			Add("DarkOrange3",  205, 102, 0  );
			Add("DarkOrange4",  139, 69, 0  );
			Add("DarkSalmon",  233, 150, 122  );
			Add("LightCoral",  240, 128, 128  );
			Add("LightSalmon",  255, 160, 122  );
			Add("LightSalmon1",  255, 160, 122  );
			Add("LightSalmon2",  238, 149, 114  );
			Add("LightSalmon3",  205, 129, 98  );
			Add("LightSalmon4",  139, 87, 66  );
			Add("PeachPuff",  255, 218, 185  );
			Add("PeachPuff1",  255, 218, 185  );
			Add("PeachPuff2",  238, 203, 173  );
			Add("PeachPuff3",  205, 175, 149  );
			Add("PeachPuff4",  139, 119, 101  );
			Add("bisque",  255, 228, 196  );
			Add("bisque1",  255, 228, 196  );
			Add("bisque2",  238, 213, 183  );
			Add("bisque3",  205, 183, 158  );
			Add("bisque4",  139, 125, 107  );
			Add("coral",  255, 127, 80  );
			Add("coral1",  255, 114, 86  );
			Add("coral2",  238, 106, 80  );
			Add("coral3",  205, 91, 69  );
			Add("coral4",  139, 62, 47  );
			Add("honeydew",  240, 255, 240  );
			Add("honeydew1",  240, 255, 240  );
			Add("honeydew2",  224, 238, 224  );
			Add("honeydew3",  193, 205, 193  );
			Add("honeydew4",  131, 139, 131  );
			Add("orange",  255, 165, 0  );
			Add("orange1",  255, 165, 0  );
			Add("orange2",  238, 154, 0  );
			Add("orange3",  205, 133, 0  );
			Add("orange4",  139, 90, 0  );
			Add("salmon",  250, 128, 114  );
			Add("salmon1",  255, 140, 105  );
			Add("salmon2",  238, 130, 98  );
			Add("salmon3",  205, 112, 84  );
			Add("salmon4",  139, 76, 57  );
			Add("sienna",  160, 82, 45  );
			Add("sienna1",  255, 130, 71  );
			Add("sienna2",  238, 121, 66  );
			Add("sienna3",  205, 104, 57  );
			Add("sienna4",  139, 71, 38  );
			Add("DeepPink",  255, 20, 147  );
			Add("DeepPink1",  255, 20, 147  );
			Add("DeepPink2",  238, 18, 137  );
			Add("DeepPink3",  205, 16, 118  );
			Add("DeepPink4",  139, 10, 80  );
			Add("HotPink",  255, 105, 180  );
			Add("HotPink1",  255, 110, 180  );
			Add("HotPink2",  238, 106, 167  );
			Add("HotPink3",  205, 96, 144  );
			Add("HotPink4",  139, 58, 98  );
			Add("IndianRed",  205, 92, 92  );
			Add("IndianRed1",  255, 106, 106  );
			Add("IndianRed2",  238, 99, 99  );
			Add("IndianRed3",  205, 85, 85  );
			Add("IndianRed4",  139, 58, 58  );
			Add("LightPink",  255, 182, 193  );
			Add("LightPink1",  255, 174, 185  );
			Add("LightPink2",  238, 162, 173  );
			Add("LightPink3",  205, 140, 149  );
			Add("LightPink4",  139, 95, 101  );
			Add("MediumVioletRed",  199, 21, 133  );
			Add("MistyRose",  255, 228, 225  );
			Add("MistyRose1",  255, 228, 225  );
			Add("MistyRose2",  238, 213, 210  );
			Add("MistyRose3",  205, 183, 181  );
			Add("MistyRose4",  139, 125, 123  );
			Add("OrangeRed",  255, 69, 0  );
			Add("OrangeRed1",  255, 69, 0  );
			Add("OrangeRed2",  238, 64, 0  );
			Add("OrangeRed3",  205, 55, 0  );
			Add("OrangeRed4",  139, 37, 0  );
			Add("PaleVioletRed",  219, 112, 147  );
			Add("PaleVioletRed1",  255, 130, 171  );
			Add("PaleVioletRed2",  238, 121, 159  );
			Add("PaleVioletRed3",  205, 104, 137  );
			Add("PaleVioletRed4",  139, 71, 93  );
			Add("VioletRed",  208, 32, 144  );
			Add("VioletRed1",  255, 62, 150  );
			Add("VioletRed2",  238, 58, 140  );
			Add("VioletRed3",  205, 50, 120  );
			Add("VioletRed4",  139, 34, 82  );
			Add("firebrick",  178, 34, 34  );
			Add("firebrick1",  255, 48, 48  );
			Add("firebrick2",  238, 44, 44  );
			Add("firebrick3",  205, 38, 38  );
			Add("firebrick4",  139, 26, 26  );
			Add("pink",  255, 192, 203  );
			Add("pink1",  255, 181, 197  );
			Add("pink2",  238, 169, 184  );
			Add("pink3",  205, 145, 158  );
			Add("pink4",  139, 99, 108  );
			Add("red",  255, 0, 0  );
			Add("red1",  255, 0, 0  );
			Add("red2",  238, 0, 0  );
			Add("red3",  205, 0, 0  );
			Add("red4",  139, 0, 0  );
			Add("tomato",  255, 99, 71  );
			Add("tomato1",  255, 99, 71  );
			Add("tomato2",  238, 92, 66  );
			Add("tomato3",  205, 79, 57  );
			Add("tomato4",  139, 54, 38  );
			Add("DarkOrchid",  153, 50, 204  );
			Add("DarkOrchid1",  191, 62, 255  );
			Add("DarkOrchid2",  178, 58, 238  );
			Add("DarkOrchid3",  154, 50, 205  );
			Add("DarkOrchid4",  104, 34, 139  );
			Add("DarkViolet",  148, 0, 211  );
			Add("LavenderBlush",  255, 240, 245  );
			Add("LavenderBlush1",  255, 240, 245  );
			Add("LavenderBlush2",  238, 224, 229  );
			Add("LavenderBlush3",  205, 193, 197  );
			Add("LavenderBlush4",  139, 131, 134  );
			Add("MediumOrchid",  186, 85, 211  );
			Add("MediumOrchid1",  224, 102, 255  );
			Add("MediumOrchid2",  209, 95, 238  );
			Add("MediumOrchid3",  180, 82, 205  );
			Add("MediumOrchid4",  122, 55, 139  );
			Add("MediumPurple",  147, 112, 219  );
			Add("MediumPurple1",  171, 130, 255  );
			Add("MediumPurple2",  159, 121, 238  );
			Add("MediumPurple3",  137, 104, 205  );
			Add("MediumPurple4",  93, 71, 139  );
			Add("lavender",  230, 230, 250  );
			Add("magenta",  255, 0, 255  );
			Add("magenta1",  255, 0, 255  );
			Add("magenta2",  238, 0, 238  );
			Add("magenta3",  205, 0, 205  );
			Add("magenta4",  139, 0, 139  );
			Add("maroon",  176, 48, 96  );
			Add("maroon1",  255, 52, 179  );
			Add("maroon2",  238, 48, 167  );
			Add("maroon3",  205, 41, 144  );
			Add("maroon4",  139, 28, 98  );
			Add("orchid",  218, 112, 214  );
			Add("orchid1",  255, 131, 250  );
			Add("orchid2",  238, 122, 233  );
			Add("orchid3",  205, 105, 201  );
			Add("orchid4",  139, 71, 137  );
			Add("plum",  221, 160, 221  );
			Add("plum1",  255, 187, 255  );
			Add("plum2",  238, 174, 238  );
			Add("plum3",  205, 150, 205  );
			Add("plum4",  139, 102, 139  );
			Add("purple",  160, 32, 240  );
			Add("purple1",  155, 48, 255  );
			Add("purple2",  145, 44, 238  );
			Add("purple3",  125, 38, 205  );
			Add("purple4",  85, 26, 139  );
			Add("thistle",  216, 191, 216  );
			Add("thistle1",  255, 225, 255  );
			Add("thistle2",  238, 210, 238  );
			Add("thistle3",  205, 181, 205  );
			Add("thistle4",  139, 123, 139  );
			Add("violet",  238, 130, 238  );
			Add("AntiqueWhite",  250, 235, 215  );
			Add("AntiqueWhite1",  255, 239, 219  );
			Add("AntiqueWhite2",  238, 223, 204  );
			Add("AntiqueWhite3",  205, 192, 176  );
			Add("AntiqueWhite4",  139, 131, 120  );
			Add("FloralWhite",  255, 250, 240  );
			Add("GhostWhite",  248, 248, 255  );
			Add("NavajoWhite",  255, 222, 173  );
			Add("NavajoWhite1",  255, 222, 173  );
			Add("NavajoWhite2",  238, 207, 161  );
			Add("NavajoWhite3",  205, 179, 139  );
			Add("NavajoWhite4",  139, 121, 94  );
			Add("OldLace",  253, 245, 230  );
			Add("WhiteSmoke",  245, 245, 245  );
			Add("gainsboro",  220, 220, 220  );
			Add("ivory",  255, 255, 240  );
			Add("ivory1",  255, 255, 240  );
			Add("ivory2",  238, 238, 224  );
			Add("ivory3",  205, 205, 193  );
			Add("ivory4",  139, 139, 131  );
			Add("linen",  250, 240, 230  );
			Add("seashell",  255, 245, 238  );
			Add("seashell1",  255, 245, 238  );
			Add("seashell2",  238, 229, 222  );
			Add("seashell3",  205, 197, 191  );
			Add("seashell4",  139, 134, 130  );
			Add("snow",  255, 250, 250  );
			Add("snow1",  255, 250, 250  );
			Add("snow2",  238, 233, 233  );
			Add("snow3",  205, 201, 201  );
			Add("snow4",  139, 137, 137  );
			Add("wheat",  245, 222, 179  );
			Add("wheat1",  255, 231, 186  );
			Add("wheat2",  238, 216, 174  );
			Add("wheat3",  205, 186, 150  );
			Add("wheat4",  139, 126, 102  );
			// Same triple as grey100, which is added much earlier. Match therefore never returns
			// this name.
			Add("white",  255, 255, 255  );
			Add("BlanchedAlmond",  255, 235, 205  );
			Add("DarkGoldenrod",  184, 134, 11  );
			Add("DarkGoldenrod1",  255, 185, 15  );
			Add("DarkGoldenrod2",  238, 173, 14  );
			Add("DarkGoldenrod3",  205, 149, 12  );
			Add("DarkGoldenrod4",  139, 101, 8  );
			Add("LemonChiffon",  255, 250, 205  );
			Add("LemonChiffon1",  255, 250, 205  );
			Add("LemonChiffon2",  238, 233, 191  );
			Add("LemonChiffon3",  205, 201, 165  );
			Add("LemonChiffon4",  139, 137, 112  );
			// This entry differs from LightGoldenrod2 only by one step in green, giving a distance
			// of 1 between them. Each one still matches its own triple exactly.
			Add("LightGoldenrod",  238, 221, 130  );
			Add("LightGoldenrod1",  255, 236, 139  );
			Add("LightGoldenrod2",  238, 220, 130  );
			Add("LightGoldenrod3",  205, 190, 112  );
			Add("LightGoldenrod4",  139, 129, 76  );
			Add("LightGoldenrodYellow",  250, 250, 210  );
			Add("LightYellow",  255, 255, 224  );
			Add("LightYellow1",  255, 255, 224  );
			Add("LightYellow2",  238, 238, 209  );
			Add("LightYellow3",  205, 205, 180  );
			Add("LightYellow4",  139, 139, 122  );
			Add("PaleGoldenrod",  238, 232, 170  );
			Add("PapayaWhip",  255, 239, 213  );
			Add("cornsilk",  255, 248, 220  );
			Add("cornsilk1",  255, 248, 220  );
			Add("cornsilk2",  238, 232, 205  );
			Add("cornsilk3",  205, 200, 177  );
			Add("cornsilk4",  139, 136, 120  );
			Add("gold",  255, 215, 0  );
			Add("gold1",  255, 215, 0  );
			Add("gold2",  238, 201, 0  );
			Add("gold3",  205, 173, 0  );
			Add("gold4",  139, 117, 0  );
			Add("goldenrod",  218, 165, 32  );
			Add("goldenrod1",  255, 193, 37  );
			Add("goldenrod2",  238, 180, 34  );
			Add("goldenrod3",  205, 155, 29  );
			Add("goldenrod4",  139, 105, 20  );
			Add("moccasin",  255, 228, 181  );
			Add("yellow",  255, 255, 0  );
			Add("yellow1",  255, 255, 0  );
			Add("yellow2",  238, 238, 0  );
			Add("yellow3",  205, 205, 0  );
			// Last entry in the table. Any entry added later through Add is placed after this one
			// and wins only on a strictly smaller distance.
			Add("yellow4",  139, 139, 0  );



        }

        #endregion



    }
}
