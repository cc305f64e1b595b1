using System;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// The client's age on a day, in years, months and days, and the age group it falls in. The
    /// group can be changed by hand (UpdateAgeCategory).
    /// </summary>
    public class Age
    {
        /// <summary>
        /// Age of a client born on dateOfBirth, on the day date.
        /// </summary>
        public Age(DateTime dateOfBirth, DateTime date)
        {
            DateOfBirth = dateOfBirth;
            DateTime from = dateOfBirth.Date;
            DateTime to = date.Date;
            if (to < from)
                to = from;

            int months = (to.Year - from.Year) * 12 + to.Month - from.Month;
            if (to.Day < from.Day)
                months--;
            Year = months / 12;
            Month = months % 12;
            Day = (to - from.AddMonths(months)).Days;

            AgeCategory = CategoryOf(months);
        }

        /// <summary>
        /// Age of a client whose date of birth is not known; the age group is AllAges.
        /// </summary>
        public Age(DateTime date)
        {
            DateOfBirth = date;
            AgeCategory = AgeCategory.AllAges;
        }

        public DateTime DateOfBirth { get; private set; }
        public int Year { get; private set; }
        public int Month { get; private set; }
        public int Day { get; private set; }
        public AgeCategory AgeCategory { get; private set; }

        public void UpdateAgeCategory(AgeCategory ageCategory)
        {
            AgeCategory = ageCategory;
        }

        private static AgeCategory CategoryOf(int months)
        {
            if (months < 3)
                return AgeCategory.Neonate0m3m;
            if (months < 7)
                return AgeCategory.Young3m6m;
            if (months < 24)
                return AgeCategory.Infant7m24m;
            if (months < 6 * 12)
                return AgeCategory.Child1;
            if (months < 13 * 12)
                return AgeCategory.Child2;
            if (months < 19 * 12)
                return AgeCategory.Youth;
            return AgeCategory.Adult;
        }
    }
}
