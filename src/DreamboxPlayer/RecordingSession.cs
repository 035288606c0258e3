using System;
using System.Diagnostics;

namespace DreamboxPlayer
{
   /// <summary>
   /// Records the stream now playing, with one audio track, into a file through the player.
   /// </summary>
   public class RecordingSession
   {
       private Configuration configuration;
       private string file;
       private int track;

       public RecordingSession(Configuration configuration, string file, int track) {
           this.configuration = configuration;
           this.file = file;
           this.track = track;
       }

       public Process Start() {
           string arguments = string.Format("-I dummy \"{0}\" --audio-track={1} --sout=file/ts:\"{2}\" vlc://quit", configuration.StreamUrl, track, file);
           ProcessStartInfo startInfo = new ProcessStartInfo(configuration.StreamVLCPath, arguments);
           startInfo.UseShellExecute = false;
           return Process.Start(startInfo);
       }
   }
}
