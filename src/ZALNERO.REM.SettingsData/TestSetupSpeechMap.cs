/*
 * Holds the configuration of a speech-map test, raises change notifications for its display and
 * measurement options, and converts it to and from XML. LoadSettings and GetSettingsAsXml share
 * the layout Settings/TypeSettings/<test type>, and LoadSettings also accepts alternative forms
 * for the percentile analysis and overlay lists. Overlays are kept as a list of GUIDs. On export
 * the user-defined overlays they refer to are written out in full, and on import those are handed
 * to the shared overlay manager, which is then saved. Any change reported by the
 * percentile-analysis settings sets TemporaryMode through a handler that the constructor and Clone
 * attach.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using ZenveNo.HitRemCommon.PercentileAnalysis;
using ZenveNo.XmlTools;
using REMCommon;
using REMCommon.Overlay;

namespace ZALNERO.REM.SettingsData
{
	public class TestSetupSpeechMap : TestSetup
	{
        #region Private fields

		/// <summary>
		/// These defaults apply until LoadSettings or a setter replaces them: an input level of 70,
		/// and 100 to 10000 for the start and stop frequencies.
		/// </summary>
		private int inputLevel = 70;
		private int startFreq = 100;
		private int stopFreq = 10000;
		private bool showInstructions;
        private bool displayRange;
        private bool showTarget;
        private bool showMPO;
        private bool showSII;
        /// <summary>
        /// Fixed per-side print template identifiers, set once in the constructor and exposed
        /// read-only.
        /// </summary>
        private readonly string printTemplateIDLeft;
        private readonly string printTemplateIDRight;
        private string soundFileName = "";
        /// <summary>
        /// LoadSettings clears and refills this same instance, and Clone gives each copy its own
        /// list.
        /// </summary>
        private List<Guid> listOverlays = new List<Guid>();
        /// <summary>
        /// Starts true, and LoadSettings keeps that value when the ShowAidedSpeechBanana element is
        /// absent.
        /// </summary>
        private bool showAidedSpeechBanana = true;
        private bool showExamples;
        private bool showPhonemes;
        /// <summary>
        /// Within this class it is replaced only in Clone, so the handler attached in the
        /// constructor stays attached for the object's lifetime, even after LoadFromXML reloads it.
        /// </summary>
        private PercentileAnalysisSettings percentileAnalysisSettings = new PercentileAnalysisSettings();
        #endregion



        #region Constructors

	    /// <summary>
	    /// Initialize a new instance of the TestSetupSpeechMap.
	    /// </summary>
        /// <param name="type">REMTestType</param>
	    public TestSetupSpeechMap(REMTestType type)
            : base(type)
	    {
            // Subscribed first, so any change the percentile settings later report, including
            // during LoadSettings, marks this setup as TemporaryMode.
            percentileAnalysisSettings.PropertyChanged += PercentileAnalysisSettingsPropertyChanged;

	        // These fields are written directly, so construction raises no PropertyChanged.
	        recordingMethod = RecordingMethod.FFT;

	        stimulusType = StimulusType.ISTS;

	        testType = type;
            printTemplateID = "f45aae15-c70f-40c0-9904-50b0a93d2f93";
            printTemplateIDRight = "9d40517b-e6bf-476a-9e0e-74056adeb873";
            printTemplateIDLeft = "33d8d957-5a1d-411b-809e-4d9b3d96da29";
	    }
		#endregion



		#region  Public properties

        public bool ShowExamples
        {
            get { return showExamples; }
            set
            {
                // Setters in this class return early on an unchanged value, so PropertyChanged is
                // raised only when the value really changes.
                if (showExamples == value) return;

                showExamples = value;
                OnPropertyChanged("ShowExamples");
            }
        }

        public bool ShowPhonemes
        {
            get { return showPhonemes; }
            set
            {
                if (showPhonemes == value) return;

                showPhonemes = value;
                OnPropertyChanged("ShowPhonemes");
            }
        }

		public int InputLevel
		{
			get { return inputLevel; }
			set
			{
				if (inputLevel == value) return;

				inputLevel = value;
				OnPropertyChanged("InputLevel");
			}
		}

		public int StartFreq
		{
			get { return startFreq;}
			set
			{
				if (startFreq == value) return;

				startFreq = value;
				OnPropertyChanged("StartFreq");
			}
		}

		public int StopFreq
		{
			get { return stopFreq; }
			set
			{
				if (stopFreq == value) return;

				stopFreq = value;
				OnPropertyChanged("StopFreq");
			}
		}

		public bool ShowInstructions
		{
			get { return showInstructions;}
			set
			{
				if (showInstructions == value) return;

				showInstructions = value;
				OnPropertyChanged("ShowInstructions");
			}
		}

        public override RecordingMethod RecordingMethod
        {
            get
            {
                return recordingMethod;
            }
            set
            {
                if (recordingMethod == value) 
                    return;
                recordingMethod = value;
                OnPropertyChanged("RecordingMethod");
            }
        }

        public bool ShowTarget
        {
            get { return showTarget; }
            set
            {
                if (showTarget == value) return;

                showTarget = value;
                OnPropertyChanged("ShowTarget");
            }
        }

        public bool ShowMPO
        {
            get { return showMPO; }
            set
            {
                if (showMPO == value) return;

                showMPO = value;
                OnPropertyChanged("ShowMPO");
            }
        }

        public bool ShowSII
        {
            get { return showSII; }
            set
            {
                if (showSII == value) return;

                showSII = value;
                OnPropertyChanged("ShowSII");
            }
        }

        public string PrintTemplateIDLeft
        {
            get { return printTemplateIDLeft; }
        }

        public string PrintTemplateIDRight
        {
            get { return printTemplateIDRight; }
        }

        public bool ShowAidedSpeechBanana
        {
            get
            {
                return showAidedSpeechBanana;
            }
            set
            {
                if (showAidedSpeechBanana == value) return;

                showAidedSpeechBanana = value;
                OnPropertyChanged("ShowAidedSpeechBanana");
            }
        }

        public List<Guid> ListOverlays
        {
            get { return listOverlays; }
            set
            {
                // Only references are compared, so assigning the same list instance raises
                // nothing. Changing the list's contents, as LoadSettings does with Clear and Add,
                // raises no notification either.
                if (listOverlays == value) return;

                listOverlays = value;
                OnPropertyChanged("ListOverlays");
            }
        }

        public PercentileAnalysisSettings PercentileAnalysisSettings
        {
            get { return percentileAnalysisSettings; }
        }

        public override bool AllowCombinedScreenMode
        {
            get
            {
                return true;
            }
        }

        public override string SoundFileName 
        {
            get { return soundFileName; }
            set
            {
                if (soundFileName == value) return;

                soundFileName = value;
                OnPropertyChanged("SoundFileName");
            }
        }
        #endregion


        #region Public methods

		/// <summary>
		/// Reads the element that GetSettingsAsXml writes for the test type. Elements read without
		/// a presence check must exist and parse, while guarded ones keep the current value when
		/// absent. Some values are written to fields and raise no PropertyChanged; others go
		/// through setters that do. With isImport true, overlay definitions in the XML are also
		/// added to the shared overlay manager.
		/// </summary>
		public override void LoadSettings(XmlElement parent, bool isImport)
		{
            // Goes three levels up, from the test-type element through TypeSettings and Settings,
            // to the element where GetSettingsAsXml puts TestName when includeNameTag is true. The
            // ns prefix is resolved through XmlHelper.NsManager.
            var xmlNode = parent.SelectSingleNode("../../../ns:TestName", XmlHelper.NsManager);
			TestName = xmlNode.InnerText;

            ColorLeft = Int32.Parse(XmlHelper.SelectSingleNode(parent, "ColorLeft").InnerText);
            ColorRight = Int32.Parse(XmlHelper.SelectSingleNode(parent, "ColorRight").InnerText);
            // The element name is spelled Continuos here and in GetSettingsAsXml, so both must
            // change together or saved files stop loading.
            Continuous = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "Continuos").InnerText);
            Preconditioning = Int32.Parse(XmlHelper.SelectSingleNode(parent, "Preconditioning").InnerText);
            StimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), XmlHelper.SelectSingleNode(parent, "StimulusType").InnerText);
            SweepDelay = Int32.Parse(XmlHelper.SelectSingleNode(parent, "SweepDelay").InnerText);
            SmoothingIndex = Int32.Parse(XmlHelper.SelectSingleNode(parent, "SmoothingIndex").InnerText);

		    // Chart limits are optional; when an element is missing, the current value stays.
		    if(XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity") != null)
                MinimumChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity") != null)
                MaximumChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "MinimumResponseChartIntensity") != null)
                MinimumResponseChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MinimumResponseChartIntensity").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "MaximumResponseChartIntensity") != null)
                MaximumResponseChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MaximumResponseChartIntensity").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "MinimumGainChartIntensity") != null)
                MinimumGainChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MinimumGainChartIntensity").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "MaximumGainChartIntensity") != null)
                MaximumGainChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MaximumGainChartIntensity").InnerText);
            // This writes the field directly, bypassing any change notification.
            if (XmlHelper.SelectSingleNode(parent, "ViewAsGain") != null)
                viewAsGain = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "ViewAsGain").InnerText);

			InputLevel = Int32.Parse(XmlHelper.SelectSingleNode(parent, "InputLevel").InnerText);
			ShowInstructions = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "ShowInstructions").InnerText);
            RecordingMethod = (RecordingMethod)Enum.Parse(typeof(RecordingMethod), XmlHelper.SelectSingleNode(parent, "RecordingMethod").InnerText);
			
			StartFreq = Int32.Parse(XmlHelper.SelectSingleNode(parent, "StartFrequency").InnerText);
			StopFreq = Int32.Parse(XmlHelper.SelectSingleNode(parent, "StopFrequency").InnerText);

                SoundFileName = XmlHelper.SelectSingleNode(parent, "StimulusSoundFileName").InnerText;

			MeasurementTime = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MeasurementTime").InnerText);

            // When present, DisplayRange sets ShowPeaksAndValleys on the percentile settings. It
            // is read before the percentile block below, which then loads into the same object.
            if (XmlHelper.SelectSingleNode(parent, "DisplayRange") != null)
                percentileAnalysisSettings.ShowPeaksAndValleys = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "DisplayRange").InnerText);

            // ReadValue falls back to "false" when the element is missing, and these values go
            // straight to the fields, so no PropertyChanged is raised. Boolean.Parse ignores case,
            // so the lowercase text that GetSettingsAsXml writes parses.
            showTarget = Boolean.Parse(XmlHelper.ReadValue(parent, "ShowTarget", "false"));
            showMPO = Boolean.Parse(XmlHelper.ReadValue(parent, "ShowMPO", "false"));
            showSII = Boolean.Parse(XmlHelper.ReadValue(parent, "ShowSII", "false"));
            showSpeechBanana = Boolean.Parse(XmlHelper.ReadValue(parent, "ShowSpeechBanana", "false"));
            // Checked for presence first, so a missing element keeps the current value (true by
            // default) instead of taking the "false" fallback.
            if (XmlHelper.SelectSingleNode(parent, "ShowAidedSpeechBanana") != null)
                showAidedSpeechBanana = Boolean.Parse(XmlHelper.ReadValue(parent, "ShowAidedSpeechBanana", "false"));
            // These two go through their setters, so they raise PropertyChanged when the loaded
            // value differs.
            if (XmlHelper.SelectSingleNode(parent, "ShowPhonemes") != null)
                ShowPhonemes = Boolean.Parse(XmlHelper.ReadValue(parent, "ShowPhonemes", "false"));
            if (XmlHelper.SelectSingleNode(parent, "ShowExamples") != null)
                ShowExamples = Boolean.Parse(XmlHelper.ReadValue(parent, "ShowExamples", "false"));

            // The fallback passed to ReadValue is the current mode's name, so parsing it would
            // leave FMMode unchanged.
            if (XmlHelper.SelectSingleNode(parent, "FMMode") != null)
            {
                string sValue = XmlHelper.ReadValue(parent, "FMMode", fmMode.ToString());
                FMMode = (FMMode)Enum.Parse(typeof(FMMode), sValue);
            }

            // Two layouts are accepted. A PercentileAnalysis element lists integer percentiles as
            // children of any name, with an optional PercentileAnalysisFromFullMeasurement flag
            // that defaults to false; children 30, 65 and 99 give Percentiles [30, 65, 99].
            // Otherwise a PercentileAnalysisSettings element, the only form GetSettingsAsXml
            // writes, is handed to LoadFromXML.
            if (XmlHelper.SelectSingleNode(parent, "PercentileAnalysis") != null)
            {
                bool percentileAnalysisFromFullMeasurement = false;
                if (XmlHelper.SelectSingleNode(parent, "PercentileAnalysisFromFullMeasurement") != null)
                {
                    percentileAnalysisFromFullMeasurement = Boolean.Parse(XmlHelper.ReadValue(parent, "PercentileAnalysisFromFullMeasurement", "false"));
                }
                XmlNodeList percentileNodes = XmlHelper.SelectNodes(parent, "PercentileAnalysis/*");
                List<int> percentiles = new List<int>();
                foreach (XmlElement element in percentileNodes)
                {
                    percentiles.Add(Int32.Parse(element.InnerText));
                }
                percentileAnalysisSettings.AnalyseFullMeasurement = percentileAnalysisFromFullMeasurement;
                percentileAnalysisSettings.Percentiles = percentiles;
            }
            else
            {
                XmlElement xmlElement = XmlHelper.SelectSingleNode(parent, "PercentileAnalysisSettings");
                percentileAnalysisSettings.LoadFromXML(xmlElement);
            }

            Guid guid;
            // Overlays come in two layouts. ListOverlayIds holds integers that Overlay.IntToGuid
            // turns into GUIDs, while ListOverlayGuids, the form GetSettingsAsXml writes, holds
            // GUID strings. Either way the list is cleared first, so the loaded entries replace
            // the current ones. A malformed number or GUID string throws FormatException.
            if (XmlHelper.SelectSingleNode(parent, "ListOverlayIds") != null)
            {
                XmlNodeList elementList = XmlHelper.SelectNodes(parent, "ListOverlayIds/*");
                if (elementList != null)
                {
                    listOverlays.Clear();
                    foreach (XmlElement elementOverlay in elementList)
                    {
                        guid = Overlay.IntToGuid(Int32.Parse(elementOverlay.InnerText));
                        listOverlays.Add(guid);
                    }
                }
            }
            else
            {
                XmlNodeList overlayGuidNodes = XmlHelper.SelectNodes(parent, "ListOverlayGuids/*");
                if (overlayGuidNodes != null)
                {
                    listOverlays.Clear();
                    foreach (XmlElement element in overlayGuidNodes)
                    {
                        guid = new Guid(element.InnerText);
                        listOverlays.Add(guid);
                    }
                }
            }

            {
                // Only on import, each Overlay element under ListOverlayData is rebuilt with
                // LoadFromXML. The whole set is then passed to the overlay manager's Import, and
                // the general settings are saved right after.
                if (isImport)
                {
                    XmlElement xmlElement = XmlHelper.SelectSingleNode(parent, "ListOverlayData");
                    if (xmlElement != null)
                    {
                        List<Overlay> overlays = new List<Overlay>(); 
                        XmlNodeList xmlNodes = XmlHelper.SelectNodes(xmlElement, "Overlay");
                        foreach (XmlElement element in xmlNodes)
                        {
                            Overlay overlay = new Overlay();
                            overlay.LoadFromXML(element);
                            overlays.Add(overlay);
                        }

                        generalSettings.OverlayManager.Import(overlays);
                        generalSettings.SaveSettings();

                    }
                }
            }
        }

        /// <summary>
        /// Writes TestName if asked, then Settings/TypeSettings and an element named after TestType
        /// that holds every value as text, with booleans lowercased. Returns parent rather than any
        /// element it created. When isExport is true, it also adds the overlay definitions that
        /// LoadSettings reads when isImport is true.
        /// </summary>
        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool isExport)
		{
			if(includeNameTag)
				XmlHelper.AddElement(parent, "TestName", TestName);

			XmlElement xmlElementMain = XmlHelper.AddElement(parent, "Settings");

			XmlElement xmlElementTypeSettings = XmlHelper.AddElement(xmlElementMain, "TypeSettings");

            // This element is named after TestType, and LoadSettings must be handed it for its
            // relative paths, including ../../../ns:TestName, to resolve.
            XmlElement xmlElementSpeechBanana = XmlHelper.AddElement(xmlElementTypeSettings, TestType.ToString());
         
            XmlHelper.AddElement(xmlElementSpeechBanana, "ColorRight", ColorRight.ToString());
			XmlHelper.AddElement(xmlElementSpeechBanana, "ColorLeft", ColorLeft.ToString());
			XmlHelper.AddElement(xmlElementSpeechBanana, "Continuos", Continuous.ToString().ToLower());
			XmlHelper.AddElement(xmlElementSpeechBanana, "Preconditioning", Preconditioning.ToString());
			XmlHelper.AddElement(xmlElementSpeechBanana, "StimulusType", StimulusType.ToString());
            XmlHelper.AddElement(xmlElementSpeechBanana, "SweepDelay", SweepDelay.ToString());
			XmlHelper.AddElement(xmlElementSpeechBanana, "SmoothingIndex", SmoothingIndex.ToString());

			XmlHelper.AddElement(xmlElementSpeechBanana, "MinimumChartIntensity", MinimumChartIntensity.ToString());
			XmlHelper.AddElement(xmlElementSpeechBanana, "MaximumChartIntensity", MaximumChartIntensity.ToString());
            XmlHelper.AddElement(xmlElementSpeechBanana, "MinimumResponseChartIntensity", MinimumResponseChartIntensity.ToString());
            XmlHelper.AddElement(xmlElementSpeechBanana, "MaximumResponseChartIntensity", MaximumResponseChartIntensity.ToString());
            XmlHelper.AddElement(xmlElementSpeechBanana, "MinimumGainChartIntensity", MinimumGainChartIntensity.ToString());
            XmlHelper.AddElement(xmlElementSpeechBanana, "MaximumGainChartIntensity", MaximumGainChartIntensity.ToString());
            XmlHelper.AddElement(xmlElementSpeechBanana, "MinimumChartFrequency", MinimumChartFrequency.ToString());
            XmlHelper.AddElement(xmlElementSpeechBanana, "MaximumChartFrequency", MaximumChartFrequency.ToString());
            XmlHelper.AddElement(xmlElementSpeechBanana, "ViewAsGain", viewAsGain.ToString().ToLower());

			XmlHelper.AddElement(xmlElementSpeechBanana, "InputLevel", InputLevel.ToString());
			XmlHelper.AddElement(xmlElementSpeechBanana, "ShowInstructions", ShowInstructions.ToString().ToLower());
            XmlHelper.AddElement(xmlElementSpeechBanana, "RecordingMethod", RecordingMethod.ToString());
            
			XmlHelper.AddElement(xmlElementSpeechBanana, "StartFrequency", StartFreq.ToString());
			XmlHelper.AddElement(xmlElementSpeechBanana, "StopFrequency", StopFreq.ToString());
            XmlHelper.AddElement(xmlElementSpeechBanana, "StimulusSoundFileName", SoundFileName);

			XmlHelper.AddElement(xmlElementSpeechBanana, "MeasurementTime", MeasurementTime.ToString());

            XmlHelper.AddElement(xmlElementSpeechBanana, "ShowTarget", showTarget.ToString().ToLower());
            XmlHelper.AddElement(xmlElementSpeechBanana, "ShowMPO", showMPO.ToString().ToLower());
            XmlHelper.AddElement(xmlElementSpeechBanana, "ShowSII", showSII.ToString().ToLower());
            XmlHelper.AddElement(xmlElementSpeechBanana, "ShowSpeechBanana", showSpeechBanana.ToString().ToLower());
            XmlHelper.AddElement(xmlElementSpeechBanana, "ShowAidedSpeechBanana", showAidedSpeechBanana.ToString().ToLower());
            XmlHelper.AddElement(xmlElementSpeechBanana, "ShowPhonemes", ShowPhonemes.ToString().ToLower());
            XmlHelper.AddElement(xmlElementSpeechBanana, "ShowExamples", ShowExamples.ToString().ToLower());
            XmlHelper.AddElement(xmlElementSpeechBanana, "FMMode", FMMode.ToString());

            XmlElement xmlElement = XmlHelper.AddElement(xmlElementSpeechBanana, "PercentileAnalysisSettings");
            percentileAnalysisSettings.GetAsXML(xmlElement);

            // Only GUIDs are written here, one Guid element each, matching the ListOverlayGuids
            // form that LoadSettings reads.
            XmlElement xmlElementOverlayIds = XmlHelper.AddElement(xmlElementSpeechBanana, "ListOverlayGuids");
            foreach (Guid guid in ListOverlays)
            {
                XmlHelper.AddElement(xmlElementOverlayIds, "Guid", guid.ToString());
            }
            
            //if we are export areas
            {
                // Only overlays with FactoryDefined false are written, so an export carries
                // user-made overlays alone; factory-defined ones appear only by GUID in the list
                // above.
                if (isExport)
                {
                    XmlElement xmlElementOverlayData = XmlHelper.AddElement(xmlElementSpeechBanana, "ListOverlayData");
                    List<Overlay> overlays = generalSettings.OverlayManager.GetOverlays(listOverlays);
                    foreach (Overlay overlay in overlays)
                    {
                        if (!overlay.FactoryDefined)
                            overlay.GetAsXML(xmlElementOverlayData);
                    }
                }
            }
			return parent;
		}

	    /// <summary>
	    /// The base clone shares the percentile settings reference, so it is replaced with a
	    /// separate copy and the clone subscribes its own handler. Otherwise edits on the clone
	    /// would set TemporaryMode on the original. The ListOverlays list is copied as well.
	    /// </summary>
	    public override object Clone()
	    {
            var setupClone = (TestSetupSpeechMap) base.Clone();
            setupClone.percentileAnalysisSettings = (PercentileAnalysisSettings)PercentileAnalysisSettings.Clone();
            setupClone.percentileAnalysisSettings.PropertyChanged += setupClone.PercentileAnalysisSettingsPropertyChanged;
            setupClone.listOverlays = new List<Guid>(listOverlays);
            return setupClone;
	    }

	    #endregion

        #region Private methods

        /// <summary>
        /// Any property change reported by the percentile settings marks this setup as
        /// TemporaryMode. The handler only ever sets it to true, never back to false.
        /// </summary>
        private void PercentileAnalysisSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.TemporaryMode = true;
        }

        #endregion
    }
}
