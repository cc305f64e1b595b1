/*
 * Fills a printable summary of one ear's ABRIS test: stimulus type, intensity, residual noise,
 * transducer, test time, and electrode values before and after the test. PopulateSessions picks
 * the Session to show from the supplied sessions. Assigning Earside is the only step that calls
 * LoadData and fills the labels, so the session should be populated before Earside is set. SetShow
 * hides rows of the designer's table by setting their heights to zero. GetTestTime reads the
 * stored abrisSession field, not the session that LoadData receives.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenveNo.UI;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISTestData;
using System.Globalization;
using System.Xml;
using System.IO;
using System.Resources;

namespace ZALNERO.ABRIS.ABRISTestUIPrint.PrintControls
{
    public partial class ABRISSummaryControl : UserControl
    {
        #region Constructor & Property

        public ABRISSummaryControl()
        {
            // Gives the control a default session with default protocol settings for both ears, so
            // abrisSession is set before any data is supplied.
            abrisSession = new Session();
            ProtocolSettings ps = new ProtocolSettings();
            abrisSession.SetProtocolSettings(ps, EarSide.Both);

            InitializeComponent();
        }

        /// <summary>
        /// Every assignment reloads the labels, even when the value is unchanged.
        /// </summary>
        public EarSide Earside
        {
            get { return this.side; }
            set
            {
                this.side = value;
                this.LoadData(this.abrisSession);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Rows 1 to 6 get 25 and rows 7 and 8 get 20, matching the designer layout, before any row
        /// is zeroed. Because of this reset, a later call can show rows again that an earlier call
        /// hid. Row 0, the title, is never hidden. For example, SetShow(true, false, true, true,
        /// true, false) leaves rows 2, 6, 7 and 8 at height 0.
        /// </summary>
        public void SetShow(bool type, bool intensity, bool noise, bool transd, bool time, bool elect) 
        {
            this.layoutPanel.RowStyles[1].Height = 25;
            this.layoutPanel.RowStyles[2].Height = 25;
            this.layoutPanel.RowStyles[3].Height = 25;
            this.layoutPanel.RowStyles[4].Height = 25;
            this.layoutPanel.RowStyles[5].Height = 25;
            this.layoutPanel.RowStyles[6].Height = 25;
            this.layoutPanel.RowStyles[7].Height = 20;
            this.layoutPanel.RowStyles[8].Height = 20;

            if (!type) this.layoutPanel.RowStyles[1].Height = 0;
            if (!intensity) this.layoutPanel.RowStyles[2].Height = 0;
            if (!noise) this.layoutPanel.RowStyles[3].Height = 0;
            if (!transd) this.layoutPanel.RowStyles[4].Height = 0;
            if (!time) this.layoutPanel.RowStyles[5].Height = 0;
            // The electrode block spans three rows (header, before values, after values), so all
            // three collapse together.
            if (!elect)
            {
                this.layoutPanel.RowStyles[6].Height = 0;
                this.layoutPanel.RowStyles[7].Height = 0;
                this.layoutPanel.RowStyles[8].Height = 0;
            }
        }
        /// <summary>
        /// Each test of each ABRIS session is parsed into a new Session, and each one overwrites
        /// abrisSession, so the last ABRIS test found is the one kept. A null input, or one with no
        /// ABRIS module, leaves the current session in place. Labels are not refreshed here.
        /// </summary>
        public void PopulateSessions(IEnumerable<ISession> Isessions)
        {
            if (Isessions != null)
            {
                foreach (ISession session in Isessions)
                {
                    if (session.Module == ModuleId.ABRIS)
                    {
                        XmlDocument xmldoc = new XmlDocument();
                        foreach (ITest test in session.Tests)
                        {
                            var streamReader = new StreamReader(test.Data);
                            // The stream is rewound before ReadToEnd, so the whole XML is read
                            // even if the stream was consumed earlier.
                            test.Data.Position = 0;
                            string sessionData = streamReader.ReadToEnd();
                            xmldoc.LoadXml(sessionData);

                            Session s = new Session();
                            s.LoadFromXML(xmldoc.DocumentElement);

                            // The protocol comes from the parent session's Settings stream, not
                            // from the test's own data, and it is loaded after the test data.
                            XmlDocument protocolXmlDoc = new XmlDocument();
                            streamReader = new StreamReader(session.Settings);
                            session.Settings.Position = 0;
                            sessionData = "";
                            sessionData = streamReader.ReadToEnd();
                            protocolXmlDoc.LoadXml(sessionData);
                            // Only the "Settings" element under the document root is handed to
                            // LoadProtocol.
                            XmlElement protocolSettings = XmlHelper.SelectSingleNode(protocolXmlDoc.DocumentElement, "Settings");

                            s.LoadProtocol(protocolSettings);

                            this.abrisSession = s;
                        }
                    }
                }
            }

            if (this.abrisSession == null)
            {
                this.abrisSession = new Session();
                ProtocolSettings ps = new ProtocolSettings();
                this.abrisSession.SetProtocolSettings(ps, EarSide.Both);
            }
        }
        #endregion

        #region Private
        /// <summary>
        /// Any side other than Left gets the Right text in the title.
        /// </summary>
        private void LoadData(Session session)
        {
            this.labelTop.Text = Properties.Resources.String_ABRIS + " " + Properties.Resources.String_TestSummary + " ";

            if (this.side == EarSide.Left)
            {
                this.labelTop.Text += Properties.Resources.Str_Left;
            }
            else
            {
                this.labelTop.Text += Properties.Resources.Str_Right;
            }

            // Centers the title within panelTop using integer halves. For example, a panel 400
            // wide and a label 120 wide give X = 200 - 60 = 140.
            this.labelTop.Location = new System.Drawing.Point(this.panelTop.Width / 2 - this.labelTop.Width / 2, this.labelTop.Location.Y);

            if (session == null || !session.HasData(this.side))
            {
                this.labelEarValue.Text = "-";
                this.labelStimuliValue.Text = "-";
                this.labelResidualValue.Text = "-";
                this.labelTransducerValue.Text = "-";
                this.labelTimeValue.Text = "-";
                this.labelElecB1.Text = "-";
                this.labelElecB2.Text = "-";
                this.labelElecB3.Text = "-";
                this.labelElecA1.Text = "-";
                this.labelElecA2.Text = "-";
                this.labelElecA3.Text = "-";
            }
            else
            {
                ProtocolSettings settings = session.GetProtocolSettings();

                // This label shows the stimulus type string, not an ear.
                this.labelEarValue.Text = ABRISConstants.GetStimuliTypeString(session.GetProtocolSettings().Stimulitype, true);
                string intensity = settings.intensity1.ToString(CultureInfo.InvariantCulture);
                // Both intensities are shown only for HILOCHIRP when they differ. For example, 35
                // and 40 give "35/40".
                if (settings.Stimulitype == ZALNERO.ABRIS.ABRISCommon.StimuliType.HILOCHIRP && settings.intensity1 != settings.intensity2)
                {
                    intensity += "/" + settings.intensity2;
                }
                this.labelStimuliValue.Text = intensity + " " + Properties.Resources.Str_dBnHL;

                this.labelTransducerValue.Text = ABRISConstants.GetTransducerTypeStr(session.GetTransducer(side, true), false);

                // All four arrays are filled for the current side only, so the left and right
                // branches below read the same data. Each result must hold at least three entries.
                electrodesLeftBefore = session.GetElectrodes(side, true);
                electrodesLeftAfter = session.GetElectrodes(side, false);
                electrodesRightBefore = session.GetElectrodes(side, true);
                electrodesRightAfter = session.GetElectrodes(side, false);

                if (session.HasData(this.side))
                {
                    if (side == EarSide.Right)
                    {
                        this.labelElecB1.Text = GetElectrodeImpStr(this.electrodesRightBefore[0]);

                        this.labelElecB2.Text = GetElectrodeImpStr(this.electrodesRightBefore[1]);

                        this.labelElecB3.Text = GetElectrodeImpStr(this.electrodesRightBefore[2]);

                        this.labelElecA1.Text = GetElectrodeImpStr(this.electrodesRightAfter[0]);

                        this.labelElecA2.Text = GetElectrodeImpStr(this.electrodesRightAfter[1]);

                        this.labelElecA3.Text = GetElectrodeImpStr(this.electrodesRightAfter[2]);
                        
                    }
                    else 
                    {
                        this.labelElecB1.Text = GetElectrodeImpStr(this.electrodesLeftBefore[0]);

                        this.labelElecB2.Text = GetElectrodeImpStr(this.electrodesLeftBefore[1]);

                        this.labelElecB3.Text = GetElectrodeImpStr(this.electrodesLeftBefore[2]);

                        this.labelElecA1.Text = GetElectrodeImpStr(this.electrodesLeftAfter[0]);

                        this.labelElecA2.Text = GetElectrodeImpStr(this.electrodesLeftAfter[1]);

                        this.labelElecA3.Text = GetElectrodeImpStr(this.electrodesLeftAfter[2]);
                    }
                }

                int residual = session.GetResidualNoise(side);
                // A residual of zero or less is shown as "-".
                if (residual > 0)
                {
                    this.labelResidualValue.Text = residual + " " + Properties.Resources.Str_nV;
                }
                else
                {
                    this.labelResidualValue.Text = "-";
                }

                // The seconds value uses the default double formatting, without the invariant
                // culture used for intensity.
                this.labelTimeValue.Text = GetTestTime(side) + " " + Properties.Resources.Str_Sec;
            }
        }

        /// <summary>
        /// Zero and ABRISNULL show as "-". Any other value is scaled by 0.001 and rounded to a
        /// whole number, so 5200 becomes "5" followed by the Ohm unit text.
        /// </summary>
        private string GetElectrodeImpStr(int imp)
        {
            if (imp == 0 || imp == ABRISConstants.ABRISNULL) return "-";
            string impStr = string.Format(CultureInfo.InvariantCulture, "{0:0}", 0.001 * imp);
            impStr += " " + Properties.Resources.Str_Ohm;
            return impStr;
        }

        /// <summary>
        /// Good, Bad and High map to their resource texts, and any other status gives "-".
        /// </summary>
        private static string ImpStr(ElectrodeStatus stat)
        {
            if (stat == ElectrodeStatus.Good)
            {
                return Properties.Resources.Str_ElectrodePass;
            }
            else if (stat == ElectrodeStatus.Bad)
            {
                return Properties.Resources.Str_ElectrodeFail;
            }
            else if (stat == ElectrodeStatus.High)
            {
                return Properties.Resources.Str_ElectrodeHigh;
            }
            return "-";
        }

        /// <summary>
        /// Test time is the X value of the last point in that side's Hi data, which must not be
        /// empty. Both, or any other value, throws.
        /// </summary>
        private double GetTestTime(EarSide side)
        {
            double testTime;

            if (side == EarSide.Right)
            {
                testTime = abrisSession.DataRightHi[abrisSession.DataRightHi.Count - 1].X;
            }
            else if (side == EarSide.Left)
            {
                testTime = abrisSession.DataLeftHi[abrisSession.DataLeftHi.Count - 1].X;
            }
            else
            {
                throw new Exception("Invalid parameter : EarSide=Both");
            }

            // Values at or below 1 are shown as 0. For example, 0.8 becomes 0, while 12.5 is kept.
            if (testTime <= 1) testTime = 0;
            return testTime;
        }
        #endregion

        /// <summary>
        /// Starts as Right, so a LoadData before any Earside assignment shows the right ear.
        /// </summary>
        private EarSide side = EarSide.Right;
        private Session abrisSession = null;
        /// <summary>
        /// These start with four entries each, but LoadData replaces them with whatever
        /// GetElectrodes returns.
        /// </summary>
        private int[] electrodesLeftBefore = new int[4];
        private int[] electrodesLeftAfter = new int[4];
        private int[] electrodesRightBefore = new int[4];
        private int[] electrodesRightAfter = new int[4];
    }
}
