using System;

namespace DSULogger
{
    public class DSU
    {
        public const int NUM_SENSORS = 4;
        public const int NUM_FRAMES = 2;
        /// <summary>
        /// ReadData's 2048-byte receive block holds up to 1022 points, so this limit is kept by the
        /// DSU rather than checked here.
        /// </summary>
        public const int MAX_POINTS = 251;          // Max plot points in DSU

        /// <summary>
        /// The order matches the order of values in R_SEN and R_STATUS replies.
        /// </summary>
        public enum Sensor          // Index of analogue input
        {
            LOAD_1,                 // Frame 1 load
            POSN_1,                 // Frame 1 LVDT
            LOAD_2,                 // Frame 2 load
            POSN_2                  // Frame 2 LVDT
        };

        public enum FrameType
        {
            UNDETECTED,
            MARSHALL,
            CBR,
            MULTIPLEX
        };

        public enum TestType
        {
            UNASSIGNED = 0,
            MARSHALL,
            CBR,
            USER
        };

        public enum StopReason            // Reasons for stopped tests
        {
            NOT_STARTED,
            LOAD_LIMIT,
            TRAVEL_LIMIT,
            USER,
            USERPC,
            BREAK_DETECT,
            FRAME,
            MAX_POINTS,
            MAX_STRAIN,
            POWER_LOST
        };

        /// <summary>
        /// Indexed by the integer value of StopReason, so entries must stay in the same order as
        /// that enum and one per member.
        /// </summary>
        private static readonly string[] stopReasons =
        {
            "No test started yet", 
            "Maximum load reached", 
            "Maximum displacement",
            "Stop pressed on DSU",
            "Test stopped",
            "Sample break detected",
            "Stopped by Multiplex",
            "Maximum samples taken",
            "Maximum strain exceeded", 
            "Test aborted after power fail"
        };

        /// <summary>
        /// A reason outside the table, such as a status code above 9, throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string GetStopReason(DSU.StopReason reason)
        {
            return stopReasons[(int)reason];
        }

        public enum TestStd
        {
            COMBINED,
            BS,             // British Standards
            ASTM,           // US test standard
            QQ,             // Quad load cell Marshall
            QU              // Quad load cell CBR
        };

        /// <summary>
        /// Filled from one 16-bit hex word per frame in ReadStatus; samplesToTake is not set there.
        /// </summary>
        public struct FrameStatus
        {
            public bool isRunning;                  // Is this frame running?
            public DSU.StopReason stopReason;       // Reason test was stopped
            public UInt16 samplesTaken;             // Samples taken so far this test
            public UInt16 samplesToTake;            // Samples in this test
        }
        /// <summary>
        /// Frame, Type and Std come from bit fields of one hex word, so their values must match the
        /// DSU's numbering.
        /// </summary>
        public struct TestInfo
        {
            public DSU.FrameType Frame;             // Frame type
            public DSU.TestType Type;               // Test type
            public DSU.TestStd Std;                 // Current standard
            public UInt16 MaxSamples;               // Maximum samples per test
        }
    }
}
