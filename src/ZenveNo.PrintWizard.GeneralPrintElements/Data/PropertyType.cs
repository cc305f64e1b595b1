/*
 * Kinds of property value: String, Image, and an obsolete Object.
 */
using System;

namespace ZenveNo.PrintWizard.GeneralPrintElements.Data
{
    public enum PropertyType {
        String,
        Image,
        [Obsolete("Not used, saved for later use")]
        Object
    }
}
