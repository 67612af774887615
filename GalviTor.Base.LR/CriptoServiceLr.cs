/*
 * Reads and writes encrypted license files, one per software, in the DirLc directory. A .lic file
 * holds base64 text that wraps a JSON object; its "iv" and "value" entries carry an AES-256 CBC
 * ciphertext of the license XML. GetLicense decrypts the file and parses the XML.
 * GenerateLicenseTrial encrypts a license with the inherited Encrypt, writes the file and then
 * marks the trial as used with SetKeyAvaliacao.
 */
using GalviTor.Base.Model;
using GalviTor.Base.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;

namespace GalviTor.Base.LR
{
    public class CriptoServiceLr : CriptoService
    {
        /// <summary>
        /// Holds the message of the last GenerateLicenseTrial failure; it is reset to empty on each
        /// call and stays empty when the directory check fails.
        /// </summary>
        public string Erro { get; set; }

        private string Decrypt(string text)
        {
            try
            {
                RijndaelManaged cryptor = new RijndaelManaged();
                cryptor.KeySize = 256;
                cryptor.BlockSize = 128;
                cryptor.Padding = PaddingMode.PKCS7;
                cryptor.Mode = CipherMode.CBC;

                // Get encryption key.  
                cryptor.Key = encoding.GetBytes(Key);

                //decoding from base64
                string valuestr = encoding.GetString(Convert.FromBase64String(text));
                Dictionary<string, string> values = new JavaScriptSerializer().Deserialize<Dictionary<string, string>>(valuestr);

                //passing iv from json value object
                cryptor.IV = Convert.FromBase64String(values["iv"]);

                // Create the decryptor  
                ICryptoTransform transform = cryptor.CreateDecryptor(cryptor.Key, cryptor.IV);

                //passing value from json value object
                byte[] cipherText = Convert.FromBase64String(values["value"]);

                return encoding.GetString(transform.TransformFinalBlock(cipherText, 0, cipherText.Length));
            }
            catch (Exception)
            {
                // Any failure, such as bad base64, a missing "iv" or "value" entry, a key or IV of
                // invalid length or wrong padding, yields null, which GetLicense treats as no
                // license.
                return null;
            }
        }

        public ILicense GetLicense(Software software)
        {
            string fileLic = Path.Combine(DirLc, string.Format("{0}.lic", software));
            return GetLicense(fileLic);
        }

        public ILicense GetLicense(string filename)
        {
            // An empty name, a missing file or content that cannot be decrypted all lead to null.
            if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
            {
                string text = File.ReadAllText(filename);
                string decript = Decrypt(text);
                if (decript != null)
                    return License.CreateFromXmlString(decript);
            }

            return null;
        }

        public bool GenerateLicenseTrial(ILicense license)
        {
            Erro = "";
            // The check compares against bool.TrueString, the text "True", so any other stored
            // value allows a trial to be generated.
            if (GetKeyAvaliacao() == bool.TrueString)
            {
                Erro = "Licença de avaliação já foi utilizada!!";
                return false;
            }

            string xml = License.GenerateXmStringl(license);
            string directoryPath = DirLc;

            if (string.IsNullOrEmpty(directoryPath) || !Directory.Exists(directoryPath))
                return false;

            string text = Encrypt(xml);
            if (text == null)
            {
                Erro = "Chave de criptografia inválida!!";
                return false;
            }

            string file = Path.Combine(directoryPath, string.Format("{0}.lic", license.Software));
            File.WriteAllText(file, text);
            // Whether the file exists after writing decides both the result and whether the trial
            // flag is set.
            bool wasSaved = File.Exists(file);
            if (wasSaved)
            {
                SetKeyAvaliacao();
            }

            return wasSaved;
        }
    }
}
