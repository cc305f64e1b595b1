/*
 * Holds one measurement session: its report text, its Guid, its creation time, and image and video
 * recordings split by ear side. A session is either the actual one, made by the parameterless
 * constructor, or a stored one loaded once from a database ISession. Loading happens at
 * construction or later, through LoadSessionDatesOnly followed by Load(). Loading reads the
 * Settings stream as XML for the Base64 report and the Guid, then parses each test's Data stream
 * and hands its RecordedData element to TestDataSet, chosen by test name. Save writes that layout
 * back, overwriting the settings stream and the "image" or "video" test streams.
 */
using System;
using System.Xml;
using ZenveNo.DatabaseInterface;
using System.IO;
using ZenveNo.XmlTools;
using System.Collections.Generic;
using System.Globalization;
using ZALNERO.VO.Common;

namespace ZALNERO.VO.Data
{
    /// <summary>
    /// Wraps one session and its TestDataSet, and moves them to and from a database ISession
    /// through XML streams.
    /// </summary>
    public class SessionData
    {
        /// <summary>
        /// Creation moment: set to DateTime.Now for the actual session, otherwise taken from
        /// ISession.CreateDate.
        /// </summary>
        private DateTime createTime;      
        /// <summary>
        /// True only for the current session made by the parameterless constructor; both Load
        /// overloads refuse to run while it is true.
        /// </summary>
        private bool isActual;
        /// <summary>
        /// One-shot guard: both Load overloads set it and throw if it is already set, so a stored
        /// session's data is read at most once.
        /// </summary>
        private bool dataInitalized;
        private TestDataSet testDataSet = new TestDataSet();

        /// <summary>
        /// Replaced by the stored Guid element when a loaded settings document has one; otherwise
        /// the freshly generated value stays.
        /// </summary>
        private System.Guid guid = Guid.Empty;
        
        private string report = string.Empty;
        /// <summary>
        /// Set only by LoadSessionDatesOnly; Load() uses it as its data source and returns early
        /// while it is null.
        /// </summary>
        private ISession sessionInterface = null;

        /// <summary>
        /// Builds the actual session, with a new Guid and the current time as its creation time.
        /// </summary>
        public SessionData()
        {
            isActual = true;
            createTime = DateTime.Now;
            guid = System.Guid.NewGuid();
        }

        /// <summary>
        /// Builds a stored session and reads all its data at once through Load(ISession).
        /// </summary>
        public SessionData(object dbSession)
        {
            // With a null argument no field is set, so the result is a non-actual session with
            // Guid.Empty and DateTime.MinValue that is not yet initialized.
            if (dbSession == null)
                return;

            isActual = false;
            createTime = ((ISession)dbSession).CreateDate;
            report = "";
            // Serves as a fallback only, because Load overwrites it when the stored settings carry
            // a Guid element.
            guid = System.Guid.NewGuid();

            try
            {
                // cast om till isession
                ZenveNo.DatabaseInterface.ISession isession;
                isession = (ZenveNo.DatabaseInterface.ISession)dbSession;

                // l√§s in sessionen
                Load(isession);
            }
            catch(InvalidCastException)
            {
                throw new Exception("The object type " + dbSession.GetType() + " is not suportet ");
            }
        }

        /// <summary>
        /// True when a report text exists, or when any of the four recording lists holds an entry.
        /// </summary>
        public bool ContainData
        {
            get
            {
                if (Report != "")
                    return true;

                return TestDataSet != null && TestDataSet.ContainData;
            }
        }

        public System.Guid Guid
        {
            get { return guid; }
        }

        public ISession ISession
        {
            get { return sessionInterface; }
        }

        public string Report
        {
            get { return report; }
            set { report = value; }
        }
        
        public DateTime CreateDateTime
        {
            get { return createTime; }
        }

        public TestDataSet TestDataSet
        {
            get { return testDataSet; }
            set { testDataSet = value; }
        }

        public bool DataInitialized
        {
            get { return dataInitalized; }
        }

        /// <summary>
        /// Used by ToString to choose between a creation-time label and the resource text.
        /// </summary>
        public bool IsActualSession
        {
            get { return isActual; }
        }

