/*
 * Exercises TestResults, which fills summary and dataset list views and a ZedGraph chart from a
 * test file's lines, and replays stored samples when the display mode changes. The theory builds a
 * small file in memory, with or without a MARSHALL type line. It checks the parsed rows, the
 * control column title, the chart title and the load curve under a point-decimal and a
 * comma-decimal culture. The fact feeds 300 samples and switches the chart between load against
 * time and load against displacement.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZedGraph;

namespace DSULogger.Tests
{
    public class TestResultsTests
    {
        [Theory]
        [InlineData(true, 1, "SI", "Control (secs)", "Red", "en-GB")]
        [InlineData(false, 2, "Metric", "Control (mm)", "Blue", "fr-FR")]     // a decimal-comma PC
        public void DisplayTestResultsFillsListsAndGraph(bool marshall, int frame, string units, string controlTitle, string colour, string culture)
        {
            var lines = new List<string> { "Frame No.," + frame, "Units," + units };
            if (marshall)
                lines.Add("Test type,MARSHALL");
            lines.AddRange(new[] { "Control value,Displacement,Load", "0.0,0.00,0.00", "0.1,0.50,2.00", "0.2,1.00,4.50" });
            var summary = new ListView();
            summary.Columns.AddRange(new[] { new ColumnHeader(), new ColumnHeader() });
            var dataset = new ListView();
            dataset.Columns.AddRange(new[] { new ColumnHeader(), new ColumnHeader(), new ColumnHeader() });
            var results = new TestResults(0, new ZedGraphControl(), "No file loaded");

            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            // Only the parse runs under the chosen culture. Under fr-FR, point-decimal text such
            // as 4.50 must still read as four and a half, as the curve point below shows.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            bool isMarshall = results.DisplayTestResults("\\12-01-26\\T1.CSV", lines, summary, dataset);
            Thread.CurrentThread.CurrentCulture = before;

            Assert.Equal(marshall, isMarshall);

            // The summary gets every line except the header row and the three data rows: 6 - 4 = 2
            // rows without the type line, 7 - 4 = 3 with it.
            Assert.Equal(lines.Count - 4, summary.Items.Count);
            Assert.Equal(units, summary.Items[1].SubItems[1].Text);
            Assert.Equal(3, dataset.Items.Count);
            Assert.Equal("4.50", dataset.Items[2].SubItems[2].Text);
            Assert.Equal(controlTitle, dataset.Columns[0].Text);
            Assert.Equal("\\12-01-26\\T1.CSV", results._chart.Title.Text);
            CurveItem load = results._chart.CurveList[0];
            // The load curve's colour follows the test kind: red for Marshall, blue otherwise.
            Assert.Equal(Color.FromName(colour).ToArgb(), load.Color.ToArgb());
            Assert.Equal(3, load.Points.Count);
            // The third data row plots displacement 1.00 against load 4.50.
            Assert.Equal(1.0, load.Points[2].X, 3);
            Assert.Equal(4.5, load.Points[2].Y, 3);
            // The second curve stays empty for a file loaded this way.
            Assert.Equal(0, results._chart.CurveList[1].Points.Count);
        }

        [Fact]
        public void SetDisplayModeReplaysStoredSamplesAgainstTime()
        {
            var results = new TestResults(0, new ZedGraphControl(), "Frame 1");
            results.SetTestDetails("Frame 1", Units.Setting.SI, true, false);
            results.AddSample(new TestResults.Sample(2.0f, 0.5f));
            results.AddSample(new TestResults.Sample(4.5f, 1.0f));
            for (int i = 2; i < 300; i++)
                results.AddSample(new TestResults.Sample(5.0f, 1.5f));

            results.SetDisplayMode(TestResults.DisplayMode.LoadOverTime);

            CurveItem load = results._chart.CurveList[0], displacement = results._chart.CurveList[1];
            Assert.Equal(300, load.Points.Count);
            // Against time, sample n sits at n x 0.1 s. The second sample is at 0.1 s with load
            // 4.5, and its displacement of 1.0 is on the second y axis.
            Assert.Equal(0.1, load.Points[1].X, 3);
            Assert.Equal(4.5, load.Points[1].Y, 3);
            Assert.Equal(1.0, displacement.Points[1].Y, 3);
            Assert.True(displacement.IsY2Axis);
            Assert.Equal("Time (s)", results._chart.XAxis.Title.Text);

            // Switching back plots load against displacement, so the same sample moves to x = 1.0
            // and the displacement curve empties.
            results.SetDisplayMode(TestResults.DisplayMode.LoadVsDisplacement);
            Assert.Equal(1.0, load.Points[1].X, 3);
            Assert.Equal(0, displacement.Points.Count);
        }
    }
}
