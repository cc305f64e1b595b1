/*
 * Holds the device-side file numbers and session information for one patient. Two instances
 * compare equal through == and Equals when their patient and session file numbers match, whatever
 * their reserved fields or session lists hold. ToString shows the patient file number.
 */
using System.Collections.Generic;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
	class PatientMetaData
	{
		#region Memebr Variables

		private int patientFileNumber, sessionFileNumber;
		private int reserved1, reserved2;

		/// <summary>
		/// Holds one int array for each session. The list is exposed directly and callers fill it.
		/// </summary>
		List<int[]> sessionInfo = new List<int[]>();

		#endregion

		#region Constructor

		public PatientMetaData()
		{
		}

		#endregion

		#region Properties

		public int PatientFileNumber
		{
			get { return patientFileNumber; }
			set { patientFileNumber = value; }
		}

		public int SessionFileNumber
		{
			get { return sessionFileNumber; }
			set { sessionFileNumber = value; }
		}

		public int Reserved1
		{
			get { return reserved1; }
			set { reserved1 = value; }
		}

		public int Reserved2
		{
			get { return reserved2; }
			set { reserved2 = value; }
		}

		#endregion

        public override string ToString()
        {
            return patientFileNumber.ToString();
        }

		public List<int[]> SessionInfo
		{
			get { return sessionInfo; }
		}

		public override bool Equals(object obj)
		{
			PatientMetaData other = obj as PatientMetaData;
			if (other == null)
				return false;
			return (this == other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

 
		public static bool operator !=(PatientMetaData a, PatientMetaData b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Identical references, including two nulls, are equal. A single null is unequal.
		/// Otherwise only the two file numbers are compared.
		/// </summary>
		public static bool operator ==(PatientMetaData a, PatientMetaData b)
		{
			if (object.ReferenceEquals(a, b))
				return true;
			if ((object)a == null || (object)b == null)
				return false;
			if (a.patientFileNumber != b.patientFileNumber) return false;
			if (a.sessionFileNumber != b.sessionFileNumber) return false;
			return true;
		}
	}
}
