/*
 * Provides static byte-level helpers for the converters below. Unsigned integers go to and from
 * fixed-length byte arrays in either byte order, strings go to and from zero-padded single-byte
 * arrays, and digit-pair strings go to and from bytes at two hex characters per byte.
 * CvtBCD2ByteArray parses each pair through CvtHexstringToAByte, and CvtByteArray2BCD turns each
 * nibble into a character through IntToHexChar. CvtByteArray2String and CvtByteArray2BCD share one
 * static StringBuilder, which each clears before building and then copies out with ToString. Most
 * methods run inside a try block and replace any exception with a plain Exception carrying "Data
 * Convert error", without attaching the original.
 */
using System;
using System.Text;

namespace Pritatro.CommonTool.CP.Transform
{
    /// <summary>
    /// Common conversion function
    /// </summary>
    internal class DataCvt
    {

        #region Member Variable

        #region String constants
        /// <summary>
        /// Const value "0"
        /// </summary>
        private const string STR_0 = "0";
        /// <summary>
        /// Const value "1"
        /// </summary>
        private const string STR_1 = "1";
        /// <summary>
        /// Const value "F"
        /// </summary>
        private const string STR_F = "F"; 
        #endregion

        #region Char constants

        /// <summary>
        /// Const value "A" character
        /// </summary>
        private const char CHAR_A_UPPER = 'A';
        /// <summary>
        /// Const value "B" character
        /// </summary>
        private const char CHAR_B_UPPER = 'B';
        /// <summary>
        /// Const value "C" character
        /// </summary>
        private const char CHAR_C_UPPER = 'C';
        /// <summary>
        /// Const value "D" character
        /// </summary>
        private const char CHAR_D_UPPER = 'D';
        /// <summary>
        /// Const value "E" character
        /// </summary>
        private const char CHAR_E_UPPER = 'E';
        /// <summary>
        /// Const value "F" character
        /// </summary>
        private const char CHAR_F_UPPER = 'F';
        /// <summary>
        /// Const value "a" character
        /// </summary>
        private const char CHAR_A_LOWER = 'a';
        /// <summary>
        /// Const value "b" character
        /// </summary>
        private const char CHAR_B_LOWER = 'b';
        /// <summary>
        /// Const value "c" character
        /// </summary>
        private const char CHAR_C_LOWER = 'c';
        /// <summary>
        /// Const value "d" character
        /// </summary>
        private const char CHAR_D_LOWER = 'd';
        /// <summary>
        /// Const value "e" character
        /// </summary>
        private const char CHAR_E_LOWER = 'e';
        /// <summary>
        /// Const value "f" character
        /// </summary>
        private const char CHAR_F_LOWER = 'f';
        /// <summary>
        /// Const value "X" character
        /// </summary>
        private const char CHAR_X_UPPER = 'X';
        /// <summary>
        /// Const value "x" character
        /// </summary>
        private const char CHAR_X_LOWER = 'x';
        /// <summary>
        /// Const value "0" character
        /// </summary>
        private const char CHAR_0 = '0'; 
        #endregion

        #region Const

        /// <summary>
        /// Decimal, Only 10 hex numbers
        /// </summary>
        private const int DECIMAL = 10;

        /// <summary>
        /// Octal, Only 8 numbers
        /// </summary>
        private const int OCTAL = 8;

        /// <summary>
        /// Const value of Byte max value
        /// </summary>
        private const int UINT_256 = 256;

        #endregion

        #region Internal variable

        /// <summary>
        /// Shared buffer used in GUIValue convertion.
        /// </summary>
        private static StringBuilder sbGUIValue = new StringBuilder();
        #endregion

        #endregion


        /// <summary>
        /// Int convert to HexChar
        /// </summary>
        /// <param name="iInt">0-to-15 decimal values</param>
        /// <returns>0, 1, ..., 9, A, B, C, D, E, F</returns>
        private static char IntToHexChar(int iInt)
        {
            char chResult = '\0';
            try
            {
                // Values outside 0..15 are not rejected: they are reset to 0 and come back as '0'.
                if (iInt > 15 || iInt < 0)
                {
                    iInt = 0;
                }

                if (iInt >= 0 && iInt <= 9)
                {
                    // Digits 0 to 9 are taken from the first character of the value's decimal
                    // text.
                    chResult = iInt.ToString()[0];
                }
                else
                {
                    // Values 10 to 15 are counted up from 'A', so 12 gives 'A' + 2 = 'C';
                    // letters always come out upper case.
                    chResult = Convert.ToChar(CHAR_A_UPPER + iInt - DECIMAL);
                }
            }
            catch
            {
                throw new Exception(@"Data Convert error");
            }

            return chResult;
        }