        /// <summary>
        /// Prepares deferred loading: it stores the date and the session, and Load() later reads
        /// the full data from that session.
        /// </summary>
        public void LoadSessionDatesOnly(ISession iSession)
        {
            createTime = iSession.CreateDate; ;                    
            sessionInterface = iSession;
        }
        
        /// <summary>
        /// Deferred counterpart of Load(ISession); it works on the session stored by
        /// LoadSessionDatesOnly and returns silently when none was stored.
        /// </summary>
        public void Load()
        {
            if (isActual)
                throw new InvalidOperationException("Cannot load data to an actual session");
            if (dataInitalized)
                throw new InvalidOperationException("Data already loaded");
            if (sessionInterface == null)
                return;
            
            // Set before any parsing, so a second call throws even if this one fails partway or
            // returns on empty settings.
            dataInitalized = true;
            ISession session = sessionInterface;
            
            session.Load();

            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops the parser from fetching external resources such as DTDs
            // referenced by the stored XML.
            xmlDoc.XmlResolver = null;

            System.IO.StreamReader iStrmReader = new System.IO.StreamReader(session.Settings);
            // Rewinds before ReadToEnd so the whole settings stream is read even if an earlier
            // write left the position at its end.
            session.Settings.Position = 0;

            string stringSettings = iStrmReader.ReadToEnd();
            // An empty settings stream ends loading here: the data is marked initialized, but no
            // report, Guid or tests are read.
            if (stringSettings == "")
                return;

            xmlDoc.LoadXml(stringSettings);
            System.Xml.XmlElement sessionElement = xmlDoc.DocumentElement;                        

            // The cast requires Tests to be a List<ITest> at run time; any other collection type
            // throws InvalidCastException.
            List<ITest> iTestList = (List<ITest>)session.Tests;

            isActual = false;
            // ReadValue falls back to "" when there is no Report, so a missing report leaves the
            // field empty and skips decoding.
            string stringReport = XmlHelper.ReadValue(sessionElement, "Report", "");
            if (stringReport != string.Empty)
                report = XmlHelper.Base64Decode(stringReport);
            
            if (XmlHelper.SelectSingleNode(sessionElement, "Guid") != null)
                guid = new System.Guid(XmlHelper.SelectSingleNode(sessionElement, "Guid").InnerText);

            foreach (ITest iTestItem in iTestList)
            {
                XmlDocument xmlDoc2 = new XmlDocument();
                xmlDoc2.XmlResolver = null;
                // Each test stream is rewound before parsing, for the same reason as the settings
                // stream.
                iTestItem.Data.Position = 0;
                xmlDoc2.Load(iTestItem.Data);
                XmlElement testElement = xmlDoc2.DocumentElement;

                XmlNode testTypeElement = null;
                // Mirrors the Save layout: a test document is Test/Data/RecordedData, so the
                // root's last child is Data, and RecordedData is looked up beneath it.
                testTypeElement = testElement.LastChild ;
            
                string typeName = iTestItem.Name;
                XmlElement recordedElement = XmlHelper.SelectSingleNode((XmlElement)testTypeElement, "RecordedData");

                if (recordedElement != null && typeName != null)
                {
                    // The test name picks the loader; names other than "image" and "video" are
                    // skipped without error.
                    switch (typeName)
                    {
                        case "image":
                            testDataSet.LoadImageData(recordedElement);
                            break;
                        case "video":
                            testDataSet.LoadVideoData(recordedElement);
                            break;
                    }
                }
            }            
        }
        
