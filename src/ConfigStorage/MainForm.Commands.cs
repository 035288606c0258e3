/*
 * Drives a set-top receiver from the form: recording, power commands, channel and bouquet lists,
 * settings fields and an external stream player. Each power action and each root-list reload
 * builds channelService again, as a new LanguageCatalog from configuration and the kind chosen in
 * channelKindBox, before using it. Playback starts a player process and keeps its standard input
 * and output in playerInput and playerOutput; AskPlayer then exchanges one command line for one
 * reply line over them. Recording and player processes are ended by StopProcess. Most of the
 * static helpers at the end cast an object argument to a WinForms or app type and make one
 * property access or call.
 */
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
			// When TryUnlockPayload(176) returns true, the handler ends here and changes neither
			// the recording nor the button.
			if (ResourceDecryptor.TryUnlockPayload(176))
			{
				return;
			}
			// The button's caption picks the branch. If it equals the text akp returns for 1296, a
			// recording is started. Any other caption stops recording. Each path sets a new
			// caption from akp, and the next click compares that caption again.
			if (TextEquals(GetItemText(recordToggleButton), ResourceDecryptor.akp(1296)))
			{
				// The dialog is shown before the session is built, so the session takes the
				// dialog's file name even on cancel. The track number is SelectedIndex + 1, so the
				// first entry (0) becomes 1 and no selection (-1) becomes 0.
				DialogResult result = ShowFileDialog(recordingDialog);
				RecordingSession session = new RecordingSession(configuration, GetFileName(recordingDialog), GetSelectedIndex(audioTrackBox) + 1);
				// On cancel, any recording already running is stopped; StopProcess returns at once
				// when RecordingProcess is null.
				if (result != DialogResult.OK)
				{
					StopProcess(RecordingProcess);
					SetItemText(recordToggleButton, ResourceDecryptor.akp(1304));
					SetBackColor(recordToggleButton, OffColor());
					return;
				}
				// RecordingProcess keeps the started process so the stop branch can kill it later.
				RecordingProcess = StartRecording(session);
				SetItemText(recordToggleButton, ResourceDecryptor.akp(1300));
				SetBackColor(recordToggleButton, OnColor());
			}
			else
			{
				new RecordingSession(configuration, string.Empty, SelectedAudioTrack);
				// StopProcess does nothing when RecordingProcess is null or has already exited, so
				// a second stop only resets the caption and colour.
				StopProcess(RecordingProcess);
				SetItemText(recordToggleButton, ResourceDecryptor.akp(1308));
				SetBackColor(recordToggleButton, OffColor());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleRestartClick(object sender, EventArgs e)
		{
			// The flag flips on each click, but only the button colour follows it; the restart
			// command is sent on every click whatever the new value is.
			PowerStateRestart = !PowerStateRestart;
			if (PowerStateRestart)
			{
				SetBackColor(restartButton, OnColor());
			}
			else
			{
				SetBackColor(restartButton, OffColor());
			}
			// Each click replaces channelService with a new instance built from the selected list
			// kind.
			channelService = new LanguageCatalog(configuration, ChannelKind);
			channelService.SetPowerState(PowerAction.Restart);
			// powerTimer is enabled and the whole form disabled after the command; this handler
			// never enables the form again.
			SetTimerEnabled(powerTimer, true);
			SetFormEnabled(this, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleRebootClick(object sender, EventArgs e)
		{
			// Same pattern as restart, with its own flag and button; the reboot command goes out
			// on every click.
			PowerStateReboot = !PowerStateReboot;
			if (PowerStateReboot)
			{
				SetBackColor(rebootButton, OnColor());
			}
			else
			{
				SetBackColor(rebootButton, OffColor());
			}
			channelService = new LanguageCatalog(configuration, ChannelKind);
			channelService.SetPowerState(PowerAction.Reboot);
			SetTimerEnabled(powerTimer, true);
			SetFormEnabled(this, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleStandbyClick(object sender, EventArgs e)
		{
			// The standby command is sent on every click, while the flag and colour change only on
			// the first one; WakeUp clears them.
			channelService = new LanguageCatalog(configuration, ChannelKind);
			channelService.SetPowerState(PowerAction.Standby);
			if (!PowerStateStandby)
			{
				PowerStateStandby = true;
				SetBackColor(standbyButton, OnColor());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleWakeUpClick(object sender, EventArgs e)
		{
			WakeUp();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WakeUp()
		{
			// The wake-up command is sent before the channel plays again. The flag is cleared only if standby
			// was set.
			channelService = new LanguageCatalog(configuration, ChannelKind);
			channelService.SetPowerState(PowerAction.Wakeup);
			// resume is true, so PlayStream keeps the audio track list. Before anything has
			// played, PlayingChannel is null and PlayChannel returns without starting a player.
			PlayChannel(PlayingChannel, true);
			if (PowerStateStandby)
			{
				SetBackColor(standbyButton, OffColor());
				PowerStateStandby = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleWakeUpMenuClick(object sender, EventArgs e)
		{
			WakeUp();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OpenPurchasePage(object sender, EventArgs e)
		{
			// The arguments are the text akp returns for 1312 followed by the string from
			// BuildLaunchArguments; the program started is the one akp names for 1316.
			string arguments = Concat(ResourceDecryptor.akp(1312), BuildLaunchArguments());
			try
			{
				ProcessStartInfo startInfo = new ProcessStartInfo(ResourceDecryptor.akp(1316), arguments);
				StartProcess(startInfo);
			}
			catch (Win32Exception ex)
			{
				// Only a Win32Exception with this ErrorCode is shown to the user. Any other
				// Win32Exception code is caught and ignored, while every other exception type is
				// always shown.
				if (GetErrorCode(ex) == -2147467259)
				{
					ShowMessage(ex.Message);
				}
			}
			catch (Exception ex)
			{
				ShowMessage(ex.Message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string BuildLaunchArguments()
		{
			// The fixed flag pattern true, true, false, true, true, false goes through
			// GetHardwareId to FlagsFormatter.FormatFlags; changing a flag changes the text
			// OpenPurchasePage appends.
			return GetHardwareId(true, true, false, true, true, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// The components are disposed only on explicit disposal. The base call always runs.
			if (disposing && components != null)
			{
				DisposeObject(components);
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MainForm()
		{
			// InitializeComponent must run first because ChannelKind reads channelKindBox. The
			// configuration is loaded before channelService, because the catalog is built from it.
			InitializeComponent();
			new ConfigStore().LoadConfiguration(out configuration);
			channelService = new LanguageCatalog(configuration, ChannelKind);
		}

		/// <summary>
		/// The kind of list that the selector shows: 0 for TV, otherwise radio.
		/// </summary>
		private int ChannelKind
		{
			// SelectedIndex is -1 when nothing is selected, and that value goes into the catalog
			// unchanged.
			get { return GetSelectedIndex(channelKindBox); }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadLists()
		{
			// The bouquet grid always comes from a fresh catalog of kind 0, whatever the selector
			// shows; the channel grid uses the current channelService. An empty reference asks
			// each catalog for its root list.
			SetDataSource(bouquetGrid, new LanguageCatalog(configuration, 0).GetServices(string.Empty).Value);
			SetDataSource(channelGrid, channelService.GetServices(string.Empty).Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowSettings()
		{
			// ShowSettings is the reverse of ApplySettings and covers the same five fields, so a
			// field added to one belongs in the other.
			SetControlText(addressBox, configuration.Address);
			SetControlText(usernameBox, configuration.Username);
			SetControlText(passwordBox, configuration.Password);
			SetControlText(streamUsernameBox, configuration.StreamUsername);
			SetControlText(streamPasswordBox, configuration.StreamPassword);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplySettings()
		{
			// Only the in-memory configuration changes here; SaveSettings writes it out when
			// called with true.
			configuration.Address = GetControlText(addressBox);
			configuration.Username = GetControlText(usernameBox);
			configuration.Password = GetControlText(passwordBox);
			configuration.StreamUsername = GetControlText(streamUsernameBox);
			configuration.StreamPassword = GetControlText(streamPasswordBox);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowNowEvent()
		{
			if (PlayingChannel == null)
			{
				return;
			}
			// With nothing playing, or a null reply, the info fields keep their old text. The
			// reply must hold at least three entries, read as title, time and description.
			string[] now = channelService.GetNowEvent(PlayingChannel.Reference);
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
			// With no current row or no ChannelItem behind it, both name and reference are empty
			// strings, so callers never get nulls.
			return item == null ? new KeyValuePair<string, string>(string.Empty, string.Empty) : new KeyValuePair<string, string>(item.Name, item.Reference);
		}

		/// <summary>
		/// The ChannelItem of the grid's row, or of its current row for -1; null where there is none.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ChannelItem RowItem(object grid, int row)
		{
			// A row index of zero or more goes straight to the Rows indexer, which throws
			// ArgumentOutOfRangeException when it is out of range. The as cast gives null for rows
			// bound to another type.
			object gridRow = row < 0 ? GetCurrentRow(grid) : GetRow(GetRows(grid), row);
			return gridRow == null ? null : GetDataBoundItem(gridRow) as ChannelItem;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ZapBouquetRow(int row)
		{
			ZapRow(bouquetGrid, row);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ZapChannelRow(int row)
		{
			ZapRow(channelGrid, row);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ZapRow(object grid, int row)
		{
			// Rows without a ChannelItem are ignored, so nothing is zapped for them.
			ChannelItem item = RowItem(grid, row);
			if (item != null)
			{
				channelService.Zap(item.Reference);
			}
		}

		/// <summary>
		/// The radio list: -1 reloads the root list of the selected kind, a bouquet opens and a
		/// channel is zapped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OpenRadioRow(int row)
		{
			if (row < 0)
			{
				channelService = new LanguageCatalog(configuration, ChannelKind);
				SetDataSource(channelGrid, channelService.GetServices(string.Empty).Value);
				return;
			}
			ChannelItem item = RowItem(channelGrid, row);
			// GetServices returns a pair. A true Key means the reference opens a list, which
			// replaces the grid's contents. A false Key with a null list means a playable channel,
			// which is zapped. A false Key with a list does nothing.
			KeyValuePair<bool, List<ChannelItem>> services = channelService.GetServices(item.Reference);
			if (services.Key)
			{
				SetDataSource(channelGrid, services.Value);
			}
			else if (services.Value == null)
			{
				channelService.Zap(item.Reference);
			}
		}

		/// <summary>
		/// Plays the channel again after wake-up.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PlayChannel(ChannelItem channel, bool resume)
		{
			if (channel == null)
			{
				return;
			}
			// The player starts only when GetStreamUrl reports success in Key; otherwise the
			// current player keeps running.
			KeyValuePair<bool, string> stream = channelService.GetStreamUrl(channel.Name, channel.Reference);
			if (stream.Key)
			{
				PlayStream(stream.Value, resume, channel.Name, channel.Reference);
				// audioTrackTimer is enabled only after the new player and its streams are in
				// place.
				SetTimerEnabled(audioTrackTimer, true);
			}
		}

		/// <summary>
		/// Starts the player on the stream with its commands on standard input and output, in
		/// place of the one playing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PlayStream(string url, bool resume, string name, string reference)
		{
			// The old player is killed and StreamUrl cleared before the new URL is stored, so
			// StreamUrl always belongs to the running player.
			StopPlayer(StreamingProcess, configuration);
			configuration.StreamUrl = url;
			// The URL is wrapped in double quotes so that spaces in it stay within one argument.
			ProcessStartInfo startInfo = new ProcessStartInfo(configuration.StreamVLCPath, "-I rc \"" + url + "\"");
			// UseShellExecute must be false for the redirects; Process.Start throws
			// InvalidOperationException otherwise.
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardInput = true;
			startInfo.RedirectStandardOutput = true;
			StreamingProcess = StartProcess(startInfo);
			// The cached reader and writer bind AskPlayer to this process until PlayStream runs
			// again.
			playerInput = StreamingProcess.StandardInput;
			playerOutput = StreamingProcess.StandardOutput;
			PlayingChannel = new ChannelItem(name, reference);
			Text = name;
			// A new stream starts with an empty track list, while a resume keeps the entries
			// already there.
			if (!resume)
			{
				ClearItems(GetComboItems(audioTrackBox));
			}
		}

		/// <summary>
		/// Sends the command and its arguments as one line to the player and reads its reply: null
		/// when the player is gone, an int for a number, else the text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object AskPlayer(string command, object[] args)
		{
			try
			{
				// A command "x" with args {2, 5} is written as "x 2 5". Flush pushes it to the
				// player before ReadLine blocks waiting for a reply.
				playerInput.WriteLine(args == null ? command : command + " " + string.Join(" ", args));
				playerInput.Flush();
				string reply = playerOutput.ReadLine();
				int number;
				// A reply of " 3 " is trimmed and returned as the int 3, and "abc" is returned
				// unchanged as a string. At end of stream, ReadLine gives null, which is returned
				// as is.
				if (reply == null || !int.TryParse(reply.Trim(), out number))
				{
					return reply;
				}
				return number;
			}
			catch (Exception)
			{
				// Any failure, such as a player that has gone or a null writer before the first
				// stream, gives null.
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SendToPlayer(string command, object[] args)
		{
			// The reply is thrown away, but one line is still read, so each reply stays paired
			// with its own command.
			AskPlayer(command, args);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyAudioTrack()
		{
			// Sends the text akp returns for 1244, with SelectedAudioTrack as the only argument.
			SendToPlayer(ResourceDecryptor.akp(1244), new object[] { SelectedAudioTrack });
		}

		/// <summary>
		/// Marks the track list as just rebuilt (on) or not.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MarkTrackList(bool on)
		{
			SetBackColor(audioTrackBox, on ? OnColor() : OffColor());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RecordOnBox(object track)
		{
			// The argument must be a TrackInfo, or the cast throws InvalidCastException.
			channelService.RecordNow((TrackInfo)track);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object OnColor()
		{
			// The colour comes back boxed as object, and SetBackColor unboxes it; the target must
			// be a ToolStripItem.
			return Color.LightGreen;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object OffColor()
		{
			return SystemColors.Control;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBackColor(object target, object value)
		{
			((ToolStripItem)target).BackColor = (Color)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetItemText(object target)
		{
			return ((ToolStripItem)target).Text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetItemText(object target, object value)
		{
			((ToolStripItem)target).Text = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetControlText(object target)
		{
			return ((Control)target).Text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlText(object target, object value)
		{
			((Control)target).Text = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool TextEquals(object first, object second)
		{
			// String == compares contents ordinally, and two nulls count as equal.
			return (string)first == (string)second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool TextDiffers(object first, object second)
		{
			return (string)first != (string)second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsNullOrEmpty(object value)
		{
			return string.IsNullOrEmpty((string)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string Concat(object first, object second)
		{
			return (string)first + (string)second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string Substring(object text, int start, int length)
		{
			return ((string)text).Substring(start, length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int IndexOf(object text, object value)
		{
			// String.IndexOf(string) compares using the current culture, and returns -1 when the
			// text is not found.
			return ((string)text).IndexOf((string)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetLength(object text)
		{
			return ((string)text).Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string[] Split(object text, object separators)
		{
			return ((string)text).Split((char[])separators);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string Trim(object text)
		{
			return ((string)text).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string ToLower(object text)
		{
			// ToLower without arguments uses the current culture, so results can differ between
			// machines.
			return ((string)text).ToLower();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string Replace(object text, object oldValue, object newValue)
		{
			return ((string)text).Replace((string)oldValue, (string)newValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AreDifferent(object first, object second)
		{
			// This compares object references, not contents. Two equal strings held in different
			// instances count as different, and so do two separately boxed values that are equal.
			return first != second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBaseStream(object target)
		{
			return ((StreamWriter)target).BaseStream;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetComboItems(object target)
		{
			// ToolStripComboBox.Items is a ComboBox.ObjectCollection, the type the item helpers
			// below cast to.
			return ((ToolStripComboBox)target).Items;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetItemCount(object target)
		{
			return ((ComboBox.ObjectCollection)target).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItem(object target, int index)
		{
			return ((ComboBox.ObjectCollection)target)[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearItems(object target)
		{
			((ComboBox.ObjectCollection)target).Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddItem(object target, object value)
		{
			((ComboBox.ObjectCollection)target).Add(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetSelectedIndex(object target)
		{
			return ((ToolStripComboBox)target).SelectedIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSelectedIndex(object target, int index)
		{
			((ToolStripComboBox)target).SelectedIndex = index;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SaveSettings(bool save, object configuration)
		{
			// With save false, nothing is written. The object must be a Configuration.
			if (save)
			{
				new ConfigStore().SaveConfiguration((Configuration)configuration);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetHardwareId(bool first, bool second, bool third, bool fourth, bool fifth, bool sixth)
		{
			return Formatting.FlagsFormatter.FormatFlags(first, second, third, fourth, fifth, sixth);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTimerEnabled(object target, bool value)
		{
			((Timer)target).Enabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormEnabled(object target, bool value)
		{
			((Form)target).Enabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPanel1Collapsed(object target, bool value)
		{
			((SplitContainer)target).Panel1Collapsed = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool GetPanel1Collapsed(object target)
		{
			return ((SplitContainer)target).Panel1Collapsed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool FileExists(object path)
		{
			return File.Exists((string)path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentRow(object target)
		{
			return ((DataGridView)target).CurrentRow;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRows(object target)
		{
			return ((DataGridView)target).Rows;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRow(object target, int index)
		{
			return ((DataGridViewRowCollection)target)[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDataBoundItem(object target)
		{
			return ((DataGridViewRow)target).DataBoundItem;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetReference(object target)
		{
			return ((ChannelItem)target).Reference;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetName(object target)
		{
			return ((ChannelItem)target).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDataSource(object target, object value)
		{
			((DataGridView)target).DataSource = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetRowIndex(object target)
		{
			// RowIndex is -1 for a click on the column header row.
			return ((DataGridViewCellEventArgs)target).RowIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetToolTipText(object target, object value)
		{
			((DataGridViewCellToolTipTextNeededEventArgs)target).ToolTipText = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ShowFileDialog(object target)
		{
			// ShowDialog blocks until the dialog is closed and returns how it was closed.
			return ((CommonDialog)target).ShowDialog();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetFileName(object target)
		{
			return ((FileDialog)target).FileName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Process StartRecording(object target)
		{
			return ((RecordingSession)target).Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void StopProcess(object process)
		{
			// A null or already exited process is skipped. After Kill, WaitForExit blocks until
			// the process has really ended, so callers can rely on it being gone.
			if (process != null && !((Process)process).HasExited)
			{
				((Process)process).Kill();
				((Process)process).WaitForExit();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void StopPlayer(object process, object configuration)
		{
			// StreamUrl is cleared even when there was no process to stop.
			StopProcess(process);
			((Configuration)configuration).StreamUrl = string.Empty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Process StartProcess(object startInfo)
		{
			return Process.Start((ProcessStartInfo)startInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetErrorCode(object target)
		{
			// Win32Exception.ErrorCode is the HRESULT inherited from ExternalException, not
			// NativeErrorCode.
			return ((Win32Exception)target).ErrorCode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowMessage(object text)
		{
			MessageBox.Show((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object target)
		{
			((IDisposable)target).Dispose();
		}
	}
}
