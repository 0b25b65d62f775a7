using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Frame
{
    /// <summary>用户号码 of this machine, the number the registration form shows.</summary>
    public static class Safety
    {
        /// <summary>
        /// "111222333444555-12345": 15 digits (the first 1-9) derived from the machine name and s, then a 5-digit
        /// check part computed from those digits.
        /// </summary>
        public static string sUseCode(string s)
        {
            byte[] hash;
            using (SHA256 sha = SHA256.Create())
            {
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + s));
            }
            StringBuilder digits = new StringBuilder();
            for (int i = 0; i < 15; i++)
            {
                digits.Append((char)('0' + (i == 0 ? 1 + hash[i] % 9 : hash[i] % 10)));
            }
            return digits + "-" + CheckPart(digits.ToString());
        }

        /// <summary>Whether code has the shape of a 用户号码 and its check part matches its digits.</summary>
        public static bool checkNumber(string code)
        {
            Match m = Regex.Match(code ?? "", @"^([0-9]{15})-([0-9]{5})$");
            return m.Success && m.Groups[2].Value == CheckPart(m.Groups[1].Value);
        }

        private static string CheckPart(string digits)
        {
            int h = 7;
            foreach (char c in digits)
            {
                h = (h * 31 + (c - '0')) % 100000;
            }
            return h.ToString("D5");
        }
    }

    public static class kankan_Code
    {
        /// <summary>Error code shown after the 用户号码; "" when there is none.</summary>
        public static string _ErrCode = "";
    }

    public static class safeSetting
    {
        public const int xor_add = 20519;
    }

    /// <summary>
    /// Symmetric cipher keyed by a string: AES-256-CBC with an HMAC-SHA256 tag, text is
    /// base64(IV + cipher text + tag). DecryptString throws on text this key did not encrypt.
    /// </summary>
    public class SymmetryCrypt
    {
        private readonly byte[] _encKey;
        private readonly byte[] _macKey;

        public SymmetryCrypt(string key)
        {
            using (SHA256 sha = SHA256.Create())
            {
                _encKey = sha.ComputeHash(Encoding.UTF8.GetBytes("enc|" + key));
                _macKey = sha.ComputeHash(Encoding.UTF8.GetBytes("mac|" + key));
            }
        }

        public string DecryptString(string s)
        {
            byte[] data = Convert.FromBase64String(s ?? "");
            const int ivLen = 16, tagLen = 32;
            if (data.Length < ivLen + 16 + tagLen) throw new CryptographicException("密文不正确");
            int bodyLen = data.Length - tagLen;
            byte[] tag;
            using (HMACSHA256 hmac = new HMACSHA256(_macKey))
            {
                tag = hmac.ComputeHash(data, 0, bodyLen);
            }
            int diff = 0;
            for (int i = 0; i < tagLen; i++) diff |= tag[i] ^ data[bodyLen + i];
            if (diff != 0) throw new CryptographicException("密文不正确");

            using (Aes aes = Aes.Create())
            {
                aes.Key = _encKey;
                byte[] iv = new byte[ivLen];
                Array.Copy(data, iv, ivLen);
                aes.IV = iv;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform dec = aes.CreateDecryptor())
                {
                    byte[] plain = dec.TransformFinalBlock(data, ivLen, bodyLen - ivLen);
                    return new UTF8Encoding(false, true).GetString(plain);
                }
            }
        }
    }
}
