using App.Resources;
using DreamboxPlayer;
using l;
using System;
using System.ComponentModel;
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
	}
}
