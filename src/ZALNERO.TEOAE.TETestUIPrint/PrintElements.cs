/*
 * Lists the seven TEOAE print elements offered to the print wizard and builds them on request.
 * Create matches the requested type against that list. It then either calls the parameterless
 * constructor or passes SortedSessions to the session constructor, and it returns null for a type
 * it does not know. SortedSessions, CurrentSessions and Database are plain values set from
 * outside.
 */
using ZenveNo.PrintWizard;
using System;
using ZenveNo.DatabaseInterface;

namespace ZALNERO.TEOAE.TETestUIPrint {
    /// <summary>
    /// Contains printable elements for the print wizard.
    /// </summary>
    public class PrintElements : IPrintableList {
        private ISession[] sortedSessions;
        private IDatabase database;
        private ISession[] currentSesssions;

        Category IPrintableList.Category {
            get { return Category.TEOAE; }
        }

        /// <summary>
        /// With the flag true, elements are built without session data. With it false, each element
        /// gets the sortedSessions array, so that array must be assigned first, because the
        /// probe-check element enumerates it.
        /// </summary>
        IPrintable IPrintableList.Create(Type type,bool doNotInitializeUnnessarely) {

            if (doNotInitializeUnnessarely) {
                if (type == typeof(PrintUITEResponse))
                    return new PrintUITEResponse();
                else if (type == typeof(PrintUITestSummary))
                    return new PrintUITestSummary();
                else if (type == typeof(PrintUIBandTable))
                    return new PrintUIBandTable();
                else if (type == typeof(PrintUIClick))
                    return new PrintUIClick();
                else if (type == typeof(PrintUIProbeCheck))
                    return new PrintUIProbeCheck();
                else if (type == typeof(PrintUIResponseWaveform))
                    return new PrintUIResponseWaveform();
                else if (type == typeof(PrintUIReport))
                    return new PrintUIReport();
            } else {
                if (type == typeof(PrintUITEResponse))
                    return new PrintUITEResponse(sortedSessions);
                else if (type == typeof(PrintUITestSummary))
                    return new PrintUITestSummary(sortedSessions);
                else if (type == typeof(PrintUIBandTable))
                    return new PrintUIBandTable(sortedSessions);
                else if (type == typeof(PrintUIClick))
                    return new PrintUIClick(sortedSessions);
                else if (type == typeof(PrintUIProbeCheck))
                    return new PrintUIProbeCheck(sortedSessions);
                else if (type == typeof(PrintUIResponseWaveform))
                    return new PrintUIResponseWaveform(sortedSessions);
                else if (type == typeof(PrintUIReport))
                    return new PrintUIReport(sortedSessions);
            }
            // Reached when the type is none of the seven listed.
            return null;
        }

        public ISession[] CurrentSessions {
            get { return currentSesssions; }
            set { currentSesssions = value; }
        }

        /// <summary>
        /// The sessions in chronologic order.
        /// </summary>
        public ISession[] SortedSessions {
            get { return sortedSessions; }
            set { sortedSessions = value; }
        }
        /// <summary>
        /// The database currently used
        /// </summary>
        public IDatabase Database {
            get { return database; }
            set { database = value; }
        }

        Type[] IPrintableList.Printables {
            get {

                // These are the same seven types, in the same order, as the branches in Create. A
                // type added here needs a branch in both halves of Create, or Create returns null
                // for it.
                return new Type[] { typeof(PrintUITEResponse),
                    typeof(PrintUITestSummary), 
                    typeof(PrintUIBandTable),
                    typeof(PrintUIClick),
                    typeof(PrintUIProbeCheck),
                    typeof(PrintUIResponseWaveform),
                    typeof(PrintUIReport)};
            }
        }
    }
}
