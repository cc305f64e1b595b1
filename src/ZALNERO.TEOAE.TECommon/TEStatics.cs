namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Texts shared by the module's screens.
    /// </summary>
    public static class TEStatics
    {
        /// <summary>
        /// The protocol name in a session name: the session prefix is dropped, e.g. "TEOAE Screen"
        /// gives "Screen". A name without the prefix is returned as it is.
        /// </summary>
        public static string FilterProtocolname(string name)
        {
            if (name == null)
                return "";
            if (name.StartsWith(TEConstants.sessionPreName))
                return name.Substring(TEConstants.sessionPreName.Length);
            return name;
        }

        public static string TestTypeString(TestType type)
        {
            switch (type)
            {
                case TestType.TEOAE:
                    return "TEOAE";
                case TestType.SOAE:
                    return "SOAE";
                case TestType.CEOAE:
                    return "CEOAE";
                default:
                    return "---";
            }
        }
    }
}
