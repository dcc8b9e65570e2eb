/*
 * Holds the chosen unit system and converts load and displacement from kN and mm into it, and
 * builds matching axis labels. Metric changes only load, to kg. Imperial changes load to lb and
 * displacement to inches. SI returns values unchanged. Both constructors go through Select, and
 * the default constructor chooses SI.
 */
namespace DSULogger
{
    public class Units
    {
        public enum Setting {Metric, Imperial, SI};        

        private Setting _units;

        public Units()
        {
            Select(Setting.SI);
        }

        public Units(Setting units)
        {
            Select(units);
        }

        public void Select(Setting units)
        {
            _units = units;
        }

        public Setting GetSetting()
        {
            return _units;
        }

        public float LoadFromSI(float loadSI)
        {
            switch (_units)
            {
                case Setting.Metric:
                    // For example, 2 kN gives about 203.9 kg.
                    return (float)(loadSI * 101.9716213);           // 1kN = 101.97kg

                case Setting.Imperial:
                    // For example, 2 kN gives about 449.6 lb.
                    return (float)(loadSI * 224.80894387);          // 1kN = 224.8lb

                default:
                    return loadSI;
            }
        }

        public float DisplacementFromSI(float displacementSI)
        {
            switch (_units)
            {
                case Setting.Imperial:
                    // For example, 25.4 mm gives 1.0 in.
                    return (float)(displacementSI * 0.03937007874); // mm -> inch

                default:
                    return displacementSI;
            }
        }

        public string LoadLegend(bool addDescription)
        {
            // With addDescription true, Imperial gives "Load (lb)"; with false it gives just "lb".
            string legend = addDescription? "Load (" : "";

            switch (_units)
            {
                case Setting.Metric:
                    legend += "kg";
                    break;

                case Setting.Imperial:
                    legend += "lb";
                    break;

                case Setting.SI:
                    legend += "kN";
                    break;
            }

            if(addDescription)
                legend += ")";

            return legend;
        }

        public string DisplacementLegend(bool addDescription)
        {
            string legend = addDescription ? "Displacement (" : "";

            switch (_units)
            {
                case Setting.Imperial:
                    legend += "in";
                    break;

                // Metric and SI both use millimetres.
                default:
                    legend += "mm";
                    break;
            }

            if (addDescription)
                legend += ")";

            return legend;
        }
    }
}
