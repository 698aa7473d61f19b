/*
 * Turns spoken text or a chosen WAV file into 8-bit voice prompt buffers, and serves radio and
 * profile data to the page's client script. OutputWavFile speaks text into 8 kHz PCM, writes
 * temp.wav and parses it through OpenWavFile, ReadFmt and ReadData. ConvertWavFile parses a chosen
 * file through ReadFmt and ConvertWavData, which for 16-bit mono runs a low-pass then a high-pass
 * IIR stage and MuLawAlgorithm. Both paths end in the same offset-and-gain step, which fills
 * write_voice_prompt_data or import_voice_prompt_data. The WAV readers share reader and header
 * fields on the page, so the RIFF checks, then ReadFmt, then the data reader must run in that
 * order on one open file. The remaining methods load profile lists from SQLite into Global arrays
 * and page controls, and static page methods read and write those Global values.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Threading;
using System.Data;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using BelsaLor.Applications.basepage;
using BelsaLor.Applications.serialProcess;
using System.Data.SQLite;
using System.Web.UI.HtmlControls;

namespace BelsaLor
{
    public partial class Radio : BasePage
    {
                
        /// <summary>
        /// Copies the first 65280 entries of eeprom_data into the Global import array picked by
        /// ch_num, each as a two-digit uppercase hex string, so 10 becomes "0A". ch_num 0 to 15
        /// selects g_import_voice_file_data_1 to _16; any other value runs the loop without writing
        /// anything. eeprom_data and the chosen array must both hold at least 65280 entries, or
        /// indexing throws.
        /// </summary>
        protected void Check_Import_Voice_Data_File_Section(int ch_num)
        {
            for (int i = 0; i < 65280; i++)
            {
                if (ch_num == 0) { Global.g_import_voice_file_data_1[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 1) { Global.g_import_voice_file_data_2[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 2) { Global.g_import_voice_file_data_3[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 3) { Global.g_import_voice_file_data_4[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 4) { Global.g_import_voice_file_data_5[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 5) { Global.g_import_voice_file_data_6[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 6) { Global.g_import_voice_file_data_7[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 7) { Global.g_import_voice_file_data_8[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 8) { Global.g_import_voice_file_data_9[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 9) { Global.g_import_voice_file_data_10[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 10) { Global.g_import_voice_file_data_11[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 11) { Global.g_import_voice_file_data_12[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 12) { Global.g_import_voice_file_data_13[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 13) { Global.g_import_voice_file_data_14[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 14) { Global.g_import_voice_file_data_15[i] = eeprom_data[i].ToString("X2"); }
                else if (ch_num == 15) { Global.g_import_voice_file_data_16[i] = eeprom_data[i].ToString("X2"); }
            }
        }

        /// <summary>
        /// Converts 8-bit samples into the prompt buffer layout and stores it in
        /// write_voice_prompt_data; ReadData calls it for 8-bit mono files. The steps match
        /// ImportVoicePromptData, which differs only in the field it fills.
        /// </summary>
        protected void UserVoicePromptData(byte[] data)
        {
            int buf;
            int mod = data.Length % 0x100;
            // The length is rounded up to a multiple of 0x100: 1000 samples give mod 232 and a
            // length of 1024. A length already on a boundary still gains a whole block, so 512
            // samples become 768 and an empty input becomes 256 bytes of 0x7f.
            int new_length = data.Length + (0x100 - mod);
            byte[] new_data = new byte[new_length];
            for (int i = 0; i < new_data.Length; i++)
            {
                // Every slot past the last sample keeps 0x7f, the same value a centred sample has
                // after the gain step below.
                new_data[i] = 0x7f;
            }
            for (int i = 0; i < data.Length; i++)
            {
                // Adding 0xff and casting to byte wraps, so this subtracts one modulo 256: 0x80
                // becomes 0x7F, and 0x00 becomes 0xFF, which the gain step then pushes to the 0xFE
                // limit.
                new_data[i] = (byte)(data[i] + 0xff);

                buf = (new_data[i]);
                buf -= 0x7f;
                // Centres on 0x7f and scales by 1.4 with integer division, which truncates toward
                // zero. An intermediate of 0xBF gives 64, then 896, then 89, and 89 + 0x7f is
                // 0xD8. An intermediate of 0x7A gives -5, then -70, then -7, and the result is
                // 0x78.
                buf *= 14;
                buf /= 10;
                // Saturates instead of wrapping; 0xFE at the top, since 0xFF marks blank audio.
                new_data[i] = (byte)Math.Max(0x00, Math.Min(0xFE, buf + 0x7f));

            }

            // Each call assigns a new array, so nothing from an earlier prompt is kept in this
            // field.
            write_voice_prompt_data = new_data;
        }
        /// <summary>
        /// Applies the same padding, minus-one offset and 1.4 gain as UserVoicePromptData but
        /// stores the result in import_voice_prompt_data. ConvertWavData calls it for 8-bit mono
        /// input, and for 16-bit mono input after companding it to 8 bits.
        /// </summary>
        protected void ImportVoicePromptData(byte[] data)
        {
            int buf;
            int mod = data.Length % 0x100;
            int new_length = data.Length + (0x100 - mod);
            byte[] new_data = new byte[new_length];
            for (int i = 0; i < new_data.Length; i++)
            {
                new_data[i] = 0x7f;
            }
            for (int i = 0; i < data.Length; i++)
            {
                new_data[i] = (byte)(data[i] + 0xff);

                buf = (new_data[i]);
                buf -= 0x7f;
                buf *= 14;
                buf /= 10;
                // Saturates instead of wrapping; 0xFE at the top, since 0xFF marks blank audio.
                new_data[i] = (byte)Math.Max(0x00, Math.Min(0xFE, buf + 0x7f));
            }

            import_voice_prompt_data = new_data;
        }

        /// <summary>
        /// Speaks text with the installed speech engine into memory, saves the audio as temp.wav
        /// beside the page and parses it with OpenWavFile, which passes 8-bit mono data on to
        /// UserVoicePromptData. The work runs on a separate thread, and Join holds the caller until
        /// speaking, writing and parsing have finished.
        /// </summary>
        protected void OutputWavFile(int num, string text)
        {
            int lang_cnt = 0;

            string filePath, path;

            // MapPath(".") gives the physical folder of the current request, so temp.wav lands
            // there and each call overwrites the file from the previous call.
            path = Server.MapPath(".");

            string filename = path + "\\normalized.wav";

            Thread thread = new Thread(() =>
            {
                using (var stream = new MemoryStream())
                using (var synthesizer = new System.Speech.Synthesis.SpeechSynthesizer())
                {
                    // SetOutputStream is looked up by reflection as a non-public instance method
                    // so the synthesizer can write into the MemoryStream. If the lookup finds
                    // nothing, method is null and the Invoke below throws.
                    var method = synthesizer.GetType().GetMethod("SetOutputStream", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    // Requests PCM at 8000 samples per second, 8 bits and one channel; ReadFmt
                    // accepts this rate because its limit is 8000.
                    var speechFormat = new System.Speech.AudioFormat.SpeechAudioFormatInfo(System.Speech.AudioFormat.EncodingFormat.Pcm, 8000, 8, 1, 16000, 2, null);

                    // lang_cnt sizes both name arrays, and the foreach fetches the voice list
                    // again. Both calls must return the same voices, or k runs past the arrays.
                    lang_cnt = synthesizer.GetInstalledVoices().Count;

                    string[] curVoiceNames = new string[lang_cnt];
                    string[] curcultureNames = new string[lang_cnt];

                    int k = 0;

                    foreach (var voice in synthesizer.GetInstalledVoices())
                    {
                        var voiceInfo = voice.VoiceInfo;

                        curVoiceNames[k] = voiceInfo.Name;
                        curcultureNames[k] = voiceInfo.Culture.IetfLanguageTag;
                        k++;
                    }

                    // Each voice whose IETF culture tag equals Global.g_base_language is selected
                    // in turn, so the last match wins. With no match the engine's default voice
                    // stays active. The string comparison is exact, so "en-US" does not match
                    // "en-us".
                    for (int i = 0; i < lang_cnt; i++)
                    {
                        if (Global.g_base_language == curcultureNames[i])
                        {
                            synthesizer.SelectVoice(curVoiceNames[i].ToString());
                        }
                    }

                    // Passes the stream, the format and two flags set to true. The redirect has to
                    // come before Speak, because Speak writes to whatever output is set at that
                    // moment.
                    method.Invoke(synthesizer, new object[] { stream, speechFormat, true, true });

                    synthesizer.Volume = 100;

                    // Speak is synchronous, so the stream holds the whole utterance when the call
                    // returns.
                    synthesizer.Speak(text);

                    // FileMode.Create truncates any existing temp.wav, and FileShare.None keeps
                    // the file locked until the copy finishes.
                    filePath = path + "\\temp.wav";
                    using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        // Speak leaves the position at the end, so it is rewound to 0 before
                        // copying in 4 KB chunks until Read returns 0.
                        stream.Position = 0;
                        var buf = new byte[1024 * 4];
                        while (true)
                        {
                            var len = stream.Read(buf, 0, buf.Length);
                            if (len == 0)
                                break;
                            fileStream.Write(buf, 0, len);
                        }
                    }

                    // Both branches are empty. A file that OpenWavFile rejects leaves
                    // write_voice_prompt_data as it was. On success with 8-bit mono data, ReadData
                    // has already stored the new buffer.
                    if (OpenWavFile(filePath))
                    {
                    }
                    else
                    {
                    }
                }
            });

            // Join makes the request wait for the thread, so the method returns only after the
            // file has been written and parsed.
            thread.Start();
            thread.Join();

        }

        /// <summary>
        /// Checks the RIFF and WAVE tags, then ReadFmt and ReadData consume the rest through the
        /// shared m_binReader. The order matters because each step starts where the last one
        /// stopped, and ReadData needs numChannels and BitsPerSample from ReadFmt. The method
        /// closes the stream and returns false at the first mismatch, and returns true once the
        /// data chunk has been read.
        /// </summary>
        public bool OpenWavFile(string filename)
        {
            // OPEN THE FILE IN READ BINARY MODE
            this.m_fInfo = new FileInfo(filename);
            // m_fInfo, m_fStream and m_binReader are page fields shared with ReadFmt, ReadData and
            // ConvertWavFile, so two parses must not overlap on one page instance.
            this.m_fStream = m_fInfo.OpenRead();
            this.m_binReader = new BinaryReader(m_fStream);

            // START READING THE DATA
            // READ 4 BYTES, SHOULD BE "RIFF"
            this.chunkID = new byte[4];
            this.format = new byte[4];

            this.chunkID = this.m_binReader.ReadBytes(4);

            string str = Encoding.ASCII.GetString(chunkID, 0, 4);

            // The tag is decoded as ASCII and compared exactly, so a file starting with lowercase
            // "riff" is refused.
            if (str != "RIFF")
            {
                this.m_fStream.Close();
                return false;
            }

            // READ NEXT 4 BYTES, CHUNK SIZE
            this.chunkSize = this.m_binReader.ReadUInt32();

            // READ 4 BYTES, SHOULD BE "WAVE"
            this.format = this.m_binReader.ReadBytes(4);

            // Bytes 8 to 11 must spell WAVE; reading chunkSize only moves the reader past bytes 4
            // to 7.
            str = Encoding.ASCII.GetString(format, 0, 4);
            if (str != "WAVE")
            {
                this.m_fStream.Close();
                return false;
            }

            // READ THE 'FMT ' CHUNK
            if (this.ReadFmt() == false)
            {
                this.m_fStream.Close();
                return false;
            }

            // READ THE 'DATA' CHUNK
            if (this.ReadData() == false)
            {
                this.m_fStream.Close();
                return false;
            }

            // m_binReader still refers to the closed stream, and any further read through it
            // throws.
            this.m_fStream.Close();

            return true;
        }

        /// <summary>
        /// Reads the 'fmt ' chunk, which must come directly after the WAVE tag. The fields are read
        /// in this order and size: chunk size 4 bytes, format 2, channels 2, sample rate 4, byte
        /// rate 4, block align 2, bits 2. It returns false if the tag differs or the rate exceeds
        /// 8000. Otherwise the reader is left at the next chunk tag.
        /// </summary>
        private bool ReadFmt()
        {
            // READ 4 BYTES, SHOULD BE "fmt "
            this.fmtChunkID = new byte[4];
            this.fmtChunkID = this.m_binReader.ReadBytes(4);

            string str = Encoding.ASCII.GetString(fmtChunkID, 0, 4);
            if (str != "fmt ")
            {
                return false;
            }

            // READ THE SIZE OF THE 'fmt ' CHUNK (4 BYTES)
            this.fmtChunkSize = this.m_binReader.ReadUInt32();

            // READ AUDIO FORMAT (2 BYTES)
            this.audioFormat = this.m_binReader.ReadUInt16();

            // READ NUMBER OF CHANNELS (2 BYTES)
            this.numChannels = this.m_binReader.ReadUInt16();

            // READ SAMPLE RATE (4 BYTES)
            this.sampleRate = this.m_binReader.ReadUInt32();

            //byteRate;                   
            this.byteRate = this.m_binReader.ReadUInt32();
            //blockAssign;                
            this.blockAssign = this.m_binReader.ReadUInt16();
            //BitsPerSample;
            this.BitsPerSample = this.m_binReader.ReadUInt16();  //8,16bit

            //ExtraParamSize, then the rest of a longer (extensible) format chunk
            if (fmtChunkSize >= 18)
            {
                // A plain 16-byte PCM chunk skips this block. A larger chunk has its 2-byte extra
                // size read and the remaining bytes skipped: an 18-byte chunk skips 0 more, and a
                // 40-byte extensible chunk skips 22.
                this.extraPamSize = this.m_binReader.ReadUInt16();
                this.m_binReader.ReadBytes((int)fmtChunkSize - 18);
            }

            // The limit is inclusive: 8000 passes, while 11025 or 16000 fails. The check runs
            // after the whole chunk has been read, so the reader has already advanced when it
            // returns false.
            if (sampleRate > 8000)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the 'data' chunk, which must follow 'fmt ' directly; any other chunk between them
        /// makes it return false. The sample count is dataChunkSize divided by channels times bits
        /// over 8. For example, 16000 bytes of 16-bit mono give 8000 samples. One channel with
        /// fewer than 8 bits makes that divisor 0, and the division throws. Bit depths other than 8
        /// and 16 read nothing and still return true.
        /// </summary>
        private bool ReadData()
        {
            // READ 4 BYTES, SHOULD BE "data"
            this.dataChunkID = new byte[4];
            this.dataChunkID = this.m_binReader.ReadBytes(4);

            string str = Encoding.ASCII.GetString(dataChunkID, 0, 4);
            if (str != "data")
            {
                return false;
            }
            // READ THE SIZE OF THE DATA SECTION (4 BYTES)

            this.dataChunkSize = this.m_binReader.ReadUInt32();

            // CALCULATE NUMBER OF SAMPLES
            this.numSamples = (int)this.dataChunkSize / (this.numChannels * this.BitsPerSample / 8);

            int i;

            // READ THE INDIVIDUAL SAMPLES
            if (BitsPerSample == 8)
            {
                // Only 8-bit mono reaches UserVoicePromptData. Stereo and 16-bit data are loaded
                // into the data8 and data16 fields and go no further in this method.
                if (numChannels == 1)   // MONO
                {
                    this.data8L = new byte[numSamples];
                    // ReadBytes returns a shorter array if the file ends early, so a truncated
                    // data chunk gives a shorter buffer rather than an error.
                    this.data8L = this.m_binReader.ReadBytes(numSamples);
                    UserVoicePromptData(data8L);
                }
                else if (numChannels == 2)  // STEREO
                {
                    // Stereo frames store the left then the right sample, so the samples are read
                    // in pairs.
                    this.data8L = new byte[numSamples];
                    this.data8R = new byte[numSamples];
                    for (i = 0; i < numSamples; i++)
                    {
                        this.data8L[i] = this.m_binReader.ReadByte();
                        this.data8R[i] = this.m_binReader.ReadByte();
                    }
                }
            }
            else if (BitsPerSample == 16)
            {
                if (numChannels == 1)   // MONO
                {
                    this.data16L = new Int16[numSamples];
                    for (i = 0; i < numSamples; i++) this.data16L[i] = this.m_binReader.ReadInt16();
                }
                else if (numChannels == 2)  // STEREO
                {
                    this.data16L = new Int16[numSamples];
                    this.data16R = new Int16[numSamples];
                    for (i = 0; i < numSamples; i++)
                    {
                        this.data16L[i] = this.m_binReader.ReadInt16();
                        this.data16R[i] = this.m_binReader.ReadInt16();
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// http://www.speech.cs.cmu.edu/comp.speech/Section2/Q2.7.html 
        /// </summary>
        /// <param name="pcm16">pcm16 data</param>
        /// <returns> returns G.711 data</returns>



        private byte MuLawAlgorithm(short pcm16)
        {
            // Maps a signed sample onto one byte on a piecewise scale centred at 0x7F. Positive
            // input rises toward 0xFF and negative input falls toward 0x00, in segments of 16
            // steps each, with the step width doubling from 2 up to 256 further from zero.
            // ConvertWavData passes 16-bit samples divided by 16, so its inputs lie between -2048
            // and 2047. The final byte cast truncates the double toward zero.
            byte G711_Data;

            double pcm_data = pcm16;

            double mulaw_data;

            // Only inputs above 8158 reach 0xFF; the next segment stops at 0xEF + 15, which is
            // 0xFE.
            if (pcm_data > 8158)
            {
                mulaw_data = 0xff;
            }
            else if (pcm_data > 4062)
            {
                pcm_data -= 4062;
                pcm_data /= 256;
                if (pcm_data > 15)
                {
                    pcm_data = 15;
                }
                mulaw_data = 0xef + pcm_data;
            }
            else if (pcm_data > 2014)
            {
                pcm_data -= 2014;
                pcm_data /= 128;
                if (pcm_data > 15)
                {
                    pcm_data = 15;
                }
                mulaw_data = 0xdf + pcm_data;
            }
            else if (pcm_data > 990)
            {
                // For example, 1500 - 990 is 510, and 510 / 64 is 7.97. Then 0xCF + 7.97 is
                // 214.97, which the byte cast truncates to 214, or 0xD6.
                pcm_data -= 990;
                pcm_data /= 64;
                if (pcm_data > 15)
                {
                    pcm_data = 15;
                }
                mulaw_data = 0xcf + pcm_data;
            }
            else if (pcm_data > 478)
            {
                pcm_data -= 478;
                pcm_data /= 32;
                if (pcm_data > 15)
                {
                    pcm_data = 15;
                }
                mulaw_data = 0xbf + pcm_data;
            }
            else if (pcm_data > 222)
            {
                pcm_data -= 222;
                pcm_data /= 16;
                if (pcm_data > 15)
                {
                    pcm_data = 15;
                }
                mulaw_data = 0xaf + pcm_data;
            }
            else if (pcm_data > 94)
            {
                pcm_data -= 94;
                pcm_data /= 8;
                if (pcm_data > 15)
                {
                    pcm_data = 15;
                }
                mulaw_data = 0x9f + pcm_data;
            }
            else if (pcm_data > 30)
            {
                pcm_data -= 30;
                pcm_data /= 4;
                if (pcm_data > 15)
                {
                    pcm_data = 15;
                }
                mulaw_data = 0x8f + pcm_data;
            }
            else if (pcm_data > 0)
            {
                // Inputs 1 to 30 step by 2. Input 1 gives 0.5, which the (int) cast truncates to
                // 0, so it lands on 0x7F like zero. Input 30 gives 15, which is 0x8E.
                pcm_data /= 2;
                if (pcm_data > 15)
                {
                    pcm_data = 15;
                }
                mulaw_data = 0x7f + (int)pcm_data;
            }
            else if (pcm_data == 0)
            {
                mulaw_data = 0x7f;
            }
            else if (pcm_data > -32)
            {
                // The +1 before halving makes -1 and -2 both truncate to 0 and land on 0x7F. Input
                // -3 gives -1, or 0x7E, and -31 reaches -15, or 0x70.
                pcm_data += 1;
                pcm_data /= 2;
                if (pcm_data < -15)
                {
                    pcm_data = -15;
                }
                mulaw_data = 0x7f + (int)pcm_data;
            }
            else if (pcm_data > -96)
            {
                pcm_data += 31;
                pcm_data /= 4;
                if (pcm_data < -15)
                {
                    pcm_data = -15;
                }
                mulaw_data = 0x6f + (int)pcm_data;
            }
            else if (pcm_data > -224)
            {
                pcm_data += 95;
                pcm_data /= 8;
                if (pcm_data < -15)
                {
                    pcm_data = -15;
                }
                mulaw_data = 0x5f + (int)pcm_data;
            }
            else if (pcm_data > -480)
            {
                // For example, -300 + 223 is -77, and -77 / 16 is -4.81. The (int) cast truncates
                // that to -4, and 0x4F - 4 gives 0x4B.
                pcm_data += 223;
                pcm_data /= 16;
                if (pcm_data < -15)
                {
                    pcm_data = -15;
                }
                mulaw_data = 0x4f + (int)pcm_data;
            }
            else if (pcm_data > -992)
            {
                pcm_data += 479;
                pcm_data /= 32;
                if (pcm_data < -15)
                {
                    pcm_data = -15;
                }
                mulaw_data = 0x3f + (int)pcm_data;
            }
            else if (pcm_data > -2016)
            {
                pcm_data += 991;
                pcm_data /= 64;
                if (pcm_data < -15)
                {
                    pcm_data = -15;
                }
                mulaw_data = 0x2f + (int)pcm_data;
            }
            else if (pcm_data > -4064)
            {
                pcm_data += 2015;
                pcm_data /= 128;
                if (pcm_data < -15)
                {
                    pcm_data = -15;
                }
                mulaw_data = 0x1f + (int)pcm_data;
            }
            else if (pcm_data > -8160)
            {
                pcm_data += 4063;
                pcm_data /= 256;
                if (pcm_data < -15)
                {
                    pcm_data = -15;
                }
                mulaw_data = 0x0f + (int)pcm_data;
            }
            else
            {
                // Inputs at or below -8160 give 0x00. With inputs divided by 16 in ConvertWavData,
                // neither this branch nor the one above 8158 is reached from there.
                mulaw_data = 0x00;
            }
            G711_Data = (byte)mulaw_data;

            return G711_Data;

        }
        /// <summary>
        /// Walks the same header as OpenWavFile, but reports the outcome as a string and hands the
        /// data chunk to ConvertWavData. NOT_FORMAT covers both a wrong fmt tag and a sample rate
        /// over 8000. NOT_BIT means the 'data' tag did not follow. ConvertWavData returns false
        /// only for that tag, so stereo input or another bit depth still reports SUCCESS without
        /// updating import_voice_prompt_data.
        /// </summary>
        public string ConvertWavFile(string filename)
        {
            // OPEN THE FILE IN READ BINARY MODE
            this.m_fInfo = new FileInfo(filename);
            // These assignments replace the fields OpenWavFile uses, so the two parsers must not
            // run at once on one page.
            this.m_fStream = m_fInfo.OpenRead();
            this.m_binReader = new BinaryReader(m_fStream);

            // The file is closed on every path, also when a short or malformed file makes a read throw.
            try
            {
                // START READING THE DATA
                // READ 4 BYTES, SHOULD BE "RIFF"
                this.chunkID = new byte[4];
                this.format = new byte[4];

                this.chunkID = this.m_binReader.ReadBytes(4);

                string str = Encoding.ASCII.GetString(chunkID, 0, 4);

                if (str != "RIFF")
                {
                    return "NOT_RIFF";

                }

                // READ NEXT 4 BYTES, CHUNK SIZE
                this.chunkSize = this.m_binReader.ReadUInt32();

                // READ 4 BYTES, SHOULD BE "WAVE"
                this.format = this.m_binReader.ReadBytes(4);

                str = Encoding.ASCII.GetString(format, 0, 4);
                if (str != "WAVE")
                {
                    return "NOT_WAVE";
                }


                // READ THE 'FMT ' CHUNK
                if (this.ReadFmt() == false)
                {
                    return "NOT_FORMAT";
                }

                // READ THE 'DATA' CHUNK
                if (this.ConvertWavData() == false)
                {
                    return "NOT_BIT";
                }

                return "SUCCESS";
            }
            finally
            {
                this.m_fStream.Close();
            }
        }
        /// <summary>
        /// For 16-bit mono it reads all samples, low-pass filters them, high-pass filters the
        /// low-pass output, divides each value by 16 and compands it with MuLawAlgorithm into
        /// data8L, then stores the result through ImportVoicePromptData. 8-bit mono input goes
        /// straight to ImportVoicePromptData. Stereo input is only read into fields.
        /// </summary>
        private bool ConvertWavData()
        {
            // READ 4 BYTES, SHOULD BE "data"
            this.dataChunkID = new byte[4];
            this.dataChunkID = this.m_binReader.ReadBytes(4);

            Int16 x;
            string str = Encoding.ASCII.GetString(dataChunkID, 0, 4);
            if (str != "data")
            {
                return false;
            }
            // READ THE SIZE OF THE DATA SECTION (4 BYTES)

            this.dataChunkSize = this.m_binReader.ReadUInt32();

            // CALCULATE NUMBER OF SAMPLES
            this.numSamples = (int)this.dataChunkSize / (this.numChannels * this.BitsPerSample / 8);

            int i;
            // READ THE INDIVIDUAL SAMPLES
            if (BitsPerSample == 8)
            {
                if (numChannels == 1)   // MONO
                {
                    this.data8L = new byte[numSamples];
                    this.data8L = this.m_binReader.ReadBytes(numSamples);

                    ImportVoicePromptData(data8L);

                }
                else if (numChannels == 2)  // STEREO
                {
                    this.data8L = new byte[numSamples];
                    this.data8R = new byte[numSamples];
                    for (i = 0; i < numSamples; i++)
                    {
                        this.data8L[i] = this.m_binReader.ReadByte();
                        this.data8R[i] = this.m_binReader.ReadByte();
                    }
                }
            }
            else if (BitsPerSample == 16)
            {
                if (numChannels == 1)   // MONO
                {
                    // data8L gets a fresh array sized to numSamples to hold the companded bytes.
                    // The three Int16 arrays are local to this call.
                    this.data8L = new byte[numSamples];
                    Int16[] this_data16_original = new Int16[numSamples];
                    Int16[] filtering_LPF = new Int16[numSamples];
                    Int16[] filtering_HPF = new Int16[numSamples];


                    for (i = 0; i < numSamples; i++)
                    {
                        this_data16_original[i] = this.m_binReader.ReadInt16();

                    }

                    // Each output uses inputs i, i-1 and i-2 and outputs i-1 and i-2, so the loop
                    // must run forward to have earlier outputs ready.
                    for (i = 0; i < numSamples; i++)
                    {

                        // Indexes 0, 1 and 2 copy the input unfiltered, and from index 3 on the
                        // recursion runs seeded by those copies. With fewer than four samples
                        // nothing is filtered.
                        if (i > 2)
                        {
                            // LPF : IIR
                            filtering_LPF[i] = (Int16)AdjustedFilterForRadio_LPF(1, this_data16_original[i], this_data16_original[i - 1], this_data16_original[i - 2], filtering_LPF[i - 1], filtering_LPF[i - 2], i);
                        }
                        else
                        {
                            filtering_LPF[i] = this_data16_original[i];
                        }

                    }

                    // The high-pass stage takes filtering_LPF as its input, so the chain is
                    // low-pass first and then high-pass.
                    for (i = 0; i < numSamples; i++)
                    {
                        if (i > 2)
                        {
                            // HPF : IIR
                            filtering_HPF[i] = (Int16)AdjustedFilterForRadio_HPF(1, filtering_LPF[i], filtering_LPF[i - 1], filtering_LPF[i - 2], filtering_HPF[i - 1], filtering_HPF[i - 2], i);

                        }
                        else
                        {
                            filtering_HPF[i] = filtering_LPF[i];
                        }
                    }

                    // Mu law reduce bit : 16bit -> 8bit
                    // Mu law algorithm
                    for (i = 0; i < numSamples; i++)
                    {
                        // Dividing by 16 brings the Int16 range down to -2048 to 2047, truncating
                        // toward zero: 1000 gives 62 and -1000 gives -62.
                        x = (Int16)(filtering_HPF[i] / 16);

                        // For example, a filtered sample of 24000 becomes 1500 and then 0xD6.
                        data8L[i] = (byte)MuLawAlgorithm(x);
                    }

                    // The companded bytes then go through the same minus-one and 1.4 gain step as
                    // 8-bit input. A zero sample leaves MuLawAlgorithm as 0x7F and ends up here as
                    // 0x7E.
                    ImportVoicePromptData(data8L);

                }
                else if (numChannels == 2)  // STEREO
                {
                    this.data16L = new Int16[numSamples];
                    this.data16R = new Int16[numSamples];
                    for (i = 0; i < numSamples; i++)
                    {
                        this.data16L[i] = this.m_binReader.ReadInt16();
                        this.data16R[i] = this.m_binReader.ReadInt16();
                    }
                }
            }

            // Reaching here only means the 'data' tag matched, whatever the channel count or bit
            // depth.
            return true;
        }

        // Filter for radio
        // use butterworth Filter(New LPF & HPF)
        // LPF - fc:2200hz , Q : 0.707
        // HPF - fc:250hz , Q : 0.707
        public double AdjustedFilterForRadio_LPF(int type, Int16 pX, Int16 pX1, Int16 pX2, Int16 pY, Int16 pY1, int n)
        {
            // Computes one step of a second-order recursion: the coefficient-weighted inputs pX,
            // pX1 and pX2, minus den[0], minus the previous outputs pY and pY1 weighted by den[1]
            // and den[2]. Types 0 and 1 share the denominator and differ only in the numerator,
            // and any other type returns 0. With type 1, all inputs at 1000 and both outputs at 0,
            // the result is 2118.909 - 1, or 2117.909.
            double fresult = 0;
            if (type == 0)
            {
                double[] num = { 0.74826, 1.49652, 0.74826 };
                double[] den = { 1, 1.396835, 0.59620 };
                fresult = ((num[0] * pX) + (num[1] * pX1) + (num[2] * pX2)) - den[0] - (den[1] * pY) - (den[2] * pY1);
            }
            else if (type == 1)
            {
                double[] num = { 0.529727, 1.059455, 0.529727 };
                double[] den = { 1, 1.396835, 0.59620 };
                fresult = ((num[0] * pX) + (num[1] * pX1) + (num[2] * pX2)) - den[0] - (den[1] * pY) - (den[2] * pY1);

            }
            return fresult;
        }

        public double AdjustedFilterForRadio_HPF(int type, Int16 pX, Int16 pX1, Int16 pX2, Int16 pY, Int16 pY1, int n)
        {
            // Uses the same recursion form as the low-pass stage, with numerator weights that sum
            // to almost zero, so a constant input level adds little. With type 1, all inputs at
            // 1000 and both outputs at 0, it gives 530.35 - 1060.72 + 530.35 - 1, or about -1.02.
            // Any type other than 0 or 1 returns 0.
            double fresult = 0;
            if (type == 0)
            {
                double[] num = { 0.74915, -1.4983, 0.74915 };
                double[] den = { 1, -1.39929, 0.59732 };
                fresult = ((num[0] * pX) + (num[1] * pX1) + (num[2] * pX2)) - den[0] - (den[1] * pY) - (den[2] * pY1);
            }
            else if (type == 1)
            {
                double[] num = { 0.53035, -1.06072, 0.53035 };
                double[] den = { 1, -1.39929, 0.59732 };
                fresult = ((num[0] * pX) + (num[1] * pX1) + (num[2] * pX2)) - den[0] - (den[1] * pY) - (den[2] * pY1);
            }
            return fresult;
        }

        public void searchSaveProfileAddressList()
        {

            DataSet ds = SqliteQuery("select address from my_profile_data_address ");
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string cnt = (i + 1).ToString();
                    string profile_id = ds.Tables[0].Rows[i][0].ToString();                    
                    string folder, root;
                    folder = profile_id;
                    // root is the text before the first backslash, so "C:\x\y" yields "C:" and the
                    // browsers are rooted at "C:\". A stored path without a backslash makes
                    // IndexOf return -1, and Substring then throws.
                    root = folder.Substring(0, folder.IndexOf('\\'));
                    
                    SaveFilePath.Text = folder;
                    OpenFilePath.Text = folder;
                    Global.g_save_file_path = folder;
                    OpenFileBrowser.CurrentFolder = folder;
                    OpenFileBrowser.RootFolder = root + "\\";
                    OpenFileBrowser.Refresh();
                    SaveFileBrowser.CurrentFolder = folder;
                    SaveFileBrowser.RootFolder = root + "\\";
                    SaveFileBrowser.Refresh();

                    Global.g_save_read_radio_path = profile_id;
                    Global.g_profile_data_save_address = profile_id;


                }

            }
            else
            {
                string folder, root;
                root = Server.MapPath(".");
                string app_dir = Server.MapPath(".");
                string profile_dir = app_dir + @"\data\user\LOCAL";
                folder = profile_dir;
                root = folder.Substring(0, folder.IndexOf('\\'));

                System.IO.DirectoryInfo di = new DirectoryInfo(folder);
                if (di.Exists == true)
                {
                    SaveFilePath.Text = folder;
                    OpenFilePath.Text = folder;
                }
                else
                {
                    // CreateDirectory also creates any missing parent folders, so data and user
                    // need not exist beforehand.
                    Directory.CreateDirectory(folder);
                    SaveFilePath.Text = folder;
                    OpenFilePath.Text = folder;
                }

                Global.g_save_file_path = folder;
                OpenFileBrowser.CurrentFolder = folder;
                OpenFileBrowser.RootFolder = root + "\\";
                OpenFileBrowser.Refresh();
                SaveFileBrowser.CurrentFolder = folder;
                SaveFileBrowser.RootFolder = root + "\\";
                SaveFileBrowser.Refresh();

                // Unlike the stored-path branch, g_save_read_radio_path gets the application
                // folder here, while the other two Global paths get the LOCAL folder.
                Global.g_save_read_radio_path = app_dir;
                Global.g_profile_data_save_address = folder;
                // Single quotes are doubled so that a path containing ' stays inside one SQL
                // string literal.
                SqliteExecuteNonQuery("insert into my_profile_data_address values('" + Global.g_save_file_path.Replace("'", "''") + "')");

            }
        }
        /// <summary>
        /// Fills the Global profile arrays and the profile list markup from my_profile_info_data.
        /// The arrays are one longer than the row count and slot 0 stays null, so row i is stored
        /// at slot i + 1; Send_AllProfiles and Send_NewProfiles skip slot 0. With no rows the
        /// arrays have length 1, g_profile_data_index is 0 and a startup script hides the list.
        /// </summary>
        public void searchMyprofileList()
        {

            DataSet ds = SqliteQuery("select Id,Name,Model,Address,Details from my_profile_info_data ");
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                string profile_list_data = "";
                int profile_total_number = (ds.Tables[0].Rows.Count) + 1;

                Global.g_profile_data_id = new string[profile_total_number];
                Global.g_profile_data_name = new string[profile_total_number];
                Global.g_profile_data_model = new string[profile_total_number];
                Global.g_profile_data_address = new string[profile_total_number];


                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string cnt = (i + 1).ToString();
                    string profile_id = ds.Tables[0].Rows[i][0].ToString();
                    string profile_name = ds.Tables[0].Rows[i][1].ToString();
                    string profile_model = ds.Tables[0].Rows[i][2].ToString();
                    string profile_address = ds.Tables[0].Rows[i][3].ToString();

                    Global.g_profile_data_id[i + 1] = profile_id;
                    Global.g_profile_data_name[i + 1] = profile_name;
                    Global.g_profile_data_model[i + 1] = profile_model;
                    Global.g_profile_data_address[i + 1] = profile_address;

                    // The link id profile_list_N uses the same 1-based N as the Global slot that
                    // holds the profile, and the visible name is HTML-encoded.
                    profile_list_data = profile_list_data + "<div class ='profile-value'>" +
                    "<a href = \"javascript:void(0);\" id = \"profile_list_" + cnt + "\"  onclick = \"openProfileList(this)\" >" + HttpUtility.HtmlEncode(profile_name) + "</a>" +
                    "</div>";

                    // InnerHtml gets the accumulated string on every pass, so after the loop it
                    // holds all the rows.
                    myprofilesul.InnerHtml = profile_list_data;


                }

                // The row count is also the highest slot used in the Global arrays.
                Global.g_profile_data_index = ds.Tables[0].Rows.Count;
            }
            else
            {

                Global.g_profile_data_id = new string[1];
                Global.g_profile_data_name = new string[1];
                Global.g_profile_data_model = new string[1];
                Global.g_profile_data_address = new string[1];
                Global.g_profile_data_index = 0;
                // Registers a script, under an empty key, that calls profileListDisplayOff when
                // the page starts up in the browser.
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
                "", "profileListDisplayOff();",true);

            }

            // The ids are rewritten here in ascending id order, while names, models and addresses
            // keep the order of the first query, which has no ORDER BY.
            ds = SqliteQuery("SELECT * FROM my_profile_info_data ORDER BY id ASC");
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string profile_id = ds.Tables[0].Rows[i][0].ToString();

                    Global.g_profile_data_id[i + 1] = profile_id; 
                }
            }
        }


        /// <summary>
        /// Stores the read-radio names in g_read_radio_profile_name, again from slot 1 with slot 0
        /// left empty, and adds them to read_radio_ul as links whose id and text are both the
        /// encoded name. With no rows the array has length 1 and read_radio_ul keeps its previous
        /// content.
        /// </summary>
        public void searchReadRadioList()
        {

            DataSet ds = SqliteQuery("select read_radio_name from read_radio_info ");

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                string read_radio_list_data = "";
                int read_radio_total_number = (ds.Tables[0].Rows.Count) + 1;

                
                Global.g_read_radio_profile_name = new string[read_radio_total_number];
                

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string cnt = (i + 1).ToString();                    
                    string profile_id = ds.Tables[0].Rows[i][0].ToString();                    
                    
                    Global.g_read_radio_profile_name[i + 1] = profile_id;

                    read_radio_list_data = read_radio_list_data + "<div class ='profile-value'>" +
                    "<a href = \"javascript:void(0);\" id = \"" + HttpUtility.HtmlEncode(profile_id) + "\"  onclick = \"openReadRadioList(this)\" >" + HttpUtility.HtmlEncode(profile_id) + "</a>" +
                    "</div>";

                    read_radio_ul.InnerHtml = read_radio_list_data;
                }

                
            }
            else
            {                
                Global.g_read_radio_profile_name = new string[1];                
            }

            
        }

        /// <summary>
        /// Read Radio Dialog open add refresh event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void fileDialogRefresh(object sender, EventArgs e)
        {

            OpenFileBrowser.Refresh();
            SaveFileBrowser.Refresh();
        }

        /// <summary>
        /// Asks the serial object for the radio's serial number until a reply is non-null, and
        /// returns true as soon as one is. The counter is checked after each request: calls one to
        /// three retry on null, and on the fourth call the method returns false before looking at
        /// that reply, so at most three replies are examined.
        /// </summary>
        public bool checkSerialNumber() {
            int serial_try_cnt = 0;
            string sn;
            do
            {
                sn = serial.Send_SerialNumber_String();
                if (serial_try_cnt > 2)
                {
                    serial_try_cnt = 0;
                    return false;
                }
                serial_try_cnt++;

            } while (sn == null);

            if (sn != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A static page method callable from client script. It reads only Global values and packs
        /// them into one set_data object, returned in a one-element array. The channel count covers
        /// the first 16 channels when registered or the first 8 otherwise, counting those switched
        /// on and not disabled: 8 channels on with 2 of them disabled gives 6.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object[] Send_SetData()
        {

            List<set_data> setDataList = new List<set_data>();



            int active_channel_number = 0;
            int radio_channel;

            if (Global.g_register == true) { radio_channel = 16; }
            else { radio_channel = 8; }

            for (int i = 0; i < radio_channel; i++)
            {
                if(Global.g_channel_on_off[i] == true && Global.g_disable_channel[i] == false)
                {
                    active_channel_number++;
                }
            }

            setDataList.Add(new set_data()
            {
                set_click_read_radio = Global.g_click_read_radio
                ,
                set_click_profile_list = Global.g_click_profile_list
                ,
                set_help_pane = Global.g_help_pane
                ,
                set_model_name = Global.g_model_name
                ,
                set_profile_name = Global.g_open_profile_name
                ,
                set_regional_code = Global.g_regional_code
                ,
                set_serial_number = Global.g_serial_number
                ,
                set_firmware_version = Global.g_firmware_version
                ,
                set_codeplug_version = Global.g_codeplug_version
                ,
                set_frequency_range = Global.g_frequency_range
                ,
                set_maximum_channel = Global.g_maximum_channel
                ,
                set_codeplug_password = Global.g_codeplug_password
                ,
                set_confirm_password = Global.g_confirm_password
                ,
                set_enable_restore_factory_default = Global.g_enable_restore_factory_default
                ,
                set_battery_save_value = Global.g_battery_save_value
                ,
                set_codeplug_reset_delay_value = Global.g_codeplug_reset_delay
                ,
                set_transmit_timeout_timer_value = Global.g_transmit_timeout_timer_value
                ,
                set_pl_reverse_burst_value = Global.g_pl_reverse_burst_type_value
                ,
                set_low_battery_alert_tone_value = Global.g_low_battery_alert_tone_value
                ,
                set_talk_permit_tone_value = Global.g_talk_permit_tone_value
                ,
                set_keypad_tone_value = Global.g_keypad_tone_value
                ,
                set_roger_beep_tone_value = Global.g_roger_beep_tone_value
                ,
                set_accessory_sidetone_value = Global.g_accessory_sidetone_value
                ,
                set_led_pattern_value = Global.g_led_pattern_value
                ,
                set_auto_power_off_value = Global.g_auto_power_off_value
                ,
                set_accessory_microphone_gain_value = Global.g_accessory_microphone_gain_value
                ,
                set_internal_microphone_gain_value = Global.g_internal_microphone_gain_value
                ,
                set_accessory_vox_level_value = Global.g_accessory_vox_level_value
                ,
                set_vox_level_value = Global.g_vox_level_value
                ,
                set_mute_headset_volume_value = Global.g_mute_headset_volume_value
                ,
                set_language_value = Global.g_language_value
                ,
                set_call_tone_value = Global.g_call_tone_value
                ,
                set_channel_announcement_offset_value = Global.g_channel_announcement_offset_value
                ,
                set_power_up_audio_value = Global.g_power_up_audio_value
                ,
                set_power_down_audio_value = Global.g_power_down_audio_value
                ,
                set_menu_item_1_value = Global.g_menu_item_1_value
                ,
                set_menu_item_2_value = Global.g_menu_item_2_value
                ,
                set_menu_item_3_value = Global.g_menu_item_3_value
                ,
                set_menu_item_4_value = Global.g_menu_item_4_value
                ,
                set_pl_code_124_value = Global.g_pl_code_124_value
                ,
                set_pl_code_125_value = Global.g_pl_code_125_value
                ,
                set_pl_code_126_value = Global.g_pl_code_126_value
                ,
                set_pl_code_127_value = Global.g_pl_code_127_value
                ,
                set_pl_code_128_value = Global.g_pl_code_128_value
                ,
                set_pl_code_129_value = Global.g_pl_code_129_value
                ,
                set_pl_code_214_value = Global.g_pl_code_214_value
                ,
                set_pl_code_215_value = Global.g_pl_code_215_value
                ,
                set_pl_code_216_value = Global.g_pl_code_216_value
                ,
                set_pl_code_217_value = Global.g_pl_code_217_value
                ,
                set_pl_code_218_value = Global.g_pl_code_218_value
                ,
                set_pl_code_219_value = Global.g_pl_code_219_value
                ,
                set_channel_count = (active_channel_number)

            });

            object[] objects = setDataList.ToArray();
            return objects;
        }
        /// <summary>
        /// Returns every name from slot 1 onward of g_profile_data_name, as filled by
        /// searchMyprofileList. With only the empty slot 0, it returns an empty array.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object[] Send_AllProfiles()
        {
            int profile_name_length;
            List<all_profiles_data> allProfileDataList = new List<all_profiles_data>();

            profile_name_length = Global.g_profile_data_name.Length;
            for (int i = 0; i < profile_name_length; i++)
            {
                if (i != 0)
                {
                    allProfileDataList.Add(new all_profiles_data()
                    {
                        profile_name = Global.g_profile_data_name[i]

                    });
                }

            }

            object[] objects = allProfileDataList.ToArray();
            return objects;
        }
     
        /// <summary>
        /// Builds the choices for a new profile: two fixed model entries whose name and address are
        /// the model name, then one entry per saved profile. Profile ids follow the Global slot, as
        /// New_Profile_1, New_Profile_2 and so on. The address is the folder, a backslash, the name
        /// and ".cpg", so folder "D:\p" and name "A" give "D:\p\A.cpg". g_profile_data_address must
        /// be at least as long as the name array.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object[] Send_NewProfiles()
        {
            int profile_name_length;
            List<new_profiles_data> newProfilesDataList = new List<new_profiles_data>();

            

            profile_name_length = Global.g_profile_data_name.Length;

            newProfilesDataList.Add(new new_profiles_data()
            {
                profile_name = "CLR446"
                ,
                profile_id = "New_Model_1"
                ,
                profile_address = "CLR446"
                ,
                profile_type = "Model"
               
            });

            newProfilesDataList.Add(new new_profiles_data()
            {
                profile_name = "CLR PLUS"
                ,
                profile_id = "New_Model_2"
                ,
                profile_address = "CLR PLUS"
                ,
                profile_type = "Model"

            });

            for (int i = 0; i < profile_name_length; i++)
            {
                if (i != 0)
                {
                    newProfilesDataList.Add(new new_profiles_data()
                    {
                        profile_name = Global.g_profile_data_name[i]
                        ,
                        profile_id = "New_Profile_" + i
                        ,
                        profile_address = Global.g_profile_data_address[i] + "\\" + Global.g_profile_data_name[i] + ".cpg"
                        ,
                        profile_type = "Profile"

                    });
                }

            }

            object[] objects = newProfilesDataList.ToArray();
            return objects;
        }
        /// <summary>
        /// Returns one rf_data per frequency slot: g_used_frequency_number slots when registered,
        /// otherwise always 8. Bandwidth indexes above 5 and power levels above 3 are reset to 0 in
        /// the Global arrays themselves, so the correction persists. The bandwidth sent is the
        /// send_band_data entry at the stored index, not the index itself.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object[] Send_RfFrequency()
        {
            int frequency_number;

            List<rf_data> rfDataList = new List<rf_data>();

            if (Global.g_register == true) { frequency_number = Global.g_used_frequency_number; }
            else { frequency_number = 8; }

            for (int i = 0; i < frequency_number; i++)
            {
                if (Global.g_selectable_bandwidth[i] > 5)
                {
                    Global.g_selectable_bandwidth[i] = 0;
                }
                if (Global.g_selectable_power_level[i] > 3)
                {
                    Global.g_selectable_power_level[i] = 0;
                }
                rfDataList.Add(new rf_data()
                {
                    model_name = Global.g_model_name
                    ,
                    rf_frequency = Global.g_rf_frequency[i]
                    ,
                    rf_bandwidth = send_band_data[Global.g_selectable_bandwidth[i]]
                    ,
                    rf_powerlevel = Global.g_selectable_power_level[i]
                    ,
                    rf_compander = Global.g_companding_enable[i]
                });
            }




            object[] objects = rfDataList.ToArray();

            return objects;
        }

        /// <summary>
        /// Stores the frequency table received from the client in the Global arrays and echoes it
        /// back as rf_data. Products arrives as deserialized objects, so it is serialized to JSON
        /// again and parsed as a JArray; input that is not a JSON array makes JArray.Parse throw.
        /// Each entry needs rf_frequency, rf_bandwidth, rf_powerlevel and rf_compander, and a
        /// missing or non-numeric integer field makes its cast throw.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object GetRfFrequencyJson(object Products)
        {
            int frequency_number;
            List<rf_data> rfDataList = new List<rf_data>();

            string json_data = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Products);

            JArray parsed_data;
            parsed_data = JArray.Parse(json_data);

            // The stored count is capped by the shortest of the four Global arrays. With 20
            // entries and arrays of 16, 16 are stored, g_used_frequency_number becomes 16 and the
            // surplus entries are dropped.
            int frequency_capacity = Math.Min(Math.Min(Global.g_rf_frequency.Length, Global.g_selectable_bandwidth.Length),
                Math.Min(Global.g_selectable_power_level.Length, Global.g_companding_enable.Length));
            int received_number = Math.Min(parsed_data.Count(), frequency_capacity);

            Global.g_used_frequency_number = received_number;


            for (int i = 0; i < received_number; i++)
            {


                Global.g_rf_frequency[i] = (string)parsed_data[i]["rf_frequency"];
                int band_index = (int)parsed_data[i]["rf_bandwidth"];
                // rf_bandwidth arrives as an index into get_band_data and is stored as the value
                // found there; an index outside that table stores 0.
                Global.g_selectable_bandwidth[i] = (band_index >= 0 && band_index < get_band_data.Length) ? get_band_data[band_index] : 0;
                // Power level and compander are stored as received; the loop below resets power
                // levels above 3 only in the slots it covers.
                Global.g_selectable_power_level[i] = (int)parsed_data[i]["rf_powerlevel"];
                Global.g_companding_enable[i] = (int)parsed_data[i]["rf_compander"];
            }

            // When not registered the echo always covers 8 slots, so slots beyond the received
            // count go back to the client with whatever values they held before.
            if (Global.g_register == true) { frequency_number = Global.g_used_frequency_number; }
            else { frequency_number = 8; }

            for (int i = 0; i < frequency_number; i++)
            {
                if (Global.g_selectable_bandwidth[i] > 5)
                {
                    Global.g_selectable_bandwidth[i] = 0 ;
                }
                if (Global.g_selectable_power_level[i] > 3)
                {
                    Global.g_selectable_power_level[i] = 0;
                }

                // The echo carries the stored bandwidth value itself, not a send_band_data lookup
                // as in Send_RfFrequency.
                rfDataList.Add(new rf_data()
                {
                    model_name = Global.g_model_name

                    ,
                    rf_frequency = Global.g_rf_frequency[i]

                    ,
                    rf_bandwidth = Global.g_selectable_bandwidth[i]
                    ,
                    rf_powerlevel = Global.g_selectable_power_level[i]
                    ,
                    rf_compander = Global.g_companding_enable[i]
                });
            }

            // Send_Channels runs after the table has been stored and before the echo is returned.
            Send_Channels();

            return rfDataList.ToArray();
        }




    }
}
