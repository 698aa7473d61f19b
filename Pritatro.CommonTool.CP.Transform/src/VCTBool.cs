/*
 * Maps an on/off setting to a big-endian unsigned number in the field's bytes. Zero reads as false
 * and any other value as true, and packing writes 1 or 0 across the full byte width of the field.
 */
using System;
using Pritatro.CommonTool.CpCore;

namespace Pritatro.CommonTool.CP.Transform
{
    /// <summary>
    /// VCT convert between CP format and GUI format, Boolean type.
    /// </summary>
    internal class VCTBool : IValueCvt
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
            // Any nonzero byte makes the value true, while more than 8 bytes cannot be read and
            // end as "Data Convert error".
            if (DataCvt.CvtByteArray2ULong(cpValue, true) == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Transform GUI value to CP value.
        /// </summary>
        /// <param name="dbValue">GUI value</param>
        /// <param name="cpField">CP Data Definition(ICpField)</param>
        /// <returns>CP value</returns>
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
            // A 16-bit field gives 2 bytes, so on little-endian hardware true packs as {0x00,
            // 0x01} and false as {0x00, 0x00}.
            int nByteLen = (bitLength + 7) / 8;
            // Convert.ToBoolean treats null as false and any nonzero number as true, and it parses
            // the strings "True" and "False".
            if (Convert.ToBoolean(dbValue))
            {
                return DataCvt.CvtULong2ByteArray(1, nByteLen, true);
            }
            return DataCvt.CvtULong2ByteArray(0, nByteLen, true);
        }

        #endregion
    }
}