        /// <summary>
        /// Convert HexString to Byte, only support length of 1 or 2 now
        /// </summary>
        /// <param name="sHex">Hex string</param>
        /// <param name="byteValue">Byte value</param>
        private static void CvtHexstringToAByte(string sHex, out byte byteValue)
        {
            int iResult = 0;
            try
            {
                //Get hex length
                int iLength = sHex.Length;

                //Hex Character to Int
                int iHex = 0;
                // Walks from the last character to the first, so each digit is weighted by 16
                // raised to its distance from the right end; for "1F", 'F' adds 15 * 1 and '1'
                // adds 1 * 16, giving 31. An empty string gives 0.
                for (int i = iLength - 1; i >= 0; i--)
                {
                    char chTmp = sHex[i];
                    //if sHex start from "0X"(or "0x"), drop it.
                    if (chTmp.Equals(CHAR_X_UPPER) || chTmp.Equals(CHAR_X_LOWER))
                    {
                        // Meeting an 'x' or 'X' ends the scan, so a "0x" prefix and anything to
                        // its left add nothing to the value.
                        break;
                    }

                    switch (chTmp)
                    {
                        case CHAR_A_UPPER:
                        case CHAR_A_LOWER: iHex = 10; break;
                        case CHAR_B_UPPER:
                        case CHAR_B_LOWER: iHex = 11; break;
                        case CHAR_C_UPPER:
                        case CHAR_C_LOWER: iHex = 12; break;
                        case CHAR_D_UPPER:
                        case CHAR_D_LOWER: iHex = 13; break;
                        case CHAR_E_UPPER:
                        case CHAR_E_LOWER: iHex = 14; break;
                        case CHAR_F_UPPER:
                        case CHAR_F_LOWER: iHex = 15; break;
                        // Characters other than A-F and a-f are read as their distance from '0',
                        // which is the digit value for '0' to '9'.
                        default: iHex = chTmp - CHAR_0; break;
                    }

                    iResult += (int)Math.Pow(16, iLength - i - 1) * iHex;
                }
            }
            catch
            {
                throw new Exception(@"Data Convert error");
            }
            // The cast keeps only the low 8 bits, so a two-character pair always fits in 0..255,
            // while longer strings wrap.
            byteValue = (Byte)iResult;
        }

        /// <summary>
        /// Byte[] convert to Int
        /// </summary>
        /// <param name="uiCPValue">CP byte array</param>
        /// <param name="bBigEndian">Big-endian or not</param>
        /// <returns>Integer value</returns>
        internal static int CvtByteArray2Int(byte[] uiCPValue, bool bBigEndian)
        {
            int iGUIValue = 0;
            try
            {
                int iLength = uiCPValue.Length;
                // Big-endian: the first byte carries the highest weight, 256^(n-1), so {0x01,
                // 0x02} gives 1 * 256 + 2 = 258. An empty array gives 0.
                if (bBigEndian)
                {
                    for (int i = 0; i < iLength; i++)
                    {
                        int itmp = uiCPValue[i];
                        iGUIValue += (int)Math.Pow(UINT_256, iLength - i - 1) * itmp;
                    }
                }
                else
                {
                    // Little-endian: byte i carries weight 256^i, so the same {0x01, 0x02} gives 1
                    // + 2 * 256 = 513.
                    for (int i = iLength - 1; i >= 0; i--)
                    {
                        int itmp = uiCPValue[i];
                        iGUIValue += (int)Math.Pow(UINT_256, i) * itmp;
                    }
                }
            }
            catch
            {
                throw new Exception(@"Data Convert error");
            }
            return iGUIValue;
        }

