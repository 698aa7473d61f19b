/*
 * Computes display values, enable flags and labels for a radio configuration editor, and writes
 * some edited values back into the stored configuration. Each getter receives the field being
 * evaluated and reads other values by absolute path, by sibling name under the field's parent, or
 * from the document's model, version, language and firmware strings. The getter/setter pairs
 * convert between stored forms and shown forms. For frequencies, the shown value is a synthesizer
 * integer and numerator. For the reset, battery-save and beep switches, the stored flag is the
 * inverse of the shown switch. No state is kept between calls, so the functions can run in any
 * order.
 */
namespace BL.Nome.VirtualValues
{
using System;
using System.Text;
using Pritatro.CommonTool.DL;
using Pritatro.CommonTool.DL.Interface;
using Pritatro.CommonTool.CPService;
using Pritatro.CommonTool.ResourceManager;
using BL.Nome.Constants;
    public static class Functions
    {
        public static object NomeGetBtnReset(IField self)
        {
            return true;
        }

        /// <summary>
        /// The button number is the last character of this field's name, so only a single-digit
        /// suffix is supported. For example, a name ending in "2" reads ergoBtn2. The title is the
        /// first entry of the button's table row, and it is empty when the button value has no row.
        /// </summary>
        public static object GetNomeVirtualErgoBtnSubTitle(IField self)
        {
            string strErgoBtn = self.Name.Substring(self.Name.Length - 1, 1);
            string strErgoBtnPath = "/root/DynamicBlock/ergoBtn" + strErgoBtn;
            int nErgoBtnValue = Convert.ToInt32(self.GetField(strErgoBtnPath).CPValue);
            if (NomeCons.BtnItem.BTNNAMETABLE.ContainsKey(nErgoBtnValue))
            {
                var btnType = NomeCons.BtnItem.BTNNAMETABLE[nErgoBtnValue] as string[];
                return btnType[0];
            }
            return string.Empty;
        }

        /// <summary>
        /// The second entry of the button's table row is the path of the field that holds the
        /// preset count. For the two preset-channel fields, disabled channels among the first
        /// nPreset rows are subtracted. For example, a preset of 5 with rows 1 and 3 disabled
        /// returns 3. The loop bound is copied into nCount, so the decrements inside the loop do
        /// not shorten it.
        /// </summary>
        public static object GetNomeVirtualErgoBtnSub(IField self)
        {
            string strErgoBtn = self.Name.Substring(self.Name.Length - 1, 1);
            string strErgoBtnPath = "/root/DynamicBlock/ergoBtn" + strErgoBtn;
            int nErgoBtnValue = Convert.ToInt32(self.GetField(strErgoBtnPath).CPValue);
            if (NomeCons.BtnItem.BTNNAMETABLE.ContainsKey(nErgoBtnValue))
            {
                var btnType = NomeCons.BtnItem.BTNNAMETABLE[nErgoBtnValue] as string[];
                int nPreset = Convert.ToInt32(self.GetField(btnType[1]).CPValue);
                var recChannel = self.GetSet("/root/DynamicBlock/ChannelBlock") as IRecSet;
                // Checks whether the channel records carry a disable_channel column at all.
                if (recChannel[0, "disable_channel"] != null)
                {
                    if (btnType[1] == "/root/DynamicBlock/preset_channels0" || btnType[1] == "/root/DynamicBlock/preset_channels1")
                    {
                        int nChannelNum = Convert.ToInt32(self.GetField("/root/ErgoInfoBlock/maxChannels").CPValue);
                        for (int nCount = nPreset, nIndex = 0; nIndex < nCount; nIndex++)
                        {
                            if (Convert.ToBoolean(recChannel[nIndex, "disable_channel"].CPValue))
                            {
                                nPreset--;
                            }
                        }
                    }
                }

                return nPreset;
            }
            return 0;
        }

        /// <summary>
        /// Returns a resource key rather than text. The key is chosen by whether the repeater
        /// feature is disabled.
        /// </summary>
        public static object NomeGetRxTxGroupName(IField self)
        {
            if (!Convert.ToBoolean(self.GetField("/root/ErgoInfoBlock/disable_repeater_feature").CPValue))
            {
                return "TReceive";
            }
            return "TReceiveTransmit";
        }

