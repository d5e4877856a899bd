/*
 * Generic array helpers driven by caller-supplied delegates: in-place exchange sorts, ascending or
 * descending, by the element or by a selected key; max and min by key; first and all matches of a
 * predicate; and a projection to keys.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Maps an element to the key used for comparing or projecting. The keyed sorts call it twice per
/// comparison, roughly n² times in all.
/// </summary>
public delegate TKey SelectHandler<TFirst, TKey>(TFirst first);
/// <summary>
/// Predicate used by Find and FindAll.
/// </summary>
public delegate bool FindHandler<T>(T t);

/// <summary>
/// 数组助理
/// </summary>
public static class ArrayHelper
{
    /// <summary>
    /// 正序排序
    /// </summary>
    public static void OrderBy<T>(T[] array) where T : IComparable<T>
    {
        // Exchange sort: each outer pass leaves the smallest remaining element at index i,
        // swapping whenever a later one is smaller. Trace [3,1,2]: i=0 swaps 3 and 1, giving
        // [1,3,2]; i=1 swaps 3 and 2, giving [1,2,3]. A swap can jump an element past equal ones,
        // so order among equals is not kept.
        for(int i = 0; i<array.Length; i++)
        {
            for(int j = i + 1; j < array.Length; j++)
            {
                if(array[i].CompareTo(array[j]) > 0)
                {
                    T temp = array[i];
                    array[i] = array[j];
                    array[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// 重写正序排序
    /// </summary>
    public static void OrderBy<T, TKey>(T[] array, SelectHandler<T, TKey> handler) where TKey : IComparable<TKey>
    {
        for(int i = 0; i < array.Length; ++i)
        {
            for(int j = i + 1; j < array.Length; ++j)
            {
                // Keys are recomputed on every comparison rather than cached.
                if(handler(array[i]).CompareTo(handler(array[j])) > 0)
                {
                    T temp = array[i];
                    array[i] = array[j];
                    array[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// 反序排序
    /// </summary>
    public static void OrderByDescending<T, TKey>(T[] array, SelectHandler<T, TKey> handler) where TKey : IComparable<TKey>
    {
        for (int i = 0; i < array.Length; ++i)
        {
            for (int j = i + 1; j < array.Length; ++j)
            {
                // Same pass as the ascending version with the test flipped, so each pass leaves
                // the largest remaining key at index i.
                if (handler(array[i]).CompareTo(handler(array[j])) < 0)
                {
                    T temp = array[i];
                    array[i] = array[j];
                    array[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// 获取最大数
    /// </summary>
    public static T Max<T, TKey>(T[] array, SelectHandler<T, TKey> handler) where TKey : IComparable<TKey>
    {
        // An empty array returns default(T) without calling the selector. Only a strictly larger
        // key replaces max, so the first of equal maxima wins.
        T max = array.Length > 0 ? array[0] : default(T);

        for (int i = 1; i < array.Length; ++i)
        {
            if (handler(max).CompareTo(handler(array[i])) < 0)
            {
                max = array[i];
            }
        }

        return max;
    }

    /// <summary>
    /// 获取最小数
    /// </summary>
    public static T Min<T, TKey>(T[] array, SelectHandler<T, TKey> handler) where TKey : IComparable<TKey>
    {
        // A one-element array takes the else branch and returns that element. An empty array also
        // reaches array[0] there and throws IndexOutOfRangeException. Only a strictly smaller key
        // replaces min, so ties keep the earliest.
        if (array.Length > 1)
        {
            T min = array[0];

            for (int i = 1; i < array.Length; ++i)
            {
                if (handler(min).CompareTo(handler(array[i])) > 0)
                {
                    min = array[i];
                }
            }

            return min;
        }
        else
        {
            return array[0];
        }
    }

    /// <summary>
    /// 查找单个
    /// </summary>
    public static T Find<T>(T[] array, FindHandler<T> handler)
    {
        // Returns the first match in index order. With no match the result is default(T), which
        // looks the same as a match whose value is default.
        for (int i = 0; i < array.Length; ++i)
        {
            if (handler(array[i]))
            {
                return array[i];
            }
        }

        return default;
    }

    /// <summary>
    /// 查找全部
    /// </summary>
    public static T[] FindAll<T>(T[] array, FindHandler<T> handler)
    {
        // Matches keep their original order; no match gives an empty array, not null.
        List<T> tempList = new List<T>();

        for (int i = 0; i < array.Length; ++i)
        {
            if (handler(array[i]))
            {
                tempList.Add(array[i]);
            }
        }

        return tempList.ToArray();
    }

    /// <summary>
    /// 寻找
    /// </summary>
    public static TKey[] Select<T, TKey>(T[] array, SelectHandler<T, TKey> handler)
    {
        // The result has the same length and order as the input.
        TKey[] keys = new TKey[array.Length];

        for(int index = 0; index < array.Length; ++index)
        {
            keys[index] = handler(array[index]);
        }

        return keys;
    }
}
