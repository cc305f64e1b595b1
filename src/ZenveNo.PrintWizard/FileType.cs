namespace ZenveNo.PrintWizard
{
    /// <summary>
    /// File format of IPrintWizard.PrintToFile.
    /// </summary>
    public enum FileType
    {
        PDF,
        XPS
    }
}
