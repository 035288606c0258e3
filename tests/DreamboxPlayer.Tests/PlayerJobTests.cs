/*
 * Drives the main form end to end against the script that one shared Box fixture runs. Each test
 * builds a form through Reach and fires its private handlers by reflection. It then checks form
 * fields, the player's log file, the box's request log and the files kept beside the program. The
 * constructor clears the request log and the translation cache file and points PLAYER_LOG at a
 * fresh temp file, so each test starts from empty records, and Dispose removes both files. Most
 * tests open a form through Playing and end with Close.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Resources;
using ConfigStorage;
using l;
using Xunit;
using static DreamboxPlayer.Tests.Reach;

namespace DreamboxPlayer.Tests
{
    /// <summary>
    /// Through IClassFixture one Box serves every test in the class, while a new instance, and so
    /// the constructor and Dispose, runs around each test.
    /// </summary>
    public class PlayerJobTests : IClassFixture<Box>, IDisposable
    {
        private const string Arte = "1:0:1:2B7A:44D:1:C00000:0:0:0:";
        private const string DasErste = "1:0:1:283D:44D:1:C00000:0:0:0:";
        private readonly Box box;
        /// <summary>
        /// A new empty temp file for each test; its path goes to PLAYER_LOG and PlayerLog reads the
        /// player's lines back from it.
        /// </summary>
        private readonly string playerLog = Path.GetTempFileName();
        /// <summary>
        /// The translation cache file that Beside names; deleting it before and after each test
        /// forces lookups to start from an empty cache.
        /// </summary>
        private readonly string cache = Beside("akp00900akp00904");

        public PlayerJobTests(Box box)
        {
            this.box = box;
            // All tests share the one Box, so earlier traffic is cleared, for example to let the
            // translation test count a single translate request.
            box.ClearRequests();
            File.Delete(cache);
            // A process-wide variable set before any form starts a player, so player processes
            // started afterwards inherit it.
            Environment.SetEnvironmentVariable("PLAYER_LOG", playerLog);
        }

        public void Dispose()
        {
            File.Delete(cache);
            File.Delete(playerLog);
        }

        private string[] PlayerLog()
        {
            // The player is a separate process, so a 300 ms pause lets its latest lines reach the
            // file before it is read.
            System.Threading.Thread.Sleep(300);
            return File.ReadAllLines(playerLog);
        }

        /// <summary>
        /// A form playing the channel of the favourites bouquet's row, as a click in bouquetGrid plays it.
        /// </summary>
        private MainForm Playing(int row)
        {
            MainForm form = Form(box);
            DataGridView bouquets = Grid(form, "bouquetGrid");
            // The handler receives a current cell and event arguments for the same row, as a real
            // click supplies; row 0 is clicked before the chosen row.
            bouquets.CurrentCell = bouquets.Rows[0].Cells[0];
            Call(form, "OnBouquetCellClick", bouquets, new DataGridViewCellEventArgs(0, 0));
            bouquets.CurrentCell = bouquets.Rows[row].Cells[0];
            Call(form, "OnBouquetCellClick", bouquets, new DataGridViewCellEventArgs(0, row));
            return form;
        }

        private static ComboBox.ObjectCollection Tracks(MainForm form)
        {
            // The items LoadAudioTracks fills with one "Track n - language" string per track.
            return Get<ToolStripComboBox>(form, "audioTrackBox").Items;
        }

        [Fact]
        public void ClickingAChannelPlaysItsStreamAndShowsItsProgramme()
        {
            MainForm form = Playing(1);
            Assert.False(Get<Process>(form, "StreamingProcess").HasExited);
            Assert.Equal("arte HD", form.Text);
            Assert.Equal("Now on arte HD", Get<TextBox>(form, "titleBox").Text);
            Assert.True(Get<Timer>(form, "audioTrackTimer").Enabled);
            // The player's answer to this AskPlayer query must match the form title, showing the
            // player itself got the channel and not only the form.
            Assert.Equal("arte HD", Call(form, "AskPlayer", ResourceDecryptor.akp(1184), null));
            // The service reference is sent with each colon percent-encoded as %3A, and the launch
            // line must include -I rc.
            Assert.Contains("player: -I rc http://127.0.0.1:" + box.Port + "/stream/1%3A0%3A1%3A2B7A%3A44D%3A1%3AC00000%3A0%3A0%3A0%3A", PlayerLog());
            Close(form);
        }

        [Fact]
        public void AudioTracksAreListedWithTranslatedLanguagesAndSwitched()
        {
            MainForm form = Playing(1);
            // Called directly with a null sender, without waiting for audioTrackTimer, which the
            // first test shows is enabled once a channel plays.
            Call(form, "LoadAudioTracks", null, EventArgs.Empty);
            // The player reports codes, as "Track 2 - deu" in the last test, and they are
            // translated, so that reply becomes "Track 2 - German".
            Assert.Equal(new object[] { "Track 1 - French", "Track 2 - German" }, Tracks(form).Cast<object>());
            // Once tracks are loaded the timer stops and the box takes the on colour.
            Assert.False(Get<Timer>(form, "audioTrackTimer").Enabled);
            Assert.Equal(MainForm.OnColor(), Get<ToolStripComboBox>(form, "audioTrackBox").BackColor);
            Assert.Contains("<SourceText>fra</SourceText>", File.ReadAllText(cache));
            // List indices start at 0 while player track numbers start at 1, so selecting index 1
            // makes the player report 2.
            Get<ToolStripComboBox>(form, "audioTrackBox").SelectedIndex = 1;
            Assert.Equal(2, Call(form, "AskPlayer", ResourceDecryptor.akp(1244), null));
            Close(form);
        }

        [Fact]
        public void ASingleTrackIsSelectedAndAnUnchangedListIsOnlyResynced()
        {
            MainForm form = Playing(0);
            // With a single track, index 0 is selected on the first load, but LanguagesLoaded
            // stays false and "eng" is left untranslated.
            Call(form, "LoadAudioTracks", null, EventArgs.Empty);
            Assert.Equal(new object[] { "Track 1 - eng" }, Tracks(form).Cast<object>());
            Assert.Equal(0, Get<ToolStripComboBox>(form, "audioTrackBox").SelectedIndex);
            Assert.False(Get<bool>(form, "LanguagesLoaded"));
            // The second load meets the same list, sets LanguagesLoaded and leaves
            // SelectedAudioTrack at the player's 1-based number 1.
            Call(form, "LoadAudioTracks", null, EventArgs.Empty);
            Assert.True(Get<bool>(form, "LanguagesLoaded"));
            Assert.Equal(1, Get<int>(form, "SelectedAudioTrack"));
            Close(form);
        }

        [Fact]
        public void TranslationsComeFromTheCacheAndOnAMissFromTheTranslator()
        {
            // Built directly from box settings with the same 0 argument that Form uses, so no form
            // is needed.
            LanguageCatalog catalog = new LanguageCatalog(box.Settings(), 0);
            Assert.Equal("German", catalog.Translate("deu", "en"));
            Assert.Equal("German", catalog.Translate("deu", "en"));
            // The second lookup of the same pair must come from the cache: only one translate
            // request may reach the box.
            Assert.Single(box.Requests.Where(r => r.StartsWith("GET /translate")));
            TranslateCache entries = new TranslateCache();
            entries.Entries.Add(new TranslateCacheEntry("deu", "en", "Deutsch"));
            // A cache saved through the loader with another name for the same pair must be what
            // the catalog returns next.
            new TranslateCacheLoader().SaveCache(entries);
            Assert.Equal("Deutsch", catalog.Translate("deu", "en"));
            Configuration offline = box.Settings();
            offline.TranslateUrl = "http://127.0.0.1:1/?{0}{1}";
            // Nothing is expected to answer on loopback port 1, so the miss for "ita" fails and
            // Translate returns the code itself.
            Assert.Equal("ita", new LanguageCatalog(offline, 0).Translate("ita", "en"));
        }

        [Fact]
        public void DeinterlaceModesAreExclusiveAndSentToThePlayer()
        {
            MainForm form = Playing(0);
            Call(form, "OnDeinterlaceBlendClick", null, EventArgs.Empty);
            // Turning on x after blend must clear blend; only one mode flag is true, and the menu
            // colours follow the flags.
            Call(form, "OnDeinterlaceXClick", null, EventArgs.Empty);
            Assert.False(Get<bool>(form, "DeinterlaceBlend"));
            Assert.True(Get<bool>(form, "DeinterlaceX"));
            Assert.Equal(MainForm.OnColor(), Get<ToolStripMenuItem>(form, "xMenuItem").BackColor);
            Assert.Equal(MainForm.OffColor(), Get<ToolStripMenuItem>(form, "blendMenuItem").BackColor);
            Call(form, "OnDeinterlaceXClick", null, EventArgs.Empty);
            Call(form, "OnDeinterlaceDisableClick", null, EventArgs.Empty);
            // Exactly three deinterlace lines must appear in this order, so the repeated x click
            // and the disable click add only one line between them.
            Assert.Equal(new[] { "player: deinterlace blend", "player: deinterlace x", "player: deinterlace disable" }, PlayerLog().Where(l => l.Contains("deinterlace")));
            Close(form);
        }

        [Fact]
        public void ATypedCommandReachesThePlayer()
        {
            MainForm form = Playing(0);
            Get<ToolStripTextBox>(form, "commandBox").Text = "volume" + ResourceDecryptor.akp(1284) + "256";
            Call(form, "OnSendClick", null, EventArgs.Empty);
            Assert.Contains(PlayerLog(), l => l.StartsWith("player: command volume "));
            Get<ToolStripTextBox>(form, "commandBox").Text = "pause";
            Call(form, "OnSendClick", null, EventArgs.Empty);
            Assert.Contains("player: command pause", PlayerLog());
            Close(form);
        }

        [Fact]
        public void RecordingWritesTheStreamToTheFileAndTheSecondClickStopsIt()
        {
            MainForm form = Playing(1);
            string file = Path.GetTempFileName();
            // The session runs to completion, and the whole file must equal what the box streams
            // for the playing channel, including both audio codes.
            Process recording = new RecordingSession(Get<Configuration>(form, "configuration"), file, 2).Start();
            recording.WaitForExit();
            Assert.Equal("channel: arte HD\naudio: fra,deu\n", File.ReadAllText(file));
            File.Delete(file);

            // A 30-second sleep is planted as RecordingProcess, and the button gets the text for
            // the state where a click stops recording; the click must end it and change the text.
            Process running = Process.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false });
            Set(form, "RecordingProcess", running);
            Get<ToolStripButton>(form, "recordToggleButton").Text = ResourceDecryptor.akp(1300);
            Call(form, "HandleRecordToggle", null, EventArgs.Empty);
            Assert.True(running.HasExited);
            Assert.Equal(ResourceDecryptor.akp(1304), Get<ToolStripButton>(form, "recordToggleButton").Text);
            Close(form);
        }

        [Fact]
        public void TheFoldButtonHidesTheListsAndBringsThemBack()
        {
            MainForm form = Form(box);
            // Each click flips Panel1Collapsed and swaps the button between two resource texts, so
            // two clicks restore the start state.
            Call(form, "OnFoldClick", null, EventArgs.Empty);
            Assert.True(Get<SplitContainer>(form, "splitContainer").Panel1Collapsed);
            Assert.Equal(ResourceDecryptor.akp(1268), Get<ToolStripButton>(form, "foldButton").Text);
            Call(form, "OnFoldClick", null, EventArgs.Empty);
            Assert.False(Get<SplitContainer>(form, "splitContainer").Panel1Collapsed);
            Assert.Equal(ResourceDecryptor.akp(1264), Get<ToolStripButton>(form, "foldButton").Text);
            Close(form);
        }

        [Fact]
        public void WakingUpResumesTheChannelThatWasPlaying()
        {
            MainForm form = Playing(1);
            Process before = Get<Process>(form, "StreamingProcess");
            // Standby must end the old streaming process; waking starts playback again on the same
            // channel, which the player then reports.
            Call(form, "HandleStandbyClick", null, EventArgs.Empty);
            Call(form, "HandleWakeUpMenuClick", null, EventArgs.Empty);
            Assert.True(before.HasExited);
            Assert.Equal("arte HD", Call(form, "AskPlayer", ResourceDecryptor.akp(1184), null));
            // Waking is also sent to the box as power state 4.
            Assert.Contains("GET /web/powerstate?newstate=4", box.Requests);
            Close(form);
        }

        [Fact]
        public void ClosingStopsThePlayerAndSavesTheSettings()
        {
            // The settings file beside the program, which closing must write with the box address.
            string file = Beside("akp00724akp00728");
            MainForm form = Playing(0);
            Process player = Get<Process>(form, "StreamingProcess");
            // A user close must stop the player, leave StreamUrl empty and write the settings
            // file; Close is not used since the form has already shut down.
            Call(form, "OnFormClosing", null, new FormClosingEventArgs(CloseReason.UserClosing, false));
            Assert.True(player.HasExited);
            Assert.Equal(string.Empty, Get<Configuration>(form, "configuration").StreamUrl);
            Assert.Contains("<Address>127.0.0.1:" + box.Port + "</Address>", File.ReadAllText(file));
            File.Delete(file);
            // The container is read before Dispose so that afterwards it can be shown to hold no
            // components.
            System.ComponentModel.Container components = Get<System.ComponentModel.Container>(form, "components");
            form.Dispose();
            Assert.Empty(components.Components);
        }

        [Fact]
        public void PlayerRepliesAreNumbersTextOrNothingOnceItIsGone()
        {
            MainForm form = Playing(1);
            // A numeric reply comes back as a number, here 3, and a text reply as a string.
            Assert.Equal(3, Call(form, "AskPlayer", ResourceDecryptor.akp(1192), null));
            Assert.Equal("Track 2 - deu", Call(form, "AskPlayer", ResourceDecryptor.akp(1196), new object[] { 2 }));
            // Once the player process is stopped, AskPlayer must return null instead of throwing.
            Call(form, "StopProcess", Get<Process>(form, "StreamingProcess"));
            Assert.Null(Call(form, "AskPlayer", ResourceDecryptor.akp(1192), null));
            Close(form);
        }
    }
}
