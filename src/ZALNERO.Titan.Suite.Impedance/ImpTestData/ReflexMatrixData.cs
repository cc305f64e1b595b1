/*
 * Keeps the reflex measurements of one ear as a grid of TestData cells, with one stimulus and
 * output per row and one level per column held in parallel lists. InitNewMatrix and the insert and
 * delete methods shape the grid, changing the header lists and the cells together. Cells come from
 * the virtual NewCell, so a subclass picks their type. The read methods turn the grid into per-ear
 * lists of curves and detection marks. SaveMatrixToXML and LoadMatrixFromXML write and rebuild
 * both the shape and the measured lines of each cell.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The reflex measurements of one ear as a matrix: one row per stimulus and output, one column
    /// per level (a decay or latency test has a single column). Each cell holds the data lines
    /// measured for it.
    /// </summary>
    public class ReflexMatrixData : TestData
    {
        /// <summary>
        /// Indexed as matrix[row][col]. The insert and delete methods keep matrix.Count equal to
        /// the row lists' counts and every row as long as columnsLevelList. GetNumberOfRows reads
        /// matrix and GetNumberOfColumns reads the level list, so both rely on that.
        /// </summary>
        private List<List<TestData>> matrix = new List<List<TestData>>();
        private List<int> columnsLevelList = new List<int>();
        private List<Stimulus> rowsStimulusList = new List<Stimulus>();
        private List<Output> rowsOutputList = new List<Output>();
        /// <summary>
        /// Starts as Undefined and is set by the second constructor, the first InitNewMatrix
        /// overload and LoadMatrixFromXML.
        /// </summary>
        protected EarSide earSide = EarSide.Undefined;

        public ReflexMatrixData()
        {
        }

        public ReflexMatrixData(TestType testType, EarSide earSide)
            : base(testType)
        {
            this.earSide = earSide;
        }

        /// <summary>
        /// Every InsertRow and InsertColumn call, and so every AddRow and AddColumn call,
        /// overwrites this with the frequency passed there, so it holds the last one given.
        /// </summary>
        public ProbeToneFrequency ProbeToneFrequency { get; set; }
        public int PressureOffset { get; set; }

        /// <summary>
        /// Set by CheckForDifferencesprobeToneFrequencyOrPressureLevel.
        /// </summary>
        public bool HasDifferencesPressureLevel { get; private set; }
        public bool HasDifferencesprobeToneFrequency { get; private set; }

        #region Building the matrix

        /// <summary>
        /// An empty matrix of a decay or latency test.
        /// </summary>
        public void InitNewMatrix(int numberOfRows, int numberOfColumns, TestType type, EarSide side)
        {
            // Type and ear are set before BuildCells because NewCell creates each cell from
            // testType. Every column starts at level 0 and every row at Hz1000 and Ipsi; for
            // example, 2 rows and 1 column give a 2 by 1 grid of empty cells.
            testType = type;
            earSide = side;
            columnsLevelList.Clear();
            rowsStimulusList.Clear();
            rowsOutputList.Clear();
            for (int col = 0; col < numberOfColumns; col++)
                columnsLevelList.Add(0);
            for (int row = 0; row < numberOfRows; row++)
            {
                rowsStimulusList.Add(Stimulus.Hz1000);
                rowsOutputList.Add(Output.Ipsi);
            }
            BuildCells();
        }

        /// <summary>
        /// An empty matrix of a threshold or growth test: rows by stimulus and output, columns by
        /// level.
        /// </summary>
        public void InitNewMatrix(int numberOfRows, int numberOfColumns, List<int> levelList, List<Stimulus> stimulusList,
            List<Output> outputList, ProbeToneFrequency probeToneFrequency, int pressureOffset)
        {
            // The lists are copied, so later changes by the caller leave the headers alone. Short
            // lists are padded with 0, Hz1000 or Ipsi up to the given counts, while longer lists
            // are kept whole; for example, levels {70, 80} with 4 columns become {70, 80, 0, 0}.
            columnsLevelList = new List<int>(levelList);
            rowsStimulusList = new List<Stimulus>(stimulusList);
            rowsOutputList = new List<Output>(outputList);
            while (columnsLevelList.Count < numberOfColumns)
                columnsLevelList.Add(0);
            while (rowsStimulusList.Count < numberOfRows)
                rowsStimulusList.Add(Stimulus.Hz1000);
            while (rowsOutputList.Count < numberOfRows)
                rowsOutputList.Add(Output.Ipsi);
            ProbeToneFrequency = probeToneFrequency;
            PressureOffset = pressureOffset;
            // This overload leaves testType and earSide as they were, so the new cells take the
            // type set earlier.
            BuildCells();
        }

        private void BuildCells()
        {
            // Discards all cells and their lines. It then makes one row per entry of
            // rowsStimulusList, not rowsOutputList, with one new cell per column level.
            matrix.Clear();
            for (int row = 0; row < rowsStimulusList.Count; row++)
            {
                List<TestData> cells = new List<TestData>();
                for (int col = 0; col < columnsLevelList.Count; col++)
                    cells.Add(NewCell());
                matrix.Add(cells);
            }
        }

        /// <summary>
        /// An empty cell of the matrix.
        /// </summary>
        protected virtual TestData NewCell()
        {
            // Uses the current testType, so that must be set before cells are built.
            return new TestData(testType);
        }

        public void AddRow(Stimulus stimulus, Output output, ProbeToneFrequency probeToneFrequency)
        {
            // Passing the current row count appends the row at the end.
            InsertRow(rowsStimulusList.Count, stimulus, output, probeToneFrequency);
        }

        public void InsertRow(int index, Stimulus stimulus, Output output, ProbeToneFrequency probeToneFrequency)
        {
            // index may run from 0 to the row count; any other value makes List.Insert throw
            // ArgumentOutOfRangeException. Both header lists and the cell row are inserted at the
            // same index so that rows stay aligned.
            rowsStimulusList.Insert(index, stimulus);
            rowsOutputList.Insert(index, output);
            List<TestData> cells = new List<TestData>();
            for (int col = 0; col < columnsLevelList.Count; col++)
                cells.Add(NewCell());
            matrix.Insert(index, cells);
            ProbeToneFrequency = probeToneFrequency;
        }

        public void DeleteRow(int index)
        {
            // The row's cells and all their measured lines go with it. An index outside the rows
            // throws ArgumentOutOfRangeException.
            rowsStimulusList.RemoveAt(index);
            rowsOutputList.RemoveAt(index);
            matrix.RemoveAt(index);
        }

        public void AddColumn(int level, ProbeToneFrequency probeToneFrequency)
        {
            InsertColumn(columnsLevelList.Count, level, probeToneFrequency);
        }

        public void InsertColumn(int index, int level, ProbeToneFrequency probeToneFrequency)
        {
            // Each existing row gets a new cell at the same index. With no rows, only the level is
            // added.
            columnsLevelList.Insert(index, level);
            foreach (List<TestData> cells in matrix)
                cells.Insert(index, NewCell());
            ProbeToneFrequency = probeToneFrequency;
        }

        public void DeleteColumn(int index)
        {
            // Removes the cell at index from every row, discarding its lines.
            columnsLevelList.RemoveAt(index);
            foreach (List<TestData> cells in matrix)
                cells.RemoveAt(index);
        }

        #endregion

        #region Reading the matrix

        public int GetNumberOfRows()
        {
            return matrix.Count;
        }

        public int GetNumberOfColumns()
        {
            return columnsLevelList.Count;
        }

        /// <summary>
        /// Returns the live list. Changing it directly skips the cell updates that InsertColumn and
        /// DeleteColumn make.
        /// </summary>
        public List<int> GetColumnsLevelList()
        {
            return columnsLevelList;
        }

        /// <summary>
        /// Both row lists are live as well, and they must keep the same length as the number of
        /// cell rows.
        /// </summary>
        public List<Stimulus> GetRowsStimulusList()
        {
            return rowsStimulusList;
        }

        public List<Output> GetRowsOutputList()
        {
            return rowsOutputList;
        }

        /// <summary>
        /// The cell at row and column, or null outside the matrix.
        /// </summary>
        public TestData GetTestData(int row, int col)
        {
            // Checks row against the row count and col against that row's length. Negative or
            // too-large indices, such as the -1 defaults used when loading, give null instead of
            // an exception.
            if (0 <= row && row < matrix.Count && 0 <= col && col < matrix[row].Count)
                return matrix[row][col];
            return null;
        }

        /// <summary>
        /// The ear's newest line of a cell, or null.
        /// </summary>
        private ReflexTestDataLine GetLine(int row, int col, EarSide side)
        {
            TestData cell = GetTestData(row, col);
            // The as cast also yields null when the cell's line is not a ReflexTestDataLine, so
            // callers treat that the same as an empty cell.
            return cell == null ? null : cell.GetTestDataLineEarSide(side) as ReflexTestDataLine;
        }

        /// <summary>
        /// The reflex curves of the ear per row and column; an empty list where nothing was
        /// measured.
        /// </summary>
        public List<List<XYPointList>> GetMatrixDataList(EarSide side, bool displayPositive)
        {
            // For example, 2 rows and 3 columns give 2 lists of 3 curves each. displayPositive is
            // passed on to GetCopyOfDataList for every curve.
            List<List<XYPointList>> rows = new List<List<XYPointList>>();
            for (int row = 0; row < matrix.Count; row++)
            {
                List<XYPointList> cols = new List<XYPointList>();
                for (int col = 0; col < columnsLevelList.Count; col++)
                {
                    ReflexTestDataLine line = GetLine(row, col, side);
                    cols.Add(line == null ? new XYPointList() : new XYPointList(line.ResultData.GetCopyOfDataList(displayPositive)));
                }
                rows.Add(cols);
            }
            return rows;
        }

        /// <summary>
        /// The stimulus curves of the ear per row and column.
        /// </summary>
        public List<List<XYPointList>> GetMatrixStimulusDataList(EarSide side)
        {
            List<List<XYPointList>> rows = new List<List<XYPointList>>();
            for (int row = 0; row < matrix.Count; row++)
            {
                List<XYPointList> cols = new List<XYPointList>();
                for (int col = 0; col < columnsLevelList.Count; col++)
                {
                    ReflexTestDataLine line = GetLine(row, col, side);
                    // Cells without a reflex line for the ear get an empty XYPointList, so the
                    // result always has the full grid shape.
                    cols.Add(line == null ? new XYPointList() : new XYPointList(line.GetCopyOfStimulusCurve()));
                }
                rows.Add(cols);
            }
            return rows;
        }

        /// <summary>
        /// The detection result of the ear per row and column; a cell the user marked as the
        /// threshold of its row counts as a reflex.
        /// </summary>
        public List<List<ReflexLabalMode>> GetReflexDetectedMatrix(EarSide side)
        {
            List<List<ReflexLabalMode>> rows = new List<List<ReflexLabalMode>>();
            for (int row = 0; row < matrix.Count; row++)
            {
                List<ReflexLabalMode> cols = new List<ReflexLabalMode>();
                for (int col = 0; col < columnsLevelList.Count; col++)
                {
                    // Precedence is as follows: no line gives undifined; a threshold mark gives
                    // reflex whatever ReflexDetected says; otherwise ReflexDetected is used as it
                    // is.
                    ReflexTestDataLine line = GetLine(row, col, side);
                    if (line == null)
                        cols.Add(ReflexLabalMode.undifined);
                    else if (line.IsReflexThreshold)
                        cols.Add(ReflexLabalMode.reflex);
                    else
                        cols.Add(line.ReflexDetected);
                }
                rows.Add(cols);
            }
            return rows;
        }

        /// <summary>
        /// Marks the cell as the reflex threshold of its row.
        /// </summary>
        public void SetReflexDetected(EarSide side, int row, int col)
        {
            // Only this cell is marked, and other marks in the row stay until RemoveReflexDetected
            // or ClearAllReflexDetectedFromRow clears them. Cells outside the grid and cells
            // without a reflex line for the ear are ignored.
            ReflexTestDataLine line = GetLine(row, col, side);
            if (line != null)
                line.IsReflexThreshold = true;
        }

        public void RemoveReflexDetected(EarSide side, int row, int col)
        {
            ReflexTestDataLine line = GetLine(row, col, side);
            if (line != null)
                line.IsReflexThreshold = false;
        }

        public void ClearAllReflexDetectedFromRow(EarSide side, int row)
        {
            // Runs over every column of the row but clears the mark for the given ear only.
            for (int col = 0; col < columnsLevelList.Count; col++)
                RemoveReflexDetected(side, row, col);
        }

        /// <summary>
        /// Finds whether the measured cells differ in probe tone or in pressure; the result is in
        /// HasDifferencesprobeToneFrequency and HasDifferencesPressureLevel.
        /// </summary>
        public void CheckForDifferencesprobeToneFrequencyOrPressureLevel()
        {
            // Both flags start false and can only turn true, so they stay false when fewer than
            // two cells hold a reflex line.
            HasDifferencesPressureLevel = false;
            HasDifferencesprobeToneFrequency = false;
            ReflexTestDataLine first = null;
            foreach (List<TestData> cells in matrix)
            {
                foreach (TestData cell in cells)
                {
                    // Unlike GetLine, this takes each cell's last line whatever its ear, and
                    // compares it with the first line found going row by row. For example,
                    // pressures 0, 0 and -50 set HasDifferencesPressureLevel to true.
                    ReflexTestDataLine line = cell.GetLastDataLine() as ReflexTestDataLine;
                    if (line == null)
                        continue;
                    if (first == null)
                    {
                        first = line;
                        continue;
                    }
                    if (line.Pressure != first.Pressure)
                        HasDifferencesPressureLevel = true;
                    if (line.ProbeToneFrequency != first.ProbeToneFrequency)
                        HasDifferencesprobeToneFrequency = true;
                }
            }
        }

        public override void ClearData()
        {
            // Empties each cell with ClearAll but keeps the rows, columns and header lists, so the
            // grid shape survives.
            foreach (List<TestData> cells in matrix)
            {
                foreach (TestData cell in cells)
                    cell.ClearAll();
            }
        }

        public override bool HasData()
        {
            // Returns at the first cell with data; a matrix with no cells returns false.
            foreach (List<TestData> cells in matrix)
            {
                foreach (TestData cell in cells)
                {
                    if (cell.HasData())
                        return true;
                }
            }
            return false;
        }

        #endregion

        #region XML

        /// <summary>
        /// Writes the matrix under element: rows, columns and the lines of each cell.
        /// </summary>
        public void SaveMatrixToXML(XmlElement element)
        {
            // Rows and columns are written as repeated Row and Column elements in list order,
            // because LoadMatrixFromXML rebuilds the lists in the order it finds them.
            TestSettings.Write(element, "TestType", testType);
            TestSettings.Write(element, "EarSide", earSide);
            TestSettings.Write(element, "ProbeToneFrequency", ProbeToneFrequency);
            TestSettings.Write(element, "PressureOffset", PressureOffset);
            for (int row = 0; row < rowsStimulusList.Count; row++)
            {
                XmlElement rowNode = XmlHelper.AddElement(element, "Row");
                TestSettings.Write(rowNode, "Stimulus", rowsStimulusList[row]);
                TestSettings.Write(rowNode, "Output", rowsOutputList[row]);
            }
            foreach (int level in columnsLevelList)
                TestSettings.Write(element, "Column", level);
            // Each line of each cell becomes its own Measured element tagged with its row and
            // column, so a cell with two lines yields two elements with the same indices.
            for (int row = 0; row < matrix.Count; row++)
            {
                for (int col = 0; col < matrix[row].Count; col++)
                {
                    foreach (TestDataLine line in matrix[row][col].GetTestDataLineList())
                    {
                        XmlElement measured = XmlHelper.AddElement(element, "Measured");
                        TestSettings.Write(measured, "Row", row);
                        TestSettings.Write(measured, "Column", col);
                        line.SaveToXML(measured);
                    }
                }
            }
        }

        public void LoadMatrixFromXML(XmlElement element)
        {
            // TestType and EarSide fall back to their current values when absent,
            // ProbeToneFrequency falls back to F226, and PressureOffset falls back to 0.
            testType = XmlHelper.ReadValue(element, "TestType", testType);
            earSide = XmlHelper.ReadValue(element, "EarSide", earSide);
            ProbeToneFrequency = XmlHelper.ReadValue(element, "ProbeToneFrequency", ProbeToneFrequency.F226);
            PressureOffset = XmlHelper.ReadValue(element, "PressureOffset", 0);
            rowsStimulusList.Clear();
            rowsOutputList.Clear();
            columnsLevelList.Clear();
            foreach (XmlElement rowNode in XmlHelper.SelectNodes(element, "Row"))
            {
                rowsStimulusList.Add(XmlHelper.ReadValue(rowNode, "Stimulus", Stimulus.Hz1000));
                rowsOutputList.Add(XmlHelper.ReadValue(rowNode, "Output", Output.Ipsi));
            }
            foreach (XmlElement column in XmlHelper.SelectNodes(element, "Column"))
                columnsLevelList.Add(XmlConvert.ToInt32(column.InnerText));
            // Cells are built only after both header lists are read, because BuildCells sizes the
            // grid from them. Any lines held before the load are dropped here.
            BuildCells();
            foreach (XmlElement measured in XmlHelper.SelectNodes(element, "Measured"))
            {
                // A Measured element with a missing Row or Column reads as -1, and GetTestData
                // returns null for that or for any index outside the grid, so the element is
                // skipped.
                TestData cell = GetTestData(XmlHelper.ReadValue(measured, "Row", -1), XmlHelper.ReadValue(measured, "Column", -1));
                if (cell == null)
                    continue;
                // Lines are appended to their cell in file order, the same order SaveMatrixToXML
                // wrote them in.
                TestDataLine line = CreateTestDataLine();
                line.LoadFromXML(measured);
                cell.AddTestDataLine(line);
            }
        }

        #endregion
    }
}
