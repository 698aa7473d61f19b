using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebTests
{
    /// <summary>Reads and writes the stand-in radio on its own pseudo-terminal, linked as a USB serial port, through the page methods.</summary>
    [Collection("web")]
    public class RadioTests : IDisposable
    {
        readonly WebApp app;
        readonly Process radio;
        /// <summary>
        /// Eight hex digits from a new GUID give each instance its own path, so the links made for
        /// different tests do not collide.
        /// </summary>
        readonly string port = "/dev/ttyUSB" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public RadioTests(WebApp app)
        {
            this.app = app;
            // Its output is piped here, so socat, which it starts, does not hold the runner's output open.
            var start = WebApp.Mono(WebApp.Src + "/bin/RadioStandIn.exe", port);
            start.RedirectStandardOutput = true;
            radio = Process.Start(start);
            radio.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            if (!radio.HasExited) radio.Kill();
            Process.Start("pkill", "-f link=" + port).WaitForExit();
        }

        object Port(string name) => new[] { new { comport_name = name + " - " } };

        void NewProfile(string model)
        {
            app.Call("SendMakeNewProfile", new[] { new { model_name = model, model_type = "Model", model_id = "New_Model_2" } });
            app.Call("GetRfFrequencyJson", new[] { "462.5875", "467.7125" }.Select(f => new { rf_frequency = f, rf_bandwidth = 0, rf_powerlevel = 0, rf_compander = 0 }));
        }

        void OneChannel(string name, int frequency, string promptText)
        {
            // Receive and transmit share the same frequency value, and promptText fills the user
            // voice prompt text.
            var channels = new JArray(JObject.FromObject(new
            {
                ch_name = name, ch_user_vp = 1, ch_user_text = promptText, ch_rx_frequency = frequency, ch_tx_frequency = frequency, ch_rx_switch_bandwidth = 0,
                ch_tx_switch_bandwidth = 0, ch_rx_subtone = 0, ch_tx_subtone = 0, ch_pre_defined_vp = 0, ch_busy_lock = 0, ch_led_color = 0, ch_scramble = 0,
                ch_scan_on_off = false, ch_repeater_on_off = false, ch_dynamic_talkaround_scan = false, ch_tx_repeater_power = false, ch_disable_on = false,
                ch_previous_ch_name = name, ch_using_import_voice_file_data = false
            }));
            app.Call("GetChannelsNameJson", channels);
        }

        [Fact]
        public void ChannelWrittenToTheRadio_ReadsBackWithItsNameFrequencyAndSpokenPrompt()
        {
            NewProfile("CLR PLUS");
            OneChannel("Dock", 1, "Hello");
            Assert.Equal("Success", (string)app.Call("SendWriteRadio", Port(port)));

            // Replacing the local channel before the read means the asserted Dock, 1 and Hello can
            // only come back from the radio.
            OneChannel("Other", 0, "");
            Assert.Equal("Success", (string)app.Call("SendReadRadio", Port(port))[0]["read_radio_status"]);
            var channel = app.Call("Send_Channels")[0];
            Assert.Equal("Dock", (string)channel["ch_name"]);
            Assert.Equal(1, (int)channel["ch_rx_frequency"]);
            Assert.Equal("Hello", (string)channel["ch_user_text"]);
            Assert.Equal("462.587500", (string)app.Call("Send_RfFrequencyList")[0]["rf_frequency"]);

            NewProfile("CLR PLUS");
            app.Call("GetReadRadioJson", new[] { new { id = "STANDIN001" } });
            Assert.Equal("Dock", (string)app.Call("Send_ChannelNameList")[0]["ch_name"]);
            var versions = app.Call("Send_SetData")[0];
            Assert.Equal("R01.00", (string)versions["set_firmware_version"]);
            Assert.Equal("R01.02", (string)versions["set_codeplug_version"]);
        }

        [Fact]
        public void ImportedVoice_WrittenToTheRadio_ReadsBackToItsLastChunk()
        {
            NewProfile("CLR PLUS");
            OneChannel("Dock", 1, "");
            // 65100 samples of a sine with amplitude 8000 and a period of about 31.4 samples,
            // uploaded as channel 0's voice.
            app.Call("UploadFile", WebApp.VoiceFile(0, "Dock", WebApp.Wav(65100, i => 8000 * Math.Sin(i / 5.0))));
            // Channel 0's 65280 voice bytes as saved before writing, the reference for the
            // read-back.
            byte[] written = app.SavedVoices("FullVoice")[0];
            Assert.Equal("Success", (string)app.Call("SendWriteRadio", Port(port)));

            app.Call("RemoveVoiceData", WebApp.VoiceFile(0, "Dock", ""));
            Assert.Equal("Success", (string)app.Call("SendReadRadio", Port(port))[0]["read_radio_status"]);
            Assert.Equal(written, app.SavedVoices("FullVoiceBack")[0]);
        }

        [Fact]
        public void ProfileWrittenFromTheList_SendsStoredAudioWithScatteredFullBytes()
        {
            NewProfile("CLR PLUS");
            OneChannel("Dock", 1, "");
            // Saving creates Scattered.cpg, the file patched below.
            app.SavedVoices("Scattered");
            // The channel's stored audio: 2048 bytes with every eighth one 0xFF, then blank.
            byte[] audio = Enumerable.Range(0, 65280).Select(n => (byte)(n >= 2048 || n % 8 == 0 ? 0xFF : 0x10)).ToArray();
            string file = Path.Combine(WebApp.Profiles, "Scattered.cpg");
            byte[] image = File.ReadAllBytes(file);
            // Offset 8240 + 256 = 8496 is channel 0's voice area, where SavedVoices reads it.
            audio.CopyTo(image, 8240 + 256);
            File.WriteAllBytes(file, image);
            // A 1-based list position, such as the third entry giving "profile_modal_3"; a missing
            // name gives 0.
            int slot = app.Call("Send_AllProfiles").Select(p => (string)p["profile_name"]).ToList().IndexOf("Scattered") + 1;
            Assert.Equal("Success", (string)app.Call("SendWriteProfileListOnModal", new[] { new { id = "profile_modal_" + slot, comport = port + " - " } }));

            app.Call("RemoveVoiceData", WebApp.VoiceFile(0, "Dock", ""));
            Assert.Equal("Success", (string)app.Call("SendReadRadio", Port(port))[0]["read_radio_status"]);
            Assert.Equal(audio, app.SavedVoices("ScatteredBack")[0]);
        }

        [Fact]
        public void AutoDetect_InTheSavedLanguage_FindsTheRadioOnItsUsbPort()
        {
            WebApp.SaveLanguage("es-ES");
            try
            {
                app.Get("Radio.aspx");
                var autoDetect = new[] { new { comport_name = "Puerto COM de detección automática" } };
                Assert.Equal("no_password", (string)app.Call("CheckRadioBeforeRead", autoDetect));
                NewProfile("CLR PLUS");
                Assert.Equal("Success", (string)app.Call("SendReadRadio", autoDetect)[0]["read_radio_status"]);
            }
            finally { WebApp.SaveLanguage("en-US"); app.Get("Radio.aspx"); }
        }

        [Fact]
        public void ProgressPoll_WhileAReadWaitsOnASilentRadio_IsAnsweredAtOnce()
        {
            // With the stand-in gone, its pseudo-terminal stays open and nothing answers.
            radio.Kill();
            radio.WaitForExit();
            // The read runs on a separate task, so the progress poll can be sent while the read is
            // still pending.
            var read = Task.Run(() => app.Call("SendReadRadio", Port(port)));
            Thread.Sleep(500);
            var watch = Stopwatch.StartNew();
            Assert.InRange((int)app.Call("UpdateProgress_Tick"), 0, 100);
            // The poll must return within a second and not wait behind the stalled read.
            Assert.InRange(watch.ElapsedMilliseconds, 0, 1000);
            Assert.False(read.IsCompleted);
            // Result blocks until the read gives up, and the read must report Fail.
            Assert.Equal("Fail", (string)read.Result[0]["read_radio_status"]);
        }

        [Fact]
        public void ProfileOfAnotherModel_IsNotWritten()
        {
            // Built for CLR446 rather than CLR PLUS, the model that the other tests write
            // successfully.
            NewProfile("CLR446");
            OneChannel("Dock", 1, "");
            Assert.Equal("NotMatchModel", (string)app.Call("SendWriteRadio", Port(port)));
        }

        [Fact]
        public void PasswordChecks_FindNoPasswordOnTheRadio_AndFailWithNoPort()
        {
            Assert.Equal("no_password", (string)app.Call("CheckRadioBeforeRead", Port(port)));
            Assert.Equal("no_password", (string)app.Call("CheckRadioBeforeWrite", Port(port)));
            // No serial port exists at /tmp/no-radio, so the check reports fail_serial and not
            // no_password.
            Assert.Equal("fail_serial", (string)app.Call("CheckRadioBeforeRead", Port("/tmp/no-radio")));
        }

        [Fact]
        public void PortWithNoRadio_FailsToReadAndWrite()
        {
            NewProfile("CLR PLUS");
            Assert.Equal("Fail", (string)app.Call("SendReadRadio", Port("/tmp/no-radio"))[0]["read_radio_status"]);
            Assert.Equal("Fail", (string)app.Call("SendWriteRadio", Port("/tmp/no-radio")));
        }
    }
}
