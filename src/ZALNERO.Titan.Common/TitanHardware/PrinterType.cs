/*
 * Printer type codes; each member carries an XmlElement attribute giving an element name and
 * namespace, with None named "Select Type".
 */
using System.Xml.Serialization;
using System;
using ZenveNo.CommonTools;

namespace ZALNERO.Titan.Common.TitanHardware {
    public enum PrinterType { 
        [XmlElement(ElementName="Select Type", Namespace="http://schemas.example/printer")]
        None    = 0x0000,
        [XmlElement(ElementName="Apple",Namespace="http://schemas.example/printer")]
        Apple   = 0x0001 
    }
}
