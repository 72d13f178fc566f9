/*
 * Coordinates one recording session across several video captures and an optional audio capture.
 * StartCapture drops null or inactive captures, starts the rest, and launches a low-priority
 * thread that forces garbage collection each second while recording; StopCapture stops them.
 * Without audio, the last video completion sets FINISH directly. With audio, the audio completion
 * starts a merge thread that waits for every video, merges each with the audio, cleans up and sets
 * FINISH. Status, counters and the capture list are shared between Unity callbacks and these
 * worker threads.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using RockVR.Common;

namespace RockVR.Video
{
    public class VideoCaptureCtrl : Singleton<VideoCaptureCtrl>
    {
        /// <summary>
        /// Lifecycle: StartCapture accepts NOT_START or FINISH and moves to STARTED, StopCapture
        /// moves STARTED to STOPPED, and a completion handler or the merge thread sets FINISH.
        /// </summary>
        public enum StatusType
        {
            NOT_START = 0,
            STARTED   = 1,
            STOPPED   = 2,
            FINISH    = 3
        }

        public enum ErrorCodeType
        {
            CAMERA_AUDIO_CAPTURE_NOT_FOUND = -1,
            FFMPEG_NOT_FOUND               = -2,
            VIDEO_AUDIO_MERGE_TIMEOUT      = -3
        }

        #region public members

        public StatusType status { get; private set; }

        public bool debug = false;

        public EventDelegate eventDelegate = new EventDelegate();

        public VideoCapture[] VideoCaptures
        {
            get { return videoCaptures; }
            // Refused while STARTED so the list the session counts and iterates stays fixed;
            // StartCapture's own reassignment passes because status has not yet become STARTED.
            set
            {
                if (status == StatusType.STARTED)
                {
                    Debug.LogWarning("[VideoCaptureCtrl::VideoCaptures] Cannot set camera during capture session!");
                    return;
                }

                videoCaptures = value;
            }
        }

        public AudioCapture AudioCapture
        {
            get { return audioCapture; }
            set
            {
                if (status == StatusType.STARTED)
                {
                    Debug.LogWarning("[VideoCaptureCtrl::AudioCapture] Cannot  set aduio during capture session!");
                    return;
                }

                audioCapture = value;
            }
        }

        public void StartCapture()
        {
            // check current status
            if (status != StatusType.NOT_START && status != StatusType.FINISH)
            {
                Debug.LogWarning("[VideoCaptureCtrl::StartCapture] Previous  capture not finish yet!");
                return;
            }

            // filter camera list
            List<VideoCapture> list = new List<VideoCapture>();
            // Keeps only non-null captures whose own GameObject is active; the filtered array then
            // replaces VideoCaptures for the rest of the session.
            if (VideoCaptures != null && VideoCaptures.Length > 0)
            {
                foreach (VideoCapture capture in VideoCaptures)
                {
                    if (capture != null && capture.gameObject.activeSelf == true)
                    {
                        list.Add(capture);
                    }
                }
            }
            VideoCaptures = list.ToArray();

            // try find active microphone
            isCaptureAudio = false;
            if (this.AudioCapture != null && this.AudioCapture.gameObject.activeSelf == true)
            {
                isCaptureAudio = true;
            }

            // A session needs at least one source: with every camera inactive and no audio capture
            // it returns here, status unchanged.
            if (!isCaptureAudio && VideoCaptures.Length == 0)
            {
                Debug.LogError("[VideoCaptureCtrl::StartCapture] StartCapture called but no attached VideoRecorder or AudioRecorder were found!");
                return;
            }

            // Checked before any capture starts, so a missing executable leaves every capture
            // untouched and the controller restartable.
            if (!File.Exists(PathConfig.ffmpegPath))
            {
                Debug.LogError("[VideoCaptureCtrl::StartCapture] FFmpeg not found, please add ffmpeg executable before start capture!");
                return;
            }

            // start capture
            videoCaptureRequiredCount = 0;
            for (int i = 0; i < VideoCaptures.Length; ++i)
            {
                VideoCapture capture = VideoCaptures[i];

                if (capture != null && capture.gameObject.activeSelf == true)
                {
                    videoCaptureRequiredCount++;

                    capture.StartCapture();
                    // Removing before adding keeps a single subscription when a capture is reused
                    // across sessions, so one completion is counted once.
                    capture.eventDelegate.OnComplete -= OnVideoCaptureComplete;
                    capture.eventDelegate.OnComplete += OnVideoCaptureComplete;
                }
            }

            if (isCaptureAudio == true)
            {
                this.AudioCapture.StartCapture();
                this.AudioCapture.eventDelegate.OnComplete -= OnAudioCaptureComplete;
                this.AudioCapture.eventDelegate.OnComplete += OnAudioCaptureComplete;
            }
            videoCaptureFinishCount = 0;

            // The thread loops only while status is STARTED, so StopCapture ends it within about a
            // second.
            garbageCollectionThread = new Thread(GarbageCollectionThreadFunction);
            garbageCollectionThread.Priority = System.Threading.ThreadPriority.Lowest;
            garbageCollectionThread.IsBackground = true;
            garbageCollectionThread.Start();

            status = StatusType.STARTED;
        }

        public void StopCapture()
        {
            if (status != StatusType.STARTED)
            {
                Debug.LogWarning("[VideoCaptureCtrl::StopCapture] capture session not start yet!");
                return;
            }

            // stop video
            for (int i = 0; i < VideoCaptures.Length; ++i)
            {
                VideoCapture capture = VideoCaptures[i];

                // Captures deactivated after the session started are not stopped, nor waited for.
                if (capture.gameObject.activeSelf == false)
                {
                    // Lowering the required count keeps the finish check reachable: three required
                    // with one deactivated then needs only two completions.
                    videoCaptureRequiredCount--;
                    continue;
                }

                capture.StopCapture();
            }

            // stop audio
            if (isCaptureAudio == true)
            {
                this.AudioCapture.StopCapture();
            }

            status = StatusType.STOPPED;
        }

        #endregion

        #region event handler

        /// <summary>
        /// With two videos and no audio, the second call makes the count 2 of 2, sets FINISH and
        /// raises OnComplete; with audio these calls only count.
        /// </summary>
        private void OnVideoCaptureComplete()
        {
            videoCaptureFinishCount++;

            // if not contains audio capture, and all video captures have completed, turn to the complete state directly
            if (videoCaptureFinishCount == videoCaptureRequiredCount && isCaptureAudio == false)
            {
                status = StatusType.FINISH;
                if (eventDelegate.OnComplete != null)
                {
                    eventDelegate.OnComplete();
                }
            }
        }

        private void OnAudioCaptureComplete()
        {
            if (isCaptureAudio == true)
            {
                // Merging blocks while it polls and merges, so it runs on its own background
                // thread instead of inside this callback.
                videoMergeThread = new Thread(VideoMergeThreadFunction);
                videoMergeThread.Priority = System.Threading.ThreadPriority.Lowest;
                videoMergeThread.IsBackground = true;
                videoMergeThread.Start();
            }
        }

        #endregion

        #region private functions

        /// <summary>
        /// Polls once per second: with 1 of 2 videos finished it sleeps again, and a required count
        /// lowered by StopCapture lets it exit sooner.
        /// </summary>
        private void VideoMergeThreadFunction()
        {
            // polling, wait for both audio capture and video capture finished
            while (videoCaptureFinishCount < videoCaptureRequiredCount)
            {
                Thread.Sleep(1000);
            }

            // do merge
            foreach (VideoCapture capture in VideoCaptures)
            {
                // Live-streamed and panorama captures get no audio merge.
                if ((capture.mode == VideoCaptureBase.ModeType.LIVE_STREAMING)
                    || (capture.format == VideoCaptureBase.FormatType.PANORAMA))
                {
                    continue;
                }

                VideoMerger merger = new VideoMerger(capture, this.AudioCapture);
                if (!merger.Merge())
                {
                    // A failed merge reports the merge-timeout code, but the loop continues, so
                    // later captures still merge and the session still finishes.
                    if (eventDelegate.OnError != null)
                    {
                        eventDelegate.OnError((int)ErrorCodeType.VIDEO_AUDIO_MERGE_TIMEOUT);
                    }
                }
            }

            // cleanup
            Cleanup();

            // finish
            status = StatusType.FINISH;
            // FINISH and OnComplete happen on this worker thread, so subscribers run off Unity's
            // main thread.
            if (eventDelegate.OnComplete != null)
            {
                eventDelegate.OnComplete();
            }
        }

        private void GarbageCollectionThreadFunction()
        {
            while (status == StatusType.STARTED)
            {
                System.Threading.Thread.Sleep(1000);
                // Forces a full collection each second; status is tested before each sleep, so the
                // loop stops about a second after STOPPED.
                GC.Collect();
            }
        }

        /// <summary>
        /// Only the merge thread calls this, so it runs just for sessions with audio; panorama
        /// captures are skipped, while live-streaming ones are cleaned.
        /// </summary>
        private void Cleanup()
        {
            foreach (VideoCapture capture in VideoCaptures)
            {
                if (capture.format == VideoCaptureBase.FormatType.PANORAMA)
                {
                    continue;
                }

                capture.Cleanup();
            }

            if (isCaptureAudio == true)
            {
                this.AudioCapture.Cleanup();
            }
        }

        #endregion

        #region unity message

        protected override void Awake()
        {
            base.Awake();

            // Ensures later loops see an empty array instead of null; the setter accepts it
            // because status still defaults to NOT_START.
            if (VideoCaptures == null)
            {
                VideoCaptures = new VideoCapture[0];
            }

            if (!Directory.Exists(PathConfig.saveFolder))
            {
                Directory.CreateDirectory(PathConfig.saveFolder);
            }

            status = StatusType.NOT_START;
        }

        protected override void OnApplicationQuit()
        {
            base.OnApplicationQuit();

            // Stops an active session on quit; the completion and merge steps that follow are not
            // awaited here.
            if (status == StatusType.STARTED)
            {
                StopCapture();
            }
        }

        #endregion

        #region variables

        [SerializeField] private VideoCapture[] videoCaptures;
        [SerializeField] private AudioCapture audioCapture;
        /// <summary>
        /// Compared against videoCaptureRequiredCount by both the completion handler and the merge
        /// thread's polling loop.
        /// </summary>
        private int videoCaptureFinishCount;
        private int videoCaptureRequiredCount;
        private Thread videoMergeThread;
        private Thread garbageCollectionThread;
        /// <summary>
        /// Set per session by StartCapture; decides whether completion goes through the merge
        /// thread or straight to FINISH.
        /// </summary>
        private bool isCaptureAudio;

        #endregion
    }
}
