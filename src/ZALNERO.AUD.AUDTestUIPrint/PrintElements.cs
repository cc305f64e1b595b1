/*
 * Serves as the AUD provider for the print wizard: it reports its category, lists the element
 * types it can build and creates any one of them on request. A full creation hands SortedSessions
 * to the session-based elements and builds the examiner text from CurrentSessions. Both should
 * therefore be assigned first; if they are not, null is passed on, or only the examiner label is
 * produced.
 */
using System;
using ZALNERO.AUD.AUDData;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard;
using ZALNERO.AUD.AUDTestUIPrint.Data;

namespace ZALNERO.AUD.AUDTestUIPrint
{
    public class PrintElements : IPrintableList
    {
        private IDatabase database;
        /// <summary>
        /// Searched only by GetExaminer, for the first AUD session; it is never passed to a
        /// printable.
        /// </summary>
        private ISession[] currentSessions = null;
        private ISession[] sortedSessions = null;

        #region IPrintableList Members


        public Category Category
        {
            get
            {
                return Category.AUD;
            }
        }

        /// <summary>
        /// Create a printable object of the specified type.
        /// </summary>
        public IPrintable Create(Type type, bool doNotInitializeUnnessarely)
        {
            // When true, every element is built with its parameterless constructor, so neither
            // session array nor GetExaminer is touched, and this path works before any sessions
            // are assigned.
            if (doNotInitializeUnnessarely)
            {
                // Matching uses exact type equality, so a subclass of a listed type is not
                // recognized and falls through to null.
                if (type == typeof(PrintUISpeech))
                    return new PrintUISpeech();
                else if (type == typeof(PrintUISymbols))
                    return new PrintUISymbols();
                else if (type == typeof(PrintUIMLD))
                    return new PrintUIMLD();
                else if (type == typeof(PrintUIAudiogram))
                    return new PrintUIAudiogram();
                else if (type == typeof(PrintUIHWAudiogram))
                    return new PrintUIHWAudiogram();
                else if (type == typeof(PrintUIAudiogramTable))
                    return new PrintUIAudiogramTable();
                else if (type == typeof(PrintUIReport))
                    return new PrintUIReport();
                else if (type == typeof(PrintUISpeechTable))
                    return new PrintUISpeechTable();
                else if (type == typeof(PrintUIWRComments))
                    return new PrintUIWRComments();
                else if (type == typeof(PrintUISISI))
                    return new PrintUISISI();
                else if (type == typeof(PrintUIQuickSin))
                    return new PrintUIQuickSin();
                else if (type == typeof(PrintUIExaminer))
                    return new PrintUIExaminer("");
            }
            else
            {
                // On the full path most elements receive sortedSessions; the symbols element
                // receives true instead, and the examiner element receives the text GetExaminer
                // builds at that moment.
                if (type == typeof(PrintUISpeech))
                    return new PrintUISpeech(sortedSessions);
                else if (type == typeof(PrintUISymbols))
                    return new PrintUISymbols(true);
                else if (type == typeof(PrintUIMLD))
                    return new PrintUIMLD(sortedSessions);
                else if (type == typeof(PrintUIAudiogram))
                    return new PrintUIAudiogram(sortedSessions);
                else if (type == typeof(PrintUIHWAudiogram))
                    return new PrintUIHWAudiogram(sortedSessions);
                else if (type == typeof(PrintUIAudiogramTable))
                    return new PrintUIAudiogramTable(sortedSessions);
                else if (type == typeof(PrintUIReport))
                    return new PrintUIReport(sortedSessions);
                else if (type == typeof(PrintUISpeechTable))
                    return new PrintUISpeechTable(sortedSessions);
                else if (type == typeof(PrintUIWRComments))
                    return new PrintUIWRComments(sortedSessions);
                else if (type == typeof(PrintUISISI))
                    return new PrintUISISI(sortedSessions);
                else if (type == typeof(PrintUIQuickSin))
                    return new PrintUIQuickSin(sortedSessions);
                else if (type == typeof(PrintUIExaminer))
                    return new PrintUIExaminer(GetExaminer());
            }

            // Reached for any unlisted type, and also for a null type, since null equals none of
            // the compared types.
            return null;
        }
        /// <summary>
        /// Get the examiner name.
        /// </summary>
        public string GetExaminer()
        {
            // Starts with the resource label plus ": ", and this prefix is returned alone when no
            // sessions are set or none belongs to the AUD module.
            string examiner = Properties.Resources.textExaminer + ": ";
            if(currentSessions != null)
            {
                Session session = null;
                // Stops at the first AUD match. For sessions [other module, AUD with tester A, AUD
                // with tester B], the result ends with A.
                for (int i = 0; i < currentSessions.Length; i++)
                {
                    ISession isession = currentSessions[i];
                    if (isession.Module == ModuleId.AUD)
                    {
                        session = new ZALNERO.AUD.AUDData.Session(isession);
                        break;
                    }
                }
                if (session == null)
                {
                    return examiner;
                }
                examiner += session.Tester;
            }
            return examiner;
        }

        /// <summary>
        /// Plain assignment; set it before a Create call without the lightweight flag, because
        /// GetExaminer reads it during that call.
        /// </summary>
        public ISession[] CurrentSessions
        {
            get
            {
                return currentSessions;
            }
            set
            {
                currentSessions = value;
            }
        }

        /// <summary>
        /// If this is not set before a full Create, the session-based elements are constructed with
        /// null.
        /// </summary>
        public ISession[] SortedSessions
        {
            get
            {
                return sortedSessions;
            }
            set
            {
                sortedSessions = value;
            }
        }

        public IDatabase Database
        {
            get
            {
                return database;
            }
            set
            {
                database = value;
            }
        }

        /// <summary>
        /// Types of printables this class has.
        /// </summary>
        public Type[] Printables
        {
            get
            {
                // Builds a new array on each call, listing the same twelve types Create
                // recognizes. A type added here without a matching branch in Create would be
                // created as null.
                return new Type[] { typeof(PrintUIAudiogram), typeof(PrintUIHWAudiogram), typeof(PrintUIAudiogramTable), typeof(PrintUISpeechTable), typeof(PrintUISpeech), typeof(PrintUIWRComments), typeof(PrintUIMLD), typeof(PrintUISISI), typeof(PrintUISymbols), typeof(PrintUIReport), typeof(PrintUIQuickSin), typeof(PrintUIExaminer) };
            }
        }

        #endregion
    }
}
