/*
 * Converts a product name and deep-link argument to and from an XML string with XmlSerializer, so
 * the pair can travel between launcher instances as text; Deserialize reverses Serialize.
 */
using System.IO;
using System.Xml.Serialization;

namespace Tools.GameLauncher
{
    public class NotifyMessage
    {
        public string Product { get; set; }
        public string DeepLinkArgument { get; set; }

        public string Serialize()
        {
            var serializer = new XmlSerializer(this.GetType());
            using (var stringwriter = new StringWriter())
            {
                serializer.Serialize(stringwriter, this);
                return stringwriter.ToString();
            }
        }

        public static NotifyMessage Deserialize(string fromSerialized)
        {
            var serializer = new XmlSerializer(typeof(NotifyMessage));
            using (var reader = new StringReader(fromSerialized))
            {
                // Malformed XML makes Deserialize throw InvalidOperationException.
                return (NotifyMessage)serializer.Deserialize(reader);
            }
        }
    }
}
