/*
 * Passes raw setting bytes through unchanged in both directions, with no decoding and no resizing.
 */
using Pritatro.CommonTool.CpCore;

namespace Pritatro.CommonTool.CP.Transform
{
    /// <summary>
    /// VCT convert between CP format and GUI format, None type
    /// </summary>
    internal class VCTNone : IValueCvt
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
            // Returns the same array instance it received, not a copy.
            return cpValue;
        }

        /// <summary>
        /// Transform GUI value to CP value.
        /// </summary>
        /// <param name="dbValue">GUI value</param>
        /// <param name="cpField">CP Data Definition(ICpField)</param>
        /// <returns>CP value</returns>
        public byte[] Pack(object dbValue, ICpField cpField)
        {
            // Any value that is not a byte array packs as null.
            return dbValue as byte[];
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
            // The bit length is ignored, so the array keeps whatever length it already has.
            return dbValue as byte[];
        }

        #endregion
    }
}
