/*
 * Serves the print wizard as a list of impedance print elements. Printables names the element
 * types that are offered, and Create builds one of them by its type. The host sets Database,
 * CurrentSessions and SortedSessions through the properties. Of these, Create reads only
 * SortedSessions, and only when it builds an element with sessions. Create compares the requested
 * type against a fixed chain of types, so a new element type must be added to both branches of
 * Create and, to be offered, to Printables.
 */
using System;

using ZenveNo.PrintWizard;
using ZenveNo.DatabaseInterface;
using ZenveNo.XmlTools;

using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// Supplies the test print elements to the print wizard and builds them, with or without the
    /// sorted sessions.
    /// </summary>
    public class PrintElements : IPrintableList
    {
        #region Variables

        IDatabase database;
        ISession[] currentSessions;
        /// <summary>
        /// The array handed to every element that Create builds with sessions; it stays null until
        /// SortedSessions is set.
        /// </summary>
        ISession[] sortedSessions;

        #endregion

        #region IPrintable Members

        /// <summary>
        /// Reports the IMP category for the whole list, whatever element type is asked for.
        /// </summary>
        Category IPrintableList.Category
        {
            get { return Category.IMP; }
        }

        /// <summary>
        /// With doNotInitializeUnnessarely true the elements are built without sessions, so no test
        /// data is loaded; otherwise each receives sortedSessions.
        /// </summary>
        IPrintable IPrintableList.Create(Type type, bool doNotInitializeUnnessarely)
        {
            // The flag only chooses between the parameterless constructors and those taking the
            // sorted sessions; both branches test the same chain of types.
            if (doNotInitializeUnnessarely)
            {
                // Each type here must also be matched in the session branch below; a type missing
                // from either branch makes Create return null.
                if (type == typeof(PrintUITymp)) return new PrintUITymp();
                else if (type == typeof(PrintUIReflex)) return new PrintUIReflex();
                else if (type == typeof(PrintUIDecay)) return new PrintUIDecay();
                else if (type == typeof(PrintUILatency)) return new PrintUILatency();

                else if (type == typeof(PrintUIETFNonPerforated)) return new PrintUIETFNonPerforated();
                else if (type == typeof(PrintUIETFPerforated)) return new PrintUIETFPerforated();
                else if (type == typeof(PrintUIETFTube)) return new PrintUIETFTube();

                else if (type == typeof(PrintUISweptProbetone)) return new PrintUISweptProbetone();

                else if (type == typeof(PrintUIReport)) return new PrintUIReport();


                else if (type == typeof(PrintUIWideBandAbsorbance)) return new PrintUIWideBandAbsorbance();
                else if (type == typeof(PrintUIWideBandAbsorbanceExamples)) return new PrintUIWideBandAbsorbanceExamples();
                else if (type == typeof(PrintUIWideBandTymp3D)) return new PrintUIWideBandTymp3D();
                else if (type == typeof(PrintUIWideBandTympTripleTymp)) return new PrintUIWideBandTympTripleTymp();
                else if (type == typeof(PrintUIWideBandTympDualAbsorbance)) return new PrintUIWideBandTympDualAbsorbance();
            }
            else
            {
                // sortedSessions must be set before this branch runs; a null array reaches the
                // element constructor as is.
                if (type == typeof(PrintUITymp)) return new PrintUITymp(sortedSessions);
                else if (type == typeof(PrintUIReflex)) return new PrintUIReflex(sortedSessions);
                else if (type == typeof(PrintUIDecay)) return new PrintUIDecay(sortedSessions);
                else if (type == typeof(PrintUILatency)) return new PrintUILatency(sortedSessions);

                else if (type == typeof(PrintUIETFNonPerforated)) return new PrintUIETFNonPerforated(sortedSessions);
                else if (type == typeof(PrintUIETFPerforated)) return new PrintUIETFPerforated(sortedSessions);
                else if (type == typeof(PrintUIETFTube)) return new PrintUIETFTube(sortedSessions);

                else if (type == typeof(PrintUISweptProbetone)) return new PrintUISweptProbetone(sortedSessions);

                else if (type == typeof(PrintUIReport)) return new PrintUIReport(sortedSessions);

                else if (type == typeof(PrintUIWideBandAbsorbance)) return new PrintUIWideBandAbsorbance(sortedSessions);
                else if (type == typeof(PrintUIWideBandAbsorbanceExamples)) return new PrintUIWideBandAbsorbanceExamples(sortedSessions);
                else if (type == typeof(PrintUIWideBandTymp3D)) return new PrintUIWideBandTymp3D(sortedSessions);
                else if (type == typeof(PrintUIWideBandTympTripleTymp)) return new PrintUIWideBandTympTripleTymp(sortedSessions);
                else if (type == typeof(PrintUIWideBandTympDualAbsorbance)) return new PrintUIWideBandTympDualAbsorbance(sortedSessions);
            }
            // Any type not listed above gives null.
            return null;
        }

        /// <summary>
        /// Stored for the host and returned unchanged; Create passes SortedSessions to the
        /// elements, not this array.
        /// </summary>
        public ISession[] CurrentSessions
        {
            get
            {
                return currentSessions;
            }
            set
            {
                this.currentSessions = value;
            }
        }

        /// <summary>
        /// The setter replaces only the field's reference, so elements created earlier keep the
        /// array they were given, and only later calls to Create see the new one.
        /// </summary>
        public ISession[] SortedSessions
        {
            get
            {
                return sortedSessions;
            }
            set
            {
                this.sortedSessions = value;
            }
        }

        /// <summary>
        /// Stored for the host and returned unchanged; Create does not pass it to the elements.
        /// </summary>
        public IDatabase Database
        {
            get
            {
                return this.database;
            }
            set
            {
                this.database = value;
            }
        }

        #endregion

        /// <summary>
        /// Builds a new array on each read, so a caller changing the returned array leaves later
        /// reads unaffected. Each of the thirteen types listed is matched in both branches of
        /// Create, so Create returns an element, never null, for every type offered here.
        /// </summary>
        Type[] IPrintableList.Printables
        {
            get
            {
                // PrintUISweptProbetone can be created above but is not offered in this list.
                return new Type[]
				{
					typeof(PrintUITymp),
					typeof(PrintUIReflex),
                    typeof(PrintUIDecay),
                    typeof(PrintUILatency),

                    typeof(PrintUIETFNonPerforated),
                    typeof(PrintUIETFPerforated),
                    typeof(PrintUIETFTube),

					typeof(PrintUIReport),

                    typeof(PrintUIWideBandAbsorbance),
                    typeof(PrintUIWideBandAbsorbanceExamples),
                    typeof(PrintUIWideBandTymp3D),
                    typeof(PrintUIWideBandTympTripleTymp),
                    typeof(PrintUIWideBandTympDualAbsorbance)
				};
            }
        }

    }
}
