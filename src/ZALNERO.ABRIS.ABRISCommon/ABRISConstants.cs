/*
 * Shared definitions for the ABRIS module. A static holder keeps settings paths, file names,
 * display colours and signal limits, and builds localized names for transducer and stimulus enums.
 * Those names are read through the Resources accessors, so they follow the resource culture. Small
 * carrier types move data between components: ReadyData bundles one result point with an
 * ABRISTestResult, and MainPictureData holds four electrode positions and an image that
 * GraphicHelper paints. ABRISMessage wraps the message box so only one dialog from it is open at a
 * time. ModuleDataPath and the dialog title give useful text only after SuiteDataPath and
 * SuiteName are assigned.
 */
using System;
using System.Drawing;

namespace ZALNERO.ABRIS.ABRISCommon
{
	public static class ABRISConstants
	{
		public static bool ShowDisclaimer
		{
			get; set;
		}
		
		public static string SuiteDataPath
		{
			get; set;
		}
		
		/// <summary>
		/// Appends the module folder directly, so SuiteDataPath needs a trailing backslash:
		/// "D:\Suite\" gives "D:\Suite\ABRIS\". While SuiteDataPath is unset, the result is the
		/// relative "ABRIS\".
		/// </summary>
		public static string ModuleDataPath
		{
			get
			{
				return (SuiteDataPath + "ABRIS\\");
			}
		}
		
		public static string SuiteName 
		{ 
			get; set; 
		}

		/// <summary>
		/// Recomputed on every read from the machine-wide common application data folder. Fixed
		/// subfolders are appended and the result ends in a backslash, so file names can be
		/// concatenated directly.
		/// </summary>
		public static string ImagePath 
		{
			get
			{
				string pathBase = Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData ) + "\\Evrovex\\";
				
				return pathBase + "Common\\Images\\";
			}
		}

		/// <summary>
		/// The plural flag only matters for EARABR, TDH39, DD45 and EarMuffin, and TDH39 and DD45
		/// share the headset strings. CIR55 is a fixed literal. Unknown, or any value not listed,
		/// returns an empty string.
		/// </summary>
		public static string GetTransducerTypeStr( TransducerType trt, bool plural )
		{
			switch( trt )
			{
				case TransducerType.EARABR:
					if( plural )
					{
						return Properties.Resources.String_Inserts;
					}
					
					return Properties.Resources.String_Insert;
					
				case TransducerType.TDH39:
					if( plural )
					{
						return Properties.Resources.String_Headsets;
					}
					
					return Properties.Resources.String_Headset;
					
				case TransducerType.BERAPhone:
					return Properties.Resources.String_BERAPhone;
					
				case TransducerType.B71:
					return Properties.Resources.String_B71;
				
				case TransducerType.IOW:
					return Properties.Resources.String_Probe;
					
				case TransducerType.DD45:
					if( plural )
					{
						return Properties.Resources.String_Headsets;
					}
					
					return Properties.Resources.String_Headset;
					
				case TransducerType.CIR55:
					return "CIR55";
					
				case TransducerType.EarMuffin:
					if( plural )
					{
						return Properties.Resources.String_EarCups;
					}
					
					return Properties.Resources.String_EarCup;
				
				case TransducerType.Unknown:
					return "";
				
				default:
					return "";
			}
		}
		
		/// <summary>
		/// Same result as the two-argument overload with no registered mark.
		/// </summary>
		public static string GetStimuliTypeString( StimuliType type )
		{
			return GetStimuliTypeString( type, false );
		}

