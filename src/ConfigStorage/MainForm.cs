/*
 * Event handlers for the main window, which browses bouquet and channel lists, plays a chosen
 * stream through an external player and adjusts that playback. Clicking a bouquet row either opens
 * a sub-list or plays a stream and starts audioTrackTimer. LoadAudioTracks then fills the
 * audio-track box from the player's answers and stops the timer once tracks are listed while
 * playing. Menu handlers switch deinterlacing, send raw commands, record, and fold the lists.
 * Settings are applied and saved on connect and on close; on connect they are then reloaded and
 * channelService is rebuilt.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using App.Resources;
using l;

namespace ConfigStorage
{
	public partial class MainForm : Form
	{
		#region Event handlers

		/// <summary>
		/// Returns early when TryUnlockPayload(168) is true, when GetBaseStream(playerInput) is
		/// null, or when the player gives no answer to the first query.
		/// </summary>
		private void LoadAudioTracks(object sender, EventArgs e)
		{
			if (ResourceDecryptor.TryUnlockPayload(168))
			{
				return;
			}
			if (!AreDifferent(GetBaseStream(playerInput), null))
			{
				return;
			}
			if (AskPlayer(ResourceDecryptor.akp(1184), null) == null)
			{
				return;
			}

			int playing = 0;
			// The player answers 1 once it plays. A failed read leaves playing at 0, which skips
			// every branch that depends on it.
			try
			{
				playing = (int)AskPlayer(ResourceDecryptor.akp(1188), null);
			}
			catch (Exception)
			{
			}
			// The player's track 0 is never listed, so a complete box holds trackCount - 1 entries
			// and SelectedAudioTrack is the box index plus one.
			int trackCount = (int)AskPlayer(ResourceDecryptor.akp(1192), null);
			if (trackCount <= 0)
			{
				return;
			}

			bool changed = true;
			// The box is compared with the player only when it is non-empty and exactly one
			// shorter than trackCount. For example, trackCount 3 with two entries is compared; any
			// other size keeps changed true and forces a rebuild.
			if (GetItemCount(GetComboItems(audioTrackBox)) > 0 && GetItemCount(GetComboItems(audioTrackBox)) == trackCount - 1)
			{
				changed = false;
				for (int index = 0; index < trackCount; index++)
				{
					string track = (string)AskPlayer(ResourceDecryptor.akp(1196), new object[] { index });
					// For index 0, current is the track itself, so entry 0 never counts as a
					// change. For index i from 1, track i is compared with box entry i - 1.
					string current = (GetItemCount(GetComboItems(audioTrackBox)) < trackCount - 1 || index <= 0)
						? track
						: GetItem(GetComboItems(audioTrackBox), index - 1).ToString();
					// A track whose lower-cased name equals the fixed text never forces a rebuild,
					// even if it differs from the box.
					if (TextDiffers(ToLower(track), ResourceDecryptor.akp(1200)) && TextDiffers(track, current))
					{
						changed = true;
						break;
					}
				}
			}

			if (changed)
			{
				ClearItems(GetComboItems(audioTrackBox));
				// Two or fewer tracks means at most one listable track, read with a separate
				// query. A fallback text is used when its name is empty.
				if (trackCount <= 2)
				{
					string single = (string)AskPlayer(ResourceDecryptor.akp(1236), new object[] { 1 });
					AddItem(GetComboItems(audioTrackBox), IsNullOrEmpty(single) ? ResourceDecryptor.akp(1240) : single);
				}
				else
				{
					for (int index = 1; index < trackCount; index++)
					{
						string name = (string)AskPlayer(ResourceDecryptor.akp(1204), new object[] { index });
						if (name == null)
						{
							name = string.Empty;
						}
						// Tracks whose lower-cased name equals the fixed text are left out of the
						// box.
						if (!TextDiffers(ToLower(name), ResourceDecryptor.akp(1208)))
						{
							continue;
						}
						// The piece after the first '-' becomes the language, with two fixed texts
						// removed and the result trimmed. For example, "A - xyz" gives " xyz",
						// then "xyz" when neither removed text occurs in it. Names without '-'
						// keep the default language.
						string[] separator = Split(name, new char[] { '-' });
						string language = ResourceDecryptor.akp(1212);
						string replacement = string.Empty;
						if (separator.Length > 1)
						{
							language = Trim(Replace(Replace(separator[1], ResourceDecryptor.akp(1216), string.Empty), ResourceDecryptor.akp(1220), string.Empty));
						}
						if (!IsNullOrEmpty(language) && TextDiffers(language, ResourceDecryptor.akp(1224)))
						{
							// The translated language replaces the original text inside the
							// displayed name.
							replacement = channelService.Translate(language, ResourceDecryptor.akp(1228));
							name = Replace(name, language, replacement);
						}
						AddItem(GetComboItems(audioTrackBox), IsNullOrEmpty(name) ? ResourceDecryptor.akp(1232) : name);
					}
				}

				// A lone entry is selected at once, so the selection read below is valid.
				if (GetItemCount(GetComboItems(audioTrackBox)) == 1)
				{
					SetSelectedIndex(audioTrackBox, 0);
				}
				if (GetItemCount(GetComboItems(audioTrackBox)) > 0 && playing == 1)
				{
					// Once tracks are listed during playback, the polling timer started by
					// OnBouquetCellClick stops.
					SetTimerEnabled(audioTrackTimer, false);
				}
				// The player's current track is read before the selection is stored, so the two
				// can be compared below.
				int previousTrack = (int)AskPlayer(ResourceDecryptor.akp(1244), null);
				if (playing == 1)
				{
					MarkTrackList(true);
				}
				SelectedAudioTrack = GetSelectedIndex(audioTrackBox) + 1;
				if (GetItemCount(GetComboItems(audioTrackBox)) == 1)
				{
					// A single track is applied whether or not the player is playing.
					ApplyAudioTrack();
				}
				// The track is reapplied only while playing and only when the player's current track
				// differs from the selection, which avoids a redundant switch.
				if (previousTrack == GetSelectedIndex(audioTrackBox) + 1 || playing != 1)
				{
					return;
				}
				ApplyAudioTrack();
			}
			else
			{
				// The box already matches the player. LanguagesLoaded stays true until the next
				// bouquet click resets it.
				LanguagesLoaded = true;
				if (GetItemCount(GetComboItems(audioTrackBox)) >= 2 && playing == 1)
				{
					MarkTrackList(false);
				}
				int previousTrack = (int)AskPlayer(ResourceDecryptor.akp(1248), null);
				SelectedAudioTrack = GetSelectedIndex(audioTrackBox) + 1;
				if (GetItemCount(GetComboItems(audioTrackBox)) == 1)
				{
					ApplyAudioTrack();
				}
				if (previousTrack != GetSelectedIndex(audioTrackBox) + 1 && playing == 1)
				{
					ApplyAudioTrack();
				}
				if (GetItemCount(GetComboItems(audioTrackBox)) > 0 && playing == 1)
				{
					SetTimerEnabled(audioTrackTimer, false);
				}
			}
		}
		private void OnAudioTrackSelected(object sender, EventArgs e)
		{
			SelectedAudioTrack = GetSelectedIndex(audioTrackBox) + 1;
			ApplyAudioTrack();
		}
		private void OnDeinterlaceBlendClick(object sender, EventArgs e)
		{
			// The three deinterlace modes exclude each other. Turning a mode off only clears its
			// own flag and sends nothing. Turning it on clears the other two flags, recolours all
			// three menu items and sends that mode's command.
			DeinterlaceBlend = !DeinterlaceBlend;
			if (!DeinterlaceBlend)
			{
				return;
			}
			DeinterlaceX = false;
			DeinterlaceDisable = false;
			SetBackColor(blendMenuItem, OnColor());
			SetBackColor(xMenuItem, OffColor());
			SetBackColor(disableMenuItem, OffColor());
			SendToPlayer(ResourceDecryptor.akp(1252), null);
		}
		private void OnDeinterlaceXClick(object sender, EventArgs e)
		{
			DeinterlaceX = !DeinterlaceX;
			if (!DeinterlaceX)
			{
				return;
			}
			DeinterlaceBlend = false;
			DeinterlaceDisable = false;
			SetBackColor(xMenuItem, OnColor());
			SetBackColor(blendMenuItem, OffColor());
			SetBackColor(disableMenuItem, OffColor());
			SendToPlayer(ResourceDecryptor.akp(1256), null);
		}
		private void OnDeinterlaceDisableClick(object sender, EventArgs e)
		{
			DeinterlaceDisable = !DeinterlaceDisable;
			if (!DeinterlaceDisable)
			{
				return;
			}
			DeinterlaceBlend = false;
			DeinterlaceX = false;
			SetBackColor(disableMenuItem, OnColor());
			SetBackColor(xMenuItem, OffColor());
			SetBackColor(blendMenuItem, OffColor());
			SendToPlayer(ResourceDecryptor.akp(1260), null);
		}
		private void OnRefreshClick(object sender, EventArgs e)
		{
			ShowNowEvent();
		}
		private void OnClearClick(object sender, EventArgs e)
		{
			ClearInfoFields();
		}
		private void OnPreviewClick(object sender, EventArgs e)
		{
		}
		private void OnHelpClick(object sender, EventArgs e)
		{
		}
		private void OnFoldClick(object sender, EventArgs e)
		{
			// Flips the fold button between two fixed texts and folds the lists away or brings them
			// back, so repeated clicks alternate between the two states.
			if (TextEquals(GetItemText(foldButton), ResourceDecryptor.akp(1264)))
			{
				SetItemText(foldButton, ResourceDecryptor.akp(1268));
			}
			else
			{
				SetItemText(foldButton, ResourceDecryptor.akp(1272));
			}
			// Each click flips panel 1 of the split container between collapsed and shown.
			SetPanel1Collapsed(splitContainer, !GetPanel1Collapsed(splitContainer));
		}
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// Settings are applied first, then the streaming and recording processes stop, and
			// only then is the configuration saved.
			ApplySettings();
			StopPlayer(StreamingProcess, configuration);
			StopProcess(RecordingProcess);
			SaveSettings(true, configuration);
		}
		private void OnBouquetCellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Unlike LoadAudioTracks, this handler continues only when TryUnlockPayload returns
			// true.
			if (!ResourceDecryptor.TryUnlockPayload(172))
			{
				return;
			}
			LanguagesLoaded = false;
			// Nothing is played unless the configured player file exists.
			if (!FileExists(configuration.StreamVLCPath))
			{
				return;
			}
			string reference = GetReference(GetDataBoundItem(GetCurrentRow(bouquetGrid)) as ChannelItem);
			string name = GetName(GetDataBoundItem(GetCurrentRow(bouquetGrid)) as ChannelItem);
			KeyValuePair<bool, List<ChannelItem>> channels = channelService.GetServices(reference);
			// A true Key means the row holds a sub-list, which replaces the grid's content. A
			// false Key with a non-null list stops here. Only a false Key with a null list goes on
			// to request a stream address.
			if (channels.Key)
			{
				SetDataSource(bouquetGrid, channels.Value);
				return;
			}
			if (channels.Value != null)
			{
				return;
			}
			KeyValuePair<bool, string> stream = channelService.GetStreamUrl(name, reference);
			if (!stream.Key)
			{
				return;
			}
			PlayStream(stream.Value, false, name, reference);
			ShowNowEvent();
			// Enabling the timer makes it poll LoadAudioTracks until the track list is filled.
			SetTimerEnabled(audioTrackTimer, true);
		}
		private void OnChannelKindChanged(object sender, EventArgs e)
		{
			// ChannelKind selects which handler gets the row; -1 is passed when there is no row.
			if (ChannelKind != 0)
			{
				OpenRadioRow(-1);
				return;
			}
			// Zapping is used only when the player file is missing; otherwise this does nothing.
			if (!FileExists(configuration.StreamVLCPath))
			{
				ZapChannelRow(-1);
			}
		}
		private void OnZapClick(object sender, EventArgs e)
		{
			ZapBouquetRow(-1);
		}
		private void OnChannelCellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (ChannelKind != 0)
			{
				OpenRadioRow(GetRowIndex(e));
				return;
			}
			if (!FileExists(configuration.StreamVLCPath))
			{
				ZapChannelRow(GetRowIndex(e));
			}
		}
		private void OnBouquetCellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			ZapBouquetRow(GetRowIndex(e));
		}
		private void OnBouquetToolTipNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
		{
			if (GetRowIndex(e) != -1)
			{
				ChannelItem item = GetDataBoundItem(GetRow(GetRows(bouquetGrid), GetRowIndex(e))) as ChannelItem;
				SetToolTipText(e, Concat(ResourceDecryptor.akp(1276), GetName(item)));
			}
		}
		private void OnChannelToolTipNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
		{
			if (GetRowIndex(e) != -1)
			{
				ChannelItem item = GetDataBoundItem(GetRow(GetRows(channelGrid), GetRowIndex(e))) as ChannelItem;
				SetToolTipText(e, Concat(ResourceDecryptor.akp(1280), GetName(item)));
			}
		}
		private void OnRecordClick(object sender, EventArgs e)
		{
			// With no current channel row, the reference comes from the value of the selected
			// entry.
			if (GetCurrentRow(channelGrid) != null)
			{
				TrackInfo track = new TrackInfo(GetReference(GetDataBoundItem(GetCurrentRow(channelGrid)) as ChannelItem));
				RecordOnBox(track);
			}
			else
			{
				KeyValuePair<string, string> entry = GetSelectedEntry();
				TrackInfo track = new TrackInfo(entry.Value);
				RecordOnBox(track);
			}
		}
		private void OnSendClick(object sender, EventArgs e)
		{
			// The command is the text before the first marker and its argument is everything
			// after the second marker. Without the first marker the whole text is the command, sent
			// with no argument.
			if (IndexOf(GetItemText(commandBox), ResourceDecryptor.akp(1284)) < 0)
			{
				SendToPlayer(GetItemText(commandBox), null);
				return;
			}
			string command = Substring(GetItemText(commandBox), 0, IndexOf(GetItemText(commandBox), ResourceDecryptor.akp(1284)));
			string argument = Substring(GetItemText(commandBox), IndexOf(GetItemText(commandBox), ResourceDecryptor.akp(1288)) + 1, GetLength(GetItemText(commandBox)) - (IndexOf(GetItemText(commandBox), ResourceDecryptor.akp(1292)) + 1));
			SendToPlayer(command, new object[] { argument });
		}
		private void OnMainFormLoad(object sender, EventArgs e)
		{
			ShowSettings();
		}
		private void OnMainFormShown(object sender, EventArgs e)
		{
			LoadLists();
		}
		private void OnConnectClick(object sender, EventArgs e)
		{
			// The settings are read back from the file, which also sets the player path.
			ApplySettings();
			SaveSettings(true, configuration);
			new ConfigStore().LoadConfiguration(out configuration);
			// The service is rebuilt from the reloaded configuration and the current ChannelKind
			// before the lists reload.
			channelService = new LanguageCatalog(configuration, ChannelKind);
			LoadLists();
		}
		private void OnPowerTimerTick(object sender, EventArgs e)
		{
			// A one-shot timer: it disables itself and re-enables the form.
			SetTimerEnabled(powerTimer, false);
			SetFormEnabled(this, true);
		}

		#endregion
	}
}
