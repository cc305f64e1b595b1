using System;
using System.Xml.Serialization;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// The calculated data.
    /// </summary>
    [Serializable]
    public class CalculatedData
    {
        /// <summary>
        /// The is pass refer.
        /// </summary>
        [XmlElement("Pass")]
        public PassRefer IsPass { get; set; }

        /// <SUMMARY>
        /// Class for holding the Pass/Refer.
        /// </SUMMARY>
        public class PassRefer
        {
            /// <summary>
            /// The pass refer type.
            /// </summary>
            public enum PassReferType
            {
                /// <summary>
                /// The undefined.
                /// </summary>
                Undefined, 
                
                /// <summary>
                /// The pass.
                /// </summary>
                Pass, 
                
                /// <summary>
                /// The refer.
                /// </summary>
                Refer, 
                
                /// <summary>
                /// The could not test.
                /// </summary>
                CouldNotTest, 
                
                /// <summary>
                /// The invalid.
                /// </summary>
                Invalid, 
                
                /// <summary>
                /// The abort.
                /// </summary>
                Abort
            }

            /// <summary>
            /// The refer reasons.
            /// </summary>
            public enum ReferReasons
            {
                /// <summary>
                /// The undefined.
                /// </summary>
                Undefined, 
                
                /// <summary>
                /// The not required.
                /// </summary>
                NotRequired, 
                
                /// <summary>
                /// The missed.
                /// </summary>
                Missed, 
                
                /// <summary>
                /// The refused.
                /// </summary>
                Refused, 
                
                /// <summary>
                /// The transferred.
                /// </summary>
                Transferred, 
                
                /// <summary>
                /// The deceased.
                /// </summary>
                Deceased, 
                
                /// <summary>
                /// The scheduled.
                /// </summary>
                Scheduled, 
                
                /// <summary>
                /// The broken appointment.
                /// </summary>
                BrokenAppointment, 
                
                /// <summary>
                /// The locate lost.
                /// </summary>
                LocateLost, 
                
                /// <summary>
                /// The followup discontinued.
                /// </summary>
                FollowupDiscontinued, 
                
                /// <summary>
                /// The no screener diagnostic.
                /// </summary>
                NoScreenerDiagnostic, 
                
                /// <summary>
                /// The technical problems.
                /// </summary>
                TechnicalProblems, 
                
                /// <summary>
                /// The other reasons.
                /// </summary>
                OtherReasons
            }

            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            [XmlText]
            public PassReferType Value { get; set; }

            /// <summary>
            /// Gets or sets the refer reason.
            /// </summary>
            [XmlAttribute("ReferReason")]
            public ReferReasons ReferReason { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="PassRefer"/> class.
            /// </summary>
            public PassRefer()
            {
                // Undefined is the enum's first member and so also its zero value; a PassRefer
                // with neither field set in XML reads back as undefined.
                Value = PassReferType.Undefined;
                ReferReason = ReferReasons.Undefined;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="PassRefer"/> class.
            /// </summary>
            /// <param name="value">
            /// The value.
            /// </param>
            /// <param name="referReason">
            /// The refer reason.
            /// </param>
            public PassRefer(PassReferType value, ReferReasons referReason)
            {
                // Both values are stored as given; the constructor does not check whether a refer
                // reason fits the outcome.
                Value = value;
                ReferReason = referReason;
            }
        }
    }
}
