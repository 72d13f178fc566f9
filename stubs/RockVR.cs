// Stand-in for the rest of the RockVR video-capture plug-in beside src/RockVR/Video. There is no
// renderer or microphone: on StopCapture, VideoCapture writes a blank video and AudioCapture a
// silent audio file, each as long as the game time captured, with ffmpeg (Debian's, unless the
// FFMPEG_PATH setting points elsewhere), then raises OnComplete from its next frame. From StopCapture
// until Cleanup, which follows the caller's merge, frames keep to real time.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

namespace RockVR.Common
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnApplicationQuit()
        {
        }
    }
}

namespace RockVR.Video
{
    public class EventDelegate
    {
        public delegate void CompleteDelegate();

        public delegate void ErrorDelegate(int error);

        public CompleteDelegate OnComplete;
        public ErrorDelegate OnError;
    }

    public static class PathConfig
    {
        public static string ffmpegPath = Environment.GetEnvironmentVariable("FFMPEG_PATH") ?? "/usr/bin/ffmpeg";

        public static string saveFolder { get { return Path.Combine(Application.persistentDataPath, "Capture"); } }

        /// <summary>Runs ffmpeg with the arguments; true when it succeeded.</summary>
        internal static bool Ffmpeg(string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(ffmpegPath, "-nostdin -y -loglevel error " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(start))
            {
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    Console.WriteLine("ffmpeg: " + errors);
                }
                return process.ExitCode == 0;
            }
        }
    }

    /// <summary>What VideoCapture and AudioCapture share: one intermediate file, written by ffmpeg
    /// from a generated source when capture stops.</summary>
    public abstract class Recorder : MonoBehaviour
    {
        public EventDelegate eventDelegate = new EventDelegate();
        internal string path;
        double startTime;
        Task writing;
        volatile bool stopped;

        /// <summary>ffmpeg's input and output options, and the file's extension.</summary>
        internal abstract string Source { get; }
        internal abstract string Extension { get; }

        public void StartCapture()
        {
            stopped = false;
            startTime = Engine.time;
            path = Path.Combine(PathConfig.saveFolder, Guid.NewGuid().ToString("N") + Extension);
        }

        public void StopCapture()
        {
            string seconds = (Engine.time - startTime).ToString("0.###", CultureInfo.InvariantCulture);
            stopped = true;
            Engine.work.Add(() => stopped && !destroyed);
            writing = Task.Run(() => PathConfig.Ffmpeg(Source + " -t " + seconds + " \"" + path + "\""));
        }

        public void Cleanup()
        {
            File.Delete(path);
            stopped = false;
        }

        void Update()
        {
            if (writing != null && writing.IsCompleted)
            {
                writing = null;
                if (eventDelegate.OnComplete != null)
                {
                    eventDelegate.OnComplete();
                }
            }
        }
    }

    public class VideoCaptureBase : Recorder
    {
        public enum ModeType
        {
            LOCAL,
            LIVE_STREAMING
        }

        public enum FormatType
        {
            NORMAL,
            PANORAMA
        }

        public ModeType mode;
        public FormatType format;
        internal override string Source { get { return "-f lavfi -i color=c=black:s=320x240:r=25 -pix_fmt yuv420p"; } }
        internal override string Extension { get { return ".mp4"; } }
    }

    public class VideoCapture : VideoCaptureBase
    {
    }

    public class AudioCapture : Recorder
    {
        internal override string Source { get { return "-f lavfi -i anullsrc=r=44100:cl=mono"; } }
        internal override string Extension { get { return ".wav"; } }
    }

    /// <summary>Joins a capture's video and the audio into one file in saveFolder.</summary>
    public class VideoMerger
    {
        readonly VideoCapture capture;
        readonly AudioCapture audioCapture;

        public VideoMerger(VideoCapture capture, AudioCapture audioCapture)
        {
            this.capture = capture;
            this.audioCapture = audioCapture;
        }

        public bool Merge()
        {
            string merged = Path.Combine(PathConfig.saveFolder, "capture_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".mp4");
            return PathConfig.Ffmpeg("-i \"" + capture.path + "\" -i \"" + audioCapture.path + "\" -c:v copy -c:a aac -shortest \"" + merged + "\"");
        }
    }
}
