/*
 * Loads and saves a TranslateCache as an XML file in the executing assembly's directory. Each call
 * rebuilds the base path from that directory plus an ResourceDecryptor.akp string, then appends
 * another akp string to form the file path. A missing file gives an empty cache instead of an
 * error.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using App.Resources;

namespace ConfigStorage
{
   public class TranslateCacheLoader
   {
       /// <summary>
       /// The application-data value set by the constructor is overwritten by LoadCache or
       /// SaveCache before it is ever read.
       /// </summary>
       private string cacheBasePath;

       [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
       public TranslateCacheLoader() {
           string appdataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
           cacheBasePath = appdataPath + ResourceDecryptor.akp(920);
       }

       [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
       public void LoadCache(out DreamboxPlayer.TranslateCache cache) {
           cacheBasePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + ResourceDecryptor.akp(900);

           // Existence is tested on one akp result and the read uses another; if the test fails, a
           // fresh empty cache is returned.
           if (File.Exists(cacheBasePath + ResourceDecryptor.akp(904))) {
               cache = DreamboxPlayer.TranslateCache.Deserialize(cacheBasePath + ResourceDecryptor.akp(908));
           } else {
               cache = new DreamboxPlayer.TranslateCache();
           }
       }

       [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
       public void SaveCache(DreamboxPlayer.TranslateCache cache) {
           cacheBasePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + ResourceDecryptor.akp(912);

           DreamboxPlayer.TranslateCache.Serialize(cacheBasePath + ResourceDecryptor.akp(916), cache);
       }
   }
}
