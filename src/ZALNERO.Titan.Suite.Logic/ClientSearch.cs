/*
 * Finds database clients that correspond to a device patient, or that contain a search text in one
 * chosen field. LoadList must run first: it caches all clients and sets which Match flags can be
 * searched. SearchUntilResult computes one Match bit set per client, recording the fields that
 * agree with the device patient. It then tries the caller's patterns in order and returns the
 * first non-empty result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware.DeviceSync;

namespace ZALNERO.Titan.Suite.Logic
{
    public class ClientSearch
    {
        /// <summary>
        /// A device patient whose UniqueId equals this value gets Match.None against every client
        /// in FindMatches.
        /// </summary>
        public static readonly Guid NullGuid = new Guid();
        public static readonly Guid ChangedGuid = new Guid("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF");

        private IClient[] allClients;
        /// <summary>
        /// Bit set of searchable fields, filled by LoadList; SupportsSearch and FindMatches read
        /// it.
        /// </summary>
        private Match supportedMatch;

        public ClientSearch()
        {
        }

        /// <summary>
        /// True only if every bit of field is supported, so Match.None always passes and
        /// UniqueId|Id passes only when Id was enabled.
        /// </summary>
        public bool SupportsSearch(Match field)
        {
            return (supportedMatch & field) == field;
        }

        public IClient[] AllPatients { get { return allClients; } }

        /// <summary>
        /// Case-insensitive substring search in one field, so "mit" finds a last name of "Smith". A
        /// field that combines several flags makes GetField throw.
        /// </summary>
        public IClient[] Search(string value, Match field)
        {
            value = value.ToLower();
            var matches = new List<IClient>();

            foreach (var client in allClients)
            {
                if (GetField(client, field).Contains(value))
                    matches.Add(client);
            }

            return matches.ToArray();
        }

        /// <summary>
        /// Example: with order [UniqueId, FirstName|LastName, None], when no client shares the
        /// unique id but two share both names, those two are returned. A None pattern returns every
        /// client, and an empty array comes back only when no pattern matched.
        /// </summary>
        public IClient[] SearchUntilResult(IPatient hwPatient, IEnumerable<Match> matchOrder)
        {
            var matches = new Match[allClients.Length];

            int index = 0;
            foreach (var client in allClients)
            {
                matches[index] = FindMatches(client, hwPatient);
                ++index;
            }

            foreach (var field in matchOrder)
            {
                var patients = Search(field, matches);
                if (patients.Length > 0)
                    return patients;
            }

            return new IClient[0];
        }

        public bool ListLoaded { get { return allClients != null; } }

        public void LoadList(IDatabase database)
        {
            var list = new List<IClient>(database.Clients);

            allClients = list.ToArray();

            supportedMatch = Match.UniqueId | Match.FirstName | Match.LastName | Match.Address | Match.Zip |
                             Match.Birthdate | Match.Telephone;
            // Only the first client is checked for an "Id" property, and an empty list never
            // enables Id.
            if (allClients.Length > 0 && allClients[0].PropertyExists("Id"))
                supportedMatch |= Match.Id;
        }

        /// <summary>
        /// A client is kept when its bit set contains all bits of the pattern, so extra matching
        /// fields do not exclude it.
        /// </summary>
        IClient[] Search(Match matchPattern, Match[] matchResult)
        {
            if (matchPattern == Match.None)
                return allClients;

            var matches = new List<IClient>();

            int index = 0;
            foreach (var client in allClients)
            {
                if ((matchResult[index] & matchPattern) == matchPattern)
                    matches.Add(client);
                ++index;
            }

            return matches.ToArray();
        }

        Match FindMatches(IClient dbPatient, IPatient hwPatient)
        {
            // Ignore empty patients.
            if (hwPatient.UniqueId == NullGuid)
                return Match.None;

            Match match = Match.None;

            if (dbPatient.UniqueId == hwPatient.UniqueId)
                match |= Match.UniqueId;
            if (Matches(dbPatient.FirstName, hwPatient.FirstName))
                match |= Match.FirstName;
            if (Matches(dbPatient.LastName, hwPatient.LastName))
                match |= Match.LastName;
            if (Matches(dbPatient.Address1, hwPatient.Address))
                match |= Match.Address;
            if (Matches(dbPatient.ZipCode, hwPatient.Zip))
                match |= Match.Zip;
            // Device birthdates with a year of 1000 or less, such as DateTime.MinValue, are never
            // compared.
            if (hwPatient.BirthDate.Year > 1000)
            {
                if (dbPatient.BirthDate == hwPatient.BirthDate)
                    match |= Match.Birthdate;
            }
            if (Matches(dbPatient.Telephone1, hwPatient.Telephone))
                match |= Match.Telephone;
            // Uses exact comparison through IdMatches rather than the substring test the other
            // text fields use.
            if ((supportedMatch & Match.Id) != Match.None && IdMatches(dbPatient["Id"].ToString(), hwPatient.Id))
                match |= Match.Id;

            return match;
        }

        /// <summary>
        /// Values are lowercased so they can be compared with the lowercased search text in Search.
        /// </summary>
        public string GetField(IClient dbPatient, Match field)
        {
            switch (field)
            {
                case Match.UniqueId:
                    return dbPatient.UniqueId.ToString().ToLower();
                case Match.FirstName:
                    return dbPatient.FirstName.ToLower();
                case Match.LastName:
                    return dbPatient.LastName.ToLower();
                case Match.Address:
                    return dbPatient.Address1.ToLower();
                case Match.Zip:
                    return dbPatient.ZipCode.ToLower();
                case Match.Birthdate:
                    // Formatted with the current culture, so the search text has to follow that
                    // culture's date format.
                    return dbPatient.BirthDate.ToString(CultureInfo.CurrentCulture).ToLower();
                case Match.Telephone:
                    return dbPatient.Telephone1.ToLower();
                case Match.Id:
                    return dbPatient["Id"].ToString().ToLower();
                default:
                    throw new ArgumentException("It is only allowed to search in one field.");
            }
        }

        /// <summary>
        /// The match is one-way: the database value must contain the device value, so database
        /// "smith " matches device "Smith" but database "Sm" does not match device "Smith". An
        /// empty value on either side is never a match.
        /// </summary>
        static bool Matches(string dbString, string hwString)
        {
            if (hwString == "")
                return false;
            if (dbString == "")
                return false;

            dbString = dbString.ToLower( CultureInfo.CurrentCulture);
            hwString = hwString.ToLower( CultureInfo.CurrentCulture);

            //perhabs there is just some padding in the string
            if (dbString.Contains(hwString))
                return true;

            return false;
        }

        /// <summary>
        /// Like Matches, but the whole value must be equal after lowercasing, so "12" does not
        /// match "123".
        /// </summary>
        bool IdMatches(string dbString, string hwString)
        {
            if (hwString == "")
                return false;
            if (dbString == "")
                return false;

            dbString = dbString.ToLower( CultureInfo.CurrentCulture);
            hwString = hwString.ToLower( CultureInfo.CurrentCulture);

            return dbString == hwString;
        }
    }
}
