using System;

internal static class CArray
{
    /// <summary>
    /// A jagged array of a rows; with c set, each row is made with b columns.
    /// </summary>
    internal static T[][] Create2D<T>(int a, int b, bool c)
    {
        T[][] Array2D = new T[a][];
        for (int i = 0; c && i < a; i++)
        {
            Array2D[i] = new T[b];
        }
        return Array2D;
    }

    internal static void Clear<T>(T[][] a)
    {
        Fill(a, default(T));
    }

    internal static void Fill<T>(T[][] a, T b)
    {
        foreach (T[] Row in a)
        {
            Array.Fill(Row, b);
        }
    }

    /// <summary>
    /// Copies the rows of b into a, from row c on.
    /// </summary>
    internal static void Copy<T>(T[][] a, T[][] b, int c)
    {
        for (int i = c; i < b.Length; i++)
        {
            Array.Copy(b[i], a[i], b[i].Length);
        }
    }
}

internal static class CAssert
{
    /// <summary>
    /// A failed check throws, so it is seen.
    /// </summary>
    internal static void Check(bool a, string b)
    {
        if (!a)
        {
            throw new InvalidOperationException("Check failed: " + b);
        }
    }
}
