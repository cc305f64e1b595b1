using System;
using System.Collections.Generic;



namespace ZALNERO.REM.SettingsData 
{
    /// <summary>
    /// Delegate for updating the displayed tests throughout REMFitting.
    /// </summary>
    /// <param name="tests">the tests to display</param>
    public delegate void AvailableTestsChangedDelegate(List<TestSetup> tests);
    
}
