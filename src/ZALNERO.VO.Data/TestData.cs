/*
 * Holds the fields every test record shares: ear side, creation time, comment and a type name set
 * by subclasses. It writes and reads these as child elements of the element a subclass passes in.
 * Subclasses call SignalChanged from their setters to raise the Changed event.
 */
using System;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.VO.Data
{
    /// <summary>
    /// Common information collected for a test.
    /// </summary>
    public class TestData
    {
        private EarSide earside;
        private DateTime createdDateTime;
        protected bool readOnly;
        private string comment = string.Empty;
        /// <summary>
        /// Subclasses set this in their constructors, for example to "ImageData", and Type exposes
        /// it read-only.
        /// </summary>
        protected string type = "";

        public event ChangedDelegate Changed;

        public bool ReadOnly
        {
            get { return this.readOnly; }
        }

        public string Type
        {
            get { return this.type; }
        }

        public string Comment
        {
            get { return this.comment; }
            set { this.comment = value; }
        }

        public EarSide Earside
        {
            get { return this.earside; }
            set { this.earside = value; }
        }

        public DateTime CreatedDateTime
        {
            get { return this.createdDateTime; }
            set { this.createdDateTime = value; }
        }

        public TestData()
        {
        }

        protected void SaveData(XmlElement toneElement)
        {
            // ToBinary keeps the DateTime's Kind along with its ticks, and FromBinary restores
            // both on load.
            XmlHelper.AddElement(toneElement, "Created", this.createdDateTime.ToBinary().ToString());
            XmlHelper.AddElement(toneElement, "Earside", this.Earside.ToString());
            XmlHelper.AddElement(toneElement, "Comment", this.comment);
        }

        protected void LoadData(XmlElement elemVOImage)
        {
            // Any object filled from stored XML is marked read-only, and nothing in this class
            // sets the flag back to false.
            this.readOnly = true;
            long created = Convert.ToInt64(XmlHelper.SelectSingleNode(elemVOImage, "Created").InnerText);
            this.Earside = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(elemVOImage, "Earside").InnerText);
            this.Comment = XmlHelper.SelectSingleNode(elemVOImage, "Comment").InnerText;
            // The creation time is assigned last, so it keeps its old value if reading Earside or
            // Comment throws.
            this.CreatedDateTime = DateTime.FromBinary(created);
        }

        protected void SignalChanged()
        {
            // With no subscribers, the event is null and the call is skipped.
            if (Changed != null)
                Changed(this);
        }
    }
}
