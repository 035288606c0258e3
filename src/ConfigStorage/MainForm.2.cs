using App.Resources;
using DreamboxPlayer;
using l;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ConfigStorage
{
	public partial class MainForm : Form
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleRecordToggle(object sender, EventArgs e)
		{
			// When this check succeeds the handler returns before reading the indicator, so no
			// recording starts or stops.
			if (ResourceDecryptor.TryUnlockPayload(176))
			{
				return;
			}
			if (bme(bqh(pictureBox), ResourceDecryptor.akp(1296)))
			{
				DialogResult result = bry(recordingName);
				// The session is built before the dialog result is checked, so one is constructed
				// even when the dialog is cancelled. Its track number is the counter plus one,
				// e.g. 3 becomes 4.
				RecordingSession session = new RecordingSession((Configuration)configuration, (string)brz(recordingName), brs(trackCounter) + 1);
				// Any result other than OK stops the current recording process and resets the
				// indicator.
				if (result != DialogResult.OK)
				{
					bpl(RecordingProcess);
					bmd(pictureBox, ResourceDecryptor.akp(1304));
					bml(pictureBox, boo());
					return;
				}
				RecordingProcess = (Process)bqj(session);
				bmd(pictureBox, ResourceDecryptor.akp(1300));
				bml(pictureBox, bop());
			}
			else
			{
				// This session is created and never kept. It uses an empty name and the selected
				// audio track rather than the counter.
				new RecordingSession((Configuration)configuration, string.Empty, SelectedAudioTrack);
				bpl(RecordingProcess);
				bmd(pictureBox, ResourceDecryptor.akp(1308));
				bml(pictureBox, boo());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleRestartClick(object sender, EventArgs e)
		{
			// The flag flips before the command is sent, and the command goes out in both
			// directions. The indicator follows the new flag value.
			PowerStateRestart = !PowerStateRestart;
			if (PowerStateRestart)
			{
				bml(recordButton, bop());
			}
			else
			{
				bml(recordButton, boo());
			}
			// Each click replaces channelService with a new instance built from the current
			// channel.
			channelService = new LanguageCatalog((Configuration)configuration, Channel);
			ti(channelService, PowerAction.Restart);
			bsm(blinkTimer, true);
			bst(this, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleRebootClick(object sender, EventArgs e)
		{
			PowerStateReboot = !PowerStateReboot;
			if (PowerStateReboot)
			{
				bml(playButton2, bop());
			}
			else
			{
				bml(playButton2, boo());
			}
			channelService = new LanguageCatalog((Configuration)configuration, Channel);
			ti(channelService, PowerAction.Reboot);
			bsm(blinkTimer, true);
			bst(this, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleStandbyClick(object sender, EventArgs e)
		{
			channelService = new LanguageCatalog((Configuration)configuration, Channel);
			ti(channelService, PowerAction.Standby);
			// The standby command is sent on every click, but the flag and indicator change only
			// on the first.
			if (!PowerStateStandby)
			{
				PowerStateStandby = true;
				bml(standbyLabel, bop());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleStandbyRequest(object sender, EventArgs e)
		{
			ApplyStandbyState();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyStandbyState()
		{
			// The wake-up command is sent before the preview. The flag is cleared only if standby
			// was set.
			channelService = new LanguageCatalog((Configuration)configuration, Channel);
			ti(channelService, PowerAction.Wakeup);
			ShowChannelPreview(StandbyChannel, true);
			if (PowerStateStandby)
			{
				bml(standbyLabel, boo());
				PowerStateStandby = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleStandbyChanged(object sender, EventArgs e)
		{
			ApplyStandbyState();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LaunchPlayer(object sender, EventArgs e)
		{
			string arguments = (string)ti(ResourceDecryptor.akp(1312), BuildLaunchArguments());
			try
			{
				ProcessStartInfo startInfo = new ProcessStartInfo(ResourceDecryptor.akp(1316), arguments);
				bsa(startInfo);
			}
			catch (Win32Exception ex)
			{
				// Only Win32 errors with this code are reported. Other Win32 errors end without a
				// message.
				if (bsb(ex) == -2147467259)
				{
					brq(ex.Message);
				}
			}
			catch (Exception ex2)
			{
				brq(ex2.Message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string BuildLaunchArguments()
		{
			return (string)ti(true, true, false, true, true, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// The handle is released only on explicit disposal. The base call always runs.
			if (disposing && resourceHandle != null)
			{
				bpk(resourceHandle);
			}
			bsu(this, disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MainForm()
		{
			InitializeComponent();
			Configuration loaded;
			new ConfigStore().LoadConfiguration(out loaded);
			configuration = loaded;
			channelService = new LanguageCatalog(loaded, Channel);
		}

		/// <summary>
		/// The kind of list that the selector shows: 0 for TV, otherwise radio.
		/// </summary>
		private int Channel
		{
			get { return brs(channelKindBox); }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadLists()
		{
			bma(bouquetGrid, new LanguageCatalog((Configuration)configuration, 0).eh(string.Empty).Value);
			bma(channelGrid, ((LanguageCatalog)channelService).eh(string.Empty).Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowSettings()
		{
			Configuration settings = (Configuration)configuration;
			SetControlText(addressBox, settings.Address);
			SetControlText(usernameBox, settings.Username);
			SetControlText(passwordBox, settings.Password);
			SetControlText(streamUsernameBox, settings.StreamUsername);
			SetControlText(streamPasswordBox, settings.StreamPassword);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyInfoValues()
		{
			Configuration settings = (Configuration)configuration;
			settings.Address = (string)GetControlText(addressBox);
			settings.Username = (string)GetControlText(usernameBox);
			settings.Password = (string)GetControlText(passwordBox);
			settings.StreamUsername = (string)GetControlText(streamUsernameBox);
			settings.StreamPassword = (string)GetControlText(streamPasswordBox);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshEpgTimes()
		{
			if (StandbyChannel == null)
			{
				return;
			}
			string[] now = ((LanguageCatalog)channelService).GetNowEvent(StandbyChannel.Reference);
			if (now == null)
			{
				return;
			}
			SetControlText(titleBox, now[0]);
			SetControlText(timeBox, now[1]);
			SetControlText(descriptionBox, now[2]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClearInfoFields()
		{
			SetControlText(titleBox, string.Empty);
			SetControlText(timeBox, string.Empty);
			SetControlText(descriptionBox, string.Empty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private KeyValuePair<string, string> GetSelectedEntry()
		{
			ChannelItem item = RowItem(bouquetGrid, -1);
			return item == null ? new KeyValuePair<string, string>(string.Empty, string.Empty) : new KeyValuePair<string, string>(item.Name, item.Reference);
		}

		/// <summary>
		/// The ChannelItem of the grid's row, or of its current row for -1; null where there is none.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ChannelItem RowItem(object grid, int row)
		{
			object gridRow = row < 0 ? bpm(grid) : btq(bpd(grid), row);
			return gridRow == null ? null : bpn(gridRow) as ChannelItem;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void qg(int row)
		{
			ZapRow(bouquetGrid, row);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void qf(int row)
		{
			ZapRow(channelGrid, row);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ZapRow(object grid, int row)
		{
			ChannelItem item = RowItem(grid, row);
			if (item != null)
			{
				((LanguageCatalog)channelService).Zap(item.Reference);
			}
		}

		/// <summary>
		/// The radio list: -1 reloads the root list of the selected kind, a bouquet opens and a
		/// channel is zapped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void qh(int row)
		{
			if (row < 0)
			{
				channelService = new LanguageCatalog((Configuration)configuration, Channel);
				bma(channelGrid, ((LanguageCatalog)channelService).eh(string.Empty).Value);
				return;
			}
			ChannelItem item = RowItem(channelGrid, row);
			KeyValuePair<bool, List<ChannelItem>> services = ((LanguageCatalog)channelService).eh(item.Reference);
			if (services.Key)
			{
				bma(channelGrid, services.Value);
			}
			else if (services.Value == null)
			{
				((LanguageCatalog)channelService).Zap(item.Reference);
			}
		}

		/// <summary>
		/// Plays the channel again after wake-up.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowChannelPreview(ChannelItem channel, bool resume)
		{
			if (channel == null)
			{
				return;
			}
			KeyValuePair<bool, string> stream = ((LanguageCatalog)channelService).el(channel.Name, channel.Reference);
			if (stream.Key)
			{
				BuildStreamStatus(stream.Value, resume, channel.Name, channel.Reference);
				bsm(playButton, true);
			}
		}

		/// <summary>
		/// Starts the player on the stream with its commands on standard input and output, in
		/// place of the one playing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildStreamStatus(string url, bool resume, string name, string reference)
		{
			blz(StreamingProcess, configuration);
			((Configuration)configuration).StreamUrl = url;
			ProcessStartInfo startInfo = new ProcessStartInfo((string)bpv(configuration), "-I rc \"" + url + "\"");
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardInput = true;
			startInfo.RedirectStandardOutput = true;
			StreamingProcess = (Process)bsa(startInfo);
			configFile = StreamingProcess.StandardInput;
			playerOutput = StreamingProcess.StandardOutput;
			StandbyChannel = new ChannelItem(name, reference);
			Text = name;
			if (!resume)
			{
				bru(brc(trackCounter));
			}
		}

		/// <summary>
		/// Sends the command and its arguments as one line to the player and reads its reply: null
		/// when the player is gone, an int for a number, else the text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object ra(string command, object[] args)
		{
			try
			{
				StreamWriter input = (StreamWriter)configFile;
				input.WriteLine(args == null ? command : command + " " + string.Join(" ", args));
				input.Flush();
				string reply = playerOutput.ReadLine();
				int number;
				if (reply == null || !int.TryParse(reply.Trim(), out number))
				{
					return reply;
				}
				return number;
			}
			catch (Exception)
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void qz(string command, object[] args)
		{
			ra(command, args);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void re()
		{
			qz(ResourceDecryptor.akp(1244), new object[] { SelectedAudioTrack });
		}

		/// <summary>
		/// Marks the track list as just rebuilt (on) or not.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void rd(bool on)
		{
			bml(trackCounter, on ? bop() : boo());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void brm(object track)
		{
			((LanguageCatalog)channelService).RecordNow((TrackInfo)track);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void bsu(object target, bool disposing)
		{
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bop()
		{
			return Color.LightGreen;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object boo()
		{
			return SystemColors.Control;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void bml(object target, object value)
		{
			((ToolStripItem)target).BackColor = (Color)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bqh(object target)
		{
			return ((ToolStripItem)target).Text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void bmd(object target, object value)
		{
			((ToolStripItem)target).Text = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControlText(object target)
		{
			return ((Control)target).Text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlText(object target, object value)
		{
			((Control)target).Text = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool bme(object first, object second)
		{
			return (string)first == (string)second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool bmn(object first, object second)
		{
			return (string)first != (string)second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool bql(object value)
		{
			return string.IsNullOrEmpty((string)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bmg(object first, object second)
		{
			return (string)first + (string)second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ti(object text, object suffix)
		{
			return string.Concat((string)text, (string)suffix);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ti(object text, int start, int length)
		{
			return ((string)text).Substring(start, length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int bmi(object text, object value)
		{
			return ((string)text).IndexOf((string)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int brx(object text)
		{
			return ((string)text).Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bmm(object text, object separators)
		{
			return ((string)text).Split((char[])separators);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bre(object text)
		{
			return ((string)text).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object brt(object text)
		{
			return ((string)text).ToLower();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object buk(object text, object oldValue, object newValue)
		{
			return ((string)text).Replace((string)oldValue, (string)newValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool bmb(object first, object second)
		{
			return first != second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bqb(object target)
		{
			return ((StreamWriter)target).BaseStream;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object brc(object target)
		{
			return ((ToolStripComboBox)target).Items;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int brd(object target)
		{
			return ((ComboBox.ObjectCollection)target).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object btt(object target, int index)
		{
			return ((ComboBox.ObjectCollection)target)[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void bru(object target)
		{
			((ComboBox.ObjectCollection)target).Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void bms(object target, object value)
		{
			((ComboBox.ObjectCollection)target).Add(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int brs(object target)
		{
			return ((ToolStripComboBox)target).SelectedIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ti(object target, int index)
		{
			((ToolStripComboBox)target).SelectedIndex = index;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ti(object catalog, PowerAction action)
		{
			((LanguageCatalog)catalog).SetPowerState(action);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bul(object catalog, object text, object language)
		{
			return ((LanguageCatalog)catalog).Translate((string)text, (string)language);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ti(bool save, object configuration)
		{
			if (save)
			{
				new ConfigStore().SaveConfiguration((Configuration)configuration);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ti(bool first, bool second, bool third, bool fourth, bool fifth, bool sixth)
		{
			return Formatting.FlagsFormatter.FormatFlags(first, second, third, fourth, fifth, sixth);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void bsm(object target, bool value)
		{
			((Timer)target).Enabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void bst(object target, bool value)
		{
			((Form)target).Enabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void bso(object target, bool value)
		{
			((SplitContainer)target).Panel1Collapsed = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool brv(object target)
		{
			return ((SplitContainer)target).Panel1Collapsed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bpv(object configuration)
		{
			return ((Configuration)configuration).StreamVLCPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool bpw(object path)
		{
			return File.Exists((string)path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bpm(object target)
		{
			return ((DataGridView)target).CurrentRow;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bpd(object target)
		{
			return ((DataGridView)target).Rows;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object btq(object target, int index)
		{
			return ((DataGridViewRowCollection)target)[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bpn(object target)
		{
			return ((DataGridViewRow)target).DataBoundItem;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bpo(object target)
		{
			return ((ChannelItem)target).Reference;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bpt(object target)
		{
			return ((ChannelItem)target).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void bma(object target, object value)
		{
			((DataGridView)target).DataSource = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int brw(object target)
		{
			return ((DataGridViewCellEventArgs)target).RowIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void bmt(object target, object value)
		{
			((DataGridViewCellToolTipTextNeededEventArgs)target).ToolTipText = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult bry(object target)
		{
			return ((CommonDialog)target).ShowDialog();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object brz(object target)
		{
			return ((FileDialog)target).FileName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bqj(object target)
		{
			return ((RecordingSession)target).Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void bpl(object process)
		{
			if (process != null && !((Process)process).HasExited)
			{
				((Process)process).Kill();
				((Process)process).WaitForExit();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void blz(object process, object configuration)
		{
			bpl(process);
			((Configuration)configuration).StreamUrl = string.Empty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object bsa(object startInfo)
		{
			return Process.Start((ProcessStartInfo)startInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int bsb(object target)
		{
			return ((Win32Exception)target).ErrorCode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void brq(object text)
		{
			MessageBox.Show((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void bpk(object target)
		{
			((IDisposable)target).Dispose();
		}
	}
}
