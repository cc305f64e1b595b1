namespace ZALNERO.HIT.HITTestUIPrint.UI
{
    /// <summary>
    /// Chooses the test types and the ear side of a table: the graph selector without the header
    /// and limit options.
    /// </summary>
    public class TableType : GraphType
    {
    }
}
