// Stand-in for System.Speech (Windows only; Mono has none): the members the web app calls. Speech comes
// from espeak-ng (Debian package), converted to the PCM format given to SetOutputStream.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Speech.AudioFormat;
using System.Text;

namespace System.Speech.AudioFormat
{
    /// <summary>
    /// Speak depends on SetOutputStream having run first: it takes the sample rate, sample width
    /// and channel count from the stored format and writes to the stored stream, which Dispose
    /// closes only if asked to.
    /// </summary>
    public enum EncodingFormat { Pcm = 1 }

    public class SpeechAudioFormatInfo
    {
        public SpeechAudioFormatInfo(EncodingFormat encodingFormat, int samplesPerSecond, int bitsPerSample, int channelCount,
            int averageBytesPerSecond, int blockAlign, byte[] formatSpecificData)
        {
            // The encoding, byte rate, block align and extra data arguments are dropped, whereas
            // the System.Speech class keeps them as properties.
            SamplesPerSecond = samplesPerSecond;
            BitsPerSample = bitsPerSample;
            ChannelCount = channelCount;
        }

        public int SamplesPerSecond { get; }
        public int BitsPerSample { get; }
        public int ChannelCount { get; }
    }
}

namespace System.Speech.Synthesis
{
    public class VoiceInfo
    {
        public string Name { get; internal set; }
        public CultureInfo Culture { get; internal set; }
    }

    public class InstalledVoice
    {
        public VoiceInfo VoiceInfo { get; internal set; }
    }

    public sealed class SpeechSynthesizer : IDisposable
    {
        string voice = "en";
        Stream output;
        SpeechAudioFormatInfo format;
        bool headerInfo, closeStreamOnExit;

        public int Volume { get; set; } = 100;

        static string Espeak(string arguments, string input, Stream stdout)
        {
            var start = new ProcessStartInfo("espeak-ng", arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                string text = "";
                if (stdout == null) text = process.StandardOutput.ReadToEnd();
                else process.StandardOutput.BaseStream.CopyTo(stdout);
                process.WaitForExit();
                return text;
            }
        }

        // One voice per espeak-ng language that names a culture; the language is the voice's name.
        public ReadOnlyCollection<InstalledVoice> GetInstalledVoices()
        {
            var voices = new List<InstalledVoice>();
            foreach (string line in Espeak("--voices", "", null).Split('\n'))
            {
                string[] columns = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (columns.Length < 2 || columns[0] == "Pty") continue;
                try { voices.Add(new InstalledVoice { VoiceInfo = new VoiceInfo { Name = columns[1], Culture = new CultureInfo(columns[1]) } }); }
                catch (CultureNotFoundException) { }
            }
            return voices.AsReadOnly();
        }

        /// <summary>
        /// Any name is stored unchecked, whereas System.Speech throws ArgumentException for a voice
        /// it does not have.
        /// </summary>
        public void SelectVoice(string name) { voice = name; }

        // Private, as the caller reaches it by reflection.
        void SetOutputStream(Stream stream, SpeechAudioFormatInfo formatInfo, bool headerInfo, bool closeStreamOnExit)
        {
            output = stream;
            format = formatInfo;
            this.headerInfo = headerInfo;
            this.closeStreamOnExit = closeStreamOnExit;
        }

        // espeak-ng gives 16-bit mono WAV; its samples are resampled and written in the output format.
        public void Speak(string textToSpeak)
        {
            var wav = new MemoryStream();
            Espeak("--stdout -v " + voice + " -a " + Volume, textToSpeak, wav);
            byte[] data = wav.ToArray();
            int rate = BitConverter.ToInt32(data, 24), at = 12;
            while (Encoding.ASCII.GetString(data, at, 4) != "data") at += 8 + BitConverter.ToInt32(data, at + 4);
            at += 8;
            int sourceCount = (data.Length - at) / 2, count = (int)((long)sourceCount * format.SamplesPerSecond / rate);
            int blockAlign = format.ChannelCount * format.BitsPerSample / 8;

            var writer = new BinaryWriter(output, Encoding.ASCII, true);
            if (headerInfo)
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF")); writer.Write(36 + count * blockAlign); writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                writer.Write(16); writer.Write((short)1); writer.Write((short)format.ChannelCount); writer.Write(format.SamplesPerSecond);
                writer.Write(format.SamplesPerSecond * blockAlign); writer.Write((short)blockAlign); writer.Write((short)format.BitsPerSample);
                writer.Write(Encoding.ASCII.GetBytes("data")); writer.Write(count * blockAlign);
            }
            for (int n = 0; n < count; n++)
            {
                short sample = BitConverter.ToInt16(data, at + 2 * (int)((long)n * rate / format.SamplesPerSecond));
                for (int c = 0; c < format.ChannelCount; c++)
                    if (format.BitsPerSample == 8) writer.Write((byte)(sample / 256 + 128));
                    else writer.Write(sample);
            }
            writer.Flush();
        }

        public void Dispose()
        {
            if (closeStreamOnExit) output?.Close();
        }
    }
}