        /// <summary>
        /// Int convert to Byte[]
        /// </summary>
        /// <param name="iCPValue">GUI Integer value</param>
        /// <param name="iLength">Result Length</param>
        /// <param name="bBigEndian">Big-endian or not</param>
        /// <returns>Byte[]</returns>
        internal static byte[] CvtInt2ByteArray(int iCPValue, int iLength, bool bBigEndian)
        {
            // The result always has iLength bytes, filled from index 0 upward while i counts down
            // from iLength - 1.
            byte[] arCPValue = new byte[iLength];

            try
            {
                for (int i = iLength - 1; i >= 0; i--)
                {
                    int itmp = 0;
                    if (bBigEndian)
                    {
                        // Big-endian: dividing by 256^i takes the highest remaining byte first,
                        // and the subtraction leaves the rest; 258 with length 2 gives 1 at index
                        // 0, then 2 at index 1.
                        itmp = iCPValue / (int)Math.Pow(UINT_256, i);
                        iCPValue -= itmp * (int)Math.Pow(UINT_256, i);
                    }
                    else
                    {
                        // Little-endian: each pass takes the value modulo 256 and then shifts it
                        // down one byte, so 258 with length 2 gives {2, 1}.
                        itmp = iCPValue - iCPValue / UINT_256 * UINT_256;
                        iCPValue /= UINT_256;
                    }
                    // The byte cast keeps the low 8 bits, so any part of the value above iLength
                    // bytes is lost in either order.
                    arCPValue[iLength - 1 - i] = (byte)itmp;
                }
            }
            catch
            {
                throw new Exception(@"Data Convert error");
            }

            return arCPValue;
        }

        /// <summary>
        /// Ulong convert to Byte[]
        /// </summary>
        /// <param name="lCPValue">GUI Ulong value</param>
        /// <param name="iLength">Result Length</param>
        /// <param name="bBigEndian">Big-endian or not</param>
        /// <returns>Byte[]</returns>
        internal static byte[] CvtULong2ByteArray(ulong lCPValue, int iLength, bool bBigEndian)
        {
            byte[] arCPValue = new byte[iLength];
            // BitConverter returns all 8 bytes in the machine's byte order; the indexing below
            // treats tmp[0] as the least significant byte, which holds on little-endian hardware.
            byte[] tmp = BitConverter.GetBytes(lCPValue);

            try
            {
                // An iLength above 8 reads past tmp and ends as the generic conversion error.
                for (int i = 0; i < iLength; i++)
                {
                    if (bBigEndian)
                    {
                        // Big-endian reverses the low iLength bytes, so 258 with length 2 becomes
                        // {0x01, 0x02}; bytes above iLength are dropped in both orders.
                        arCPValue[i] = tmp[iLength - i - 1];
                    }
                    else
                    {
                        // Little-endian copies the low bytes in place, giving {0x02, 0x01} for the
                        // same value.
                        arCPValue[i] = tmp[i];
                    }
                }
            }
            catch
            {
                throw new Exception(@"Data Convert error");
            }

            return arCPValue;
        }

        /// <summary>
        /// Byte[] convert to ULong
        /// </summary>
        /// <param name="uiCPValue">CP byte array</param>
        /// <param name="bBigEndian">Big-endian or not</param>
        /// <returns>ULong</returns>
        internal static ulong CvtByteArray2ULong(byte[] uiCPValue, bool bBigEndian)
        {
            ulong lGUIValue = 0;
            // Zero-filled 8-byte buffer, so inputs shorter than 8 bytes get zero high bytes, and
            // an empty input gives 0.
            byte[] tmp = new byte[8];

            try
            {
                // More than 8 input bytes do not fit tmp in either branch and end as "Data Convert
                // error".
                int iLength = uiCPValue.Length;

                if (bBigEndian)
                {
                    for (int i = 0; i < iLength; i++)
                    {
                        if (bBigEndian)
                        {
                            // Big-endian input is reversed into the low end of the buffer: {0x01,
                            // 0x02} becomes {0x02, 0x01, 0, ...}, which reads as 258.
                            tmp[i] = uiCPValue[iLength - i - 1];
                        }
                    }
                }
                else
                {
                    Array.Copy(uiCPValue, tmp, iLength);
                }

                // ToUInt64 reads tmp in machine order, so tmp[0] is the lowest byte on
                // little-endian hardware.
                lGUIValue = BitConverter.ToUInt64(tmp, 0);
            }
            catch
            {
                throw new Exception(@"Data Convert error");
            }

            return lGUIValue;
        }