		/// <summary>
		/// Only the three chirp variants can get the registered-mark resource appended; a click
		/// never does. Values outside the four StimuliType members return "---", for example a cast
		/// from SignalType.CeHighChirp.
		/// </summary>
		public static string GetStimuliTypeString( StimuliType type, bool useRegistretedMark )
		{
			switch( type )
			{
				case StimuliType.CLICK:
					return Properties.Resources.String_Click;
					
				case StimuliType.CHIRP:
					if( useRegistretedMark )
					{
						return Properties.Resources.String_Chirp + Properties.Resources.String_RegistratedMark;
					}
					return Properties.Resources.String_Chirp;
					
				case StimuliType.HILOCHIRP:
					if( useRegistretedMark )
					{
						return Properties.Resources.String_HILOChirp + Properties.Resources.String_RegistratedMark;
					}
					return Properties.Resources.String_HILOChirp;
					
				case StimuliType.NBCHIRP:
					if( useRegistretedMark )
					{
						return Properties.Resources.String_NBChirp + Properties.Resources.String_RegistratedMark;
					}
					return Properties.Resources.String_NBChirp;
	
				default:
					return "---";
			}
		}

		
		/// <summary>
		/// Bare file names with no folder part.
		/// </summary>
		public static string userProtocolname = "ABRISUserSettings.xml";
		public static string factoryProtocolname = "ABRISFactorySettings.xml";
		public static string electrodesXML = "ABRISElectrodes.xml";
		public static string sessionName = "Sessions.xml";
		public static string reportTemplate = "ReportTemplate.xml";

		public static string SettingScheme = "ABRISSettings.xsd";
		public static string DataScheme = "GeneralSettings.xsd";

		public static int maxGuidanceLength = 350;

		/// <summary>
		/// FromArgb with three arguments yields fully opaque colours. ReferColor and WarningColor
		/// hold the same value.
		/// </summary>
		public static Color PassColor =  Color.FromArgb( 60,200,60 );
		public static Color ReferColor = Color.FromArgb( 255,190,0 );
		public static Color ConditionalPassColor = Color.FromArgb( 90,90,90 );		
		public static Color WarningColor = Color.FromArgb( 255, 190, 0 );
		
