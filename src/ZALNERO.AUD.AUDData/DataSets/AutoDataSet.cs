/*
 * A ToneDataSet that adds no behaviour of its own beyond the inherited curve handling.
 */
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData.DataSets
{
    public class AutoDataSet : ToneDataSet
    {        
        public AutoDataSet()
        { }        
    }
}