        /// <summary>
        /// Eager loader used by the database constructor; unlike Load(), it does not store the
        /// session and does not stop on empty settings.
        /// </summary>
        public void Load(ISession iSession)
        {
            if (isActual)
                throw new InvalidOperationException("Cannot load data to an actual session");
            if (dataInitalized)
                throw new InvalidOperationException("Data already loaded");

            dataInitalized = true;
            
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            System.IO.StreamReader iStrmReader = new System.IO.StreamReader(iSession.Settings);
            iSession.Settings.Position = 0;

            string stringSettings = iStrmReader.ReadToEnd(); ;

            xmlDoc.LoadXml(stringSettings);
            System.Xml.XmlElement sessionElement = xmlDoc.DocumentElement;

            // Load(ISession) also copies the creation date, which Load() leaves to
            // LoadSessionDatesOnly.
            createTime = iSession.CreateDate;

            List<ITest> iTestList = (List<ITest>)iSession.Tests;

            isActual = false;
            // This reads InnerText directly, so the settings document is expected to contain a
            // Report element; an empty one leaves the report unchanged.
            string stringReport = XmlHelper.SelectSingleNode(sessionElement, "Report").InnerText;

            if (XmlHelper.SelectSingleNode(sessionElement, "Guid") != null)
                guid = new System.Guid(XmlHelper.SelectSingleNode(sessionElement, "Guid").InnerText);

            if (stringReport != string.Empty)
                report = XmlHelper.Base64Decode(stringReport);

            foreach (ITest iTestItem in iTestList)
            {
                XmlDocument xmlDoc2 = new XmlDocument();
                xmlDoc2.XmlResolver = null;
                iTestItem.Data.Position = 0;
                xmlDoc2.Load(iTestItem.Data);
                System.Xml.XmlElement testElement = xmlDoc2.DocumentElement;

                XmlNode testTypeElement = null;
                testTypeElement = testElement.LastChild ;
            
                string typeName = iTestItem.Name;
                XmlElement recordedElement = XmlHelper.SelectSingleNode((XmlElement)testTypeElement, "RecordedData");

                if (recordedElement != null && typeName != null)
                {
                    switch (typeName)
                    {
                        case "image":
                            testDataSet.LoadImageData(recordedElement);
                            break;
                        case "video":                            
                            testDataSet.LoadVideoData(recordedElement);
                            break;
                    }
                }
            }            
        }

        /// <summary>
        /// Writes the session into destinationISession in two parts: the report and Guid go to its
        /// Settings stream, and each kind of recording goes to a test stream named "image" or
        /// "video".
        /// </summary>
        public void Save(XmlDocument temporaryXmlDoc, ISession destinationISession)
        {
            XmlElement sessionElement = null;
            try
            {
                sessionElement = temporaryXmlDoc.DocumentElement;
                CultureInfo ci = new CultureInfo("en-us");

                XmlElement reportElement = (XmlElement)XmlHelper.AddElement(sessionElement, "Report");
                // The report is stored Base64 encoded; both Load overloads decode it back with
                // Base64Decode.
                reportElement.InnerText = XmlHelper.base64Encode(Report);            
                XmlElement guidElement = (XmlElement)XmlHelper.AddElement(sessionElement, "Guid");
                // Guid.ToString gives the standard hyphenated form, which new Guid(string) in Load
                // parses back.
                guidElement.InnerText = Guid.ToString();

                Stream stream = destinationISession.Settings;      
                // Truncates first, so the new XML replaces the old content instead of overlaying
                // it and leaving trailing bytes of a longer earlier version.
                stream.SetLength(0);               
                temporaryXmlDoc.Save(stream);

                // Empties the caller's document root, then points the local variable at a fresh
                // "Test" document for the recordings; the caller's reference still refers to the
                // emptied document.
                temporaryXmlDoc.DocumentElement.RemoveAll();
                temporaryXmlDoc = XmlHelper.CreateDocument("Test");

                ITest iTest;

                if (testDataSet.ImageData)
                {
                    testDataSet.SaveImageData(temporaryXmlDoc);
                    List<ITest> iTestList = (List<ITest>)destinationISession.Tests;
                    // Reuses an existing "image" test so saving twice does not add a second one;
                    // NewTest creates it only when none exists.
                    iTest = iTestList.Find(delegate(ITest test) { return test.Name == "image"; });
                    if(iTest == null)
                        iTest = destinationISession.NewTest("image");                    
                    stream = iTest.Data;              
                    stream.SetLength(0);                 
                    temporaryXmlDoc.Save(stream);
                }

                // Runs only when a video list is non-empty; it finds or creates the "video" test
                // the same way and overwrites its stream.
                if (testDataSet.VideoData)
                {
                    testDataSet.SaveVideoData(temporaryXmlDoc);
                    List<ITest> iTestList = (List<ITest>)destinationISession.Tests;
                    iTest = iTestList.Find(delegate(ITest test) { return test.Name == "video"; });
                    if(iTest == null)
                        iTest = destinationISession.NewTest("video");                    
                    stream = iTest.Data;              
                    stream.SetLength(0);                 
                    temporaryXmlDoc.Save(stream);
                }               
            }            
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same as Save, since Save both creates missing tests and overwrites existing streams.
        /// </summary>
        public void Update(XmlDocument temporaryXmlDoc, ISession destinationISession)
        {
            Save(temporaryXmlDoc, destinationISession);           
        }
        
        /// <summary>
        /// A stored session is shown by its creation time; the actual session is shown with the
        /// resource text.
        /// </summary>
        public override string ToString()
        {
            if (!isActual)
                return createTime.ToString();
            else
                return Resource.textCurrentSession;
        }
    }
    