        public static object NomeGetRxTxPowerName(IField self)
        {
            if (!Convert.ToBoolean(self.GetField("/root/ErgoInfoBlock/disable_repeater_feature").CPValue))
            {
                return "TTalkaroundPower";
            }
            return "TTransmitPower";
        }

        /// <summary>
        /// Adding a channel is allowed only while the count is below the model's maximum.
        /// </summary>
        public static object NomeGetVirtualAddChannelEn(IField self)
        {
            int maxChannels = Convert.ToInt32(self.GetField("/root/ErgoInfoBlock/maxChannels").CPValue);
            return Convert.ToInt32(self.GetField("/root/DynamicBlock/number_channels").CPValue) < maxChannels;
        }

        /// <summary>
        /// Deleting a channel is allowed only while more than one channel remains, so the list
        /// never becomes empty.
        /// </summary>
        public static object NomeGetVirtualDeleteChannelEn(IField self)
        {
            return Convert.ToInt32(self.GetField("/root/DynamicBlock/number_channels").CPValue) > 1;
        }

        public static object NomeGetVirtualRepeaterModeStr(IField self)
        {
            return ResourceServiceSingleton.LanguageResource().GetString("TTalkaroundMode", self.Document.Language);
        }

        /// <summary>
        /// Caps the frequency list at 99 entries, and deleting an entry keeps at least one.
        /// </summary>
        public static object NomeGetVirtualAddFreqEnable(IField self)
        {
            return Convert.ToInt32(self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock" +
                "/max_valid_freqs").CPValue) < 99;
        }
        
