using System.IO;
using RockVR.Video;
using UnityEngine;
using Xunit;

public class VideoCaptureTests
{
    [Fact]
    public void CaptureEndsInOneMergedFile()
    {
        Play.Start("GamePlay1");
        VideoCaptureCtrl capture = Play.Get<VideoCaptureCtrl>("VideoCaptureCtrl");
        bool completed = false;
        capture.eventDelegate.OnComplete += () => completed = true;
        Play.Run("click VideoCaptureCtrl StartCapture");
        Assert.Equal(VideoCaptureCtrl.StatusType.STARTED, capture.status);
        Play.Run("wait 2", "click VideoCaptureCtrl StopCapture");
        Assert.Equal(VideoCaptureCtrl.StatusType.STOPPED, capture.status);
        Play.Until(() => capture.status == VideoCaptureCtrl.StatusType.FINISH);
        Assert.True(completed);
        Assert.EndsWith(".mp4", Assert.Single(Directory.GetFiles(PathConfig.saveFolder)));
    }

    [Theory]
    [InlineData(false, "/usr/bin/ffmpeg")]
    [InlineData(true, "/nonexistent/ffmpeg")]
    public void CaptureRefusesWithoutASourceOrFfmpeg(bool sourcesActive, string ffmpeg)
    {
        string installed = PathConfig.ffmpegPath;
        PathConfig.ffmpegPath = ffmpeg;
        Play.Start("GamePlay1");
        Play.Run("click VideoCapture SetActive " + sourcesActive, "click AudioCapture SetActive " + sourcesActive, "click VideoCaptureCtrl StartCapture");
        PathConfig.ffmpegPath = installed;
        Assert.Equal(VideoCaptureCtrl.StatusType.NOT_START, Play.Get<VideoCaptureCtrl>("VideoCaptureCtrl").status);
    }
}
