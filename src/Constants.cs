/*
 * Holds the timed wave charts for two levels and maps a wave type to a color. Each chart is a list
 * of entries with start and end seconds and a wave type. Spawner picks one chart by scene build
 * index and spawns one wave per entry, in list order. ToColor splits a type's packed value into
 * red, green and blue, which Shield and Wave use to tint themselves. RandomWave returns one of the
 * three types.
 */
using System.Collections.Generic;

using UnityEngine;

public static class Constants {
    /// <summary>
    /// Each member fills one byte of a packed 0xRRGGBB value, so the type doubles as a color: Small
    /// is red, Medium green, Large blue.
    /// </summary>
    public enum WaveType {
        //Should sum to 16777215
        //aka 16,777,215
        Small  = 0xFF0000,
        Medium = 0x00FF00,
        Large  = 0x0000FF
    }

    /// <summary>
    /// Times are in seconds. Spawner uses the first entry's ts_start to size the travel speed, and
    /// each entry's ts_end minus ts_start as the pause after spawning it.
    /// </summary>
    public struct WaveForm {
        public float ts_start;
        public float ts_end;
        public WaveType wt;
    }

    /// <summary>
    /// Entries run back to back, each ts_start equal to the previous ts_end, so the spawn pauses
    /// add up to the chart's times. The first start, 2.05 s, sets the travel time.
    /// </summary>
    public static List<WaveForm> level1Chart = new List<WaveForm> {
        new WaveForm { ts_start =  2.05f, ts_end =  2.8f, wt = WaveType.Large },
        new WaveForm { ts_start =  2.8f, ts_end =  3.55f, wt = WaveType.Medium },
        new WaveForm { ts_start =  3.55f, ts_end =  5.05f, wt = WaveType.Small },

        new WaveForm { ts_start =  5.05f, ts_end =  5.8f, wt = WaveType.Large },
        new WaveForm { ts_start =  5.8f, ts_end =  6.55f, wt = WaveType.Medium },
        new WaveForm { ts_start =  6.55f, ts_end =  8.05f, wt = WaveType.Small },
        
        new WaveForm { ts_start =  8.05f, ts_end =  9.55f, wt = WaveType.Small },

        new WaveForm { ts_start =  9.55f, ts_end =  11.05f, wt = WaveType.Medium },
        new WaveForm { ts_start =  11.05f, ts_end =  11.8f, wt = WaveType.Large },
        new WaveForm { ts_start =  11.8f, ts_end =  12.55f, wt = WaveType.Medium },
        new WaveForm { ts_start =  12.55f, ts_end =  13.55f, wt = WaveType.Small }
    };

    /// <summary>
    /// Used with Spawner's offset of 6, so the first entry's 7.74 s becomes a travel time of 1.74
    /// s. Gaps such as 9.8 to 9.9 add no pause, since only each entry's own length sets the wait.
    /// </summary>
    public static List<WaveForm> level2Chart = new List<WaveForm> {
        new WaveForm { ts_start = 7.74f, ts_end = 8.22f, wt = WaveType.Large },
        new WaveForm { ts_start = 8.22f, ts_end = 8.46f, wt = WaveType.Medium },
        new WaveForm { ts_start = 8.46f, ts_end = 8.71f, wt = WaveType.Small },
        new WaveForm { ts_start = 8.71f, ts_end = 9.19f, wt = WaveType.Large },
        new WaveForm { ts_start = 9.19f, ts_end = 9.42f, wt = WaveType.Medium },
        new WaveForm { ts_start = 9.42f, ts_end = 9.8f, wt = WaveType.Small },

        new WaveForm { ts_start = 9.9f, ts_end = 10.14f, wt = WaveType.Large },
        new WaveForm { ts_start = 10.14f, ts_end = 10.37f, wt = WaveType.Medium },
        new WaveForm { ts_start = 10.37f, ts_end = 10.61f, wt = WaveType.Small },
        new WaveForm { ts_start = 10.61f, ts_end = 10.86f, wt = WaveType.Medium },
        new WaveForm { ts_start = 10.86f, ts_end = 11.09f, wt = WaveType.Large },
        new WaveForm { ts_start = 11.09f, ts_end = 11.34f, wt = WaveType.Medium },
        new WaveForm { ts_start = 11.34f, ts_end = 11.58f, wt = WaveType.Small },

        new WaveForm { ts_start = 11.58f, ts_end = 12.53f, wt = WaveType.Large },
        new WaveForm { ts_start = 12.53f, ts_end = 12.77f, wt = WaveType.Medium },
        new WaveForm { ts_start = 12.77f, ts_end = 13.16f, wt = WaveType.Small },

        new WaveForm { ts_start = 13.25f, ts_end = 13.44f, wt = WaveType.Medium },
        new WaveForm { ts_start = 13.44f, ts_end = 14.6f, wt = WaveType.Small },
        
        new WaveForm { ts_start = 15.65f, ts_end = 16.03f, wt = WaveType.Small },
        new WaveForm { ts_start = 16.13f, ts_end = 16.37f, wt = WaveType.Medium },
        new WaveForm { ts_start = 16.37f, ts_end = 16.84f, wt = WaveType.Large },
        new WaveForm { ts_start = 16.84f, ts_end = 17.35f, wt = WaveType.Medium },
        new WaveForm { ts_start = 17.35f, ts_end = 18.06f, wt = WaveType.Medium },
        new WaveForm { ts_start = 18.06f, ts_end = 18.43f, wt = WaveType.Large },
        new WaveForm { ts_start = 18.54f, ts_end = 19.26f, wt = WaveType.Small },
        new WaveForm { ts_start = 19.26f, ts_end = 19.66f, wt = WaveType.Medium },
        new WaveForm { ts_start = 19.74f, ts_end = 19.97f, wt = WaveType.Small },
        new WaveForm { ts_start = 19.97f, ts_end = 20.22f, wt = WaveType.Medium },
        new WaveForm { ts_start = 20.22f, ts_end = 20.7f, wt = WaveType.Large },
        new WaveForm { ts_start = 20.7f, ts_end = 20.94f, wt = WaveType.Medium },
        new WaveForm { ts_start = 20.94f, ts_end = 21.68f, wt = WaveType.Large }

    };

    public static Color ToColor(WaveType w) {
        // Example: Medium is 0x00FF00, so r = 0, g = 0xFF00 >> 8 = 255, b = 0.
        int r = ((int)w & 0xFF0000) >> 16;
	    int g = ((int)w & 0x00FF00) >> 8;
	    int b = ((int)w & 0x0000FF);
        return new Color(r, g, b);
    }

    public static WaveType RandomWave() {
        // The integer overload excludes the upper bound, so i is 0, 1 or 2 with equal chance.
        int i = Random.Range(0, 3);
        if (i == 0) return WaveType.Small;
        else if (i == 1) return WaveType.Medium;
        else return WaveType.Large;
    }
}
