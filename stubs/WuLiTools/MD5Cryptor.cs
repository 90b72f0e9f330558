// Stands in for the maker's WuLiTools library, which can't be had.
using System.Security.Cryptography;
using System.Text;

namespace WuLiTools
{
    public static class MD5Cryptor
    {
        /// <summary>
        /// The MD5 hash of the text's UTF-8 bytes, as a hex string.
        /// </summary>
        public static string GenerateHashKey(string text)
        {
            using (var md5 = MD5.Create())
            {
                var hash = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    hash.Append(b.ToString("x2"));
                return hash.ToString();
            }
        }
    }
}
