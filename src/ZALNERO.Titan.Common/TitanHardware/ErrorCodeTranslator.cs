/*
 * Turns a 32-bit device error code into three lines of text: its hex value, its type and its info,
 * with names for the ErrorType and ErrorInfo enums taken from resources.
 */
using System.Resources;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// A class with useful methods for calling the ZALNERO supplied error code translations.
    /// </summary>
    public class ErrorCodeTranslator
    {
        /// <summary>
        /// Runs before the first Translate call, so both enum wrappers have their resource manager
        /// before any name is looked up.
        /// </summary>
        static ErrorCodeTranslator()
        {
            ZenveNo.Logic.Tools.EnumWrapper<ErrorInfo>.SetResourceManager(Properties.Resources.ResourceManager);
            ZenveNo.Logic.Tools.EnumWrapper<ErrorType>.SetResourceManager(Properties.Resources.ResourceManager);
        }

        /// <summary>
        /// This method translates the error codes from the titan.
        /// </summary>
        public static string Translate(uint errorCode)
        {
            // The low 16 bits select the error type; for 0x00010005 that is 5.
            ZenveNo.Logic.Tools.EnumWrapper<ErrorType> eError = new ZenveNo.Logic.Tools.EnumWrapper<ErrorType>((ErrorType)(errorCode & 0xffff));
            ZenveNo.Logic.Tools.EnumWrapper<ErrorInfo> eInfo = new ZenveNo.Logic.Tools.EnumWrapper<ErrorInfo>((ErrorInfo)((errorCode & 0xffff0000) / 0xffff));
            string sError = eError.ToString();
            string sInfo = eInfo.ToString();
            // An empty name falls back to the code's number in decimal.
            if (sInfo == "")
            {
                sInfo = (errorCode & 0xffff0000).ToString();
            }
            if (sError == "")
            {
                sError = (errorCode & 0xffff).ToString();
            }
            // For code 5 the text starts "Error code: 0x5", in lowercase hex without leading
            // zeros.
            return "Error code: 0x" + errorCode.ToString("x") +
                "\nError type: " + sError +
                "\nError info: " + sInfo;
        }

        // @cond ExcludeFromDocumentation
        public ErrorCodeTranslator()
        {
        }

    }
}
