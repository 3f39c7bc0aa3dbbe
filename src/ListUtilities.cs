/*
 * Extension method that returns items in random order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class ListUtilities
{
    public static IEnumerable<T> Randomize<T>(this IEnumerable<T> source)
    {
        Random rnd = new Random();
        // Each item gets a random sort key; OrderBy is deferred, so every enumeration reshuffles.
        return source.OrderBy<T, int>((item) => rnd.Next());
    }
}
