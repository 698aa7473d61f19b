/*
 * These tests drive the running web app through a shared WebApp. Get returns a page's text, and
 * Call runs a named page method with an argument and returns a JSON result. Most tests first load
 * one frequency and some channels, then edit channel tables, profiles, voice files or settings.
 * They read the effect back through the Send_ methods, the rendered pages, the user_info table or
 * voice data saved under a label. Because all tests share one app and its database, tests that
 * change the language or rename a table restore them in finally blocks.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebTests
{
    /// <summary>
    /// xUnit builds a single WebApp for every class in the web collection, passes it to their
    /// constructors, and does not run those classes in parallel with each other.
    /// </summary>
    [CollectionDefinition("web")] public class WebCollection : ICollectionFixture<WebApp> { }

    [Collection("web")]
    public class PageTests
    {
        readonly WebApp app;
        public PageTests(WebApp app) { this.app = app; }

        /// <summary>
        /// The two frequency fields are indexes into the table sent to GetRfFrequencyJson, not
        /// frequencies, and all other fields are neutral defaults.
        /// </summary>
        static JObject Channel(int number, string name) => JObject.FromObject(new
        {
            ch_on_number = number, ch_name = name, ch_rx_frequency = 1, ch_tx_frequency = 1, ch_rx_switch_bandwidth = 0, ch_tx_switch_bandwidth = 0,
            ch_tx_subtone = 0, ch_rx_subtone = 0, ch_tx_repeater_power = false, ch_enable_user_customized_vp = 0, ch_pre_defined_vp = 0, ch_busy_lock = 0,
            ch_led_color = 0, ch_scramble = 0, ch_user_text = "", ch_scan_on_off = false, ch_repeater_on_off = false, ch_dynamic_talkaround_scan = false
        });

        /// <summary>
        /// Loads one 462.5625 frequency, then sends an empty channel table so names left by earlier
        /// tests do not carry over, and adds each name as channel number i + 1.
        /// </summary>
        void OneFrequencyAndChannels(params string[] names)
        {
            app.Call("GetRfFrequencyJson", new[] { new { rf_frequency = "462.5625", rf_bandwidth = 0, rf_powerlevel = 0, rf_compander = 0 } });
            app.Call("GetChannelsNameJson", new JArray());
            for (int i = 0; i < names.Length; i++) app.Call("GetAddNewChannelJson", new[] { Channel(i + 1, names[i]) });
        }

        [Fact]
        public void RadioPage_ShowsItsMenusInTheLanguageSavedInUserInfo_AndKeepsTheHelpPaneSetting()
        {
            Assert.Contains("Radio Information", app.Get("Radio.aspx"));
            // The saved language is what the next page render uses, so the same page must now come
            // back in Spanish.
            WebApp.SaveLanguage("es-ES");
            try
            {
                string page = app.Get("Radio.aspx");
                Assert.Contains("Información de la radio", page);
                Assert.Contains("<option value=\"Puerto COM de detección automática\">", page);
                Assert.Contains(">Registrar<", page);
                // Turning the help pane on must be stored as YES in user_info without disturbing
                // the saved language.
                Assert.Equal("Success", (string)app.Call("ChangeHelpPaneSetting", new[] { new { help_pane_option = true } }));
                Assert.Equal("YES", WebApp.UserInfo("HelpPane"));
                Assert.Equal("es-ES", WebApp.UserInfo("Language"));
            }
            finally { WebApp.SaveLanguage("en-US"); }
        }

        [Fact]
        public void Channel_AddedRenamedAndScanned_ShowsInTheListsAndHandouts()
        {
            OneFrequencyAndChannels("Dock");
            // Channels are read back, renamed and sent again, so the rename must travel through
            // every list built from the channel table.
            var channels = (JArray)app.Call("Send_Channels");
            channels[0]["ch_name"] = "Gate";
            app.Call("GetChannelsNameJson", channels);
            // Scan list member 0 is the renamed channel, so the scan list must show the new name
            // too.
            app.Call("GetScanListJson", new[] { new { scan_list_member_channel_number = 0 } });

            Assert.Equal("Gate", (string)app.Call("Send_ChannelNameList")[0]["ch_name"]);
            Assert.Equal("Gate", (string)app.Call("Send_Scan_List_Member_Channel")[0]["scan_list_member_channel_name"]);
            string handout = app.Get("Handout.aspx");
            Assert.Contains("Gate", handout);
            // Serial number and model each appear once, so the handout header is not repeated per
            // channel.
            Assert.Single(Regex.Matches(handout, "Serial Number:"));
            Assert.Single(Regex.Matches(handout, "Model:"));
            Assert.Contains("Gate", app.Get("DetailHandout.aspx"));
        }

        [Fact]
        public void DetailHandout_ShowsEachChannelAndFrequencyUnderItsOwnNumber()
        {
            // The first frequency is 0.000000 and the only channel is number 2, not 1, so the page
            // must list Gate with 462.5625 and leave out the zero frequency.
            app.Call("GetRfFrequencyJson", new[] { "0.000000", "462.5625" }.Select(f => new { rf_frequency = f, rf_bandwidth = 0, rf_powerlevel = 0, rf_compander = 0 }));
            app.Call("GetChannelsNameJson", new JArray());
            app.Call("GetAddNewChannelJson", new[] { Channel(2, "Gate") });
            string page = app.Get("DetailHandout.aspx");
            Assert.Contains("<td><span class=\"table_head_custom_font\">Gate</span></td>", page);
            Assert.Contains(">462.5625<", page);
            Assert.DoesNotContain(">0.000000<", page);
        }

        [Fact]
        public void ChannelTable_WithAFrequencyIndexOutOfRange_IsRefusedAndKept()
        {
            OneFrequencyAndChannels("Dock");
            var channels = (JArray)app.Call("Send_Channels");
            channels[0]["ch_name"] = "Gate";
            // With one frequency loaded, index 5 is out of range. The call must fail with an HTTP
            // error, and the name still reading Dock shows the whole table was refused, not just
            // that field.
            channels[0]["ch_rx_frequency"] = 5;
            Assert.Throws<WebException>(() => app.Call("GetChannelsNameJson", channels));
            Assert.Equal("Dock", (string)app.Call("Send_ChannelNameList")[0]["ch_name"]);
        }

        [Fact]
        public void Profile_SavesListsRenamesReopensSavesAsAndDeletes()
        {
            app.Get("Radio.aspx");
            Assert.Equal("Success", (string)app.Call("SendMakeNewProfile", new[] { new { model_name = "CLR PLUS", model_type = "Model", model_id = "New_Model_2" } }));
            OneFrequencyAndChannels("Dock");
            // NoExists answers a name that was not yet taken, and the profile must then appear in
            // the list of all profiles.
            Assert.Equal("NoExists", (string)app.Call("SendSaveAs", new[] { new { save_file_name = "Shop", save_file_path = WebApp.Profiles } })[0]["save_as_status"]);
            Assert.Contains("Shop", app.Call("Send_AllProfiles").Select(p => (string)p["profile_name"]));

            app.Call("GetChannelsNameJson", new JArray());
            Assert.Equal("", (string)app.Call("Send_ChannelNameList")[0]["ch_name"]);
            // After the names were blanked, loading the listed profile must bring Dock back from
            // the saved file.
            app.Call("GetAndLoadDbJson", new[] { new { id = "profile_list_1" } });
            Assert.Equal("Dock", (string)app.Call("Send_ChannelNameList")[0]["ch_name"]);
            Assert.Equal("success", (string)app.Call("UpdateProfileName", new[] { new { profile_name = "Front" } })[0]["update_profile_name_data_status"]);
            Assert.True(File.Exists(Path.Combine(WebApp.Profiles, "Front.cpg")));
            // A name that steps into the parent folder must be answered with fail.
            Assert.Equal("fail", (string)app.Call("UpdateProfileName", new[] { new { profile_name = "../Outside" } })[0]["update_profile_name_data_status"]);

            // R&D checks that the name is HTML-encoded on the page. Back.cpg checks that a name
            // given with its extension is not doubled, since a later save as Back is then found to
            // exist.
            app.Call("SendSaveAs", new[] { new { save_file_name = "R&D", save_file_path = WebApp.Profiles } });
            app.Call("SendSaveAs", new[] { new { save_file_name = "Back.cpg", save_file_path = WebApp.Profiles } });
            Assert.Equal("Exists", (string)app.Call("SendSaveAs", new[] { new { save_file_name = "Back", save_file_path = WebApp.Profiles } })[0]["save_as_status"]);
            // Deleting removes the current profile, Back, so a second delete finds nothing and
            // answers Fail.
            Assert.Equal("Success", (string)app.Call("SendDeleteProfile"));
            Assert.False(File.Exists(Path.Combine(WebApp.Profiles, "Back.cpg")));
            Assert.Equal("Fail", (string)app.Call("SendDeleteProfile"));
            string page = app.Get("Radio.aspx");
            Assert.Contains(">Front<", page);
            Assert.Contains(">R&amp;D<", page);
            Assert.DoesNotContain(">Back<", page);
        }

        [Fact]
        public void Profile_SavedAsRightAfterAStart_IsWritten()
        {
            // Restarting the shared app checks that SaveAs writes a file even with no profile
            // opened or made first.
            app.Dispose();
            app.Start();
            Assert.Equal("NoExists", (string)app.Call("SendSaveAs", new[] { new { save_file_name = "Fresh", save_file_path = WebApp.Profiles } })[0]["save_as_status"]);
            Assert.True(File.Exists(Path.Combine(WebApp.Profiles, "Fresh.cpg")));
        }

        [Fact]
        public void HelpPaneSetting_ThatTheDatabaseCannotTake_IsNotReportedSaved()
        {
            // With user_info renamed, the update cannot be stored, so the call must end in an HTTP
            // error instead of reporting success.
            WebApp.Sql("alter table user_info rename to user_info_away");
            try { Assert.Throws<WebException>(() => app.Call("ChangeHelpPaneSetting", new[] { new { help_pane_option = true } })); }
            finally { WebApp.Sql("alter table user_info_away rename to user_info"); }
        }

        [Fact]
        public void RenamedChannel_WithNoVoiceFileUnderItsOldName_KeepsItsOwnVoiceData()
        {
            OneFrequencyAndChannels("Mill", "Pier");
            app.Call("UploadFile", WebApp.VoiceFile(0, "Mill", WebApp.Wav(4000, i => 8000 * System.Math.Sin(i / 5.0))));
            // SavedVoices returns per-channel voice data under a label, and entry 1 is Pier's,
            // which had no upload.
            byte[] pier = app.SavedVoices("RenameBefore")[1];
            var channels = (JArray)app.Call("Send_Channels");
            channels[1]["ch_name"] = "Quay";
            app.Call("GetChannelsNameJson", channels);
            // Pier is renamed with no voice file under its old name, so its voice data must stay
            // byte for byte the same.
            Assert.Equal(pier, app.SavedVoices("RenameAfter")[1]);
        }

        [Fact]
        public void ReorderedChannels_TakeTheirVoiceDataAndEscalateCallAlong()
        {
            OneFrequencyAndChannels("Kiln", "Weir");
            app.Call("UploadFile", WebApp.VoiceFile(0, "Kiln", WebApp.Wav(4000, i => 8000 * System.Math.Sin(i / 5.0))));
            app.Call("UploadFile", WebApp.VoiceFile(1, "Weir", WebApp.Wav(4000, i => 8000 * System.Math.Sin(i / 2.0))));
            var settings = new JObject();
            // Settings come back with a four-character prefix on each name, and dropping it gives
            // the names GetRadioSetJson takes.
            foreach (JProperty setting in app.Call("Send_SetData")[0]) settings[setting.Name.Substring(4)] = setting.Value;
            // The read name lacks the _value suffix the save expects, so the restore-factory flag
            // is copied across.
            settings["enable_restore_factory_default_value"] = settings["enable_restore_factory_default"];
            settings["escalate_call_value"] = 2; settings["escalate_call_timer_value"] = 0; settings["escalate_call_tone_value"] = 0;
            settings["escalate_call_channel_name_value"] = "Weir";
            app.Call("GetRadioSetJson", new[] { settings });
            byte[][] before = app.SavedVoices("OrderBefore");

            var channels = (JArray)app.Call("Send_Channels");
            var added = channels[0].DeepClone();
            added["ch_name"] = added["ch_previous_ch_name"] = "Ford";
            // The new order is Weir, then Kiln, then a copy of Kiln whose previous name is its
            // own, Ford. Voice data must follow the two moved channels, Ford takes nothing from
            // Kiln, and the third slot stays as before.
            app.Call("GetChannelsJson", new JArray(channels[1], channels[0], added));
            byte[][] after = app.SavedVoices("OrderAfter");
            Assert.Equal(before[1], after[0]);
            Assert.Equal(before[0], after[1]);
            Assert.Equal(before[2], after[2]);
            // The escalate call named Weir, which is now first, so the stored channel must read 1.
            Assert.Equal(1, (int)app.Call("Send_EsaclateChannel")[0]["ch_escalate_call_channel"]);
        }

        [Fact]
        public void OpenFileCheck_WithNoFileChosen_AnswersNoFileName()
        {
            Assert.Equal("NoFileName", (string)app.Call("CheckOpenFileExists"));
        }

        [Fact]
        public void UploadedWav_AttachesToTheChannelAndIsRemoved()
        {
            OneFrequencyAndChannels("Dock");
            string wav = WebApp.Wav(4000, i => 8000 * System.Math.Sin(i / 5.0));
            var file = WebApp.VoiceFile(0, "Dock", wav, "dock.wav");
            // An empty file name is answered with Fail, and a named WAV with SUCCESS.
            Assert.Equal("Fail", (string)app.Call("UploadFile", WebApp.VoiceFile(0, "Dock", wav, "")));
            Assert.Equal("SUCCESS", (string)app.Call("UploadFile", file));
            // The flag marks the channel as using the uploaded voice until RemoveVoiceData clears
            // it.
            Assert.True((bool)app.Call("Send_Channels")[0]["ch_using_import_voice_file_data"]);
            Assert.Equal("Success", (string)app.Call("RemoveVoiceData", file));
            Assert.False((bool)app.Call("Send_Channels")[0]["ch_using_import_voice_file_data"]);

            // A file that is no WAV is refused and not left in the served folder; loud samples
            // saturate instead of wrapping round.
            Assert.Equal("NOT_RIFF", (string)app.Call("UploadFile", WebApp.VoiceFile(0, "Dock", System.Convert.ToBase64String(new byte[64]), "notes.txt")));
            Assert.False(File.Exists(Path.Combine(WebApp.Src, "notes.txt")));
            Assert.Equal("SUCCESS", (string)app.Call("UploadFile", WebApp.VoiceFile(0, "Dock", WebApp.Wav(512, i => 32000))));
            Assert.Equal(0xFE, app.SavedVoices("Loud")[0][0]);
        }

        [Fact]
        public void LicenceKey_IsRefused_SoOnlyEightChannelsAreListed()
        {
            // The register dialog on the page shows that the app starts unregistered.
            Assert.Contains("modalRegister", app.Get("Radio.aspx"));
            Assert.Equal("fail", (string)app.Call("GetLicenseKeyJson", new[] { new { license_key = "0000-0000-0000" } }));
            OneFrequencyAndChannels("1", "2", "3", "4", "5", "6", "7", "8", "9");
            // Nine channels are sent, but without a licence only eight come back.
            Assert.Equal(8, app.Call("Send_Channels").Count());
        }
    }
}
