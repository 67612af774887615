using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;
using WelraVo.Data.DirectoryPath;

namespace GalviTor.Base.Services
{
    /// <summary>
    /// Encryption of the licence files (AES-256-CBC, PKCS7) and the trial flag.
    /// </summary>
    public class CriptoService
    {
        private const string RegistryKeyAvaliacao = @"Software\GalviTor\Base";

        protected Encoding encoding = Encoding.UTF8;

        /// <summary>
        /// The AES-256 key: 32 bytes in <see cref="encoding"/>. It is set by the caller.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// The licence folder of the install (&lt;base&gt;\LC\).
        /// </summary>
        public string DirLc => DirectoryPathService.Instance.GetDirectoryPath(DirectoryEnum.Licensas);

        /// <summary>
        /// Encrypts with a fresh random IV and returns base64 of the JSON {"iv", "value"}, the form
        /// that Decrypt reads. Returns null when the key is not a valid AES-256 key.
        /// </summary>
        public string Encrypt(string text)
        {
            try
            {
                using (RijndaelManaged cryptor = new RijndaelManaged())
                {
                    cryptor.KeySize = 256;
                    cryptor.BlockSize = 128;
                    cryptor.Padding = PaddingMode.PKCS7;
                    cryptor.Mode = CipherMode.CBC;
                    cryptor.Key = encoding.GetBytes(Key);
                    cryptor.GenerateIV();

                    byte[] plainText = encoding.GetBytes(text);
                    byte[] cipherText = cryptor.CreateEncryptor(cryptor.Key, cryptor.IV).TransformFinalBlock(plainText, 0, plainText.Length);

                    Dictionary<string, string> values = new Dictionary<string, string>
                    {
                        { "iv", Convert.ToBase64String(cryptor.IV) },
                        { "value", Convert.ToBase64String(cipherText) }
                    };
                    return Convert.ToBase64String(encoding.GetBytes(new JavaScriptSerializer().Serialize(values)));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// "True" once a trial licence has been issued on this machine.
        /// </summary>
        public string GetKeyAvaliacao()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyAvaliacao))
            {
                return key?.GetValue("Avaliacao") as string;
            }
        }

        public void SetKeyAvaliacao()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyAvaliacao))
            {
                key.SetValue("Avaliacao", bool.TrueString);
            }
        }
    }
}
