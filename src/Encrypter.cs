/*
 * Static helpers for Rijndael encryption in ECB mode with PKCS7 padding under one fixed key, with
 * string forms that pass UTF-8 text through Base64, plus lowercase hex MD5 digests; GameManager
 * uses the digest to name its save file.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class Encrypter
{
    public static byte[] Encrypt(byte[] toEncryptArray)    
    {
        var rm = new RijndaelManaged();
        rm.Key = _keyDatas;
        rm.Mode = CipherMode.ECB;
        rm.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rm.CreateEncryptor();
        // With the default 128-bit block, PKCS7 pads 5 bytes up to 16 and a full 16 bytes up to
        // 32; decryption throws CryptographicException when the padding doesn't check out.
        byte[] resultArray = cTransform.TransformFinalBlock (toEncryptArray, 0, toEncryptArray.Length);
        return resultArray;
    }

    public static byte[] Decrypt(byte[] toDecryptArray)    
    {
        var rm = new RijndaelManaged();
        rm.Key = _keyDatas;
        rm.Mode = CipherMode.ECB;
        rm.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rm.CreateDecryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
        return resultArray;
    }

    public static string Encrypt(string text)
    {
        var toEncryptArray = Encoding.UTF8.GetBytes(text);
        var raw = Encrypt(toEncryptArray);
        var encodedText = Convert.ToBase64String(raw);
        return encodedText;
    }

    public static string Decrypt(string text)
    {
        // Input that isn't valid Base64 throws FormatException here.
        var toDecryptArray = Convert.FromBase64String(text);
        var raw = Decrypt(toDecryptArray);
        var decryptedText = Encoding.UTF8.GetString(raw);
        return decryptedText;
    }

    public static string GetMd5(byte[] data)
    {
        MD5 md5 = new MD5CryptoServiceProvider();//创建md5对象
        byte[] result = md5.ComputeHash(data);
        // The 16 hash bytes become 32 hex characters once the dashes are removed.
        return BitConverter.ToString(result).Replace("-", string.Empty).ToLower();
    }

    public static string GetMd5(string str)
    {
        var buffer = Encoding.UTF8.GetBytes(str);
        return GetMd5(buffer);
    }

    private static byte[] _keyDatas = Encoding.UTF8.GetBytes("REPLACE_WITH_32_BYTE_KEY_0000000");
}
