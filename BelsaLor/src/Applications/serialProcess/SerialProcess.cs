// Serial link to the radio. Every request is one command byte followed by its arguments; the
// radio answers 0x06 (ACK) followed by the reply bytes the command defines, or 0x15 (NAK).
// Methods returning int give 0 on success and a negative value on failure; string methods give
// null when no valid reply came. The bytes of the last data reply are kept for GetReceive*.
using System;
using System.IO.Ports;
using System.Text;

namespace BelsaLor.Applications.serialProcess
{
    public class SerialProcess
    {
        const byte ACK = 0x06;
        SerialPort port;
        string portName;
        byte[] receiveData = new byte[0];

        public bool setPort(string name) { portName = name; return prepareSerialPort(); }

        // Opens the port and checks that a radio answers the serial number request.
        public bool searchFastPort(string name) { return setPort(name) && Send_SerialNumber_String() != null; }

        public bool prepareSerialPort()
        {
            try
            {
                closeSerialPort();
                port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One) { ReadTimeout = 1000, WriteTimeout = 1000 };
                port.Open();
                return true;
            }
            catch (Exception) { port = null; return false; }
        }

        public void closeSerialPort()
        {
            if (port != null && port.IsOpen) port.Close();
            port = null;
        }

        // Sends the request and reads the ACK and replyLength bytes into receiveData.
        int Exchange(int replyLength, params byte[] request)
        {
            if (port == null || !port.IsOpen) return -1;
            try
            {
                port.DiscardInBuffer();
                port.Write(request, 0, request.Length);
                if (port.ReadByte() != ACK) return -2;
                byte[] reply = new byte[replyLength];
                for (int n = 0; n < replyLength;) n += port.Read(reply, n, replyLength - n);
                receiveData = reply;
                return 0;
            }
            catch (Exception) { return -3; }
        }

        static byte[] Request(byte command, byte[] head, byte[] data)
        {
            byte[] request = new byte[1 + head.Length + data.Length];
            request[0] = command;
            head.CopyTo(request, 1);
            data.CopyTo(request, 1 + head.Length);
            return request;
        }

        string ExchangeString(byte command)
        {
            return Exchange(16, command) == 0 ? Encoding.ASCII.GetString(receiveData).Trim('\0', ' ') : null;
        }

        public int Send_ReadCodeplugMode() { return Exchange(0, (byte)'R'); }
        public int Send_WriteCodeplugMode() { return Exchange(0, (byte)'W'); }
        public int Send_ResetMode() { return Exchange(0, (byte)'Z'); }
        public int Send_ChangeSerialBps() { return Exchange(0, (byte)'B'); }
        public string Send_SerialNumber_String() { return ExchangeString((byte)'S'); }
        public string Send_CheckVersion_String() { return ExchangeString((byte)'F'); }
        public string Send_CodeplugVersion_String() { return ExchangeString((byte)'C'); }
        public string Send_CheckPassword_String() { return ExchangeString((byte)'P'); }

        // EEPROM reads of 32 bytes (16 for the last block) at address high * 256 + low.
        public int Send_ReadEeprom(byte high, byte low) { return Exchange(32, (byte)'r', high, low, 32); }
        public int Send_ReadEeprom_16(byte high, byte low) { return Exchange(16, (byte)'r', high, low, 16); }
        public int Send_ReadEeprom_VP(byte high, byte low) { return Exchange(18, (byte)'r', high, low, 18); }
        public int Send_ReadChannelInformation(byte high, byte low) { return Exchange(16, (byte)'r', high, low, 16); }

        public int Send_WriteEeprom(byte high, byte low, byte[] data)
        {
            return Exchange(0, Request((byte)'w', new byte[] { high, low, (byte)data.Length }, data));
        }

        // Writes the 32 bytes for radio address `offset` from a profile image, which holds radio
        // address n at n + 48 (as SendReadRadio stores block 256 at 304).
        public int Send_WriteEepromForSection(byte high, byte low, byte[] data, int offset)
        {
            byte[] section = new byte[32];
            Array.Copy(data, offset + 48, section, 0, 32);
            return Send_WriteEeprom(high, low, section);
        }

        // Writes row `row` of a two-dimensional write buffer.
        public int Send_WriteEepromFor2Arrange(byte high, byte low, int row, byte[,] data)
        {
            byte[] section = new byte[data.GetLength(1)];
            for (int n = 0; n < section.Length; n++) section[n] = data[row, n];
            return Send_WriteEeprom(high, low, section);
        }

        // Voice prompts are numbered from 1; each holds an 18-byte text and up to 0xFF00 bytes of audio.
        public int Send_EraseVoicePromptArea(int prompt) { return Exchange(0, (byte)'e', (byte)prompt); }
        public int Send_UpdateVoicePromptHead(int prompt) { return Exchange(0, (byte)'h', (byte)prompt); }
        public int Send_UpdateVoicePromptText(int prompt, byte[] text) { return Exchange(0, Request((byte)'t', new byte[] { (byte)prompt }, text)); }

        public int Send_WriteVoicePromptData(int prompt, byte[] data)
        {
            return Exchange(0, Request((byte)'d', new byte[] { (byte)prompt, (byte)(data.Length >> 8), (byte)data.Length }, data));
        }

        // Reads block `offset` (256 bytes; block 0 is the file's header) of prompt file 0x63 + prompt.
        public int Send_ReadVoicePrompt(byte file, byte offset) { return Exchange(256, (byte)'v', file, offset); }

        public byte[] GetReceiveData() { return receiveData; }
        public byte[] GetReceiveDataVp() { return receiveData; }
        public byte[] GetReceiveImportData() { return receiveData; }
        public byte[] GetReceiveImportText() { return receiveData; }
    }
}
