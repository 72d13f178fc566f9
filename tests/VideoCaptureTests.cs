/*
 * Tests how VideoCaptureCtrl handles a capture session in the GamePlay1 scene. Each test starts
 * the scene through Play, drives the controller with click and wait commands, and then checks its
 * status, its OnComplete event, the files in PathConfig.saveFolder and the console log.
 */
using System.IO;
using RockVR.Video;
using UnityEngine;
using Xunit;

public class VideoCaptureTests
{
    [Fact]
    public void EachCaptureSessionEndsInOneMergedFile()
    {
        Play.Start("GamePlay1");
        VideoCaptureCtrl capture = Play.Get<VideoCaptureCtrl>("VideoCaptureCtrl");
        int completed = 0;
        // Counts OnComplete firings across all three sessions below.
        capture.eventDelegate.OnComplete += () => completed++;
        Play.Run("click VideoCaptureCtrl StartCapture", "wait 3", "click VideoCaptureCtrl StopCapture");
        // Right after StopCapture the status is only STOPPED; it reaches FINISH after the further
        // wait.
        Assert.Equal(VideoCaptureCtrl.StatusType.STOPPED, capture.status);
        Play.Run("wait 3");
        Assert.Equal(VideoCaptureCtrl.StatusType.FINISH, capture.status);
        Play.Run("click VideoCaptureCtrl StartCapture", "wait 1", "click VideoCaptureCtrl StopCapture", "wait 3");
        Assert.Equal(VideoCaptureCtrl.StatusType.FINISH, capture.status);
        // The test expects three completions but only two files, so this session, with
        // VideoCapture deactivated before stopping, completes without leaving a file.
        Play.Run("click VideoCaptureCtrl StartCapture", "wait 1", "click VideoCapture SetActive false", "click VideoCaptureCtrl StopCapture", "wait 3");
        Assert.Equal(VideoCaptureCtrl.StatusType.FINISH, capture.status);
        Assert.Equal(3, completed);
        string[] files = Directory.GetFiles(PathConfig.saveFolder);
        Assert.Equal(2, files.Length);
        Assert.All(files, file => Assert.StartsWith("capture_", Path.GetFileName(file)));
    }

    [Theory]
    [InlineData(false, "/usr/bin/ffmpeg", "no attached VideoRecorder or AudioRecorder")]
    [InlineData(true, "/nonexistent/ffmpeg", "FFmpeg not found")]
    public void CaptureRefusesWithoutASourceOrFfmpeg(bool sourcesActive, string ffmpeg, string error)
    {
        // Play.Start resets only Global's statics, so this PathConfig value is saved by hand. It
        // is restored before the asserts, so a failing assert cannot leak it into later tests.
        string installed = PathConfig.ffmpegPath;
        PathConfig.ffmpegPath = ffmpeg;
        Play.Start("GamePlay1");
        // A bool concatenates as True or False. One case deactivates both sources with an ffmpeg
        // path given; the other keeps the sources but points to a missing ffmpeg.
        Play.Run("click VideoCapture SetActive " + sourcesActive, "click AudioCapture SetActive " + sourcesActive, "click VideoCaptureCtrl StartCapture");
        PathConfig.ffmpegPath = installed;
        Assert.Equal(VideoCaptureCtrl.StatusType.NOT_START, Play.Get<VideoCaptureCtrl>("VideoCaptureCtrl").status);
        Assert.Contains(error, Play.Log);
    }
}
