/*
 * Supplies the printing framework with ten printable element types and builds instances of them on
 * request. Printables lists the types, and Create maps each listed type to a new object, using
 * either the parameterless constructor or one that receives SortedSessions. SortedSessions must be
 * assigned before Create is called with doNotInitializeUnnessarily false, because until then the
 * field is null and that null is what the constructors receive. The class does not sort anything
 * itself, so the caller supplies the array already ordered.
 */
using System;
using ZenveNo.PrintWizard;

namespace ZALNERO.REM.REMTestUIPrint
{
    /// <summary>
    /// Class that handles various printable elements
    /// </summary>
    public class PrintElements : IPrintableList
    {
        #region IPrintableList members
        /// <summary>
        /// gets the category under which these items fall
        /// </summary>
        public Category Category
        {
            // A fixed value, so every element from this list is grouped under the same category
            // whatever sessions are loaded.
            get { return Category.REM; }
        }

        /// <summary>
        /// creates an instance of a particular type of IPrintable, passing 
        /// any required parameters
        /// </summary>
        /// <param name="type">the specific type of IPrintable we need</param>
        /// <returns>the created instance</returns>
        public IPrintable Create( Type type, bool doNotInitializeUnnessarily )
        {
            // When true, each element is built without session data. When false, every constructor
            // is given the SortedSessions array as it stands at the time of the call.
            if( doNotInitializeUnnessarily )
            {
                if( type == typeof( PrintUICommon ) )
                    return new PrintUICommon( );
                else if( type == typeof( PrintUITable ) )
                    return new PrintUITable( );
                else if( type == typeof( PrintUIDataTable ) )
                    return new PrintUIDataTable( );
                else if( type == typeof( PrintUIReport ) )
                    return new PrintUIReport( );
                else if( type == typeof( PrintUISpeech ) )
                    return new PrintUISpeech( );
                else if( type == typeof( PrintUISpeechMap ) )
                    return new PrintUISpeechMap( );
                else if( type == typeof( PrintUIResponseGainIOGraph ) )
                    return new PrintUIResponseGainIOGraph( );
                else if( type == typeof( PrintUIResponseGainIOTable ) )
                    return new PrintUIResponseGainIOTable( );
                else if( type == typeof( PrintUITargetInformation ) )
                    return new PrintUITargetInformation( );
                else if( type == typeof( PrintUISessionInformation ) )
                    return new PrintUISessionInformation( );
            }
            else
            {
                // Each call returns a fresh instance, so two calls with the same type never share
                // an object.
                if( type == typeof( PrintUICommon ) )
                    return new PrintUICommon( SortedSessions );
                else if( type == typeof( PrintUITable ) )
                    return new PrintUITable( SortedSessions );
                else if( type == typeof( PrintUIDataTable ) )
                    return new PrintUIDataTable( SortedSessions );
                else if( type == typeof( PrintUIReport ) )
                    return new PrintUIReport( SortedSessions );
                else if( type == typeof( PrintUISpeech ) )
                    return new PrintUISpeech( SortedSessions );
                else if( type == typeof( PrintUISpeechMap ) )
                    return new PrintUISpeechMap( SortedSessions );
                else if( type == typeof( PrintUIResponseGainIOGraph ) )
                    return new PrintUIResponseGainIOGraph( SortedSessions );
                else if( type == typeof( PrintUIResponseGainIOTable ) )
                    return new PrintUIResponseGainIOTable( SortedSessions );
                else if( type == typeof( PrintUITargetInformation ) )
                    return new PrintUITargetInformation( SortedSessions );
                else if( type == typeof( PrintUISessionInformation ) )
                    return new PrintUISessionInformation( SortedSessions );
            }

            // Reached for any type outside the ten tested, including a null type, so callers must
            // check the result before using it.
            return null;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// gets/sets the sessions that are currently selected in the treeview to print
        /// </summary>
        public ZenveNo.DatabaseInterface.ISession[] CurrentSessions
        {
            get { return currentSessions; }
            set { currentSessions = value; }
        }

        /// <summary>
        /// gets/sets the sessions that are currently selected in the treeview to print, sorted in 
        /// ascending order by date
        /// </summary>
        public ZenveNo.DatabaseInterface.ISession[] SortedSessions
        {
            // Create passes this array, not CurrentSessions, to the elements it builds. The date
            // ordering described above must be set up by the caller before assigning.
            get { return sortedSessions; }
            set { sortedSessions = value; }
        }

        /// <summary>
        /// gets/sets the module database
        /// </summary>
        public ZenveNo.DatabaseInterface.IDatabase Database
        {
            get { return database; }
            set { database = value; }
        }

        /// <summary>
        /// gets the types of Printables
        /// </summary>
        public Type[] Printables
        {
            // A new array is built on every read, so changing the returned array does not affect
            // later reads. Every type listed here has a matching branch in Create on both paths.
            get { return new Type[] 
                  { typeof(PrintUICommon), 
                    typeof(PrintUISpeech),
                    typeof(PrintUITable), 
                    typeof(PrintUIReport), 
                    typeof(PrintUIResponseGainIOGraph), 
                    typeof(PrintUIResponseGainIOTable), 
                    typeof(PrintUISpeechMap), 
                    typeof(PrintUIDataTable ),
                    typeof(PrintUITargetInformation ),
                    typeof(PrintUISessionInformation ) }; }
        }

        #endregion

        #region Private Members

        ZenveNo.DatabaseInterface.IDatabase database;
        /// <summary>
        /// The setters keep the array reference they are given rather than copying the array.
        /// </summary>
        ZenveNo.DatabaseInterface.ISession[] currentSessions;
        ZenveNo.DatabaseInterface.ISession[] sortedSessions;
        #endregion
    }
}
