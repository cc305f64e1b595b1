using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ZenveNo.License;
using Enumerators = ZenveNo.License.Enumerators;
using ZenveNo.StandardCommunication;
using ZenveNo.StandardCommunication.Tools;

namespace ZALNERO.Titan.Common.TitanHardware
{
	internal class License : ILicense
	{
		IStandardCommunication comm;
		public IStandardCommunication Communication
		{
			set { comm = value; }
		}

		Enumerators.Types lastModule = Enumerators.Types.All;
		/// <summary>
		/// Feature codes 0x9000 to 0x9FFF use IsLicensed2 with feature and module in swapped order
		/// and leave lastModule unchanged; all other codes use IsLicensed and record the module.
		/// </summary>
		public bool IsLicensed(Enumerators.Types module, Enumerators.Types features)
		{
			// This will make the simulation mode work. If it is the simulation we
			// always return a valid result. This will enable the user to test
			// features that would else not be available.
			if (comm is SimulatedCommunication)
				return true;

			// Special feature, in the range 0x9000 - 0x9FFF.
			if ((int)features >= 0x9000 &&
				(int)features <= 0x9FFF)
			{
				Parameters pars1 = new Parameters();
				pars1.Write((ushort)features);
				pars1.Write((ushort)module);
				this.comm.SendCommand((ushort)Command.IsFunctionLicensed, ref pars1);
				{
					// The device answers 1 for licensed; any other value counts as not licensed.
					return pars1.ReadInt16() == 1;
				}
			}

			// Normal package.

			// Used by the LicenseKey to identify which module the key applies to.
			lastModule = module;

			Parameters pars = new Parameters();
			pars.Write((ushort)module);
			pars.Write((ushort)features);
			this.comm.SendCommand((ushort)Command.IsLicensed, ref pars);

			return pars.ReadInt16() == 1;
		}

		public bool SetLicenseKey(string licenseKey)
		{
			// This will make the simulation mode work. If it is the simulation we
			// always return a valid result. This will enable the user to test
			// features that would else not be available.
			if (comm is SimulatedCommunication)
				return true;

			// The key goes out as a fixed 32-byte ASCII block: a shorter key is zero-padded by
			// SetLength, a longer one is cut to 32 bytes.
			var parStream = new MemoryStream(32);
			var enc = Encoding.ASCII.GetBytes(licenseKey);
			parStream.Write(enc, 0, enc.Length);
			parStream.SetLength(32);
			// Rewind so SendCommand reads the key from the start.
			parStream.Position = 0;

			var pars = new Parameters();
			pars.Write((ushort)lastModule);
			comm.SendCommand((ushort)Command.SetLicenseKey, ref pars, parStream, 32);

			return pars.ReadInt16() == 1;
		}

		public string GetLicenseKey()
		{
			// This will make the simulation mode work. If it is the simulation we
			// always return a valid result. This will enable the user to test
			// features that would else not be available.
			if (comm is SimulatedCommunication)
				return "";

			MemoryStream responseStream = new MemoryStream(32);
			Parameters pars = new Parameters();
			pars.Write((ushort)lastModule);
			comm.SendCommand((ushort)Command.GetLicenseKey, ref pars, responseStream);
			// GetBuffer returns the whole backing array, so any zero padding up to its length
			// stays in the returned string.
			return Encoding.ASCII.GetString(responseStream.GetBuffer());
		}

		public bool IsLicensedGeneral(Enumerators.GeneralTypes module, Enumerators.GeneralTypes features)
		{
			return IsLicensed(ConvertLicense(module), ConvertLicense(features));
		}

		/// <summary>
		/// Matches names case-insensitively after removing "Titan", so both "X" and "TitanX" match
		/// GeneralTypes.X; the first match in declaration order wins, and no match gives 0.
		/// </summary>
		private static Enumerators.Types ConvertLicense(Enumerators.GeneralTypes generalType)
		{
			// Get the license names.
			IList<string> names = Enum.GetNames(typeof(Enumerators.Types));

			// Find the license that has the same name.
			// There is determined that a license can be named # or TitanType.
			foreach (string name in names)
			{
				if (name.Replace("Titan", "").ToLower(CultureInfo.InvariantCulture) ==
					generalType.ToString().ToLower(CultureInfo.InvariantCulture))
				{
					return (Enumerators.Types)Enum.Parse(typeof(Enumerators.Types), name);
				}
			}

			return 0;
		}
	}
}
