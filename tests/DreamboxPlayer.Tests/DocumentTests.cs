using System;
using System.IO;
using System.Security.Cryptography;
using ConfigStorage;
using DreamboxPlayer.Schema;
using Xunit;
using static DreamboxPlayer.Tests.Reach;

namespace DreamboxPlayer.Tests
{
    /// <summary>
    /// These tests write files beside the program folder and in the temp folder, and delete them
    /// again before asserting.
    /// </summary>
    public class DocumentTests
    {
        [Fact]
        public void AboutDocumentsKeepTheirTunersThroughFilesAndClones()
        {
            e2abouts about = e2abouts.Deserialize("<e2abouts><e2about><e2tunerinfo><e2nim><name>Tuner A</name><type>DVB-S2</type></e2nim><e2nim><name>Tuner B</name><type>DVB-C</type></e2nim></e2tunerinfo></e2about></e2abouts>");
            string file = Path.GetTempFileName();
            about.SaveToFile(file);
            e2abouts loaded = e2abouts.LoadFromFile(file);
            // The temp file is deleted before the asserts, so a failing assert does not leave it
            // behind.
            File.Delete(file);
            Assert.Equal("Tuner B", loaded.Items[0].e2tunerinfo[1].Name);
            Assert.Equal("DVB-C", loaded.Items[0].e2tunerinfo[1].NimType);
            // Clone is shallow: the clone's Items is the very same list, so a change through
            // either shows in both.
            Assert.Same(loaded.Items, loaded.Clone().Items);
        }

        [Fact]
        public void AudioTrackListsRoundTrip()
        {
            e2audiotracklist tracks = e2audiotracklist.Deserialize("<e2audiotracklist><e2audiotrack><e2audiotrackdescription>Dolby</e2audiotrackdescription><e2audiotrackid>1</e2audiotrackid><e2audiotrackpid>0x1b</e2audiotrackpid><e2audiotrackactive>True</e2audiotrackactive></e2audiotrack></e2audiotracklist>");
            string file = Path.GetTempFileName();
            tracks.SaveToFile(file);
            e2audiotracklistE2audiotrack track = e2audiotracklist.LoadFromFile(file).e2audiotrack[0];
            File.Delete(file);
            // All four fields stay the strings as read, so "0x1b" and "True" are kept as text and
            // not parsed.
            Assert.Equal(new[] { "Dolby", "1", "0x1b", "True" }, new[] { track.e2audiotrackdescription, track.e2audiotrackid, track.e2audiotrackpid, track.e2audiotrackactive });
        }

        [Fact]
        public void VolumeDocumentsRoundTrip()
        {
            e2volume volume = e2volume.Deserialize("<e2volume><e2result>True</e2result><e2resulttext>State</e2resulttext><e2current>42</e2current><e2ismuted>False</e2ismuted></e2volume>");
            e2volume copy = e2volume.Deserialize(volume.Clone().Serialize());
            Assert.Equal("42", copy.e2current);
            Assert.Equal("False", copy.e2ismuted);
        }

        [Fact]
        public void TheTranslationCacheIsEmptyWithoutAFileAndReadsBackWhatWasSaved()
        {
            // With no cache file, LoadCache gives an empty Entries list and does not throw.
            File.Delete(Beside("akp00900akp00904"));
            TranslateCacheLoader loader = new TranslateCacheLoader();
            TranslateCache cache;
            loader.LoadCache(out cache);
            Assert.Empty(cache.Entries);
            cache.Entries.Add(new TranslateCacheEntry("fra", "en", "French"));
            loader.SaveCache(cache);
            loader.LoadCache(out cache);
            // The file is removed before the assert, so later tests start without a cache.
            File.Delete(Beside("akp00900akp00904"));
            Assert.Equal("French", cache.Entries[0].TranslatedText);
        }

        [Fact]
        public void EncryptedTextComesBackOnlyWithItsPassword()
        {
            string cipher = ConfigStore.EncryptText("viewer", "akp00736");
            Assert.NotEqual("viewer", cipher);
            Assert.Equal("viewer", ConfigStore.DecryptText(cipher, "akp00736"));
            // A wrong password throws CryptographicException and never returns other text.
            Assert.Throws<CryptographicException>(() => ConfigStore.DecryptText(cipher, "akp00740"));
        }
    }
}
