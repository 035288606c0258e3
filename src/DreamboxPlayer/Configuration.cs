using System;
using System.IO;
using System.Xml.Serialization;

namespace DreamboxPlayer
{
   /// <summary>
   /// The program's settings, kept in an XML file by ConfigStore, which encrypts the four logins.
   /// </summary>
   [Serializable()]
   [XmlRoot("Configuration")]
   public class Configuration
   {
       /// <summary>
       /// The box's host, with an optional port (host:port).
       /// </summary>
       public string Address = string.Empty;
       public string Username = string.Empty;
       public string Password = string.Empty;
       public string StreamUsername = string.Empty;
       public string StreamPassword = string.Empty;
       public string StreamVLCPath = string.Empty;
       /// <summary>
       /// The translator's URL, with {0} for the text and {1} for the target language.
       /// </summary>
       public string TranslateUrl = string.Empty;

       /// <summary>
       /// The stream now playing; it is not saved.
       /// </summary>
       [XmlIgnore]
       public string StreamUrl = string.Empty;

       /// <summary>
       /// A copy of these settings, which saving may change without changing them.
       /// </summary>
       public Configuration Copy() {
           return (Configuration)MemberwiseClone();
       }

       public static void Serialize(string path, Configuration items) {
           XmlSerializer serializer = new XmlSerializer( items.GetType() );

           using (TextWriter writer = File.CreateText(path))
           {
               serializer.Serialize( writer, items );
           }
       }

       public static Configuration Deserialize(string path) {
           XmlSerializer serializer = new XmlSerializer(typeof(Configuration));

           using (TextReader reader = File.OpenText(path))
           {
               return (Configuration)serializer.Deserialize(reader);
           }
       }
   }
}
