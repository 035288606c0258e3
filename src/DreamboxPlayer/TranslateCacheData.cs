/*
 * Defines the XML form of a translation cache: a Translations root holding Entry elements, each
 * pairing a source text and target language with its translation. The static Serialize and
 * Deserialize methods write and read the whole cache at once through XmlSerializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace DreamboxPlayer
{
   [Serializable()]
   [XmlRoot(ElementName="Entry")]
   public class TranslateCacheEntry
   {
       private string _SourceText;
       private string _DestLang;
       private string _TranslatedText;

       public TranslateCacheEntry(string SourceText, string DestLang, string TranslatedText) {
           _SourceText = SourceText;
           _DestLang = DestLang;
           _TranslatedText = TranslatedText;
       }

       /// <summary>
       /// XmlSerializer needs this parameterless constructor; the fields start as empty strings
       /// rather than null.
       /// </summary>
       public TranslateCacheEntry() {
           _SourceText = string.Empty;
           _DestLang = string.Empty;
           _TranslatedText = string.Empty;
       }

       public string SourceText {
           get { return _SourceText; }
           set { _SourceText = value; }
       }

       public string DestLang {
           get { return _DestLang; }
           set { _DestLang = value; }
       }

       public string TranslatedText {
           get { return _TranslatedText; }
           set { _TranslatedText = value; }
       }
   }

   [Serializable()]
   [XmlRoot("Translations")]
   public class TranslateCache
   {
       /// <summary>
       /// Created empty in the constructor, so a new cache can take entries at once.
       /// </summary>
       private List<TranslateCacheEntry> _Entries;

       public TranslateCache() {
           this._Entries = new List<TranslateCacheEntry>();
       }

       public static void Serialize(string path, TranslateCache items) {
           // The serializer is built from the runtime type of items, so a null items throws here.
           XmlSerializer serializer = new XmlSerializer( items.GetType() );
 
           // File.CreateText creates or truncates the file, so each save replaces the previous
           // contents.
           using (TextWriter writer = File.CreateText(path))
           {
               serializer.Serialize( writer, items );
               writer.Flush();
               writer.Close();
           }
       }

       public static TranslateCache Deserialize(string path) {
           XmlSerializer serializer = new XmlSerializer(typeof(TranslateCache));
            
           TranslateCache cache;
           // File.OpenText throws if the path does not exist.
           using (TextReader reader = File.OpenText(path))
           {
               cache = (TranslateCache)serializer.Deserialize(reader);
               reader.Close();
           }

           return cache;
       }

       /// <summary>
       /// Entries serialize as repeated Entry elements directly under Translations, with no
       /// wrapping list element.
       /// </summary>
       [XmlElement("Entry", typeof(TranslateCacheEntry), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
       public List<TranslateCacheEntry> Entries {
           get { return _Entries; }
           set { _Entries = value; }
       }
   }
}
