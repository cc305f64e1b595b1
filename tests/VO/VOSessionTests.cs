using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZALNERO.VO.Data;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace Tests.VO
{
    /// <summary>
    /// Otoscopy sessions (ZALNERO.VO.Data): images with their free-stroke annotations and rotation, and videos,
    /// saved into a session of a standalone database and read back.
    /// </summary>
    public class VOSessionTests
    {
        [Fact]
        public void AnImageWithStrokesAndRotationIsSavedIntoTheSessionAndLoadedBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), "vo-" + Guid.NewGuid());
            try
            {
                var database = new SAInterface(Path.Combine(folder, "Database"));
                var client = (Client)database.CurrentClient;
                ISession stored = client.NewSession("VO", ModuleId.VO, DateTime.Now);

                var bitmap = new Bitmap(64, 48);
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.FillRectangle(Brushes.DarkRed, 8, 8, 32, 24);
                var created = new DateTime(2024, 3, 5, 10, 20, 30);
                var image = new ImageData(EarSide.Right, bitmap) { Comment = "Ear drum intact", CreatedDateTime = created, Angle = 90 };
                var strokes = new FreeStrokeData();
                var stroke = new FreeStroke(Color.Blue, 3) { new Point(4, 6), new Point(20, 30), new Point(40, 10) };
                strokes.Add(stroke);
                image.FreeStroke = strokes;
                string videoFile = Path.Combine(folder, "left.avi");
                var video = new VideoData(EarSide.Left, videoFile) { Comment = "Wax", CreatedDateTime = created };

                var session = new SessionData { Report = "Both canals <clear> & dry" };
                session.TestDataSet.ImageDataRight.Add(image);
                session.TestDataSet.VideoDataLeft.Add(video);
                Assert.True(MainData.Instance(false, folder).SaveSession(session, stored));
                stored.Save();

                var loaded = new SessionData(client.GetSessions(ModuleId.VO).Single());

                Assert.False(loaded.IsActualSession);
                Assert.Equal(session.Guid, loaded.Guid);
                Assert.Equal("Both canals <clear> & dry", loaded.Report);
                ImageData right = loaded.TestDataSet.ImageDataRight.Single();
                Assert.Empty(loaded.TestDataSet.ImageDataLeft);
                Assert.Equal("Ear drum intact", right.Comment);
                Assert.Equal(created, right.CreatedDateTime);
                Assert.Equal(90, right.Angle);
                Assert.Equal(new Size(64, 48), right.Image.Size);
                // The image went through JPEG: the red block is still red, the rest still blank.
                Color block = ((Bitmap)right.Image).GetPixel(24, 20);
                Assert.True(block.R > 100 && block.G < 60 && block.B < 60, block.ToString());
                FreeStroke loadedStroke = right.FreeStroke.Single();
                Assert.Equal(Color.Blue.ToArgb(), loadedStroke.LineColor.ToArgb());
                Assert.Equal(3, loadedStroke.Width);
                Assert.Equal(stroke, loadedStroke);
                // A video is kept as the name of its file.
                VideoData loadedVideo = loaded.TestDataSet.VideoDataLeft.Single();
                Assert.Equal(videoFile, loadedVideo.Video);
                Assert.Equal("Wax", loadedVideo.Comment);
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AStrokeDrawnOnARotatedImageIsTurnedBackToTheImagesNeutralPosition()
        {
            // Drawn on the image shown turned by 90 degrees, the stroke is stored turned back by 270
            // about the centre of the 640x480 image, so that turning the image and stroke together
            // by 90 puts it where it was drawn.
            var rotate = new RotateFreeStroke(new Size(640, 480));
            var stroke = new FreeStroke(Color.Red, 2) { new Point(420, 240), new Point(320, 340) };
            rotate.NormalizeFreeStroke(stroke, 90);
            Assert.Equal(new[] { new Point(320, 140), new Point(420, 240) }, stroke.ToArray());

            var strokes = new FreeStrokeData { stroke };
            FreeStrokeData turned = rotate.Rotate(strokes, 90);
            Assert.Equal(new[] { new Point(420, 240), new Point(320, 340) }, turned.Single().ToArray());
            // The caller's strokes stay as they were.
            Assert.Equal(new[] { new Point(320, 140), new Point(420, 240) }, stroke.ToArray());
        }
    }
}
