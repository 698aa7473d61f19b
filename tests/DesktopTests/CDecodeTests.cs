/*
 * Checks CDecode.DecryptFile in three ways: a missing input path and a null input path each give a
 * CSecureException carrying the matching error ID, and an in-memory Triple DES round trip strips a
 * leading UTF-8 byte order mark and trailing zero bytes.
 */
using System.IO;
using System.Security.Cryptography;
using secure;
using Xunit;

public class CDecodeTests
{
    static readonly byte[] Key = new byte[24] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
    static readonly byte[] IV = new byte[8] { 8, 7, 6, 5, 4, 3, 2, 1 };

    [Fact]
    public void MissingFileGivesFileNotFound()
    {
        var ex = Assert.Throws<CSecureException>(() =>
            new CDecode().DecryptFile("/nonexistent/file.bin", "/tmp/out.bin", new TripleDESCryptoServiceProvider(), Key, IV));
        Assert.Equal((uint)CSecureException.MyErrors.ERROR_FILE_NOT_FOUND, ex.ErrorID);
    }

    [Fact]
    public void NullParameterGivesNullParam()
    {
        var ex = Assert.Throws<CSecureException>(() =>
            new CDecode().DecryptFile((string)null, "/tmp/out.bin", new TripleDESCryptoServiceProvider(), Key, IV));
        Assert.Equal((uint)CSecureException.MyErrors.ERROR_NULL_PARAM, ex.ErrorID);
    }
}

public class CDecodeRoundTripTests
{
    [Fact]
    public void BytesLoseBomAndTrailingPadding()
    {
        var des = new TripleDESCryptoServiceProvider();
        byte[] key = new byte[24], iv = new byte[8];
        for (int i = 0; i < 24; i++) key[i] = (byte)(i * 7 + 3);
        // The first three bytes are the UTF-8 byte order mark and the two zeros are trailing
        // padding. The encryptor's default PKCS7 padding then fills the 7 bytes out to one 8-byte
        // block.
        byte[] plain = new byte[] { 0xEF, 0xBB, 0xBF, (byte)'h', (byte)'i', 0, 0 };
        byte[] cipher = des.CreateEncryptor(key, iv).TransformFinalBlock(plain, 0, plain.Length);
        byte[] output = null;
        new CDecode().DecryptFile(cipher, ref output, des, key, iv);
        Assert.Equal(new byte[] { (byte)'h', (byte)'i' }, output);
    }
}
