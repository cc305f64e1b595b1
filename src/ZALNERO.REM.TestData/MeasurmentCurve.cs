/*
 * Holds a response list and a gain list of XYPoints for one curve. Points can be added to the
 * response list on its own.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

using ZALNERO.REM.SettingsData;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.REM.TestData
{
    //Simple structure to store ISO-Curves Data
    public class MeasurmentCurve : ICloneable
    {
        private IList<XYPoint> listResponseData = new List<XYPoint>();
        private IList<XYPoint> listGainData = new List<XYPoint>();

        #region -- Properties --

        public IList<XYPoint> ResponseData
        {
            get { return this.listResponseData; }
            set { this.listResponseData = value; }
        }

        public IList<XYPoint> GainData
        {
            get { return this.listGainData; }
            set { this.listGainData = value; }
        }

        #endregion

        public void AddXYPointResponse(XYPoint point)
        {
            this.listResponseData.Add(point);
        }

        public void Load(XmlElement node)
        {
        }

     

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone copies only the references, so the clone and the original share the same
        /// response and gain lists.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
