using System;

internal static class CArray
{
    /// <summary>
    /// A jagged array of rows; with createRows set, each row is made with the given columns.
    /// </summary>
    internal static T[][] Create2D<T>(int rows, int columns, bool createRows)
    {
        T[][] Array2D = new T[rows][];
        for (int i = 0; createRows && i < rows; i++)
        {
            Array2D[i] = new T[columns];
        }
        return Array2D;
    }

    internal static void Clear<T>(T[][] array)
    {
        Fill(array, default(T));
    }

    internal static void Fill<T>(T[][] array, T value)
    {
        foreach (T[] Row in array)
        {
            Array.Fill(Row, value);
        }
    }

    /// <summary>
    /// Copies the rows of source into destination, from firstRow on.
    /// </summary>
    internal static void Copy<T>(T[][] destination, T[][] source, int firstRow)
    {
        for (int i = firstRow; i < source.Length; i++)
        {
            Array.Copy(source[i], destination[i], source[i].Length);
        }
    }
}

internal static class CAssert
{
    /// <summary>
    /// A failed check throws, so it is seen.
    /// </summary>
    internal static void Check(bool condition, string message)
    {
        if (!condition)
        {
            throw new InvalidOperationException("Check failed: " + message);
        }
    }
}
