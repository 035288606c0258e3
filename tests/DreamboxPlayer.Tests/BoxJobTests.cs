using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ConfigStorage;
using l;
using Xunit;
using static DreamboxPlayer.Tests.Reach;

namespace DreamboxPlayer.Tests
{
    public class BoxJobTests : IClassFixture<Box>
    {
        private readonly Box box;

        public BoxJobTests(Box box)
        {
            this.box = box;
            box.ClearRequests();
        }

        [Fact]
        public void ConnectSavesTheLoginsEncryptedAndTheNextStartFillsTheFields()
        {
            string file = Beside("akp00724akp00728");
            string player = Path.GetDirectoryName(typeof(MainForm).Assembly.Location) + "akp00752";
            File.Delete(file);
            Configuration first;
            new ConfigStore().LoadConfiguration(out first);
            Assert.Equal(player, first.StreamVLCPath);
            MainForm form = Form(box);
            Get<TextBox>(form, "usernameBox").Text = "viewer";
            Get<TextBox>(form, "passwordBox").Text = "secret";
            Get<TextBox>(form, "streamUsernameBox").Text = "streamer";
            Call(form, "OnConnectClick", null, EventArgs.Empty);
            Configuration loaded = Get<Configuration>(form, "configuration");
            Assert.Equal("viewer", loaded.Username);
            Assert.Equal(player, loaded.StreamVLCPath);
            Assert.Equal(2, Grid(form, "channelGrid").Rows.Count);
            string saved = File.ReadAllText(file);
            Assert.Contains("<Address>127.0.0.1:" + box.Port + "</Address>", saved);
            Assert.DoesNotContain("viewer", saved);
            Assert.DoesNotContain("secret", saved);
            Close(form);

            MainForm next = new MainForm();
            next.Show();
            Application.DoEvents();
            Assert.Equal("viewer", Get<TextBox>(next, "usernameBox").Text);
            Assert.Equal("streamer", Get<TextBox>(next, "streamUsernameBox").Text);
            Close(next);

            Configuration kept = box.Settings();
            kept.Username = "viewer";
            ConfigStore store = new ConfigStore();
            store.SaveConfiguration(kept);
            store.SaveConfiguration(kept);
            Assert.Equal("viewer", kept.Username);
            store.LoadConfiguration(out kept);
            Assert.Equal("viewer", kept.Username);
            File.Delete(file);
        }

        [Fact]
        public void AWrongWebLoginLeavesTheListsEmpty()
        {
            using (Box guarded = Box.WithLogin("--user", "admin", "--password", "dreambox"))
            {
                MainForm form = Form(guarded);
                Get<Configuration>(form, "configuration").Password = "wrong";
                Call(form, "LoadLists");
                Assert.Equal(0, Grid(form, "bouquetGrid").Rows.Count);
                Get<Configuration>(form, "configuration").Username = "admin";
                Get<Configuration>(form, "configuration").Password = "dreambox";
                Call(form, "LoadLists");
                Assert.Equal(2, Grid(form, "bouquetGrid").Rows.Count);
                Close(form);
            }
        }

        [Fact]
        public void ListsOpenBouquetsAndFollowTheTvRadioSelector()
        {
            MainForm form = Form(box);
            DataGridView bouquets = Grid(form, "bouquetGrid");
            DataGridView channels = Grid(form, "channelGrid");
            Assert.Equal(new[] { "Favourites", "News" }, bouquets.Rows.Cast<DataGridViewRow>().Select(r => ((ChannelItem)r.DataBoundItem).Name));
            bouquets.CurrentCell = bouquets.Rows[0].Cells[0];
            Call(form, "OnBouquetCellClick", bouquets, new DataGridViewCellEventArgs(0, 0));
            Assert.Equal("Das Erste HD", Row(bouquets, 0).Name);

            Get<ToolStripComboBox>(form, "channelKindBox").SelectedIndex = 1;
            Assert.Equal("Radio", Row(channels, 0).Name);
            Call(form, "OnChannelCellClick", channels, new DataGridViewCellEventArgs(0, 0));
            Assert.Equal("Bayern 3", Row(channels, 0).Name);
            Call(form, "OnChannelCellClick", channels, new DataGridViewCellEventArgs(0, 1));
            Assert.Contains("GET /web/zap?sRef=" + Row(channels, 1).Reference, box.Requests);
            Close(form);
        }

        [Fact]
        public void DoubleClickAndTheZapButtonZapTheBox()
        {
            MainForm form = Form(box);
            DataGridView bouquets = Grid(form, "bouquetGrid");
            bouquets.DataSource = new List<ChannelItem> { new ChannelItem("arte HD", "1:0:1:2B7A:44D:1:C00000:0:0:0:"), new ChannelItem("WDR", "1:0:1:6D6C:44D:1:C00000:0:0:0:") };
            Call(form, "OnBouquetCellDoubleClick", bouquets, new DataGridViewCellEventArgs(0, 1));
            bouquets.CurrentCell = bouquets.Rows[0].Cells[0];
            Call(form, "OnZapClick", null, EventArgs.Empty);
            Assert.Equal(new[] { "GET /web/zap?sRef=1:0:1:6D6C:44D:1:C00000:0:0:0:", "GET /web/zap?sRef=1:0:1:2B7A:44D:1:C00000:0:0:0:" },
                box.Requests.Where(r => r.Contains("/web/zap")));
            Close(form);
        }

