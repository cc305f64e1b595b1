/*
 * Keeps an in-memory patient list that is loaded from and saved through a pluggable load/save
 * strategy. Edits mark the list as changed, and removed patients are held back until Save. Save
 * writes each patient not yet on the hardware, then writes the whole list if anything changed,
 * then deletes the removed patients that were on the hardware. Every entry must be a SyncPatient,
 * because Load and Save cast to that type.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralHardware.DeviceSync;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
	class PatientList : IPatientList
	{
		#region Member Variables

		private IPatientLoadSaveStrategy patientLoadSaveStrategy;
		private bool listChanged;

		protected List<IPatient> patients = new List<IPatient>();
		protected List<IPatient> removedPatients = new List<IPatient>();

		#endregion

		#region Constructor

		public PatientList(IPatientLoadSaveStrategy patientLoadSaveStrategy)
		{
			this.patientLoadSaveStrategy = patientLoadSaveStrategy;
		}

		#endregion

		#region IPatientList Implementation

		/// <summary>
		/// Replaces the whole list, clears the changed flag and discards pending removals.
		/// </summary>
		public void Load()
		{
			patients.Clear();
			foreach (SyncPatient patient in patientLoadSaveStrategy.LoadList())
				patients.Add(patient);
			listChanged = false;
			removedPatients.Clear();
		}

		/// <summary>
		/// Builds the patient and looks for an equal entry. If one is found, the new object
		/// replaces it but keeps that entry's MetaData, so it keeps its link to data on the device.
		/// </summary>
		public IPatient NewPatient(Guid guid, string firstName, string lastName, string address, string zip, DateTime birthDate, string phone, string id)
		{
			SyncPatient newPatient = new SyncPatient(guid, firstName, lastName, address, zip, birthDate, phone, id);
			int foundIndex = patients.IndexOf(newPatient);
			if (foundIndex == -1)
				patients.Add(newPatient);
			else
			{
				newPatient.MetaData = ((SyncPatient)patients[foundIndex]).MetaData;
				patients[foundIndex] = newPatient;
			}
			listChanged = true;
			return newPatient;
		}

		/// <summary>
		/// Removal is deferred: the patient is kept in removedPatients, so Save can delete it from
		/// the hardware later.
		/// </summary>
		public void RemovePatient(IPatient patient)
		{
			removedPatients.Add(patient);
			patients.Remove(patient);
			listChanged = true;
		}

		public void Swap(int patient1Index, int patient2Index)
		{
			if (patient1Index == patient2Index)
				return;
			IPatient patient1 = patients[patient1Index];
			IPatient patient2 = patients[patient2Index];
			patients[patient1Index] = patient2;
			patients[patient2Index] = patient1;
			listChanged = true;
		}

		public IPatient this[int index]
		{
			get { return patients[index]; }
		}

		/// <summary>
		/// SavePatient may set listChanged through the ref parameter, so the list is written only
		/// if an edit or a new patient required it.
		/// </summary>
		public void Save()
		{
			List<SyncPatient> toBeSaved = new List<SyncPatient>();
			foreach (SyncPatient patient in patients)
			{
				toBeSaved.Add(patient);
				if (!patient.OnHardware)
				{
					patientLoadSaveStrategy.SavePatient(patient, ref listChanged);
					patient.OnHardware = true;
				}
			}
			if (listChanged)
				patientLoadSaveStrategy.SaveList(toBeSaved);
				
			foreach (SyncPatient patient in removedPatients)
			{
				if (patient.OnHardware)
					patientLoadSaveStrategy.RemovePatient(patient);
			}
			removedPatients.Clear();
			listChanged = false;
		}

		public bool ListChanged
		{
			get { return listChanged; }
			// Can only raise the flag. Setting false does nothing; only Load and Save clear it.
			set { if (value) listChanged = true; }
		}

		public void DeleteSessions()
		{
			throw new NotSupportedException();
		}

		public void SaveClients(IEnumerable<IPatient> clients)
		{
			throw new NotSupportedException();
		}

		public IEnumerable<IPatient> Clients
		{
			get { return patients; }
		}
		#endregion
	}
}
