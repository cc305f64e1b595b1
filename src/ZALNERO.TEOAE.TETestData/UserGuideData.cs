using System;
using System.Xml;
using System.Drawing;
using System.IO;

using ZALNERO.TEOAE.TECommon;
using ZenveNo.XmlTools;

namespace ZALNERO.TEOAE.TETestData
{
	/// <summary>
	/// Holds four guidance entries; index i of guideImage, guideText and guideShow always describes
	/// the same entry, so all three arrays must stay length four.
	/// </summary>
	public class UserGuideData
	{
		private const string XmlTag = "GuidanceData";

		/// <summary>
		/// Default file names inside TEConstants.ImagePath; Reset writes the built-in pictures
		/// under these names and LoadFromXML falls back to them.
		/// </summary>
		private static string pic1 = "guide1.jpg";
		private static string pic2 = "guide2.jpg";
		private static string pic3 = "guide3.jpg";
		private static string pic4 = "guide4.jpg";

        public bool showGuidance;
		public string[] guideImage = new string[4];
		public string[] guideText = new string[4];
		public bool[] guideShow = new bool[4];

		/// <summary>
		/// Constructor for the UserGuideData class.
		/// If the required image directory does not exist then it attempts to create it
		/// </summary>
		public UserGuideData()
		{
            // Reset saves pictures into this folder, so it is created up front.
            if (!Directory.Exists(TEConstants.ImagePath))
            {
                Directory.CreateDirectory(TEConstants.ImagePath);
            }
		}

        /// <summary>
        /// True when at least one of the four entries is switched on; showGuidance is not consulted
        /// here.
        /// </summary>
        public bool GuidanceIsAvailable
        {
            get 
            {
                if (this.guideShow[0] == true || this.guideShow[1] == true || this.guideShow[2] == true || this.guideShow[3] == true)
                    return true;
                return false;
            }
        }

        /// <summary>
		/// This function matches the text and image strings to the default values
		/// Then it saves the image files
		/// </summary>
		/// <param name="index"> An index which determines which guidance to reset </param>
		/// <param name="pic"> A boolean which determines whether it is an image (true) or text (false) which is being set </param>
		public void Reset(int index, bool pic)
		{
			Image img = null;
			string txt = "";
			string file = "";

			switch (index)
			{
				case 0:
					img = Properties.Resources.Guide1;
					txt = Properties.Resources.String_Text1;
					file = pic1;
					break;
				case 1:
					img = Properties.Resources.Guide2;
					txt = Properties.Resources.String_Text2;
					file = pic2;
					break;
				case 2:
					img = Properties.Resources.Guide3;
					txt = Properties.Resources.String_Text3;
					file = pic3;
					break;
				case 3:
					img = Properties.Resources.Guide4;
					txt = Properties.Resources.String_Text4;
					file = pic4;
					break;
			}

			// Only one of picture or text is restored per call; guideShow is left untouched.
			if (pic)
			{
				guideImage[index] = file;
                // ImagePath is joined by plain concatenation, so it must already end with a
                // separator.
                img.Save(TEConstants.ImagePath + guideImage[index]);
			}
			else
			{
				guideText[index] = txt;
			}
		}

		/// <summary>
		/// This function matches the text and image strings to the default values
		/// Then it saves the default image files
		/// It also sets all the boolean values of showing the guidance to true
		/// </summary>
		public void Reset()
		{
			guideImage[0] = pic1;
			Image img = Properties.Resources.Guide1;
            img.Save(TEConstants.ImagePath + guideImage[0]);
			guideText[0] = Properties.Resources.String_Text1;
			guideShow[0] = true;

			guideImage[1] = pic2;
			img = Properties.Resources.Guide2;
            img.Save(TEConstants.ImagePath + guideImage[1]);
			guideText[1] = Properties.Resources.String_Text2;
			guideShow[1] = true;

			guideImage[2] = pic3;
			img = Properties.Resources.Guide3;
            img.Save(TEConstants.ImagePath + guideImage[2]);
			guideText[2] = Properties.Resources.String_Text3;
			guideShow[2] = true;

			guideImage[3] = pic4;
			img = Properties.Resources.Guide4;
            img.Save(TEConstants.ImagePath + guideImage[3]);
			guideText[3] = Properties.Resources.String_Text4;
			guideShow[3] = true;

            showGuidance = true;
		}

