using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Linq;
using UnityEngine;
public class MGEncryptor
{
    private static string defaultKey = "YOUR_ENCRYPTION_KEY_HERE";
    private static int keyLength = 8;

    /*
     * Encrypts a string of text and returns the IV followed by the encrypted bytes.
     * Returns null if there was a problem with the encryption.
     * Can optionally specify your own desired key, must be at least 8 characters long.
     */
    public static byte[] encrypt(string plainText, string key="") {
        byte[] encrypted = null;

        try {
            DES des = new DESCryptoServiceProvider();
            des.Mode = CipherMode.CBC;
            des.Padding = PaddingMode.PKCS7;

            //Generate a random 8-byte IV
            des.GenerateIV();
            byte[] byteIV = des.IV;

            //Calculate a key from the provided key and the IV
            byte[] byteKey = calcKey(key, byteIV);

            //Do the encryption
            MemoryStream memoryStream = new MemoryStream(); 
            ICryptoTransform encryptor = des.CreateEncryptor(byteKey, byteIV);
            CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
            UTF8Encoding utf8Encoding = new UTF8Encoding();
            byte[] inBuffer = utf8Encoding.GetBytes(plainText);
            cryptoStream.Write(inBuffer, 0, inBuffer.Length);
            cryptoStream.FlushFinalBlock();

            //This is where we build a new byte array
            //which has the IV followed by the encrypted bytes
            byte[] outBuffer = memoryStream.ToArray();
            outBuffer = swapBytes(outBuffer,byteIV);

            encrypted = Enumerable.ToArray<byte>(Enumerable.Concat<byte>(byteIV, outBuffer));
            cryptoStream.Close();
            memoryStream.Close();
        }
        catch (Exception e) {
            Debug.Log("Encryption error: " + e.Message);
        }

        return encrypted;
    }
	
	
	

	
    /*
     * Decrypts a byte array (the IV followed by the encrypted bytes) and returns the result as a string.
     * Returns null if there is any problem with the decryption.
     * Can optionally specify the key used to encrypt the data, if it is not the default key.
     */
    public static string decrypt(byte[] source, string key="") {
        string result = null;

        try {
            DES des = new DESCryptoServiceProvider();
            des.Mode = CipherMode.CBC;
            des.Padding = PaddingMode.PKCS7;

            //Obtain the sources of bytes to operate
            if (source == null || source.Length <= 0) {
                throw new ArgumentNullException("source");
            }

            //Take first 8 bytes from byteSource
            int blockSize = des.BlockSize / 8;
            if (source.Length <= blockSize) {
                throw new ArgumentNullException("source");
            }

            byte[] byteIV = Enumerable.ToArray<byte>(Enumerable.Take<byte>(source, blockSize));
            byte[] byteSource = Enumerable.ToArray<byte>(Enumerable.Take<byte>(Enumerable.Skip<byte>(source, blockSize), source.Length - blockSize));

            //Obtain key to decrypt
            byte[] byteKey = calcKey(key, byteIV);

            byteSource = swapBytes(byteSource,byteIV);

            MemoryStream memoryStream = new MemoryStream(byteSource);
            ICryptoTransform decryptor = des.CreateDecryptor(byteKey, byteIV);
            CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

            byte[] outBuffer = new byte[byteSource.Length];
            int bytesRead = cryptoStream.Read(outBuffer, 0, outBuffer.Length);
            UTF8Encoding utf8 = new UTF8Encoding();
            result = utf8.GetString(outBuffer, 0, bytesRead);
            cryptoStream.Close();
            memoryStream.Close();
        }
        catch (Exception e) {
            Debug.Log("Decryption error: " + e.Message);
        }

        return result;
    }
	
	
	

	
	
    /*
     * Utility function to calculate a key given the specified key and the IV.
     * Keys shorter than the key length fall back to the default key.
     */
    private static byte[] calcKey(string key, byte[] byteIV) {
        if (key.Length < keyLength) {
            key = defaultKey;
        }

        byte[] byteKey;
        UTF8Encoding utf8 = new UTF8Encoding();
        byteKey = utf8.GetBytes(key);

        if (key.Length > keyLength) {
            int pos = (Convert.ToInt16(byteIV[0]) % (key.Length - keyLength + 1));

            byteKey = Enumerable.ToArray<byte>(Enumerable.Take<byte>(Enumerable.Skip<byte>(byteKey, pos), keyLength));
        }

        return byteKey;
    }
	
    /*
     * Utility function to cause pseudo-encryption of a portion of the data.
     * "encrypted" is the data to be encrypted (i.e. swapped).
     * "byteIV" selects the starting offset; every keyLength-th byte from there is swapped.
     */
    private static byte[] swapBytes(byte[] encrypted, byte[] byteIV) {
        int encryptedLength = encrypted.Length;
        int i = Convert.ToInt16(byteIV[1]) % keyLength;
        while (i < encryptedLength) {
			byte x = (byte)(256 - Convert.ToInt16(encrypted[i]));
            encrypted[i] = x;
            i = i + keyLength;
        }

        return encrypted;
    }	
}
