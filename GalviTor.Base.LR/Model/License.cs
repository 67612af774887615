using System;
using System.IO;
using System.Xml.Serialization;

namespace GalviTor.Base.Model
{
    [Serializable]
    public class License : ILicense
    {
        public Software Software { get; set; }

        /// <summary>
        /// Reads a licence from its XML. Returns null when the text is not a licence.
        /// </summary>
        public static ILicense CreateFromXmlString(string xml)
        {
            try
            {
                using (StringReader reader = new StringReader(xml))
                {
                    return (License)new XmlSerializer(typeof(License)).Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the licence as XML, the form that CreateFromXmlString reads.
        /// </summary>
        public static string GenerateXmStringl(ILicense license)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(License)).Serialize(writer, new License { Software = license.Software });
                return writer.ToString();
            }
        }
    }
}
