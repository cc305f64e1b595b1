namespace ZenveNo.PrintWizard
{
    /// <summary>
    /// The print wizard as modules and the suite reach it (PrintWizardFactory.GetPrintWizard).
    /// The sessions to print are handed over as session documents (SessionConverter), the
    /// template by its id.
    /// </summary>
    public interface IPrintWizard
    {
        /// <summary>
        /// Connects the wizard to a database: typeId is the DatabaseType number, main its
        /// DatabaseIdentifier.
        /// </summary>
        void SetDatabase(int typeId, object main);

        string[] CurrentSessionsList { set; }

        string TemplateId { get; set; }

        void Print(PrintMode mode);

        /// <summary>
        /// Prints the current template to a file and returns the file's path, or "" when no
        /// template was chosen.
        /// </summary>
        string PrintToFile(string path, string filename, FileType type, bool isbeta);

        string GetTemplate(string id);

        bool AddTemplate(string template);
    }
}
