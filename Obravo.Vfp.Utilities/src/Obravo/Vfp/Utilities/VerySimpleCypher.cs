using System;
using System.Text;


namespace Obravo.Vfp.Utilities;

/// <summary>
/// VerySimpleCypher provides a static method to encrypt and decrypt a string using a password.
/// It's very insecure, please forgive me!
/// </summary>
public static class VerySimpleCypher
{
    /// <summary>
    /// Encrypts a string using a password using a very simple algorithm.
    /// </summary>
    public static string EncryptStr(string plainText, string password)
    {
        //Do nothing if password is fully whitespace
        if (string.IsNullOrWhiteSpace(password))
        {
            return plainText;
        }

        var stringBuilder = new StringBuilder();
        try
        {
            for (int i = 0; i < plainText.Length; i++)
            {
                char plaintextChar = plainText[i];
                int pwdChar = password[i % password.Length];

                int encryptedChar = plaintextChar + pwdChar + 64;
                // Only characters up to 255 wrap; a wider one keeps its sum, so decryption gives it back.
                if (encryptedChar > 255 && plaintextChar <= 255)
                {
                    encryptedChar -= 256;
                }

                stringBuilder.Append((char)encryptedChar);
            }
        }
        catch (Exception ex)
        {
            throw new Exception("Error encrypting string.", ex);
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Decrypts a string using a password using a very simple algorithm.
    /// </summary>
    public static string DecryptStr(string encryptedString, string password)
    {
        if (string.IsNullOrWhiteSpace(password))
        {
            return encryptedString;
        }

        var stringBuilder = new StringBuilder();
        try
        {
            for (int i = 0; i < encryptedString.Length; i++)
            {
                char encryptedChar = encryptedString[i];
                int pwdChar = password[i % password.Length];

                int plaintextChar = encryptedChar - pwdChar - 64;
                if (plaintextChar < 0)
                {
                    plaintextChar += 256;
                }

                stringBuilder.Append((char)plaintextChar);
            }
        }
        catch (Exception ex)
        {
            throw new Exception("Error decrypting string.", ex);
        }

        return stringBuilder.ToString();
    }
}
