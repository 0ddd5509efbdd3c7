// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;

public partial class RoomPreprocessor
{
    /// <summary>
    /// Parses a connectivity-map line of a room file: rows separated by '|', numbers within a row
    /// by ','. Anything that is not a number reads as 0.
    /// </summary>
    public static int[][] StringToConnMap(string s)
    {
        if (string.IsNullOrEmpty(s)) return new int[0][];
        string[] rows = s.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        int[][] map = new int[rows.Length][];
        for (int i = 0; i < rows.Length; i++)
        {
            string[] cells = rows[i].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            map[i] = new int[cells.Length];
            for (int j = 0; j < cells.Length; j++)
                map[i][j] = int.TryParse(cells[j].Trim(), out int v) ? v : 0;
        }
        return map;
    }
}
