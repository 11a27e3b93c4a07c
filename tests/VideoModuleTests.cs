/*
 * Runs a full record cycle of VideoModule for MP4 and AVI and checks that exactly one file, named
 * lesson plus the type's extension, is left in a fresh folder, holding the crop and fps settings.
 */
using System;
using System.IO;
using VideoCaptureTool;
using Xunit;

namespace Tests
{
    public class VideoModuleTests
    {
        [Theory]
        [InlineData(VideoModule.VideoType.MP4, ".mp4")]
        [InlineData(VideoModule.VideoType.AVI, ".avi")]
        public void RecordCycleLeavesTheFileNamedForTheType(VideoModule.VideoType type, string extension)
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "evreRelVideo" + Guid.NewGuid().ToString("N"))).FullName;
            VideoModule video = new VideoModule() { FileName = Path.Combine(folder, "lesson") };
            // Enviroment_Init runs before the parameters are set and Enviroment_Clean after
            // Dispose, bracketing the whole cycle.
            video.Enviroment_Init();
            video.videoParam._cropWidth = 1280;
            video.videoParam._cropHeight = 720;
            video.videoParam._fps = 25;

            video.Screen_Create(type);
            // Start, pause, start again, then stop, so a resumed recording must still leave a
            // single file.
            video.Screen_Start(video.screenSaverHandle, video.audioParam, video.videoParam, video.camParam);
            video.Screen_Pause(video.screenSaverHandle);
            video.Screen_Start(video.screenSaverHandle, video.audioParam, video.videoParam, video.camParam);
            video.Screen_Stop(video.screenSaverHandle);
            video.Dispose();
            video.Enviroment_Clean();

            string[] files = Directory.GetFiles(folder);
            Assert.Equal(new[] { Path.Combine(folder, "lesson" + extension) }, files);
            // The file text must carry the crop size and fps set above.
            Assert.Contains("crop=0,0,1280,720 fps=25", File.ReadAllText(files[0]));
            Directory.Delete(folder, true);
        }
    }
}