		/// <summary>
		/// maxDspPreValue and ABRISNULL share the value 32700, so a comparison against one also
		/// matches the other.
		/// </summary>
		public static int maxDspPreValue = 32700;
		public static int maxDspPostValue = 30000;
		public static int dataBlockSize = 6480; // bytes
		public static int noiseLimit = 15000;
		public static int sampleLength = 324; // ms
		public static int epochSize = 30000; //uv
		public static int ABRISNULL = 32700;
		public static int minRMS = 300;
		public static int maxNoiseReductionDelay = 10000;
		public static int dischargeRMSValueLimit = 500; // 10000 / 930 * 60 AD range 10.000 gives 2 nV added noise
		public static int defaultStimulusIntensity = 35;
		public static int defaultTimeLimit = 180;
		/// <summary>
		/// The trailing spaces are part of the prefix.
		/// </summary>
		public static string sessionPreName = "ABRIS440 -  ";
	}


	/// <summary>
	/// Both results stay NOT_USED unless they are assigned.
	/// </summary>
	public class ABRISTestResult
	{
		public TestResult Hi_or_both;
		public TestResult Lo;
		
		/// <summary>
		/// Copies both enum values, so later changes to data do not reach this object.
		/// </summary>
		public ABRISTestResult( ABRISTestResult data )
		{
			Hi_or_both = data.Hi_or_both;
			Lo = data.Lo;
		}
		
		public ABRISTestResult()
		{
			Hi_or_both = TestResult.NOT_USED;
			Lo = TestResult.NOT_USED;
		}
	}
	
	
	
	
	
	/// <summary>
	/// Plain assignment of this struct copies the fields but shares the results reference; the copy
	/// constructor avoids that.
	/// </summary>
	public struct ReadyData
	{
		public bool isLow;
		public double time;
		public double value;
		public int residual;
		public int globalTestTime;
		public ABRISTestResult results;
		public int side;
		
		public ReadyData( ReadyData data )
		{
			isLow = data.isLow;
			time = data.time;
			value = data.value;
			residual = data.residual;
			globalTestTime = data.globalTestTime;
			// A fresh ABRISTestResult keeps later edits to the source's results out of this copy.
			results = new ABRISTestResult( data.results );
			side = data.side;
		}
	}



	// Holds neccesssary data to be able to print a proper image on screen and paper
	public class MainPictureData : System.Collections.IComparer
	{
		private int noOfElectrodes;
		/// <summary>
		/// Fixed index order: 0 vertex, 1 ground, 2 left or mastoid, 3 right; the properties and
		/// Compare rely on it. Until SetElectrodePositions runs, every entry is (0,0) and
		/// noOfElectrodes is 0.
		/// </summary>
		private Point[] electrodePositions = new Point[4];
		private Image babyface;
		private ImageType type;
		
		public MainPictureData()
		{
		}
		
		/// <summary>
		/// Replaces all four positions in one call, keeps the image reference as given, and sets
		/// the count to 4.
		/// </summary>
		public void SetElectrodePositions( Point vertex, Point ground, Point leftOrMastoid, Point right, Image img, ImageType t )
		{
			electrodePositions[0] = vertex;
			electrodePositions[1] = ground;
			electrodePositions[2] = leftOrMastoid;
			electrodePositions[3] = right;
			noOfElectrodes = 4;
			babyface = img;
			type = t;
		}

		public int NoOfElectrodes
		{
			get{ return noOfElectrodes; }
		}

		public Point VertexPos
		{
			get{ return electrodePositions[0]; }
		}

		public Point GroundPos
		{
			get{ return electrodePositions[1]; }
		}
		public Point LeftOrMastoidPos
		{
			get{ return electrodePositions[2]; }
		}

		public Point RightPos
		{
			get{ return electrodePositions[3]; }
		}

		public Image Image
		{
			get{ return babyface; }
		}

		public ImageType ImageType
		{
			get{ return type; }
		}

		/// <summary>
		/// Returns 0 only when the positions, the image and the count all match. Otherwise it
		/// returns a code from 1 to 6 naming the first field that differs, checking the array order
		/// first, then the image, then the count; for example, the same vertex with a different
		/// ground gives 2. A failed cast, a null argument or a null babyface on x falls into the
		/// catch and gives -1.
		/// </summary>
		public int Compare(object x, object y)
		{
			MainPictureData instance = null;
			MainPictureData instance2 = null;
			
			try
			{
				instance = (MainPictureData)x;
				instance2 = (MainPictureData)y;
				if( !instance.electrodePositions[0].Equals( instance2.electrodePositions[0] ) )
				{
					return 1;
				}
				if( !instance.electrodePositions[1].Equals( instance2.electrodePositions[1] ) )
				{
					return 2;
				}
				if( !instance.electrodePositions[2].Equals( instance2.electrodePositions[2] ) )
				{
					return 3;
				}
				if( !instance.electrodePositions[3].Equals( instance2.electrodePositions[3] ) )
				{
					return 4;
				}
				
				if( !instance.babyface.Equals( instance2.babyface ) )
				{
					return 5;
				}
					
				if( !instance.NoOfElectrodes.Equals( instance2.NoOfElectrodes ) )
				{
					return 6;
				}
					
			}
			catch( Exception )
			{
				return -1;
			}
			return 0;
		}
		
	}
	
	
	public enum ProtocolType
	{
		Undefined = 0, USER, FACTORY
	}
	
	public enum ElectrodeStatus
	{
		Undefined = 0, Good, High, Bad, Dimmed, Position_only
	}
	
	
	public enum DataCompatability
	{
		NONE = 0, HITRACK
	}
	
		
	public enum ImageType
	{
		Undefined, Mastoid, Nape
	}
	
	
	public enum ABRISProbeStatus
	{
		UNKNOWN = 0, LEFT = 1, RIGHT = 2, OK = 3, LEAKING = 4, BLOCKED = 5, EAR_WAX = 6, FAIL = 10
	}
	
	
	
	
	public enum LicenseType
	{
		NONE = 0,
		CLICK,
		CHIRP,
		HILOCHIRP,
		RESIDUAL_NOISE,
		WEIGHTING,
		ITENSITY,
		TIME_LIMIT,
		PC_CONTROLLED,
		NB_CHIRP
	}
	

	public enum DischargeStatus
	{
		NONE = 0, ABOVE_LIMIT, DISCHARGING, DISCHARGED
	}
	
	
	public enum NoiseState
	{
		OK = 0,
		TOO_LOW_RMS,
		TOO_HIGHT_RMS,
		PEAK_EXCEEDED,
		WAITING_FOR_DISCHARGE,
		REGULAR_REJECTION,
		PAUSED
	}
	
	
	public enum LabelStatus
	{
		MESSAGE = 0, PASS, REFER, CONDITIONAL_PASS
	}
	
	
	public enum TestResult
	{
		NOT_USED = 0, PASS, REFER, UNFINISHED, INCOMPLETE
	}
	
	
	/// <summary>
	/// The numbers are explicit and have gaps. TransducerChoiceEnum uses different numbers for IOW
	/// and the insert, so TransducerChoice maps between the two enums with a switch rather than a
	/// cast.
	/// </summary>
	public enum TransducerType
	{
		Unknown = -1,
		TDH39 = 1,
		EARABR = 2,	// insert
		B71 = 3,
		BERAPhone = 14,
		IOW = 50,
		EarMuffin = 51,
		CIR55 = 52,
		DD45 = 100
	}
	
	
	public enum TransducerChoiceEnum
	{
		UNKNOWN = 0,
		TDH39 = 1,
		EARTONE3A = 2,
		IOW = 3,
		EARMUFFIN = 51
	}
	
	
	public class TransducerObject
	{
		public TransducerType transducer;
		public Image transducerImage;
		public bool isContra;
	}
	
	
	public enum SignalType
	{
		Undefined = 0,
		CeClick = 9,
		CeWidebandChirp = 2,
		CeHighLowChirp = 3,
		CeOctaveChirp = 4,
		CeHighChirp = 5,
		CeLowChirp = 6,
		PureToneReference = 7
	}
	
	
	/// <summary>
	/// Each member takes the number of its SignalType counterpart, so casting between the two enums
	/// keeps the meaning for these four.
	/// </summary>
	public enum StimuliType
	{
		CLICK = SignalType.CeClick,
		CHIRP = SignalType.CeWidebandChirp,
		HILOCHIRP = SignalType.CeHighLowChirp,
		NBCHIRP = SignalType.CeOctaveChirp
	}
	
	
	public enum TestType
	{
		Undefined = -1,
		ABRIS,
		Pause
	}
	
	
	public enum ABRISHardware
	{
		Undefined = 0,
		Eclipse = 1,
		Titan = 2,
		New_Eclipse = 3,
		Eris = 4,
		Simulation = 5
	}
	
	
	
	
	
	// The class could be hi-jacked by inheritance of members that are not action oriented
	public class ABRISMessage
	{
		/// <summary>
		/// Static, so one guard covers every caller and owner window.
		/// </summary>
		static private bool showing = false;
	
		/// <summary>
		/// While a box from here is open, a re-entrant call made during its modal message loop
		/// returns DialogResult.None at once instead of stacking a second box. The title is
		/// SuiteName followed by " - ABRIS".
		/// </summary>
		static public System.Windows.Forms.DialogResult Show(
			System.Windows.Forms.IWin32Window owner,
			string message,
			System.Windows.Forms.MessageBoxButtons buttons,
			System.Windows.Forms.MessageBoxIcon icon )
		{
			if( showing )
			{
				return System.Windows.Forms.DialogResult.None;
			}
			
			showing = true;
			System.Windows.Forms.DialogResult res = global::ZenveNo.UI.MessageBox.Show( owner, message, ABRISConstants.SuiteName + " - ABRIS", buttons, icon );
			showing = false;
			
			return res;
		}
	
	
		public static bool DialogVisible
		{
			get{ return showing ; }
		}
	}
}
