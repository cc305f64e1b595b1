/*
 * A TestData subclass whose LoadData ignores its XML, whose SaveData returns the root unchanged,
 * and whose TestType getter throws.
 */
using System;
using System.Xml;
using ZenveNo.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData
{
    public class HLSData : TestData
    {
        #region Constructor

        public HLSData(bool ReadOnly) : base(ReadOnly)
        {
        }

        #endregion

        #region Public Properties

        public override TestType TestType
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        #endregion

        #region Public Methods

        public override void LoadData(XmlElement measuredDataElement)
        {
        }

        public override XmlElement SaveData(XmlElement root)
        {
            return root;
        }
        #endregion
    }
}