        /// <summary>
        /// Byte[] convert to String
        /// </summary>
        /// <param name="arCPValue">CP byte array</param>
        /// <returns>GUI string</returns>
        internal static string CvtByteArray2String(byte[] arCPValue)
        {

            // Clears the builder shared with CvtByteArray2BCD so no text from an earlier call
            // remains.
            sbGUIValue.Remove(0, sbGUIValue.Length);

            for (int i = 0; i < arCPValue.Length; i++)
            {
                // A zero byte ends the string, so the zero padding written by CvtString2ByteArray
                // is not returned.
                if (arCPValue[i] == 0)
                {
                    break;
                }
                // Each byte becomes the char with the same code, 0 to 255, with no code page
                // applied.
                char chTmp = (char)arCPValue[i];
                sbGUIValue.Append(chTmp);
            }

            return sbGUIValue.ToString();
        }

        /// <summary>
        /// String convert to Byte[]
        /// </summary>
        /// <param name="sGUIValue">GUI string</param>
        /// <param name="iLength">Byte[] length</param>
        /// <returns>CP byte array</returns>
        internal static byte[] CvtString2ByteArray(string sGUIValue, int iLength)
        {
            char chTmp;
            // Output is exactly iLength bytes: "AB" with length 4 gives {0x41, 0x42, 0, 0}, and
            // characters past iLength are dropped.
            byte[] btCPValue = new byte[iLength];
            for (int i = 0; i < iLength; i++)
            {
                if (i < sGUIValue.Length)
                {
                    chTmp = sGUIValue[i];
                }
                else
                {
                    chTmp = '\0';
                }
                // The cast keeps the low 8 bits of each char, so a character above 255 does not
                // survive intact.
                btCPValue[i] = (byte)chTmp;
            }
            return btCPValue;
        }

        /// <summary>
        /// BCD String convert to Byte[]
        /// </summary>
        /// <param name="sBCDString">BCD string</param>
        /// <param name="iLength">Byte[] length</param>
        /// <returns>CP byte array</returns>
        internal static byte[] CvtBCD2ByteArray(string sBCDString, int iLength)
        {
            byte[] arCPValue = new byte[iLength];

            try
            {
                int iLen = sBCDString.Length;
                // Pads on the right with '0' up to two characters per output byte; "123" with
                // length 2 becomes "1230".
                for (int i = iLen; i < 2 * iLength; i++)
                {
                    sBCDString += STR_0;
                }

                // Only the first 2 * iLength characters are read, so a longer string is cut;
                // "12345" with length 2 uses "12" and "34".
                iLen = 2 * iLength;
                byte byteResult = 0;

                for (int i = iLength - 1; i >= 0; i--)
                {
                    // As i counts down, the start index iLen - 2i - 2 runs 0, 2, 4, ..., so pairs
                    // are read left to right into index iLength - 1 - i; "1230" gives {0x12,
                    // 0x30}, and pairs parse as hex, so "AB" gives 0xAB.
                    CvtHexstringToAByte(sBCDString.Substring(iLen - i * 2 - 2, 2), out byteResult);
                    arCPValue[iLength - 1 - i] = byteResult;
                }
            }
            catch
            {
                throw new Exception(@"Data Convert error");
            }

            return arCPValue;
        }

        /// <summary>
        /// Byte[] convert to BCD String
        /// </summary>
        /// <param name="bBCD">CP BCD byte array</param>
        /// <returns>GUI BCD string</returns>
        internal static string CvtByteArray2BCD(byte[] bBCD)
        {
            // Clears the builder shared with CvtByteArray2String before use.
            sbGUIValue.Remove(0, sbGUIValue.Length);

            try
            {
                for (int i = 0; i < bBCD.Length; i++)
                {
                    // Splits each byte into a high nibble (byte / 16) and a low nibble (the
                    // remainder), one upper-case hex character each; 0x3A gives "3A", so the
                    // result has two characters per byte, and an empty array gives an empty
                    // string.
                    int iHigh = bBCD[i] / 16;
                    char chHigh = IntToHexChar(iHigh);
                    char chLow = IntToHexChar(bBCD[i] - iHigh * 16);
                    
                    sbGUIValue.Append(chHigh.ToString());
                    sbGUIValue.Append(chLow.ToString());
                }
            }
            catch
            {
                throw new Exception(@"Data Convert error");
            }

            return sbGUIValue.ToString();
        }
    }
}
