/*
 * Converts text settings using the code page text of the current model of the field's owning
 * codeplug. Text that parses as an integer selects that encoding through Encoding.GetEncoding;
 * otherwise UTF-8 is used. Unpack decodes all the bytes and cuts the text at the first NUL
 * character, while Pack encodes into a zero-filled buffer of the field's byte width and cuts off
 * longer output.
 */
using System;
using System.Text;
using Pritatro.CommonTool.CpCore;

namespace Pritatro.CommonTool.CP.Transform
{
    /// <summary>
    /// VCT convert between CP format and GUI format, Text type.
    /// </summary>
    internal class VCTText : IValueCvt
    {
        #region IValueCvt 成员

        public object Unpack(byte[] cpValue, ICpField cpField)
        {
            int nCodePage = -1;
            string txt = string.Empty;

            // A number the runtime has no encoding for makes GetEncoding throw, and nothing in
            // this method catches it.
            if (int.TryParse(cpField.OwnerCodeplug.CurrentModel.Codepage, out nCodePage))
            {
                txt = Encoding.GetEncoding(nCodePage).GetString(cpValue);
            }
            else
            {
                txt = Encoding.UTF8.GetString(cpValue);
            }
            int nLen = txt.Length;
            for (int i = 0; i < txt.Length; ++i)
            {
                // Zero bytes decode to '\0' in UTF-8, so "AB" followed by zero padding comes back
                // as "AB".
                if (txt[i] == 0)
                {
                    nLen = i;
                    break;
                }
            }
            if (nLen < txt.Length)
            {
                txt = txt.Substring(0, nLen);//字符串可能需要裁剪
            }
            return txt;
        }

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
            int nCodePage = -1;
            // A 40-bit field gives a 5-byte buffer, and any bytes not overwritten stay 0.
            int nLen = (bitLength + 7) / 8; 
            byte[] data = new byte[nLen];
            byte[] srcData = null;
            if (int.TryParse(cpField.OwnerCodeplug.CurrentModel.Codepage, out nCodePage))
            {
                // A value that is not a string becomes null through the as cast, and GetBytes
                // throws for a null string.
                srcData = Encoding.GetEncoding(nCodePage).GetBytes(dbValue as string);
            }
            else
            {
                srcData = Encoding.UTF8.GetBytes(dbValue as string);
            }
            // Copies no more than the buffer length, so "Hello!" into 5 bytes keeps "Hello", and a
            // multi-byte character can be cut partway.
            Array.Copy(srcData, 0, data, 0, Math.Min(srcData.Length, data.Length));
            return data;
        }

        #endregion
    }
}
