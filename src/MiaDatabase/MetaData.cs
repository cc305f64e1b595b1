using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

namespace MiaDatabase
{
	[Serializable]
	[XmlRoot("MetaData")]
	public class MetaData
	{
		[XmlElement("Tracking")]
		public Tracking Tracking { get; set; }

		public MetaData()
		{
			this.Tracking = new Tracking();
		}
	}

	public class Tracking
	{
		[XmlArray("Results"), XmlArrayItem("Result")]
		public List<Result> Results { get; set; }

		public Tracking()
		{
			this.Results = new List<Result>();
		}
	}

	/// <summary>
	/// Serialized through XmlSerializer inside MetaData/Tracking/Results.
	/// </summary>
	[Serializable]
	public class Result
	{
		public enum ScreeningType
		{
			Undefined,
			DPOAE,
			TEOAE,
			OAE,
			ABR,
			IMP,
		}

		#region Quality Index part

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public int TestNumber { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public ScreeningType ScreeningMethod { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public EarSideType EarSide { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public PassReferType ScreeningResult { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public DateTime Time { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public string DeviceName { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public string DeviceNumber { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public string SoftwareVersion { get; set; }

		/// <summary>
		/// grade is on a scale between 0 - 100, 100 is excellent, 0 is worthless.
		/// This data is to be stored in the database.
		/// </summary>
		public int Quality { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public PassReferType LowFreqResult { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public PassReferType HighFreqResult { get; set; }

		/// <summary>
		/// Property for XML serialization.
		/// </summary>
		[XmlElement("Duration")]
		public string DurationString
		{
			// TimeSpan is not serialized by XmlSerializer, so Duration is written as an
			// xs:duration string. For example, 90 seconds becomes "PT1M30S".
			get { return XmlConvert.ToString(this.Duration); }
			set { Duration = XmlConvert.ToTimeSpan(value); }
		}

		[XmlIgnore]
		public TimeSpan Duration { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public ImpedanceType Impedance { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public ReferReasonsType ReferReason { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public ReferStages ReferStage { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public string Screener { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public string Facility { get; set; }

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public string Stage { get; set; }

		#endregion Quality Index part

		#region Tracking part.

		public struct TrackingType
		{
			public bool Track;
			public DateTime TrackedDate;
		}

		/// <summary>
		/// This data is to be stored in the database.
		/// </summary>
		public TrackingType Tracking { get; set; }

		#endregion Tracking part.

		public Result()
		{
			this.TestNumber = 0;
			this.ScreeningMethod = ScreeningType.Undefined;
			this.EarSide = EarSideType.Undefined;
		
			this.ScreeningResult = PassReferType.Undefined;

			this.Time = DateTime.MinValue;

			this.DeviceName = string.Empty;
			this.DeviceNumber = string.Empty;
			this.SoftwareVersion = string.Empty;

			this.Quality = 0;

			this.LowFreqResult = PassReferType.Undefined;
			this.HighFreqResult = PassReferType.Undefined;
			this.Duration = TimeSpan.FromSeconds(0);
			
			this.ReferReason = ReferReasonsType.Undefined;

			// New results are tracked by default, with no tracked date yet.
			this.Tracking = new TrackingType() { Track = true};
		}

		public enum EarSideType
		{
			Undefined,
			Right,
			Left,
			Both,
		}

		public struct ImpedanceType
		{
			public Double Active;
			public Double Reference;
			public Double Ground;
		}

		/// <summary>
		/// The numbering scheme of this enum is important. It is used to save and read data from the database.
		/// </summary>
		public enum PassReferType
		{
			Undefined,
			Pass,
			Refer,
			CouldNotTest,
			Invalid,
			Abort,
		}

		public enum ReferReasonsType
		{
			Undefined,
			NotRequired,
			Missed,
			Refused,
			Transferred,
			Deceased,
			Scheduled,
			BrokenAppointment,
			LocateLost,
			FollowupDiscontinued,
			NoScreenerDiagnostic,
			TechnicalProblems,
			OtherReasons,
		}

		public enum ReferStages
		{
			Undefined,
			Before,
			During,
			After
		}
	}
}