    /// <summary>
    /// Keeps recordings in four lists, by kind (image or video) and by ear side (right or left),
    /// and converts them to and from "Measured" XML elements.
    /// </summary>
    public class TestDataSet
    {
        #region Data
        /// <summary>
        /// The setters swap whole lists; ContainData, ImageData and VideoData then read whatever
        /// list was assigned.
        /// </summary>
        IList<ImageData> imageDataRight = new List<ImageData>();
		IList<ImageData> imageDataLeft = new List<ImageData>();
        IList<VideoData> videoDataRight = new List<VideoData>();
        IList<VideoData> videoDataLeft = new List<VideoData>();
        #endregion

        #region Properties
        public IList<ImageData> ImageDataRight
        {
            get { return imageDataRight; }
            set { imageDataRight = value; }
        }

        public IList<ImageData> ImageDataLeft
        {
            get { return imageDataLeft; }
            set { imageDataLeft = value; }
        }

        public IList<VideoData> VideoDataRight
        {
            get { return videoDataRight; }
            set { videoDataRight = value; }
        }

        public IList<VideoData> VideoDataLeft
        {
            get { return videoDataLeft; }
            set { videoDataLeft = value; }
        }

        /// <summary>
        /// True as soon as any of the four lists holds an entry.
        /// </summary>
        public bool ContainData
        {
            get
            {
                if (imageDataRight.Count > 0)
                    return true;

                if (imageDataLeft.Count > 0)
                    return true;

                if (videoDataRight.Count > 0)
                    return true;

                if (videoDataLeft.Count > 0)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Decides whether Save writes the "image" test.
        /// </summary>
        public bool ImageData
        {
            get
            {
                if (imageDataRight.Count > 0)
                    return true;

                if (imageDataLeft.Count > 0)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Decides whether Save writes the "video" test.
        /// </summary>
        public bool VideoData
        {
            get
            {
                if (videoDataRight.Count > 0)
                    return true;

                if (videoDataLeft.Count > 0)
                    return true;

                return false;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds one ImageData for each Measured node, filed by the side found under
        /// VOImage/Earside.
        /// </summary>
        internal void LoadImageData(XmlElement recordedElement)
        {
            XmlNodeList measuredList = XmlHelper.SelectNodes(recordedElement, "Measured");

            foreach (XmlNode measuredNode in measuredList)
            {
                // Any exception for a node, such as a missing or unparsable Earside, drops only
                // that node; the remaining nodes still load.
                try
                {
                    ZenveNo.GeneralSuiteAndModuleInterface.EarSide earSide = (ZenveNo.GeneralSuiteAndModuleInterface.EarSide)Enum.Parse(typeof(ZenveNo.GeneralSuiteAndModuleInterface.EarSide),XmlHelper.SelectSingleNode((XmlElement)measuredNode, "VOImage/Earside").InnerText);
                	ImageData imageData = new ImageData();
                    imageData.LoadData((XmlElement)measuredNode);

                    // A parsed side other than Right or Left still loads the item, but it goes
                    // into neither list.
                    if(earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right)
                    {
                        ImageDataRight.Add(imageData);
                    }
                    else if(earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left)
                    {
                        ImageDataLeft.Add(imageData);
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// Same as LoadImageData, but it reads VOVideo/Earside and fills the video lists.
        /// </summary>
        internal void LoadVideoData(XmlElement recordedElement)
        {
            XmlNodeList measuredList = XmlHelper.SelectNodes(recordedElement, "Measured");

            foreach (XmlNode measuredNode in measuredList)
            {
                try
                {
                    ZenveNo.GeneralSuiteAndModuleInterface.EarSide earSide = (ZenveNo.GeneralSuiteAndModuleInterface.EarSide)Enum.Parse(typeof(ZenveNo.GeneralSuiteAndModuleInterface.EarSide), XmlHelper.SelectSingleNode((XmlElement)measuredNode, "VOVideo/Earside").InnerText);
                    VideoData imageData = new VideoData();
                    imageData.LoadData((XmlElement)measuredNode);

                    if (earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right)
                    {
                        VideoDataRight.Add(imageData);
                    }
                    else if (earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left)
                    {
                        VideoDataLeft.Add(imageData);
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// Appends Data/RecordedData under the root, which is the path Load walks back through
        /// LastChild.
        /// </summary>
        internal void SaveImageData(XmlDocument xmlDoc)
        {            
            XmlElement sessionElement = xmlDoc.DocumentElement;
            XmlElement testElement = (XmlElement)XmlHelper.AddElement(sessionElement, "Data");
            XmlElement recordedElement = (XmlElement)XmlHelper.AddElement(testElement, "RecordedData");

            // An empty Settings element is written ahead of the measurements.
            XmlHelper.AddElement(recordedElement, "Settings");

            // Right-side items are written before left-side ones; on reload each node is re-sorted
            // into its list by its own Earside, so the written order does not matter.
            foreach (ImageData imageData in imageDataRight)
            {
                XmlElement measuredElement = (XmlElement)XmlHelper.AddElement(recordedElement, "Measured");
                imageData.SaveData(measuredElement);
            }

            foreach (ImageData imageData in imageDataLeft)
            {
                XmlElement measuredElement = (XmlElement)XmlHelper.AddElement(recordedElement, "Measured");
                imageData.SaveData(measuredElement);
            }
        }

        internal void SaveVideoData(XmlDocument xmlDoc)
        {            
            XmlElement sessionElement = xmlDoc.DocumentElement;
            XmlElement testElement = (XmlElement)XmlHelper.AddElement(sessionElement, "Data");
            XmlElement recordedElement = (XmlElement)XmlHelper.AddElement(testElement, "RecordedData");

            XmlHelper.AddElement(recordedElement, "Settings");

            foreach (VideoData videoData in videoDataRight)
            {
                XmlElement measuredElement = (XmlElement)XmlHelper.AddElement(recordedElement, "Measured");
                videoData.SaveData(measuredElement);
            }

            foreach (VideoData videoData in videoDataLeft)
            {
                XmlElement measuredElement = (XmlElement)XmlHelper.AddElement(recordedElement, "Measured");
                videoData.SaveData(measuredElement);
            }
        }

        /// <summary>
        /// Looks only in the list that matches the item's Earside, comparing entries with ==; an
        /// item whose side is neither Right nor Left changes nothing.
        /// </summary>
        public void Delete(ImageData imageData)
        {
            if(imageData.Earside == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right)
            {
                for(int i=0; i < ImageDataRight.Count ; i++)
                {
                    if(ImageDataRight[i] == imageData)
                    {
                        ImageDataRight.RemoveAt(i);
                    }
                }
            }
            else if(imageData.Earside == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left)
            {
                for(int i=0; i < ImageDataLeft.Count ; i++)
                {
                    if(ImageDataLeft[i] == imageData)
                    {
                        ImageDataLeft.RemoveAt(i);
                    }
                }
            }
        }
        
        /// <summary>
        /// Same as the ImageData overload, but for the two video lists.
        /// </summary>
        public void Delete(VideoData videoData)
        {
            if(videoData.Earside == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right)
            {
                for(int i=0; i < VideoDataRight.Count ; i++)
                {
                    if(VideoDataRight[i] == videoData)
                    {
                        VideoDataRight.RemoveAt(i);
                    }
                }
            }
            else if(videoData.Earside == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left)
            {
                for(int i=0; i < VideoDataLeft.Count ; i++)
                {
                    if(VideoDataLeft[i] == videoData)
                    {
                        VideoDataLeft.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the Type string; null or any other type value is ignored.
        /// </summary>
        public void Delete(TestData testData)
        {
            if(testData != null)
            {
                if(testData.Type == "ImageData")
                {
                    Delete((ImageData)testData);
                }
                // VideoData sets Type to "VideoData" in its constructor, so the cast matches that
                // string.
                if(testData.Type == "VideoData")
                {
                    Delete((VideoData)testData);
                }
            }
        }
        #endregion
    }
}
