namespace ZenveNo.PrintWizard
{
    /// <summary>
    /// What IPrintWizard.Print does.
    /// </summary>
    public enum PrintMode
    {
        /// <summary>
        /// Opens the template selector to choose a template and print it.
        /// </summary>
        PrintLayout = 0,
        /// <summary>
        /// Shows the print dialog and prints to the printer chosen there.
        /// </summary>
        Printer,
        /// <summary>
        /// Prints to the default printer without a dialog.
        /// </summary>
        SilentPrint,
        /// <summary>
        /// Shows the print preview.
        /// </summary>
        PrintPreview,
        /// <summary>
        /// Opens the template selector to choose a template only; TemplateId is the one chosen.
        /// </summary>
        SelectTemplate
    }
}