        [Fact]
        public void PowerCommandsSendTheirStatesAndRestartDisablesTheFormUntilTheTimerTicks()
        {
            MainForm form = Form(box);
            Call(form, "HandleRestartClick", null, EventArgs.Empty);
            Assert.False(form.Enabled);
            Assert.True(Get<Timer>(form, "powerTimer").Enabled);
            Assert.Equal(MainForm.OnColor(), Get<ToolStripButton>(form, "restartButton").BackColor);
            Call(form, "OnPowerTimerTick", null, EventArgs.Empty);
            Assert.True(form.Enabled);
            Assert.False(Get<Timer>(form, "powerTimer").Enabled);
            Call(form, "HandleRebootClick", null, EventArgs.Empty);
            Call(form, "HandleStandbyClick", null, EventArgs.Empty);
            Assert.Equal(MainForm.OnColor(), Get<ToolStripButton>(form, "standbyButton").BackColor);
            Call(form, "HandleWakeUpClick", null, EventArgs.Empty);
            Assert.Equal(MainForm.OffColor(), Get<ToolStripButton>(form, "standbyButton").BackColor);
            Assert.Equal(new[] { "3", "2", "5", "4" }, box.Requests.Where(r => r.Contains("powerstate")).Select(r => r.Substring(r.Length - 1)));
            Close(form);
        }

        [Fact]
        public void RecordOnTheBoxZapsToTheChannelRowOrElseTheBouquetEntry()
        {
            MainForm form = Form(box);
            DataGridView channels = Grid(form, "channelGrid");
            channels.CurrentCell = channels.Rows[1].Cells[0];
            Call(form, "OnRecordClick", null, EventArgs.Empty);
            channels.DataSource = new List<ChannelItem>();
            Call(form, "OnRecordClick", null, EventArgs.Empty);
            string[] requests = box.Requests;
            Assert.Equal(new[] { "GET /web/zap?sRef=" + Row(Grid(form, "bouquetGrid"), 1).Reference, "GET /web/recordnow",
                "GET /web/zap?sRef=" + Row(Grid(form, "bouquetGrid"), 0).Reference, "GET /web/recordnow" }, requests.Where(r => r.Contains("zap") || r.Contains("record")));
            Close(form);
        }

        [Fact]
        public void RefreshShowsTheNowRunningProgrammeAndClearEmptiesIt()
        {
            MainForm form = Form(box);
            Set(form, "PlayingChannel", new ChannelItem("arte HD", "1:0:1:2B7A:44D:1:C00000:0:0:0:"));
            Call(form, "OnRefreshClick", null, EventArgs.Empty);
            Assert.Equal("Now on arte HD", Get<TextBox>(form, "titleBox").Text);
            Assert.Matches(@"^\d\d:00 - \d\d:00$", Get<TextBox>(form, "timeBox").Text);
            Assert.Equal("The programme of arte HD at this hour", Get<TextBox>(form, "descriptionBox").Text);
            Call(form, "OnClearClick", null, EventArgs.Empty);
            Assert.Equal(string.Empty, Get<TextBox>(form, "titleBox").Text + Get<TextBox>(form, "timeBox").Text + Get<TextBox>(form, "descriptionBox").Text);
            Close(form);
        }

        [Fact]
        public void ServicesTellBouquetsMarkersAndChannelsApart()
        {
            LanguageCatalog catalog = new LanguageCatalog(box.Settings(), 1);
            KeyValuePair<bool, List<ChannelItem>> root = catalog.GetServices(string.Empty);
            Assert.True(root.Key);
            Assert.Equal("Radio", root.Value.Single().Name);
            KeyValuePair<bool, List<ChannelItem>> marker = catalog.GetServices("1:64:0:0:0:0:0:0:0:0::News");
            Assert.False(marker.Key);
            Assert.Empty(marker.Value);
            KeyValuePair<bool, List<ChannelItem>> channel = catalog.GetServices("1:0:2:6DDB:44D:1:C00000:0:0:0:");
            Assert.False(channel.Key);
            Assert.Null(channel.Value);
            Configuration nowhere = box.Settings();
            nowhere.Address = "127.0.0.1:1";
            KeyValuePair<bool, List<ChannelItem>> failed = new LanguageCatalog(nowhere, 0).GetServices(string.Empty);
            Assert.False(failed.Key);
            Assert.Empty(failed.Value);
        }

        [Fact]
        public void TheStreamUrlCarriesTheStreamLogin()
        {
            Configuration settings = box.Settings();
            Assert.Equal("http://127.0.0.1:" + box.Port + "/stream/1%3A0%3A1%3A2B7A%3A44D%3A1%3AC00000%3A0%3A0%3A0%3A",
                new LanguageCatalog(settings, 0).GetStreamUrl("arte HD", "1:0:1:2B7A:44D:1:C00000:0:0:0:").Value);
            settings.StreamUsername = "root";
            settings.StreamPassword = "p@ss";
            KeyValuePair<bool, string> stream = new LanguageCatalog(settings, 0).GetStreamUrl("arte HD", "1:0:1:2B7A:44D:1:C00000:0:0:0:");
            Assert.True(stream.Key);
            Assert.StartsWith("http://root:p%40ss@127.0.0.1:" + box.Port + "/stream/", stream.Value);
            settings.Address = "127.0.0.1:1";
            Assert.False(new LanguageCatalog(settings, 0).GetStreamUrl("arte HD", "1:0:1:2B7A:44D:1:C00000:0:0:0:").Key);
        }
    }
}
