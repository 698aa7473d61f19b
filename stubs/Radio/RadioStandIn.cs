// Stand-in for the radio (a device): socat opens a pseudo-terminal pair, the web app opens one end
// as its serial port and this program answers SerialProcess's commands on the other end from a
// memory image, so a read returns the bytes last written. Usage:
//   mono RadioStandIn.exe <port link, e.g. /dev/ttyUSB9> [serial number]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

public static class RadioStandIn
{
    const byte ACK = 0x06, NAK = 0x15;
    const int PromptTextAddress = 2768, PromptTextLength = 18, CodeplugVersionAddress = 288 + 0x1A, FirmwareVersionAddress = 320;

    static readonly byte[] image = new byte[0x10000];
    // Voice prompts by number (from 1): a 256-byte header with the prompt's text at 16, then its audio.
    static readonly byte[][] headers = new byte[256][];
    static readonly List<byte>[] prompts = new List<byte>[256];
    static SerialPort port;

    static void Main(string[] args)
    {
        string link = args[0], serialNumber = args.Length > 1 ? args[1] : "STANDIN001";
        // A cleared image: no channels on. The model definition block at 256 holds the serial number
        // at 0x10 (ten characters); bit 0 of its byte 6 set makes this a CLR PLUS.
        image[256 + 6] = 0x01;
        Encoding.ASCII.GetBytes(serialNumber.PadRight(10).Substring(0, 10)).CopyTo(image, 256 + 0x10);
        // Versions as five characters, read back as "NNN.NN": the codeplug's at 0x1A of the block at
        // 288, the firmware's at the start of the block at 320.
        Encoding.ASCII.GetBytes("R0102").CopyTo(image, CodeplugVersionAddress);
        Encoding.ASCII.GetBytes("R0100").CopyTo(image, FirmwareVersionAddress);
        // The radio's own end is linked outside /dev, so the app's port list shows only the link.
        string end = Path.Combine(Path.GetTempPath(), Path.GetFileName(link) + ".radio");
        var socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + link + " pty,raw,echo=0,link=" + end) { UseShellExecute = false });
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (!socat.HasExited) socat.Kill(); };
        while (!File.Exists(end)) Thread.Sleep(50);
        port = new SerialPort(end, 115200);
        port.Open();
        Console.WriteLine("radio on " + link);
        while (true) Answer(serialNumber);
    }

    static byte Next() { return (byte)port.ReadByte(); }

    static byte[] Next(int count)
    {
        byte[] data = new byte[count];
        for (int n = 0; n < count;) n += port.Read(data, n, count - n);
        return data;
    }

    static void Reply(params byte[] data)
    {
        port.Write(new[] { ACK }, 0, 1);
        port.Write(data, 0, data.Length);
    }

    static byte[] Text(string text) { return Encoding.ASCII.GetBytes(text.PadRight(16, '\0').Substring(0, 16)); }

    static string Version(int address) { return Encoding.ASCII.GetString(image, address, 3) + "." + Encoding.ASCII.GetString(image, address + 3, 2); }

    static int PromptText(int number) { return PromptTextAddress + (number - 1) * PromptTextLength; }

    static List<byte> Prompt(int number) { return prompts[number] ?? (prompts[number] = new List<byte>()); }

    static void Answer(string serialNumber)
    {
        byte command = Next();
        switch ((char)command)
        {
            case 'R': case 'W': case 'Z': case 'B': Reply(); break;
            case 'h': Next(); Reply(); break;
            case 'S': Reply(Text(serialNumber)); break;
            case 'F': Reply(Text(Version(FirmwareVersionAddress))); break;
            case 'C': Reply(Text(Version(CodeplugVersionAddress))); break;
            case 'P': Reply(Text("")); break;
            case 'r':
                {
                    int address = Next() << 8 | Next(), length = Next();
                    byte[] data = new byte[length];
                    Array.Copy(image, address, data, 0, length);
                    Reply(data);
                    break;
                }
            case 'w':
                {
                    int address = Next() << 8 | Next(), length = Next();
                    Next(length).CopyTo(image, address);
                    Reply();
                    break;
                }
            case 'e':
                {
                    int number = Next();
                    Prompt(number).Clear();
                    headers[number] = null;
                    for (int n = 0; n < PromptTextLength; n++) image[PromptText(number) + n] = 0xFF;
                    Reply();
                    break;
                }
            case 't':
                {
                    int number = Next();
                    byte[] text = Next(PromptTextLength);
                    text.CopyTo(image, PromptText(number));
                    text.CopyTo(headers[number] = new byte[256], 16);
                    Reply();
                    break;
                }
            case 'd':
                {
                    int number = Next(), length = Next() << 8 | Next();
                    Prompt(number).AddRange(Next(length));
                    Reply();
                    break;
                }
            case 'v':
                {
                    // Prompt files are numbered 0x63 + prompt; block 0 is the header, block k audio from (k - 1) * 256.
                    int number = (Next() - 0x63) & 0xFF, block = Next(), start = (block - 1) * 256;
                    List<byte> prompt = Prompt(number);
                    byte[] data = new byte[256];
                    if (block == 0 && headers[number] != null) data = headers[number];
                    else for (int n = 0; n < data.Length; n++) data[n] = block > 0 && start + n < prompt.Count ? prompt[start + n] : (byte)0xFF;
                    Reply(data);
                    break;
                }
            default: port.Write(new[] { NAK }, 0, 1); break;
        }
    }
}
