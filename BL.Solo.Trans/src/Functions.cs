/*
 * Translates raw radio settings into the values the user edits and back. Each Unpack method
 * produces the display value, and the matching Pack method produces the stored value. The methods
 * read related settings from the IField they receive, such as the channel count, the model's
 * channel limit and the channel record set. The scan list is a 24-bit field with one bit per
 * channel, lowest bit for channel 0, and the alert channel is stored as a raw channel index where
 * 31 means none.
 */
using System;
using System.Linq;
using System.Text;
using Pritatro.CommonTool.DL;
using Pritatro.CommonTool.DL.Interface;

namespace BL.Solo.Trans
{
    public class Functions
    {
        /// <summary>
        /// Convert ScanList to Binary Format
        /// </summary>
        /// <param name="self">IField(Tps/root/TPS/Global/ScanListRead) and IField(Tps/root/TPS/Global/ScanListSend)</param>
        /// <returns></returns>
        public static object SoloUnpackScanList(IField self)
        {
            // get number of channels
            int channels = Convert.ToInt32(self.GetField("/root/DY/DynamicSetting/numberOfChannels").CPValue);
            // The count is capped at the model's maximum before it sizes the bit string and the
            // channel loop.
            int max = Convert.ToInt32(self.GetField("/root/ER/ErgoModel/maxChannels").CPValue);

            if (channels <= 0)
            {
                // With no channels there is no scan list, so the number 0 is returned instead of a
                // string.
                return 0;
            }

            if (channels > max)
                channels = max;

            IRecSet channel = self.GetSet("/root/CH/Channels/Channel") as IRecSet;

            byte[] data = (byte[])self.CPValue;

            string allbits = string.Empty;
            // Builds a 24-character bit string from the first three bytes, most significant bit
            // first, so the last character is the lowest bit of byte 2. For example, bytes 00 00
            // 05 end in "00000101".
            for (int i = 0; i < 3; i++)
            {
                allbits += Convert.ToString(data[i], 2).PadLeft(8, '0');
            }

            // Keeps one bit per channel from the right: with 3 channels and bytes 00 00 05 this
            // leaves "101".
            allbits = allbits.Substring(allbits.Length - channels);
            string scanListValue = string.Empty;
            // Each character is prepended, so channel 0 ends up rightmost, in the same order as
            // the bits. With "101" and channel 1 disabled the result is "121".
            for (int c = 0; c < channels; c++)
            {
                // check if channel is disabled
                if (Convert.ToBoolean(channel[c, "disableChannel"].CPValue))
                {
                    scanListValue = "2" + scanListValue;      //Disabled = 2
                }
                // check if channel equal to close
                else if (Convert.ToBoolean(channel[c, "wrxEn"].CPValue))
                {
                    scanListValue = "3" + scanListValue;      //Close = 3
                }
                else
                {
                    scanListValue = allbits[channels - c - 1] + scanListValue;
                }
            }

            return scanListValue;
        }

        /// <summary>
        /// Convert ScanList value(string) to CP (byte[])
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static object SoloPackScanList(IField self)
        {
            // get max number of channels
            int channels = Convert.ToInt32((self.GetField("/root/DY/DynamicSetting/numberOfChannels") as IRangeField).Max);

            IRecSet channel = self.GetSet("/root/CH/Channels/Channel") as IRecSet;

            // This loop runs up to the field's maximum channel count, not the current one, and
            // edits bits inside the three bytes already held.
            byte[] cpValue = (byte[])self.CPValue;

            string allbits = string.Empty;
            for (int i = 0; i < 3; i++)
            {
                allbits += Convert.ToString(cpValue[i], 2).PadLeft(8, '0');
            }

            string scanList = (self as IScanListField).Value;

            char[] cpBits = allbits.ToCharArray();
            // After reversing, cpBits[i] is bit i from the least significant end and
            // scanListBits[i] is the i-th display character from the right, so index i means
            // channel i in both.
            Array.Reverse(cpBits);

            char[] scanListBits = scanList.ToCharArray();
            Array.Reverse(scanListBits);

            // compare value with cp
            for (int i = 0; i < channels; i++)
            {
                bool disabled = (channel[i, "disableChannel"] as IBoolField).Value;
                bool closed = (channel[i, "wrxEn"] as IBoolField).Value;
                // Disabled channels and channels with wrxEn set are written as 0 whatever the
                // display holds, so the markers 2 and 3 from unpacking are stored as 0.
                if (disabled | closed)
                {
                    cpBits[i] = '0';
                }
                else if (i < scanListBits.Length)
                {
                    // Only 0 and 1 are copied and any other character becomes 0. Channels past the
                    // end of the display string keep their existing bit.
                    if (scanListBits[i] == '0' || scanListBits[i] == '1')
                    {
                        cpBits[i] = scanListBits[i];
                    }
                    else
                    {
                        cpBits[i] = '0';
                    }
                }
            }

            Array.Reverse(cpBits);

            allbits = new string(cpBits);

            // convert to byte[]
            byte[] predata = BitConverter.GetBytes(Convert.ToInt32(allbits, 2));

            // Byte 2 receives the lowest 8 bits, giving the layout unpacking reads. For example,
            // "101" for channels 0 to 2 is value 5, stored as 00 00 05.
            int k = 2;
            for (int i = 0; i < 3; i++)
            {
                cpValue[k] = predata[i];
                k--;
            }

            return cpValue;
        }

