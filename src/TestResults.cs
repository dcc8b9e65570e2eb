/*
 * Plots load and displacement samples on a ZedGraph pane and caches them in a growing array so the
 * chart can be redrawn in the other display mode. The constructor styles the axes, creates both
 * curves and calls SetTestDetails, which sets units, mode and labels and empties the cache.
 * AddSample then plots each point for the current mode and caches it. DisplayTestResults reads the
 * lines of a saved test, fills two list views, configures the chart from the header and feeds data
 * rows through ParseChannelData. SetDisplayMode replots the cache without adding to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZedGraph;

namespace DSULogger
{
    public class TestResults
    {
        public enum DisplayMode { LoadVsDisplacement, LoadOverTime }

        public ZedGraphControl Graph;
        public GraphPane _chart;
       
        private DisplayMode _displayMode;
        private Units _units;
        /// <summary>
        /// Frame 0 uses the first colour pair and any other frame the second; both displacement
        /// colours are green.
        /// </summary>
        private Color LoadColour1 = Color.Red;          
        private Color DisplacementColour1 = Color.Green;
        private Color LoadColour2 = Color.Blue;         
        private Color DisplacementColour2 = Color.Green;
        private LineItem _displacementLine;
        private LineItem _loadLine;        
        /// <summary>
        /// Starts with room for 252 samples; AddSample doubles it when full.
        /// </summary>
        private Sample[] _samples;
        /// <summary>
        /// Count of cached samples; entries in _samples at or past this index are unused.
        /// </summary>
        private int _sampleCount;
        private bool _isMarshallTest;

        public TestResults(int frame, ZedGraphControl zedGraph, string title)
        {
            Graph = zedGraph;
            _chart = zedGraph.GraphPane;

            // Background gradient from white to pale yellow at a 45 degree angle.
            _chart.Fill = new Fill(Color.White, Color.FromArgb(255, 255, 166), 45.0f);

            // X axis
            _chart.XAxis.Title.FontSpec.Size = 10;
            _chart.XAxis.Scale.FontSpec.Size = 10;
            _chart.XAxis.Scale.MaxAuto = true;

            // Y axis
            _chart.YAxis.Title.FontSpec.Size = 10;
            _chart.YAxis.Scale.FontSpec.Size = 10;
            _chart.YAxis.MajorTic.IsOpposite = false;
            _chart.YAxis.MinorTic.IsOpposite = false;
            _chart.YAxis.MajorGrid.IsZeroLine = false;
            _chart.YAxis.Scale.MaxAuto = true;

            // Y2 axis
            _chart.Y2Axis.Title.FontSpec.Size = 10;
            _chart.Y2Axis.Scale.FontSpec.Size = 10;
            _chart.Y2Axis.MajorTic.IsOpposite = false;
            _chart.Y2Axis.MinorTic.IsOpposite = false;
            _chart.Y2Axis.MajorGrid.IsZeroLine = false;
            _chart.Y2Axis.Scale.MaxAuto = true;

            // Title / Legend
            _chart.Title.FontSpec.Size = 12;
            _chart.Legend.FontSpec.Size = 9;

            // Setup curves
            _loadLine = CreateCurve("Load vs Displacement", frame == 0 ? LoadColour1 : LoadColour2);
            _displacementLine = CreateCurve("Displacement", frame == 0 ? DisplacementColour1 : DisplacementColour2);
            _chart.CurveList.Add(_loadLine);
            _chart.CurveList.Add(_displacementLine);
            
            _units = new Units();

            // Must come after the curves and _units exist, since SetTestDetails writes to both.
            SetTestDetails(title, Units.Setting.SI, false, false);
            
            _samples = new Sample[252];
            _sampleCount = 0;
        }

        public void SetTestDetails(string title, Units.Setting units, bool isMarshall, bool isSeparateGraphs)
        {
            _units.Select(units);

            // LoadOverTime is chosen only for a Marshall test shown on separate graphs; every other
            // combination plots load against displacement.
            _displayMode = (isMarshall && isSeparateGraphs)? DisplayMode.LoadOverTime : DisplayMode.LoadVsDisplacement;            
            _isMarshallTest = isMarshall;
            _chart.Title.Text = title;
            _chart.YAxis.Title.Text = _units.LoadLegend(true);            
            _loadLine.Symbol.Size = isMarshall ? 0 : 4;

            // Runs after _isMarshallTest is set because the LoadVsDisplacement branch reads it to
            // size the load symbols.
            ConfigureY2Axis(_displayMode);

            // Clearing with the cache discards every stored sample, so new test details start an
            // empty test.
            ClearSamples(true);
        }        

        public void ClearSamples(bool isClearCache)
        {
            // With false, only the plotted points go and the cached samples remain for
            // SetDisplayMode to replot.
            if (isClearCache)
                _sampleCount = 0;

            _loadLine.Clear();
            _displacementLine.Clear();
            RefreshChart();
        }

        /// <summary>
        /// In LoadOverTime mode, samples are plotted at 0.1 s intervals by arrival order. For example,
        /// the 25th sample (index 24) plots at 2.4 s.
        /// </summary>
        public void AddSample(Sample point)
        {
            if (_displayMode == DisplayMode.LoadOverTime)
            {
                _loadLine.AddPoint(_sampleCount * 0.1, point.Load);
                _displacementLine.AddPoint(_sampleCount * 0.1, point.Displacement);                
            }
            else
            {
                // In LoadVsDisplacement mode the displacement curve gets no points and stays
                // empty.
                _loadLine.AddPoint(point.Displacement, point.Load);
            }

            // When the array is full its length doubles; for example, the 253rd sample grows it
            // from 252 to 504 before being stored.
            if (_sampleCount == _samples.Length)
                Array.Resize(ref _samples, _samples.Length * 2);
            _samples[_sampleCount++] = point;
        }

        /// <summary>
        /// Plots a point at an explicit index without caching it, so replotting the cache does not
        /// store samples twice.
        /// </summary>
        public void AddSample(Sample point, int index)
        {
            if (_displayMode == DisplayMode.LoadOverTime)
            {
                _loadLine.AddPoint(index * 0.1, point.Load);
                _displacementLine.AddPoint(index * 0.1, point.Displacement);
            }
            else
            {
                _loadLine.AddPoint(point.Displacement, point.Load);
            }
        }

        /// <summary>
        /// Returns whether a MARSHALL line was found. Rows before the line containing "Control
        /// value" go to the summary view and rows after it to the dataset view. That marker line
        /// goes to neither.
        /// </summary>
        public bool DisplayTestResults(string filename, List<string> fileLines,
                                       ListView listViewTestSummary, ListView listViewDataset)
        {
            int frame = 0;
            Units.Setting eUnits = Units.Setting.SI;
            bool isDatasetFound = false;
            bool isUnitsFound = false;
            bool isMarshall = false;
            bool isFrameFound = false;
            // Blank lines yield no tokens and are skipped; consecutive commas collapse, which
            // shifts later columns left.
            char[] splitter = { ',', '\r', '\n' };

            listViewTestSummary.SuspendLayout();
            listViewDataset.SuspendLayout();

            listViewTestSummary.Items.Clear();
            listViewDataset.Items.Clear();

            foreach (string line in fileLines)
            {
                // split the delimited text into tokens and add them to the list
                string[] tokens = line.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                if (tokens.Length != 0)
                {
                    ListViewItem item = new ListViewItem(tokens[0]);

                    // found the start of the data set
                    if (isDatasetFound)
                    {
                        // parse the channel sample data
                        ParseChannelData(tokens);

                        // decorate and add to the list view
                        if (tokens.Length >= 3)
                        {
                            // Only the two values after the control column are shown; rows with
                            // fewer than three tokens show just the first column.
                            item.SubItems.Add(tokens[1]);
                            item.SubItems.Add(tokens[2]);
                        }

                        // add to the dataset at the end
                        listViewDataset.Items.Add(item);
                    }
                    else
                    {
                        // Header rows with a single token are listed but not parsed.
                        if (tokens.Length > 1)
                        {
                            // Each header row matches at most one check, in order: frame number,
                            // units, MARSHALL, then the data marker; after the first three have
                            // matched once, later rows skip them.
                            item.SubItems.Add(tokens[1]);

                            // parse header information
                            if (!isFrameFound && ParseFrameNo(tokens, ref frame))
                            {
                                isFrameFound = true;
                            }
                            else if (!isUnitsFound && ParseTestUnits(tokens, ref eUnits))
                            {
                                isUnitsFound = true;
                            }
                            else if (!isMarshall && line.Contains("MARSHALL"))
                            {
                                // Matches anywhere in the raw line, not just in a token.
                                isMarshall = true;
                            }
                            else if (line.Contains("Control value"))
                            {
                                // found the start of the data, exclude header, this will be added when sample obtained
                                isDatasetFound = true;
                                // The chart is set up before any data row is parsed, so samples
                                // use this file's units and Marshall setting; the filename becomes
                                // the title, and separate graphs off gives LoadVsDisplacement
                                // mode.
                                SetTestDetails(filename, eUnits, isMarshall, false);
                            }
                        }

                        // add to the list view at the beginning, if test summary
                        if (!isDatasetFound)
                            listViewTestSummary.Items.Add(item);
                    }
                }
            }

            // Colours are applied after the loop, so a frame number found anywhere in the header
            // takes effect.
            _loadLine.Color         = (frame == 0 ? LoadColour1 : LoadColour2);
            _displacementLine.Color = (frame == 0 ? DisplacementColour1 : DisplacementColour2);

            // The first column is headed in seconds for Marshall tests and millimetres otherwise.
            listViewDataset.Columns[0].Text = "Control " + (isMarshall ? "(secs)" : "(mm)");

            listViewTestSummary.ResumeLayout();
            listViewDataset.ResumeLayout();
            
            RefreshChart();
            return isMarshall;
        }

        private LineItem CreateCurve(string title, Color curveColour)
        {            
            LineItem line = new LineItem(title);

            line.Color = curveColour;
            line.Symbol = new Symbol(SymbolType.Circle, curveColour);
            line.Symbol.Fill = new Fill(curveColour);
            line.Symbol.Size = 4;            

            return line;
        }

        public void RefreshChart()
        {
            // AxisChange recomputes the auto-scaled axis ranges; Invalidate and Update then
            // repaint the control at once.
            _chart.AxisChange();
            Graph.Invalidate();
            Graph.Update();
        }

        public void SetDisplayMode(DisplayMode mode)
        {
            ClearSamples(false);
            // The axes are set for the new mode before _displayMode changes, and the loop uses the
            // indexed AddSample so replotting does not append to the cache.
            ConfigureY2Axis(mode);            

            _displayMode = mode;
            for (int i = 0; i < _sampleCount; i++ )
                AddSample(_samples[i], i);

            RefreshChart();
        }

        private void ConfigureY2Axis(DisplayMode mode)
        {
            if (mode == DisplayMode.LoadOverTime)
            {
                // Time mode plots both curves against time, with displacement on the right-hand Y2
                // axis and on the legend.
                _chart.XAxis.Title.Text = "Time (s)";      
                _chart.Y2Axis.Title.Text = _units.DisplacementLegend(true);
                _chart.Y2Axis.IsVisible = true;                
                 _loadLine.Symbol.Size = 0;                              // hide the symbols as too crowded                
                 _loadLine.Label.Text = "Load";                                // distinguish load line on legend
                _displacementLine.IsY2Axis = true;
                _displacementLine.Label.IsVisible = true;
                _displacementLine.Symbol.Size = 0;                           // hide the symbols as too crowded
            }
            else
            { 
                // sample is load/displacement pair, not time/value
                _chart.XAxis.Title.Text = _units.DisplacementLegend(true);   // x-axis is displacement
                // The displacement curve keeps its Y2 setting but holds no points here, so hiding
                // Y2 and its legend entry removes it from view.
                _chart.Y2Axis.IsVisible = false;
                _loadLine.Symbol.Size = _isMarshallTest ? 0 : 4;                              // hide symbols for Marshall tests
                _loadLine.Label.Text = "Load vs Displacement";                                    // description of graph
                _displacementLine.Label.IsVisible = false;                   // combine displacement on legend
            }
        }

        private void ParseChannelData(string[] tokens)
        {
            float displacement, load;
            Sample sample = new Sample();

            // Invariant culture means files use '.' as the decimal separator; a row where either
            // value fails to parse is listed but not plotted.
            if (tokens.Length >= 3 && float.TryParse(tokens[1], NumberStyles.Float, CultureInfo.InvariantCulture, out displacement) &&
                                      float.TryParse(tokens[2], NumberStyles.Float, CultureInfo.InvariantCulture, out load) )
            {
                sample.Displacement = displacement;
                sample.Load = load;
                AddSample(sample);
            }
        }

        private bool ParseTestUnits(string[] tokens, ref Units.Setting units)
        {
            bool found = false;

            // Any unrecognised units text falls back to SI; callers only pass rows with at least
            // two tokens, which tokens[1] needs.
            if (tokens[0].Contains("Units"))
            {
                if (tokens[1] == "Metric")
                    units = Units.Setting.Metric;
                else if (tokens[1] == "Imperial")
                    units = Units.Setting.Imperial;
                else
                    units = Units.Setting.SI;

                found = true;
            }

            return found;
        }

        private bool ParseFrameNo(string[] tokens, ref int frame)
        {
            bool found = false;

            if (tokens[0].Contains("Frame No."))
            {
                found = true;

                // For example, "2" becomes 1, while "3" or "x" becomes 0 and selects the first
                // colour pair.
                if (int.TryParse(tokens[1], out frame))
                {
                    if (frame == 1 || frame == 2)
                        frame--; // frames 1 and 2, convert to display in index 0 or 1
                    else
                        frame = 0;
                }
                else
                {
                    frame = 0;
                }
            }

            return found;
        }

        /// <summary>
        /// Filled by ParseChannelData from a data row's second column (displacement) and third
        /// column (load).
        /// </summary>
        public struct Sample
        {
            public float Load;               // kN (convert to user's units when display)
            public float Displacement;       // mm

            public Sample( float initLoad, float initDisplacement)
            {
                Load = initLoad;
                Displacement = initDisplacement;
            } 
        }
    }
}
