using System;
using ZALNERO.VO.Common;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Globalization;
using ZenveNo.XmlTools;
using System.IO;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.VO.Data
{
    /// <summary>
    /// A video recording tied to a file on disk; the file is deleted when an unsaved instance is
    /// finalized.
    /// </summary>
    public class VideoData : TestData, IComparable
    {
        #region Data
        protected string fileLocation = null;
        protected string fileNameAndPath = null;
        protected bool overwriteVideos = true;
        protected bool saved = false;
        #endregion
        
        #region Methods
        #region Public methods
        #region Constructor/Destructor
        public VideoData()
        {
            type = "VideoData";
        }
        /// <summary>
        /// Runs on the finalizer thread whenever the collector chooses. Saving or loading sets
        /// saved and keeps the file; deletion errors, including a null path, are swallowed.
        /// </summary>
        ~VideoData()
        {
            if (!saved)
            {
				try
				{
					System.IO.File.Delete(fileNameAndPath);
				}
				catch (Exception)
				{
				}
            }
        }
        #endregion
        #endregion
        #endregion

        #region Private methods
        private void EnsureLocationExist()
        {
            if (!System.IO.Directory.Exists(fileLocation))
            {
                System.IO.Directory.CreateDirectory(fileLocation);
            }
        }

        /// <summary>
        /// Removes path information from a file name.
        /// </summary>
        /// <param name="filename">The filename to trim.</param>
        /// <returns>The trimmed filename.</returns>
        private string TrimFileName(string filename)
        {
            return System.IO.Path.GetFileName(filename);
        }

        /// <summary>
        /// Converts a video file into a byte array.
        /// </summary>
        /// <param name="filename">The full file path of the video to convert.</param>
        /// <returns>The byte array representing the video.</returns>
        private byte[] videoToByteArray(string filename)
        {
            FileStream fs = File.OpenRead(filename);
            MemoryStream ms = new MemoryStream();

            ms.SetLength(fs.Length);
            // A single Read call is assumed to fill the buffer, and the cast limits the file size
            // to int range.
            fs.Read(ms.GetBuffer(), 0, (int)(fs.Length));

            return (ms.ToArray());
        }

        /// <summary>
        /// Converts a byte array into a video file.
        /// </summary>
        /// <param name="filename">The filename and path of the video to save.</param>
        /// <param name="byteArrayIn">The byte array representing the video.</param>
        /// <returns>A boolean indicating whether the conversion went well.</returns>
        private bool byteArrayToVideo(string filename, byte[] byteArrayIn)
        {
            try
            {
                // fileLocation ends with a backslash (see the constructor), so the name is simply
                // appended.
                if(System.IO.File.Exists(fileLocation + filename))
                {
                    if(overwriteVideos)
                    {
                        File.Delete(fileLocation + filename);
                    }
                    else
                    {
                        // With overwriting off, an existing file counts as success and its content
                        // is left as it is.
                        return true;
                    }
                }
                FileStream fs = new FileStream(fileLocation + filename, FileMode.CreateNew);
                fs.Write(byteArrayIn, 0, byteArrayIn.Length);
                fs.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Converts a video file into a Base64 formatted string.
        /// </summary>
        /// <param name="filename">The full file path of the video to convert.</param>
        /// <returns>The string representing the video.</returns>
        private string VideoToBase64(string filename)
        {
            byte[] byteArray = videoToByteArray(filename);
            return System.Convert.ToBase64String(byteArray);
        }

        /// <summary>
        /// Converts a Base64 encoded string into a video.
        /// </summary>
        /// <param name="filename">The filename and path of the video to save.</param>
        /// <param name="video">The Base64 encoded string representing the video.</param>
        /// <returns>A boolean indicating whether the conversion went well.</returns>
        private bool Base64ToVideo(string filename, string video)
        {
            try
            {
                byte[] outputb = System.Convert.FromBase64CharArray(video.ToCharArray(), 0, video.Length);
                // The result is ignored, so a failed write still returns true.
                byteArrayToVideo(filename,outputb);
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Public methods
        #region Constructors
        public VideoData(EarSide earside, string filename) : this()
        {
            Earside = earside;
            fileNameAndPath = filename;
            // Example: "C:\v\a.avi" gives fileLocation "C:\v\".
            fileLocation = Path.GetDirectoryName(filename) + "\\";
        }
        #endregion

        internal void SaveData(XmlElement measuredElement)
        {
            // Marking as saved here keeps the finalizer from deleting a file that the stored
            // record now points to.
            saved = true;
            CultureInfo ci = new CultureInfo("en-us");
            XmlElement testDataElement = (XmlElement)XmlHelper.AddElement(measuredElement, "VOVideo");

            base.SaveData(testDataElement);

            XmlHelper.AddElement(testDataElement, "VideoFileName", fileNameAndPath);
        }

        internal void LoadData(XmlElement measuredNode)
        {
            // A loaded video refers to a file owned by the stored record, so it must not be
            // deleted on finalization.
            saved = true;

            CultureInfo ci = new CultureInfo("en-us");

            XmlElement testDataElement = (XmlElement)XmlHelper.SelectSingleNode(measuredNode, "VOVideo");
            if (testDataElement != null)
            {
                base.LoadData(testDataElement);

                string fileNameAndPath = XmlHelper.SelectSingleNode(testDataElement, "VideoFileName").InnerText;
                this.fileNameAndPath = fileNameAndPath;				
            }
        }
        #endregion

        #region Properties
        public string Video
        {
            get { return fileNameAndPath; }
        }
        #endregion

        #region Interface methods
        /// <summary>
        /// Orders by creation time. A non-VideoData argument throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if(CreatedDateTime == ((VideoData)obj).CreatedDateTime)
                return 0;
            
            return System.Collections.Comparer.Default.Compare(CreatedDateTime, ((VideoData)obj).CreatedDateTime);
        }
        #endregion		
    }
}