        public static object NomeGetVirtualDelFreqEnable(IField self)
        {
            return Convert.ToInt32(self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock" +
                "/max_valid_freqs").CPValue) > 1;
        }

        /// <summary>
        /// Rebuilds a frequency from the synthesizer fields that share this field's parent. The
        /// integer part is the stored offset plus the factory base. The numerator joins two 16-bit
        /// halves.
        /// </summary>
        public static object NomeGetVirtualFreqValue(IField self)
        {
            long startFreq, stopFreq;
            var curNode = self.Parent;
            IField intPart = curNode.GetChild("int_part_offset") as IField;
            IField numHigh = curNode.GetChild("numerator_high") as IField;
            IField numLow = curNode.GetChild("numeratorLow") as IField;
            IField refDiv = curNode.GetChild("ref_div") as IField;
            IField synthBaseIntPart = self.GetField("/root/FactoryBlock/synthBaseIntPart");
            long nInt = Convert.ToInt32(intPart.CPValue);
            long numH = Convert.ToInt32(numHigh.CPValue);
            long numL = Convert.ToInt32(numLow.CPValue);
            long nRefDiv = Convert.ToInt32(refDiv.CPValue);
            long synth = Convert.ToInt32(synthBaseIntPart.CPValue);
            long nInt_Sum = nInt + synth;
            long nNum = (numH << 16) | numL;
            // With ref_div 7, which is what the setter writes, this becomes (2,100,000 × nInt_Sum
            // + 2 × nNum) / 2 = 1,050,000 × nInt_Sum + nNum. For example, nInt_Sum 3 and nNum
            // 850,000 give 4,000,000.
            long nFinalFreq = (((16800000L / (nRefDiv + 1)) * nInt_Sum) + (nNum * 2)) / 2;

            // The two listed models take their lower limit from a constant instead of the model
            // block.
            string strModel = self.Document.RadioInfor.Model;
            if (strModel == "NVR20200" || strModel == "NVD20800")
            {
                startFreq = NomeCons.VHF2WSTARTFREQ;
            }
            else
            {
                startFreq = Convert.ToInt64(self.GetField("/root/ModelBlock/start_freq").CPValue);
            }

            stopFreq = Convert.ToInt64(self.GetField("/root/ModelBlock/stop_freq").CPValue);

            // Rows at or beyond the valid-frequency count are unused slots. If their value falls
            // outside the model's band, it is replaced by the band start so the editor shows a
            // legal value.
            int nCursorIndex = self.Cursor[0];
            int nMaxFreq = Convert.ToInt32(self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock/max_valid_freqs").CPValue);
            if (nCursorIndex >= nMaxFreq)
            {
                if (startFreq > nFinalFreq || nFinalFreq > stopFreq)
                {
                    nFinalFreq = startFreq;
                }
            }

            return nFinalFreq;
        }

        /// <summary>
        /// Inverse of NomeGetVirtualFreqValue. It splits the frequency into whole steps of
        /// 1,050,000 and a remainder, then stores the steps relative to the factory base.
        /// </summary>
        public static void NomeSetVirtualFreqValue(IField self, object freq)
        {
            var curNode = self.Parent;
            IField intPart = curNode.GetChild("int_part_offset") as IField;
            IField numHigh = curNode.GetChild("numerator_high") as IField;
            IField numLow = curNode.GetChild("numeratorLow") as IField;
            IField refDiv = curNode.GetChild("ref_div") as IField;
            IField modFactor = curNode.GetChild("mod_factor") as IField;
            IField synthBaseIntPart = self.GetField("/root/FactoryBlock/synthBaseIntPart");
            // Values at or above int.MaxValue are clamped to int.MaxValue before the split.
            int nFreq = int.MaxValue;
            long nF = Convert.ToInt64(freq);
            if (nF < int.MaxValue)
            {
                nFreq = Convert.ToInt32(nF);
            }

            // For example, 4,000,000 gives intTemp 3 and numInt 850,000. With a factory base of 0,
            // intPart becomes 3.
            int intTemp = nFreq / 1050000;
            int nSynth = Convert.ToInt32(synthBaseIntPart.CPValue);
            intPart.CPValue = intTemp - nSynth;
            int numInt = nFreq - 1050000 * intTemp;
            // Fixing ref_div at 7 makes the getter's step exactly 1,050,000, so the written fields
            // read back as the same frequency.
            refDiv.CPValue = 7;
            // 850,000 is 0xCF850, which splits into high 12 and low 63,568. Check: 12 × 65,536 +
            // 63,568 = 850,000.
            numHigh.CPValue = (numInt & 0xFFFF0000) >> 16;
            numLow.CPValue = numInt & 0xFFFF;
            modFactor.CPValue = 4;
        }

        /// <summary>
        /// The stored flag means disabled, so the shown switch is its negation.
        /// </summary>
        public static object NomeGetCodeplugResetEn(IField self)
        {
            return !Convert.ToBoolean(self.GetField("/root/DynamicBlock/disable_codeplug_reset").CPValue);
        }

        /// <summary>
        /// Writes the negation of this field's own boolean value into the stored flag. objValue is
        /// not read. The battery-save and keypad-beep setters below follow the same pattern.
        /// </summary>
        public static void NomeSetCodeplugResetEn(IField self, object objValue)
        {
            self.GetField("/root/DynamicBlock/disable_codeplug_reset").CPValue = !(self as IBoolField).Value;
        }

        public static object NomeGetBatterySaveEn(IField self)
        {
            return !Convert.ToBoolean(self.GetField("/root/DynamicBlock/disable_battery_save").CPValue);
        }

        public static void NomeSetBatterySaveEn(IField self, object objValue)
        {
            self.GetField("/root/DynamicBlock/disable_battery_save").CPValue = !(self as IBoolField).Value;
        }

        /// <summary>
        /// The beep is shown as on when quiet_mode is off.
        /// </summary>
        public static object NomeGetKeypadBeep(IField self)
        {
            return !Convert.ToBoolean(self.GetField("/root/DynamicBlock/quiet_mode").CPValue);
        }

        public static void NomeSetKeypadBeep(IField self, object objValue)
        {
            self.GetField("/root/DynamicBlock/quiet_mode").CPValue = !(self as IBoolField).Value;
        }

        /// <summary>
        /// Reads the third character of the model string. For example, "NVD20800" has 'D' there and
        /// reports a display.
        /// </summary>
        public static object NomeVirtualGetIsDisplay(IField self)
        {
            return self.Document.RadioInfor.Model[2] == 'D';
        }
        /// <summary>
        /// Reads the fourth character of the model string. '4' or '5' means high power, so
        /// "NVD20800", with '2' there, is not high power.
        /// </summary>
        public static object NomeVirtualGetIHighPower(IField self)
        {
            return self.Document.RadioInfor.Model[3] == '4' || self.Document.RadioInfor.Model[3] == '5';
        }
		
		/// <summary>
		/// The region code is the last two characters of the model. For the three listed series,
		/// the model is first reduced to "0" plus its last character, so a model ending in "5"
		/// yields "05".
		/// </summary>
		public static object NomeGetVirtualRegionCode(IField self)
        {
            string strModel = self.Document.RadioInfor.Model;
            var cpModel = CPServiceFactory.CpModelInfor.GetCpModel(strModel, self.Document.RadioInfor.Version);
            if (cpModel.Series == "ISNAMURNOME" || cpModel.Series == "ISPCRMURNOME" || cpModel.Series == "ISRDMSOLO")
            {
                strModel = "0" + strModel.Substring(strModel.Length - 1);
            }

            if (strModel.Length > 2)
            {
                return strModel.Substring(strModel.Length - 2);
            }

            return strModel;
        }

        /// <summary>
        /// Formats the band as "start - stop". A localized separator is inserted after the third
        /// digit of each value, so 136000000 becomes "136" + dot + "000000".
        /// </summary>
        public static object NomeGetVirtualFreqRange(IField self)
        {
            var startFreq = self.GetField("/root/ModelBlock/start_freq");
            var stopFreq = self.GetField("/root/ModelBlock/stop_freq");
            string dot = ResourceServiceSingleton.LanguageResource().GetString("TDot", self.Document.Language);
            string strStartFreq;
            string strModel = self.Document.RadioInfor.Model;
            if (strModel == "NVR20200" || strModel == "NVD20800")
            {
                strStartFreq = NomeCons.VHF2WSTARTFREQ.ToString().Insert(3, dot);
            }
            else
            {
                strStartFreq = startFreq.CPValue.ToString().Insert(3, dot);
            }
            string strStopFreq = stopFreq.CPValue.ToString().Insert(3, dot);
            return string.Format("{0} - {1}", strStartFreq, strStopFreq);
        }

        /// <summary>
        /// Firmware strings that start with 'R', have at most 1 in characters 1–2 and less than 7
        /// in characters 4–5 use the older maxCodes_old field. For example, "R01.06" takes the old
        /// field. The tone list is visible when the code count exceeds 122.
        /// </summary>
        public static object NomeGetVirtualPLVisible(IField self)
        {
            IField maxCodes;
            string strFm = self.Document.RadioInfor.FirmwareVersion;
            if (strFm[0] == 'R' && Convert.ToInt16(strFm.Substring(1, 2)) <= 1 && Convert.ToInt16(strFm.Substring(4, 2)) < 7)
            {
                maxCodes = self.GetField("/root/ErgoInfoBlock/maxCodes_old");
            }
            else
            {
                maxCodes = self.GetField("/root/ErgoInfoBlock/maxCodes");                
            }
            return Convert.ToInt32(maxCodes.CPValue) > 122;
        }

        /// <summary>
        /// Uses the same firmware test as NomeGetVirtualPLVisible, but the visibility threshold is
        /// 213 codes.
        /// </summary>
        public static object NomeGetVirtualDPLVisible(IField self)
        {
            IField maxCodes;
            string strFm = self.Document.RadioInfor.FirmwareVersion;
            if (strFm[0] == 'R' && Convert.ToInt16(strFm.Substring(1, 2)) <= 1 && Convert.ToInt16(strFm.Substring(4, 2)) < 7)
            {
                maxCodes = self.GetField("/root/ErgoInfoBlock/maxCodes_old");
            }
            else
            {
                maxCodes = self.GetField("/root/ErgoInfoBlock/maxCodes");
            }
            return Convert.ToInt32(maxCodes.CPValue) > 213;
        }
    }
}
