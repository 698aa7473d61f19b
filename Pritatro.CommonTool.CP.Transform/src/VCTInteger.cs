/*
 * Converts whole-number settings between big-endian bytes and a ulong of at most 64 bits. Both
 * directions first pass the width through CheckBitLength, which logs an error naming the field and
 * rejects any width whose whole-byte count exceeds 8. On a rejected width, Unpack returns null,
 * and Pack returns the value itself when it is already a byte array, or null otherwise.
 */
using System;
using Pritatro.CommonTool.CpCore;
using CMT.Utility;

namespace Pritatro.CommonTool.CP.Transform
{
    /// <summary>
    /// VCT convert between CP format and GUI format, Integer type  
    /// Maximum support 64 bit Int/Bit-Int value
    /// </summary>
    internal class VCTInteger : IValueCvt
    {
        private const int MAX_INTEGER_LENGTH = 8;
        #region IValueCvt 成员

        /// <summary>
        /// Transform CPValue to GUIValue. 
        /// </summary>
        /// <param name="cpValue">0-to-% byte Value</param>
        /// <param name="cpField">CP Data Definition(ICpField)</param>
        /// <returns>0-to-18 446744 073709 551615</returns>
        public object Unpack(byte[] cpValue, ICpField cpField)
        {
            if (!CheckBitLength(cpValue.Length * 8, cpField))
                return null;
            // Reads big-endian, so {0x01, 0x00} gives 256.
            return DataCvt.CvtByteArray2ULong(cpValue, true);
        }

        /// <summary>
        /// Transform GUI value to CP value.
        /// </summary>
        /// <param name="dbValue">0-to-18 446744 073709 551615 value</param>
        /// <param name="cpField">CP Data Definition(ICpField)</param>
        /// <returns>0-to-% byte Value</returns>
        public byte[] Pack(object dbValue, ICpField cpField)
        {
            return Pack(dbValue, cpField.BitLength, cpField);
        }
        /// <summary>
        /// 字符串lenth可能超过cpField 那么就会截取到cpfield codelength长度
        /// 此时打包 需按照bitLength打包
        /// </summary>
        /// <param name="dbValue"></param>
        /// <param name="bitLength"></param>
        /// <param name="cpField"></param>
        /// <returns></returns>
        public byte[] Pack(object dbValue, int bitLength, ICpField cpField)
        {
            if (!CheckBitLength(bitLength, cpField)) //因为存在短长度的变量 那么打包不知道Value的来源。
                return dbValue as byte[]; //是cpField里面default value打包过来 直接返回给cplib  如果通过tree传递值  就必须用户控制长度
            // A 12-bit field gives 2 bytes, and bits of the value above that width are dropped.
            int nByteLen = (bitLength + 7) / 8;
            // Convert.ToUInt64 turns null into 0 and throws for negative numbers or text that is
            // not a number.
            return DataCvt.CvtULong2ByteArray(Convert.ToUInt64(dbValue), nByteLen, true);
        }

        private bool CheckBitLength(int bitLength, ICpField cpField)
        {
            // Counts whole bytes by integer division: 64 bits gives 8 and passes, while 72 bits
            // gives 9 and fails.
            if (bitLength / 8 > MAX_INTEGER_LENGTH)//我们支持8个byte 超过8个shift 溢出
            {
                LogManager.GetLogger(@"CP_Logger").Error("{0} CP Value Cvt issue[Integer] - Bit Length too long[{1}] ", cpField.FullPath, bitLength);
                return false;
            }
            return true;
        }
        #endregion
    }
}