		/// <summary>
		/// This function gets the guidance data from an XML element
		/// </summary>
		/// <param name="element"> The XML element from which to retrieve the information </param>
		public void LoadFromXML(System.Xml.XmlElement element)
		{
			// Rejects any element other than GuidanceData before touching state.
			if (element.Name != XmlTag)
			{
				throw new Exception("Invalid input");
			}

			// A failure part way through leaves earlier entries loaded and later ones unchanged,
			// and is reported rather than rethrown.
			try
			{
                // Missing values fall back to shown, the default file name and "---" text.
                showGuidance = XmlHelper.ReadValue(element, "ShowGuidance", true);

                XmlElement data = XmlHelper.SelectSingleNode(element, "Guidance1");;
                guideImage[0] = XmlHelper.ReadValue(data, "Picture", pic1);
                guideText[0] = XmlHelper.ReadValue(data, "Text", "---");
                guideShow[0] = XmlHelper.ReadValue(data, "Show", true);

                data = XmlHelper.SelectSingleNode(element, "Guidance2");
                guideImage[1] = XmlHelper.ReadValue(data, "Picture", pic2);
                guideText[1] = XmlHelper.ReadValue(data, "Text", "---");
                guideShow[1] = XmlHelper.ReadValue(data, "Show", true);

                data = XmlHelper.SelectSingleNode(element, "Guidance3");
                guideImage[2] = XmlHelper.ReadValue(data, "Picture", pic3);
                guideText[2] = XmlHelper.ReadValue(data, "Text", "---");
                guideShow[2] = XmlHelper.ReadValue(data, "Show", true);

                data = XmlHelper.SelectSingleNode(element, "Guidance4");
                guideImage[3] = XmlHelper.ReadValue(data, "Picture", pic4);
                guideText[3] = XmlHelper.ReadValue(data, "Text", "---");
                guideShow[3] = XmlHelper.ReadValue(data, "Show", true);
            }
			catch (Exception ex)
			{
				MessageHandler.Instance().Report("Error loading guidance", Severity.Error, ex);
			}
		}

		/// <summary>
		/// Writes a GuidanceData child under parent; booleans are lowercased so they read as
		/// "true"/"false" and match the names LoadFromXML expects.
		/// </summary>
		public void SaveToXML(System.Xml.XmlElement parent)
		{
			// Errors are reported, not rethrown, so a failed save may leave a partly written
			// element.
			try
			{
                XmlElement el = XmlHelper.AddElement(parent, XmlTag);
                
                XmlHelper.AddElement(el, "ShowGuidance", showGuidance.ToString().ToLower());

                XmlElement data = XmlHelper.AddElement(el, "Guidance1");
                XmlHelper.AddElement(data, "Picture", guideImage[0]);
                XmlHelper.AddElement(data, "Text", guideText[0]);
                XmlHelper.AddElement(data, "Show", guideShow[0].ToString().ToLower());

                data = XmlHelper.AddElement(el, "Guidance2");
                XmlHelper.AddElement(data, "Picture", guideImage[1]);
                XmlHelper.AddElement(data, "Text", guideText[1]);
                XmlHelper.AddElement(data, "Show", guideShow[1].ToString().ToLower());

                data = XmlHelper.AddElement(el, "Guidance3");
                XmlHelper.AddElement(data, "Picture", guideImage[2]);
                XmlHelper.AddElement(data, "Text", guideText[2]);
                XmlHelper.AddElement(data, "Show", guideShow[2].ToString().ToLower());

                data = XmlHelper.AddElement(el, "Guidance4");
                XmlHelper.AddElement(data, "Picture", guideImage[3]);
                XmlHelper.AddElement(data, "Text", guideText[3]);
                XmlHelper.AddElement(data, "Show", guideShow[3].ToString().ToLower());
			}
			catch (Exception ex)
			{
                MessageHandler.Instance().Report("Error saving guidance", Severity.Error, ex);
			}
        }		
	}
}
