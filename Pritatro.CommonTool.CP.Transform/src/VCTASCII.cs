/*
 * Packs and unpacks settings stored as single-byte text, mapping each byte straight to the char
 * with the same code and back, with no code page. Unpacking stops at the first zero byte, and
 * packing sizes the output from the field's bit length and pads it with zeros.
 */
using System;
using Pritatro.CommonTool.CpCore;

namespace Pritatro.CommonTool.CP.Transform
{
    /// <summary>
    /// VCT convert between CP format and GUI format, ASCII type.
    /// </summary>
    internal class VCTASCII : IValueCvt
    {
        #region IValueCvt 成员

        /// <summary>
        /// Transform CPValue to GUIValue.
        /// </summary>
        /// <param name="cpValue">CP value</param>
        /// <param name="cpField">CP Data Definition(ICpField)</param>
        /// <returns>GUI value</returns>
        public object Unpack(byte[] cpValue, ICpField cpField)
        {
            return DataCvt.CvtByteArray2String(cpValue);
        }

        /// <summary>
        /// Transform GUI value to CP value.
        /// </summary>
        /// <param name="dbValue">GUI value</param>
        /// <param name="cpField">CP Data Definition(ICpField)</param>
        /// <returns>CP value</returns>
        public byte[] Pack(object dbValue, ICpField cpField)
        {
            // Uses the field's own bit length as the width.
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
            // Rounds bits up to whole bytes: 12 bits gives (12 + 7) / 8 = 2 bytes.
            int nByteLen = (bitLength + 7) / 8;
            // Convert.ToString turns a null value into an empty string, which packs as all zero
            // bytes.
            return DataCvt.CvtString2ByteArray(Convert.ToString(dbValue), nByteLen);
        }

        #endregion
    }
}
