/*
 * Translates raw radio fields into the values the user edits and back again, with each unpack
 * method paired with a pack method that reverses it. The scan list is a 24-bit mask held in the
 * first three bytes. It is shown as a digit string with channel 0 rightmost and disabled channels
 * marked '2'. The preset channel is stored as an absolute channel index but shown as a position
 * among enabled channels. Both directions read the channel count, the maximum and the per-channel
 * disable flags from the shared field tree.
 */
using System;
using Pritatro.CommonTool.DL;
using Pritatro.CommonTool.DL.Interface;

namespace BL.Nome.Trans
{
    public class Functions
    {
        /// <summary>
        /// Наименьший разряд во внутреннем представление сканлиста соответсвует первому канала из набора присутстввующих каналов
        /// </summary>
        public static object NomeUnpackScanList(IField self)
        {
            int countChannel = Convert.ToInt32(self.GetField("/root/DynamicBlock/number_channels").CPValue);
            if (countChannel <= 0)
                return 0;

            int maxChannels = Convert.ToInt32(self.GetField("/root/ErgoInfoBlock/maxChannels").CPValue);

            if (countChannel > maxChannels)
                countChannel = maxChannels;

            IRecSet channelSet = self.GetSet("/root/DynamicBlock/ChannelBlock") as IRecSet;

            byte[] scanListBytes = (byte[])self.CPValue;
            string sMask = string.Empty;
            string sResult;
            for (int i = 0; i < 3; i++)
                sMask = Convert.ToString(scanListBytes[i], 2).PadLeft(8, '0') + sMask;
            // Keeps the lowest countChannel bits; for example, bytes 05 00 00 with three channels
            // give "101".
            sMask = sMask.Substring(sMask.Length - countChannel);
            sResult = string.Empty;

            for (int i = 0; i < countChannel; i++)
            {
                // Channel i maps to bit i, and each character is prepended, so channel 0 ends up
                // rightmost; with channel 1 disabled, the example becomes "121".
                if (channelSet[i, "disable_channel"] != null && Convert.ToBoolean(channelSet[i, "disable_channel"].CPValue))
                    sResult = "2" + sResult;
                else
                    sResult = sMask[countChannel - i - 1] + sResult;
            }
            return sResult;
        }

        /// <summary>
        /// Наименьший разряд во внутреннем представление сканлиста соответсвует первому канала из набора присутстввующих каналов
        /// </summary>
        public static object NomePackScanList(IField self)
        {
            // The loop bound is the range maximum of the channel count, not the current count.
            int maxChannel = Convert.ToInt32((self.GetField("/root/DynamicBlock/number_channels") as IRangeField).Max);
            IRecSet channelSet = self.GetSet("/root/DynamicBlock/ChannelBlock") as IRecSet;
            byte[] scanListBytes = (byte[])self.CPValue;
            string sMask = string.Empty;
            char[] maskChar, valueChar;
            byte[] bResult;

            //Заполняем СканЛист составную часть которго маска и значение
            for (int i = 0; i < 3; i++)
                sMask = Convert.ToString(scanListBytes[i], 2).PadLeft(8, '0') + sMask;

            string sValue = (self as IScanListField).Value;

            maskChar = sMask.ToCharArray();
            // Reversing both arrays makes index i in each refer to channel i.
            Array.Reverse(maskChar);
            valueChar = sValue.ToCharArray();
            Array.Reverse(valueChar);

            for (int i = 0; i < maxChannel; i++)
            {
                bool disableChannel = false;

                if (channelSet[i, "disable_channel"] != null && (channelSet[i, "disable_channel"] as IBoolField).Value)
                    disableChannel = true;

                if (disableChannel)
                {
                    maskChar[i] = '0';
                    continue;
                }

                if (i < valueChar.Length)
                {
                    // Any other digit, such as the '2' shown for disabled channels, is stored as
                    // off.
                    if (valueChar[i] == '0' || valueChar[i] == '1')
                        maskChar[i] = valueChar[i];
                    else
                        maskChar[i] = '0';
                }
            }

            Array.Reverse(maskChar);
            sMask = new string(maskChar);
            // Only the low three little-endian bytes are written back; "121" becomes bits 101,
            // value 5, bytes 05 00 00.
            bResult = BitConverter.GetBytes(Convert.ToInt32(sMask, 2));
            for (int i = 0; i < 3; i++)
                scanListBytes[i] = bResult[i];
            return scanListBytes;
        }

        /// <summary>
        /// Распаковка Компандера
        /// </summary>
        public static object NomeUnpackCompander(IField self)
        {
            // Raw 2 shows as list item 0 and every other raw value as item 1; packing maps the
            // items back to 2 and 3.
            if (Convert.ToInt32(self.CPValue) == 2)
                return 0;
            else
                return 1;
        }

        /// <summary>
        /// Упаковка Компандера
        /// </summary>
        public static object NomePackCompander(IField self)
        {
            if ((self as IListField).AbsIndex == 0)
                return 2;
            else
                return 3;

        }

      

        /// <summary>
        /// Распаковка первого канала
        /// </summary>
        public static object NomeUnPackPresetCh(IField self)
        {
            IRecSet channelSet = self.GetSet("/root/DynamicBlock/ChannelBlock") as IRecSet;
            int maxChannel = Convert.ToInt32(self.GetField("/root/ErgoInfoBlock/maxChannels").CPValue);
            int presetChannel = Convert.ToInt32(self.CPValue);

            if (presetChannel > maxChannel)
                presetChannel = maxChannel;
            int index = presetChannel;
            // Subtracts each disabled channel that comes before the stored index, turning an
            // absolute index into a position among enabled channels; stored 3 with channel 1
            // disabled shows as 2.
            for (int i = 0; i < presetChannel; i++)
            {
                if (Convert.ToBoolean(channelSet[i, "disable_channel"].CPValue))
                    index--;
            }
            return index;
        }
        /// <summary>
        /// Упаковка первого канала
        /// </summary>
        public static object NomePackPresetCh(IField self)
        {
            IRecSet channelSet = self.GetSet("/root/DynamicBlock/ChannelBlock") as IRecSet;
            int maxChannel = Convert.ToInt32((self.GetField("/root/ErgoInfoBlock/maxChannels") as IRangeField).Value);
            int presetChannel = (self as IListField).AbsIndex;

            int enableChannel = 0;

            //Находим фактический номер нужного нам канала
            int i = 0;
            // Walks the channels counting only enabled ones until the count equals the chosen
            // position; position 2 with channel 1 disabled stops at i = 3, reversing the unpack
            // example. If no match is found, the result is maxChannel.
            for (; i < maxChannel; i++)
            {
                if ((channelSet[i, "disable_channel"] as IBoolField).Value)
                    continue;

                if (enableChannel == presetChannel)
                    break;

                enableChannel++;
            }

            return i;
        }
    }
}
