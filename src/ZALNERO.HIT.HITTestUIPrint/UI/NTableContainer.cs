/*
 * Stacks up to three tables vertically, each a header array and a row array. Setting any of the
 * six arrays rebuilds the labels. The LayoutTable override replaces the base one, so the base
 * setters and font changes also lay out all three tables.
 */
namespace ZALNERO.HIT.HITTestUIPrint.UI
{
    /// <summary>
    /// A table container holding up to three tables, one under the other.
    /// </summary>
    public class NTableContainer : TableContainer
    {
        private string[] header2;
        private string[] header3;
        private string[] rows2;
        private string[] rows3;

        public string[] Header2
        {
            get { return header2; }
            set
            {
                header2 = value;
                LayoutTable();
            }
        }

        public string[] Header3
        {
            get { return header3; }
            set
            {
                header3 = value;
                LayoutTable();
            }
        }

        public string[] Rows2
        {
            get { return rows2; }
            set
            {
                rows2 = value;
                LayoutTable();
            }
        }

        public string[] Rows3
        {
            get { return rows3; }
            set
            {
                rows3 = value;
                LayoutTable();
            }
        }

        protected override void LayoutTable()
        {
            SuspendLayout();
            ClearLabels();
            int top = AddSection(Header, Rows, 0);
            // Each AddSection returns the y just below the table it drew, so the next table starts
            // there. A null or empty header adds nothing and returns top unchanged, so later
            // tables move up into its place.
            top = AddSection(header2, rows2, top);
            AddSection(header3, rows3, top);
            ResumeLayout(false);
        }
    }
}
