/*
 * Checks that each unit setting converts SI load and displacement to the expected values and names
 * its units in the axis legends.
 */
using Xunit;

namespace DSULogger.Tests
{
    public class UnitsTests
    {
        [Theory]
        [InlineData(Units.Setting.SI, 10.0f, 25.4f, "Load (kN)", "kN", "Displacement (mm)")]
        [InlineData(Units.Setting.Metric, 1019.716f, 25.4f, "Load (kg)", "kg", "Displacement (mm)")]
        [InlineData(Units.Setting.Imperial, 2248.089f, 1.0f, "Load (lb)", "lb", "Displacement (in)")]
        public void ConvertsFromSIAndNamesUnits(Units.Setting setting, float load, float displacement,
                                                string loadLegend, string loadSymbol, string displacementLegend)
        {
            var units = new Units(setting);
            // The values are compared after rounding to two decimals, so 10 kN must give 1019.716
            // kg or 2248.089 lb.
            Assert.Equal(load, units.LoadFromSI(10.0f), 2);
            // 25.4 mm is one inch, so only Imperial expects 1.0.
            Assert.Equal(displacement, units.DisplacementFromSI(25.4f), 4);
            Assert.Equal(loadLegend, units.LoadLegend(true));
            // Passing false gives just the unit symbol, without the quantity name.
            Assert.Equal(loadSymbol, units.LoadLegend(false));
            Assert.Equal(displacementLegend, units.DisplacementLegend(true));
        }
    }
}
