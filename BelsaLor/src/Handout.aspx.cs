/*
 * Builds a printable summary page from radio settings held in static Global fields. Page_Load
 * fills the header labels, the four menu-button names and the dealer, note and contact text, then
 * rewrites the custom tone entries of list_ch_pldpl_code, and last calls GenerateChannelsTable.
 * GenerateChannelsTable collects the indexes of up to 16 channels that are switched on and not
 * disabled, then appends four blocks of nine rows to the ChannelsTable control, each block showing
 * up to four of those channels as columns. Tone cells are read from list_ch_pldpl_code, so its
 * custom entries must be final before the table is built. The table control is found by ID through
 * FindControlRecursive, starting from the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BelsaLor
{
    public partial class Handout : Applications.basepage.BasePage
    {
        /// <summary>
        /// Display text for receive and transmit tone settings, indexed directly by the numbers
        /// stored in Global.g_rx_sub_tone_set and Global.g_tx_sub_tone_set. There are 220 entries,
        /// so a stored value must lie in 0 to 219; index 0 reads NO Code. Entries 124 to 129 and
        /// 214 to 219 hold placeholder text that Page_Load replaces with the programmed custom
        /// values. The array is an instance field and Web Forms creates a new page object for each
        /// request, so these replacements start again from the placeholders on every request.
        /// </summary>
        private string[] list_ch_pldpl_code = new string[] {
            /* 00- 09 */ "NO Code", "1 - 67.0 Hz", "2 - 71.9 Hz", "3 - 74.4 Hz", "4 - 77.0 Hz", "5 - 79.7 Hz", "6 - 82.5 Hz", "7 - 85.4 Hz", "8 - 88.5 Hz", "9 - 91.5 Hz",
            /* 10- 19 */ "10 - 94.8 Hz", "11 - 97.4 Hz", "12 - 100.0 Hz", "13 - 103.5 Hz", "14 - 107.2 Hz", "15 - 110.9 Hz", "16 - 114.8 Hz", "17 - 118.8 Hz", "18 - 123.0 Hz" , "19 - 127.3 Hz",
            /* 20 -29 */ "20 - 131.8 Hz", "21 - 136.5 Hz", "22 - 141.3 Hz", "23 - 146.2 Hz", "24 - 151.4 Hz", "25 - 156.7 Hz", "26 - 162.2 Hz", "27 - 167.9 Hz", "28 - 173.8 Hz", "29 - 179.9 Hz",
            /* 30 -39 */ "30 - 186.2 Hz", "31 - 192.8 Hz", "32 - 203.5 Hz", "33 - 210.7 Hz", "34 - 218.1 Hz", "35 - 225.7 Hz", "36 - 233.6 Hz", "37 - 241.8 Hz", "38 - 250.3 Hz", "39 - DPL 023",

            /* 40 -49 */ "40 - DPL 025", "41 - DPL 026", "42 - DPL 031", "43 - DPL 032", "44 - DPL 043", "45 - DPL 047", "46 - DPL 051", "47 - DPL 054", "48 - DPL 065", "49 - DPL 071", 
            /* 50 -59 */ "50 - DPL 072", "51 - DPL 073", "52 - DPL 074", "53 - DPL 114", "54 - DPL 115", "55 - DPL 116", "56 - DPL 125", "57 - DPL 131", "58 - DPL 132", "59 - DPL 134",
            /* 60 -69 */ "60 - DPL 143", "61 - DPL 152", "62 - DPL 155", "63 - DPL 156", "64 - DPL 162", "65 - DPL 165", "66 - DPL 172", "67 - DPL 174", "68 - DPL 205", "69 - DPL 223",
            /* 70 -79 */ "70 - DPL 226", "71 - DPL 243", "72 - DPL 244", "73 - DPL 245", "74 - DPL 251", "75 - DPL 261", "76 - DPL 263", "77 - DPL 265", "78 - DPL 271", "79 - DPL 306",
            /* 80 -89 */ "80 - DPL 311", "81 - DPL 315", "82 - DPL 331", "83 - DPL 343", "84 - DPL 346", "85 - DPL 351", "86 - DPL 364", "87 - DPL 365", "88 - DPL 371", "89 - DPL 411",
            /* 90 -99 */ "90 - DPL 412", "91 - DPL 413", "92 - DPL 423", "93 - DPL 431", "94 - DPL 432", "95 - DPL 445", "96 - DPL 464", "97 - DPL 465", "98 - DPL 466", "99 - DPL 503",
            /*100-109 */ "100 - DPL 506", "101 - DPL 516", "102 - DPL 532", "103 - DPL 546", "104 - DPL 565", "105 - DPL 606", "106 - DPL 612", "107 - DPL 624", "108 - DPL 627", "109 - DPL 631",
            /*110-119 */ "110 - DPL 632", "111 - DPL 654", "112 - DPL 662", "113 - DPL 664", "114 - DPL 703", "115 - DPL 712", "116 - DPL 723", "117 - DPL 731", "118 - DPL 732", "119 - DPL 734",
            /*120-129 */ "120 - DPL 743", "121 - DPL 754", "122 - 69.30 Hz", "123 - DPL 645", "124 - CustomePL", "125 - CustomePL", "126 - CustomePL", "127 - CustomePL", "128 - CustomePL", "129 - CustomePL",
            /*130-139 */ "130 - Inverted DPL 39", "131 - Inverted DPL 40", "132 - Inverted DPL 41", "133 - Inverted DPL 42", "134 - Inverted DPL 43", "135 - Inverted DPL 44", "136 - Inverted DPL 45", "137 - Inverted DPL 46", "138 - Inverted DPL 47", "139 - Inverted DPL 48",
            /*140-149 */ "140 - Inverted DPL 49", "141 - Inverted DPL 50", "142 - Inverted DPL 51", "143 - Inverted DPL 52", "144 - Inverted DPL 53", "145 - Inverted DPL 54", "146 - Inverted DPL 55", "147 - Inverted DPL 56", "148 - Inverted DPL 57", "149 - Inverted DPL 58",
            /*150-159 */ "150 - Inverted DPL 59", "151 - Inverted DPL 60", "152 - Inverted DPL 61", "153 - Inverted DPL 62", "154 - Inverted DPL 63", "155 - Inverted DPL 64", "156 - Inverted DPL 65", "157 - Inverted DPL 66", "158 - Inverted DPL 67", "159 - Inverted DPL 68",
            /*160-169 */ "160 - Inverted DPL 69", "161 - Inverted DPL 70", "162 - Inverted DPL 71", "163 - Inverted DPL 72", "164 - Inverted DPL 73", "165 - Inverted DPL 74", "166 - Inverted DPL 75", "167 - Inverted DPL 76", "168 - Inverted DPL 77", "169 - Inverted DPL 78",
            /*170-179 */ "170 - Inverted DPL 79", "171 - Inverted DPL 80", "172 - Inverted DPL 81", "173 - Inverted DPL 82", "174 - Inverted DPL 83", "175 - Inverted DPL 84", "176 - Inverted DPL 85", "177 - Inverted DPL 86", "178 - Inverted DPL 87", "179 - Inverted DPL 88",
            /*180-189 */ "180 - Inverted DPL 89", "181 - Inverted DPL 90", "182 - Inverted DPL 91", "183 - Inverted DPL 92", "184 - Inverted DPL 93", "185 - Inverted DPL 94", "186 - Inverted DPL 95", "187 - Inverted DPL 96", "188 - Inverted DPL 97", "189 - Inverted DPL 98",
            /*190-199 */ "190 - Inverted DPL 99", "191 - Inverted DPL 100", "192 - Inverted DPL 101", "193 - Inverted DPL 102", "194 - Inverted DPL 103", "195 - Inverted DPL 104", "196 - Inverted DPL 105", "197 - Inverted DPL 106", "198 - Inverted DPL 107", "199 - Inverted DPL 108",
            /*200-209 */ "200 - Inverted DPL 109", "201 - Inverted DPL 110", "202 - Inverted DPL 111", "203 - Inverted DPL 112", "204 - Inverted DPL 113", "205 - Inverted DPL 114", "206 - Inverted DPL 115", "207 - Inverted DPL 116", "208 - Inverted DPL 117", "209 - Inverted DPL 118",
            /*210-219 */ "210 - Inverted DPL 119", "211 - Inverted DPL 120", "212 - Inverted DPL 121", "213 - Inverted DPL 122", "214 - CustomDPL", "215 - CustomDPL", "216 - CustomDPL", "217 - CustomDPL", "218 - CustomDPL", "219 - CustomDPL"};

        /// <summary>
        /// Runs on every request, including postbacks, because nothing here tests IsPostBack. Order
        /// matters in one place: the custom tone slots are rewritten before GenerateChannelsTable
        /// reads the array. A channel whose receive tone is stored as 125, for example, then shows
        /// the programmed custom value instead of the placeholder written in the field initializer.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Label.Text is written into the page as markup, so free-text values from Global go
            // through HtmlEncode first; a serial number containing a less-than sign or an
            // ampersand then appears as those characters instead of being read as HTML.
            serial_number.Text = "Serial Number: " + HttpUtility.HtmlEncode(Global.g_serial_number);
            // The model name is encoded for display here, while GenerateChannelsTable compares the
            // raw Global.g_model_name against CLR446 to decide the repeater column.
            radio_model.Text = "Model: " + HttpUtility.HtmlEncode(Global.g_model_name);

            // Each menu button setting is an integer turned into localized text by
            // Select_Menu_Item_Name; a value outside 0 to 4 gives an empty label rather than an
            // error.
            menu_item_1.Text = Select_Menu_Item_Name(Global.g_menu_item_1_value);
            menu_item_2.Text = Select_Menu_Item_Name(Global.g_menu_item_2_value);
            menu_item_3.Text = Select_Menu_Item_Name(Global.g_menu_item_3_value);
            menu_item_4.Text = Select_Menu_Item_Name(Global.g_menu_item_4_value);

            // The six custom PL slots wrap whatever value Global holds with the slot number and a
            // Hz suffix, inserting the value as it stands with no padding or formatting. If
            // Global.g_pl_code_124_value held the text X, a channel set to tone 124 would show 124
            // - Customized PL (X Hz).
            list_ch_pldpl_code[124] = "124 - Customized PL (" + Global.g_pl_code_124_value + " Hz)";
            list_ch_pldpl_code[125] = "125 - Customized PL (" + Global.g_pl_code_125_value + " Hz)";
            list_ch_pldpl_code[126] = "126 - Customized PL (" + Global.g_pl_code_126_value + " Hz)";
            list_ch_pldpl_code[127] = "127 - Customized PL (" + Global.g_pl_code_127_value + " Hz)";
            list_ch_pldpl_code[128] = "128 - Customized PL (" + Global.g_pl_code_128_value + " Hz)";
            list_ch_pldpl_code[129] = "129 - Customized PL (" + Global.g_pl_code_129_value + " Hz)";

            // Custom DPL values are shown as three characters: a two-character value gets one
            // leading zero, so 23 becomes 023 and slot 214 reads 214 - Customized DPL (023). A
            // value of any other length, one character or three, is used unchanged. Reading Length
            // requires the stored value to be non-null.
            if (Global.g_pl_code_214_value.Length == 2)
            {
                string g_dpl_code_214_value = "0" + Global.g_pl_code_214_value;
                list_ch_pldpl_code[214] = "214 - Customized DPL (" + g_dpl_code_214_value + ")";
            }
            else
                list_ch_pldpl_code[214] = "214 - Customized DPL (" + Global.g_pl_code_214_value + ")";

            // Same padding rule as slot 214, applied to slot 215; each of the six DPL slots
            // carries its own copy of the rule, so a change to the padding has to be repeated in
            // all six blocks.
            if (Global.g_pl_code_215_value.Length == 2)
            {
                string g_dpl_code_215_value = "0" + Global.g_pl_code_215_value;
                list_ch_pldpl_code[215] = "215 - Customized DPL (" + g_dpl_code_215_value + ")";
            }
            else
                list_ch_pldpl_code[215] = "215 - Customized DPL (" + Global.g_pl_code_215_value + ")";

            // Slot 216 follows the same two-character padding test; a three-character value such
            // as 754 passes through as 216 - Customized DPL (754).
            if (Global.g_pl_code_216_value.Length == 2)
            {
                string g_dpl_code_216_value = "0" + Global.g_pl_code_216_value;
                list_ch_pldpl_code[216] = "216 - Customized DPL (" + g_dpl_code_216_value + ")";
            }
            else
                list_ch_pldpl_code[216] = "216 - Customized DPL (" + Global.g_pl_code_216_value + ")";

            // Slot 217, same padding rule; only the Length test decides, so the characters
            // themselves are not checked.
            if (Global.g_pl_code_217_value.Length == 2)
            {
                string g_dpl_code_217_value = "0" + Global.g_pl_code_217_value;
                list_ch_pldpl_code[217] = "217 - Customized DPL (" + g_dpl_code_217_value + ")";
            }
            else
                list_ch_pldpl_code[217] = "217 - Customized DPL (" + Global.g_pl_code_217_value + ")";

            // Slot 218, padded to three characters when the stored value has exactly two.
            if (Global.g_pl_code_218_value.Length == 2)
            {
                string g_dpl_code_218_value = "0" + Global.g_pl_code_218_value;
                list_ch_pldpl_code[218] = "218 - Customized DPL (" + g_dpl_code_218_value + ")";
            }
            else
                list_ch_pldpl_code[218] = "218 - Customized DPL (" + Global.g_pl_code_218_value + ")";

            // Last custom DPL slot; after this block every index that the receive and transmit
            // tone rows can look up holds its final text.
            if (Global.g_pl_code_219_value.Length == 2)
            {
                string g_dpl_code_219_value = "0" + Global.g_pl_code_219_value;
                list_ch_pldpl_code[219] = "219 - Customized DPL (" + g_dpl_code_219_value + ")";
            }
            else
                list_ch_pldpl_code[219] = "219 - Customized DPL (" + Global.g_pl_code_219_value + ")";

            // Dealer, note and contact text are HTML-encoded like the header labels before being
            // placed in their labels.
            dealer.Text = HttpUtility.HtmlEncode(Global.g_dealer_information);
            note.Text = HttpUtility.HtmlEncode(Global.g_notes);
            contact.Text = HttpUtility.HtmlEncode(Global.g_contacts);

            // Called last, once the header labels are set and the tone table is patched, because
            // the tone rows read list_ch_pldpl_code while the rows are built. Each call appends 36
            // new rows to ChannelsTable.
            GenerateChannelsTable();
        }

        /// <summary>
        /// Maps a stored menu button value to resource text: 0 gives the channel string, 1 monitor,
        /// 2 call tone, 3 scan and 4 the empty-slot string. Any other value, negatives included,
        /// returns an empty string, so the caller always receives a non-null result. For example, a
        /// stored value of 3 yields Resources.globalres.scan in the current UI culture.
        /// </summary>
        public string Select_Menu_Item_Name(int val)
        {
            string name;
            // Values are tested in order 0 to 4; only one branch can match, so the order of the
            // tests does not change the result.
            if (val == 0)
            {
                name = Resources.globalres.channel;
            }
            else if (val == 1)
            {
                name = Resources.globalres.monitor;
            }
            else if (val == 2)
            {
                name = Resources.globalres.call_tone;
            }
            else if (val == 3)
            {
                name = Resources.globalres.scan;
            }
            else if (val == 4)
            {
                // Value 4 still returns a resource string, which is distinct from the empty string
                // returned for unknown values below.
                name = Resources.globalres.empty;
            }
            else
            {
                // Fallback for any unmapped value, so an unexpected setting shows as a blank label
                // instead of throwing.
                name = "";
            }
            return name;
        }

        /// <summary>
        /// Lays out up to 16 active channels as four blocks of nine rows, each row starting with a
        /// label cell followed by up to four channel columns. Block b, counting from 0, shows
        /// ch_tmp positions 4b to 4b+3; its counter k starts at 4b and is raised once per filled
        /// column. A column is skipped, or the whole row at the label cell, once k reaches
        /// ch_count. Every block still adds its nine rows, so blocks with no channels contribute
        /// rows without cells.
        /// </summary>
        private void GenerateChannelsTable()
        {
            // lmax is the number of channel slots scanned and must not exceed the length of
            // Global.g_channel_on_off, Global.g_disable_channel or ch_tmp. k counts the channels
            // already placed in the current row, and l holds a one-based frequency index.
            int i, j, k, l, lmax = 16;
            int ch_count = 0;
            int row_count = 0;

            // Receives the zero-based slot numbers of active channels in ascending order. Only the
            // first ch_count entries are meaningful; the rest stay 0 and are never read, because
            // each column tests k against ch_count before reading ch_tmp.
            int[] ch_tmp = new int[16];

            // The table is located by its ID starting from the page root. If no control has that
            // ID, or the control found is not a Table, the as cast leaves channels_table null and the first
            // channels_table.Rows.Add throws.
            Table channels_table = FindControlRecursive(this.Page, "ChannelsTable") as Table;

            for (i = 0; i < lmax; i++)
            {
                // A slot counts only when it is switched on and not disabled. For example, if
                // slots 0, 2 and 5 pass, ch_tmp begins 0, 2, 5 and ch_count is 3, so block one
                // shows three columns and blocks two to four stay empty.
                if ((Global.g_channel_on_off[i] == true) && (Global.g_disable_channel[i] == false))
                {
                    // ch_count doubles as the next free position, which keeps the active slots
                    // packed at the front of ch_tmp with no gaps.
                    ch_tmp[ch_count] = i;
                    ch_count = ch_count + 1;
                }
            }

            // Nine rows per block, in this order: channel number, name, repeater, receive heading,
            // receive frequency, receive tone, transmit heading, transmit frequency, transmit
            // tone.
            row_count = 9;

            //---------------------------------------//
            // Row 0
            //---------------------------------------//

            for (j = 0; j < row_count; j++)
            {
                TableRow tr = new TableRow();
                // Row IDs are built from j alone, so each of the four blocks uses the IDs Row_0 to
                // Row_8.
                tr.ID = "Row_" + j.ToString();

                // Each row kind is handled in its own branch of this chain; j runs 0 to 8, so
                // exactly one branch runs per row.
                if (j == 0)
                {
                    // Only the channel-number row of a block gets the background class, which
                    // marks where each block starts.
                    tr.CssClass = "table-channel-backgroud";
                    // k starts at this block's first position in ch_tmp, which is 0 here; when
                    // ch_count is 0 the label test breaks at once and the row gets no cells.
                    k = 0;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            // The label cell is added only when the block holds at least one
                            // channel, that is when ch_count is greater than the block's starting
                            // k.
                            if (k >= ch_count)
                                break;

                            // The first block's number row uses the titleblue class; the later
                            // blocks use font-blue instead.
                            lb_str.CssClass = "table_head_custom_font titleblue";
                            lb_str.Text = Resources.globalres.channel + "#";
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            // k is raised before the cell is filled, so after column i it equals
                            // the number of channels placed so far. With ch_count 3 the loop fills
                            // columns 1 to 3 and breaks at i = 4, because k is then 3.
                            k++;
                            lb_str.CssClass = "table_head_custom_font titleblue";
                            // Column i shows ch_tmp[i - 1], and one is added so zero-based slot 0
                            // is printed as channel 1; with ch_tmp starting 0, 2, 5 the header
                            // reads 1, 3, 6.
                            lb_str.Text = (ch_tmp[i - 1] + 1).ToString();
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 1
                //---------------------------------------//
                else if (j == 1)
                {
                    // Every row of the block resets k to the same starting value, so each row
                    // independently stops after the same number of columns.
                    k = 0;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.name;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            // Channel names are user text and are encoded before display; the
                            // lookup goes through ch_tmp, so the name sits under the matching
                            // number in the row above.
                            lb_str.Text = HttpUtility.HtmlEncode(Global.g_channel_name[ch_tmp[i - 1]]);
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 2
                //---------------------------------------//
                else if (j == 2)
                {
                    k = 0;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.repeater;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";

                            // For the CLR446 model every repeater cell shows N/A whatever
                            // g_repeater_enable holds; for other models the flag picks the on or
                            // off resource string.
                            if (Global.g_model_name == "CLR446")
                                lb_str.Text = "N/A";
                            else
                            {
                                if (Global.g_repeater_enable[ch_tmp[i - 1]] == true)
                                    lb_str.Text = Resources.globalres.on;
                                else
                                    lb_str.Text = Resources.globalres.off;
                            }
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 3
                //---------------------------------------//

                else if (j == 3)
                {
                    // A heading row: only the first cell gets text. When the block holds any
                    // channel, all five cells are added, the last four empty, so the heading spans
                    // the same number of cells as a full data row even when fewer than four
                    // channels follow.
                    k = 0;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font subtitleblue";
                            lb_str.Text = Resources.globalres.receive;
                            tc.Controls.Add(lb_str);
                        }
                        // Added for every i, including the empty cells, unlike the data rows,
                        // which stop at ch_count.
                        tr.Cells.Add(tc);
                    }
                }

                //---------------------------------------//
                // Row 4
                //---------------------------------------//
                else if (j == 4)
                {
                    k = 0;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            // Row 4 label; the cells beside it print the frequency index together
                            // with the frequency text.
                            lb_str.Text = Resources.globalres.frequency_mhz;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            // g_used_rx_channel_index holds a one-based position in
                            // g_rf_frequency, hence l - 1. A stored value of 3 prints 3 - followed
                            // by g_rf_frequency[2]. The stored index must be at least 1 and no
                            // greater than the length of g_rf_frequency, or the array access
                            // throws.
                            l = Global.g_used_rx_channel_index[ch_tmp[i - 1]];
                            lb_str.Text = (l).ToString() + " - " + Global.g_rf_frequency[l - 1];
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 5
                //---------------------------------------//
                else if (j == 5)
                {
                    k = 0;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.pl_dpl_code;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            // The stored receive tone number indexes the code table directly: 0
                            // shows NO Code, 12 shows 12 - 100.0 Hz, and 125 shows the custom text
                            // written in Page_Load.
                            lb_str.Text = list_ch_pldpl_code[Global.g_rx_sub_tone_set[ch_tmp[i - 1]]];

                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 6
                //---------------------------------------//

                else if (j == 6)
                {
                    // The transmit heading row works like the receive heading row: one text cell
                    // plus four empty cells whenever the block holds any channel.
                    k = 0;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font subtitleblue";
                            lb_str.Text = Resources.globalres.transmit;
                            tc.Controls.Add(lb_str);
                        }
                        tr.Cells.Add(tc);
                    }
                }

                //---------------------------------------//
                // Row 7
                //---------------------------------------//
                else if (j == 7)
                {
                    k = 0;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.frequency_mhz;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";

                            // The transmit frequency depends only on the repeater flag, not on the
                            // model test used in the repeater row: with the repeater off the cell
                            // is N/A, otherwise the transmit index is resolved like the receive
                            // one.
                            if (Global.g_repeater_enable[ch_tmp[i - 1]] == false)
                            {
                                lb_str.Text = "N/A";
                            }
                            else
                            {
                                // Same one-based convention as the receive row: l = 5 prints 5 -
                                // followed by g_rf_frequency[4].
                                l = Global.g_used_tx_channel_index[ch_tmp[i - 1]];
                                lb_str.Text = (l).ToString() + " - " + Global.g_rf_frequency[l - 1];
                            }
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 8
                //---------------------------------------//
                else if (j == 8)
                {
                    k = 0;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.pl_dpl_code;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";

                            // The transmit tone is shown only for channels with the repeater on;
                            // otherwise the cell reads N/A and g_tx_sub_tone_set is not read.
                            if (Global.g_repeater_enable[ch_tmp[i - 1]] == false)
                            {
                                lb_str.Text = "N/A";
                            }
                            else
                            {
                                // The stored transmit tone number must lie in 0 to 219, like the
                                // receive value, since it indexes the same 220-entry table.
                                lb_str.Text = list_ch_pldpl_code[Global.g_tx_sub_tone_set[ch_tmp[i - 1]]];
                            }
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }
                // The row is added even when it has no cells, so this block always contributes
                // nine rows to the table.
                channels_table.Rows.Add(tr);
            }

            //---------------------------------------//
            // Second Half
            //---------------------------------------//

            for (j = 0; j < row_count; j++)
            {
                // The second block repeats the first, with k starting at 4, and covers ch_tmp
                // positions 4 to 7.
                TableRow tr = new TableRow();
                tr.ID = "Row_" + j.ToString();

                if (j == 0)
                {
                    tr.CssClass = "table-channel-backgroud";
                    // Starting k at 4 means this block shows nothing unless at least five channels
                    // are active; with ch_count 4 every row breaks at the label cell.
                    k = 4;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            // From this block on, the number row uses the font-blue class rather
                            // than titleblue.
                            lb_str.CssClass = "table_head_custom_font font-blue";
                            lb_str.Text = Resources.globalres.channel + "#";
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font font-blue";
                            // The offset i + 3 maps columns 1 to 4 onto ch_tmp[4] to ch_tmp[7].
                            // With ch_count 6, columns 1 and 2 show ch_tmp[4] and ch_tmp[5], then
                            // k reaches 6 and the loop stops at i = 3.
                            lb_str.Text = (ch_tmp[i + 3] + 1).ToString();
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 1
                //---------------------------------------//
                else if (j == 1)
                {
                    k = 4;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.name;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            // The name lookup uses the same i + 3 offset as the number row, which
                            // keeps each name aligned with its channel number.
                            lb_str.Text = HttpUtility.HtmlEncode(Global.g_channel_name[ch_tmp[i + 3]]);
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 2
                //---------------------------------------//
                else if (j == 2)
                {
                    k = 4;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.repeater;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";

                            // The CLR446 test is repeated in each block, so a change to the model
                            // rule has to be made in all four places.
                            if (Global.g_model_name == "CLR446")
                                lb_str.Text = "N/A";
                            else
                            {
                                if (Global.g_repeater_enable[ch_tmp[i + 3]] == true)
                                    lb_str.Text = Resources.globalres.on;
                                else
                                    lb_str.Text = Resources.globalres.off;
                            }
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 3
                //---------------------------------------//

                else if (j == 3)
                {
                    k = 4;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font subtitleblue";
                            lb_str.Text = Resources.globalres.receive;
                            tc.Controls.Add(lb_str);
                        }
                        // As in the first block, the receive heading row pads to five cells once
                        // any channel falls in this block.
                        tr.Cells.Add(tc);
                    }
                }

                //---------------------------------------//
                // Row 4
                //---------------------------------------//
                else if (j == 4)
                {
                    k = 4;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.frequency_mhz;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            // Receive frequency for ch_tmp positions 4 to 7, using the same
                            // one-based lookup into g_rf_frequency as block one.
                            l = Global.g_used_rx_channel_index[ch_tmp[i + 3]];
                            lb_str.Text = (l).ToString() + " - " + Global.g_rf_frequency[l - 1];
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 5
                //---------------------------------------//
                else if (j == 5)
                {
                    k = 4;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.pl_dpl_code;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            // The receive tone of the channel in this column comes from the shared
                            // code table, including the custom entries patched in Page_Load.
                            lb_str.Text = list_ch_pldpl_code[Global.g_rx_sub_tone_set[ch_tmp[i + 3]]];

                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 6
                //---------------------------------------//

                else if (j == 6)
                {
                    k = 4;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font subtitleblue";
                            lb_str.Text = Resources.globalres.transmit;
                            tc.Controls.Add(lb_str);
                        }
                        // Padding cells are added for the transmit heading in this block too, so
                        // both heading rows have five cells.
                        tr.Cells.Add(tc);
                    }
                }

                //---------------------------------------//
                // Row 7
                //---------------------------------------//
                else if (j == 7)
                {
                    k = 4;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.frequency_mhz;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";

                            if (Global.g_repeater_enable[ch_tmp[i + 3]] == false)
                            {
                                lb_str.Text = "N/A";
                            }
                            else
                            {
                                // Transmit frequency index for repeater channels in this block; it
                                // must lie between 1 and the length of g_rf_frequency.
                                l = Global.g_used_tx_channel_index[ch_tmp[i + 3]];
                                lb_str.Text = (l).ToString() + " - " + Global.g_rf_frequency[l - 1];
                            }
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 8
                //---------------------------------------//
                else if (j == 8)
                {
                    k = 4;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.pl_dpl_code;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";

                            if (Global.g_repeater_enable[ch_tmp[i + 3]] == false)
                            {
                                lb_str.Text = "N/A";
                            }
                            else
                            {
                                // The transmit tone for ch_tmp positions 4 to 7, shown only when
                                // the repeater is on.
                                lb_str.Text = list_ch_pldpl_code[Global.g_tx_sub_tone_set[ch_tmp[i + 3]]];
                            }
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }
                // This block's rows follow the first block's nine rows, so the table is ordered
                // block by block, not channel by channel.
                channels_table.Rows.Add(tr);
            }

            //---------------------------------------//
            // Third Half
            //---------------------------------------//
            for (j = 0; j < row_count; j++)
            {
                TableRow tr = new TableRow();
                tr.ID = "Row_" + j.ToString();

                if (j == 0)
                {
                    tr.CssClass = "table-channel-backgroud";
                    // The third block starts k at 8 and covers ch_tmp positions 8 to 11; it shows
                    // anything only when at least nine channels are active.
                    k = 8;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font font-blue";
                            lb_str.Text = Resources.globalres.channel + "#";
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font font-blue";
                            // i + 7 maps columns 1 to 4 onto ch_tmp[8] to ch_tmp[11]; if ch_tmp[8]
                            // is 10, column 1 prints channel 11.
                            lb_str.Text = (ch_tmp[i + 7] + 1).ToString();
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 1
                //---------------------------------------//
                else if (j == 1)
                {
                    k = 8;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.name;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            // Names for the third block, encoded and indexed through the same i +
                            // 7 offset as the numbers above.
                            lb_str.Text = HttpUtility.HtmlEncode(Global.g_channel_name[ch_tmp[i + 7]]);
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 2
                //---------------------------------------//
                else if (j == 2)
                {
                    k = 8;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.repeater;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";

                            // Repeater cell for the third block, with the same CLR446 rule as the
                            // other blocks.
                            if (Global.g_model_name == "CLR446")
                                lb_str.Text = "N/A";
                            else
                            {
                                if (Global.g_repeater_enable[ch_tmp[i + 7]] == true)
                                    lb_str.Text = Resources.globalres.on;
                                else
                                    lb_str.Text = Resources.globalres.off;
                            }
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 3
                //---------------------------------------//
                else if (j == 3)
                {
                    k = 8;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font subtitleblue";
                            lb_str.Text = Resources.globalres.receive;
                            tc.Controls.Add(lb_str);
                        }
                        // Padding cells for the receive heading in the third block, added for
                        // every i once any channel falls in this block.
                        tr.Cells.Add(tc);
                    }
                }

                //---------------------------------------//
                // Row 4
                //---------------------------------------//
                else if (j == 4)
                {
                    k = 8;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.frequency_mhz;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            // Receive frequency for ch_tmp positions 8 to 11; the printed number
                            // is the one-based index itself, not the array position.
                            l = Global.g_used_rx_channel_index[ch_tmp[i + 7]];
                            lb_str.Text = (l).ToString() + " - " + Global.g_rf_frequency[l - 1];
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 5
                //---------------------------------------//
                else if (j == 5)
                {
                    k = 8;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.pl_dpl_code;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            // Receive tone for the third block's channels, looked up by stored
                            // tone number.
                            lb_str.Text = list_ch_pldpl_code[Global.g_rx_sub_tone_set[ch_tmp[i + 7]]];

                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 6
                //---------------------------------------//

                else if (j == 6)
                {
                    k = 8;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font subtitleblue";
                            lb_str.Text = Resources.globalres.transmit;
                            tc.Controls.Add(lb_str);
                        }
                        // Padding cells for the transmit heading in the third block.
                        tr.Cells.Add(tc);
                    }
                }

                //---------------------------------------//
                // Row 7
                //---------------------------------------//
                else if (j == 7)
                {
                    k = 8;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.frequency_mhz;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";

                            if (Global.g_repeater_enable[ch_tmp[i + 7]] == false)
                            {
                                lb_str.Text = "N/A";
                            }
                            else
                            {
                                // Transmit frequency for repeater channels in the third block,
                                // using the same one-based index rule.
                                l = Global.g_used_tx_channel_index[ch_tmp[i + 7]];
                                lb_str.Text = (l).ToString() + " - " + Global.g_rf_frequency[l - 1];
                            }
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 8
                //---------------------------------------//
                else if (j == 8)
                {
                    k = 8;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.pl_dpl_code;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";

                            if (Global.g_repeater_enable[ch_tmp[i + 7]] == false)
                            {
                                lb_str.Text = "N/A";
                            }
                            else
                            {
                                // Transmit tone for the third block, read only when the repeater
                                // flag is set.
                                lb_str.Text = list_ch_pldpl_code[Global.g_tx_sub_tone_set[ch_tmp[i + 7]]];
                            }
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }
                // Nine more rows are added here whether or not the block had any channels.
                channels_table.Rows.Add(tr);
            }

            //---------------------------------------//
            // Fourth Half
            //---------------------------------------//
            for (j = 0; j < row_count; j++)
            {
                TableRow tr = new TableRow();
                tr.ID = "Row_" + j.ToString();

                if (j == 0)
                {
                    tr.CssClass = "table-channel-backgroud";
                    // The fourth block starts k at 12 and covers ch_tmp positions 12 to 15.
                    // Because lmax and ch_tmp both have 16 entries and at most 16 slots can pass
                    // the filter, i + 11 never goes past index 15.
                    k = 12;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font font-blue";
                            lb_str.Text = Resources.globalres.channel + "#";
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font font-blue";
                            // Column 4 reads ch_tmp[15], the last position; with all 16 slots
                            // active it prints channel 16.
                            lb_str.Text = (ch_tmp[i + 11] + 1).ToString();
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 1
                //---------------------------------------//
                else if (j == 1)
                {
                    k = 12;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.name;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            // Names for the fourth block, through the i + 11 offset.
                            lb_str.Text = HttpUtility.HtmlEncode(Global.g_channel_name[ch_tmp[i + 11]]);
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 2
                //---------------------------------------//
                else if (j == 2)
                {
                    k = 12;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.repeater;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";

                            // Repeater cell for the fourth block, again N/A for the CLR446 model.
                            if (Global.g_model_name == "CLR446")
                                lb_str.Text = "N/A";
                            else
                            {
                                if (Global.g_repeater_enable[ch_tmp[i + 11]] == true)
                                    lb_str.Text = Resources.globalres.on;
                                else
                                    lb_str.Text = Resources.globalres.off;
                            }
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 3
                //---------------------------------------//
                else if (j == 3)
                {
                    k = 12;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        // As in the other three blocks, the receive heading row has its label
                        // cell and four empty padding cells.
                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font subtitleblue";
                            lb_str.Text = Resources.globalres.receive;
                            tc.Controls.Add(lb_str);
                        }
                        tr.Cells.Add(tc);
                    }
                }

                //---------------------------------------//
                // Row 4
                //---------------------------------------//
                else if (j == 4)
                {
                    k = 12;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.frequency_mhz;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            // Receive frequency for ch_tmp positions 12 to 15, with the same
                            // one-based lookup.
                            l = Global.g_used_rx_channel_index[ch_tmp[i + 11]];
                            lb_str.Text = (l).ToString() + " - " + Global.g_rf_frequency[l - 1];
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 5
                //---------------------------------------//
                else if (j == 5)
                {
                    k = 12;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.pl_dpl_code;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            // Receive tone for the fourth block's channels.
                            lb_str.Text = list_ch_pldpl_code[Global.g_rx_sub_tone_set[ch_tmp[i + 11]]];

                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 6
                //---------------------------------------//

                else if (j == 6)
                {
                    k = 12;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            // Like the receive heading above, the transmit heading in this block
                            // gets its label cell and four empty padding cells.
                            lb_str.CssClass = "table_head_custom_font subtitleblue";
                            lb_str.Text = Resources.globalres.transmit;
                            tc.Controls.Add(lb_str);
                        }
                        tr.Cells.Add(tc);
                    }
                }

                //---------------------------------------//
                // Row 7
                //---------------------------------------//
                else if (j == 7)
                {
                    k = 12;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.frequency_mhz;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            // Transmit frequency uses the same repeater test as the other blocks;
                            // N/A when the repeater is off.
                            if (Global.g_repeater_enable[ch_tmp[i + 11]] == false)
                            {
                                lb_str.Text = "N/A";
                            }
                            else
                            {
                                // The transmit index must be at least 1, since l - 1 is used as
                                // the array position.
                                l = Global.g_used_tx_channel_index[ch_tmp[i + 11]];
                                lb_str.Text = (l).ToString() + " - " + Global.g_rf_frequency[l - 1];
                            }
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                //---------------------------------------//
                // Row 8
                //---------------------------------------//
                else if (j == 8)
                {
                    k = 12;

                    for (i = 0; i < 5; i++)
                    {
                        TableCell tc = new TableCell();
                        TextBox tb = new TextBox();
                        Label lb_str = new Label();

                        if (i == 0)
                        {
                            if (k >= ch_count)
                                break;

                            lb_str.CssClass = "table_head_custom_font";
                            lb_str.Text = Resources.globalres.pl_dpl_code;
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            if (k >= ch_count)
                                break;

                            k++;
                            lb_str.CssClass = "table_head_custom_font";
                            if (Global.g_repeater_enable[ch_tmp[i + 11]] == false)
                            {
                                lb_str.Text = "N/A";
                            }
                            else
                            {
                                // Last tone lookup in the table; the transmit value must lie in 0
                                // to 219.
                                lb_str.Text = list_ch_pldpl_code[Global.g_tx_sub_tone_set[ch_tmp[i + 11]]];
                            }
                            tc.Controls.Add(lb_str);
                            tr.Cells.Add(tc);
                        }
                    }
                }
                // The final row of the last block; the table ends with 36 appended rows whatever
                // ch_count is.
                channels_table.Rows.Add(tr);
            }
        }

        /// <summary>
        /// Depth-first search in tree order: it checks the control itself, then each child subtree
        /// in turn, and returns the first control whose ID equals controlID, or null when none
        /// matches. A control with no ID set has a null ID, which never equals a non-null search
        /// string. The search stops at the first match, so if two controls share an ID, the one
        /// earlier in the tree is returned.
        /// </summary>
        private Control FindControlRecursive(Control rootControl, string controlID)
        {
            // The root is tested before its children, so calling this with the target control
            // itself returns it at once.
            if (rootControl.ID == controlID) return rootControl;

            foreach (Control controlToSearch in rootControl.Controls)
            {
                Control controlToReturn =
                    FindControlRecursive(controlToSearch, controlID);
                // A null from a subtree only means no match there, so the search moves on to the
                // next sibling instead of returning.
                if (controlToReturn != null) return controlToReturn;
            }
            // Reached when neither this control nor any descendant has the ID; callers must handle
            // the null.
            return null;
        }
    }
}
