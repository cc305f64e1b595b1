using System;
using System.Xml;

namespace ZenveNo.Data.DataConverter
{
    /// <summary>
    /// Converts a session recorded by older recorder software (its settings XML and optional
    /// values XML) into a session document (SaData, as SessionConverter writes it).
    /// </summary>
    public interface IConverter
    {
        XmlDocument Convert(XmlDocument settings, XmlDocument values, DateTime createDate);
    }
}
