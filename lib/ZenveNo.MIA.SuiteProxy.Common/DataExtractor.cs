using System;
using System.Data;

namespace ZenveNo.MIA.SuiteProxy.Common
{
    /// <summary>
    /// Reads the result tables of the older host's List calls.
    /// </summary>
    public static class DataExtractor
    {
        /// <summary>
        /// The ids in the first column of the first table; null when there is no table.
        /// </summary>
        public static int[] GetRow(DataSet dataSet)
        {
            if (dataSet == null || dataSet.Tables.Count == 0)
                return null;

            DataTable table = dataSet.Tables[0];
            int[] ids = new int[table.Rows.Count];
            for (int i = 0; i < ids.Length; i++)
                ids[i] = Convert.ToInt32(table.Rows[i][0]);
            return ids;
        }
    }
}