        /// <summary>
        /// Convert wrx channel's bit to value(byte)
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static object SoloUnPackWrxAlertChan(IField self)
        {
            // get number of channels
            int channels = Convert.ToInt32(self.GetField("/root/DY/DynamicSetting/numberOfChannels").CPValue);
            int max = Convert.ToInt32(self.GetField("/root/ER/ErgoModel/maxChannels").CPValue);
            if (channels > max)
            {
                channels = max;
            }

            int data = Convert.ToInt32(self.CPValue);

            // Stored 31 means no alert channel and is shown as list entry 0.
            if (data == 31)
            {
                return 0;
            }

            IRecSet channel = self.GetSet("/root/CH/Channels/Channel") as IRecSet;

            // Walks channels 0 through the stored index ch. A channel is eligible only if wrxEn is
            // set and it is not disabled, and each other channel lowers data by one, turning the
            // raw index into a position among eligible channels.
            int ch = data;
            int collection = 0;
            for (int i = 0; i < channels; i++)
            {
                if (i > ch)
                {
                    break;
                }

                bool wrxen = Convert.ToBoolean(channel[i, "wrxEn"].CPValue);
                bool disable = Convert.ToBoolean(channel[i, "disableChannel"].CPValue);
                if (!wrxen || (wrxen & disable))
                {
                    data--;
                }
                else
                {
                    collection++;
                }
            }

            if (collection == 0)
            {
                // If no eligible channel exists up to the stored index, entry 0 is shown.
                return collection;
            }
            else
            {
                // One is added because entry 0 is the no-channel choice. Stored index 3 with wrxEn
                // only on channels 1 and 3 gives data 1 and collection 2, so entry 2, channel 3,
                // is shown.
                return data + 1;
            }
        }

        /// <summary>
        /// Convert text to value(byte)
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static object SoloPackWrxAlertChan(IField self)
        {
            // Entry 0 means no alert channel; any other entry is matched to a channel by its text.
            if ((self as IListField).AbsIndex != 0)
            {
                string textValue = (self as IListField).StrValue;
                IRangeField channelCountField = self.GetField("/root/DY/DynamicSetting/numberOfChannels") as IRangeField;
                int channels = Convert.ToInt32(channelCountField.Value);
                int max = Convert.ToInt32(channelCountField.Max);

                if (channels > max)
                {
                    channels = max;
                }

                IRecSet set = self.GetSet("/root/CH/Channels/Channel") as IRecSet;
                for (int i = 0; i < channels; i++)
                {
                    // The first channel whose name equals the chosen text wins, so duplicate names
                    // store the lowest index. The raw channel index is returned, which unpacking
                    // turns back into a list position.
                    if ((set[i, "name"] as IStrField).Value == textValue)
                    {
                        return i;
                    }
                }
            }

            // Reached for entry 0 or when no name matches.
            return 31;
        }

        /// <summary>
        /// Convert FIPS Value
        /// if the value of FIPS can not be display, return ""
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static object SoloUnPackFIPS(IField self)
        {
            // Reads the sibling field named FIPS under the same parent, not this field's own
            // value.
            string fipsValue = self.Parent.GetField("FIPS").CPValue.ToString();
            if (string.IsNullOrEmpty(fipsValue))
            {
                return "";
            }

            for (int i = 0; i < fipsValue.Length; i++)
            {
                // Any character whose code, cast to byte, is below 0x10 marks the value as not
                // displayable.
                if ((byte)fipsValue[i] < 0x10)
                {
                    return "";
                }
            }

            return fipsValue;
        }

        public static object SoloPackFIPS(IField self)
        {
            return (self as IStrField).Value;
        }

        public static object SoloUnPackEventCodeFilter(IField self)
        {
            // Same check on this field's own value. An empty value passes the loop and is returned
            // unchanged.
            string filterValue = (self as IStrField).CPValue.ToString();

            for (int i = 0; i < filterValue.Length; i++)
            {
                if ((byte)filterValue[i] < 0x10)
                {
                    return string.Empty;
                }
            }
            return filterValue;
        }

        public static object SoloPackEventCodeFilter(IField self)
        {
            return (self as IStrField).Value;
        }
        
        /// <summary>
        /// convert DrParameters fields's data
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static object SoloUnPackVoiceText(IField self)
        {
            // Each stored character becomes one byte through ISO-8859-1, and the bytes are read
            // again as ISO-8859-15, so for example byte 0xA4 shows as the euro sign.
            byte[] bytes = Encoding.GetEncoding("iso-8859-1").GetBytes(Convert.ToString(self.CPValue));
            return Encoding.GetEncoding("iso-8859-15").GetString(bytes);
        }

        /// <summary>
        /// convert value to ASCII
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static object SoloPackVoiceText(IField self)
        {
            // Reverses the mapping: the text is encoded as ISO-8859-15 and each byte becomes one
            // Latin-1 character, so the euro sign is stored as 0xA4.
            byte[] bytes = Encoding.GetEncoding("iso-8859-15").GetBytes((self as IStrField).Value);
            return Encoding.GetEncoding("iso-8859-1").GetString(bytes);
        }

        /// <summary>
        /// Get/Set the value to DL which depend on frequency
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static object SoloPackFreqMode(IField self)
        {
            // Packing ignores the edited value and recomputes the flag from the frequency.
            return SoloUnPackFreqMode(self);
        }

        public static object SoloUnPackFreqMode(IField self)
        {
            double f = Convert.ToDouble((self.Parent.GetChild("frequency") as IRangeField).Value);
            // The flag is 1 only when the sibling frequency equals exactly 1.584e8, otherwise 0.
            if (f == 1.584e+008)
            {
                return 1;
            }

            return 0;
        }
    }
}
