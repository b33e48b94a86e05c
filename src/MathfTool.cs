/*
 * Offers a shared random integer source and a lookup of where a value would be inserted into an
 * ordered sequence of IData items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class MathfTool
{
    private static readonly Random _rand = new Random();

    public static int GetRandom(int min, int max)
    {
        // One shared Random, so calls close together do not repeat a seed. Max is exclusive.
        return _rand.Next(min, max);
    }

    /// <summary>
    /// 以有序的方式获取升序序列中的索引
    /// </summary>
    /// <param name="dataList"></param>
    /// <param name="data"></param>
    /// <param name="sortType"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static int GetSortIndexInList<T>(IEnumerable<T> dataList, T data,SortType sortType = SortType.Order) where T : IData
    {
        // Reversing the list means one kept in descending order is scanned from smallest to
        // largest; an empty list throws on the first comparison.
        var dArray = dataList.Reverse().ToArray();
        int iCount = dArray.Length - 1;
        int index = 0;

        if (data.Value > dArray[dArray.Length - 1].Value)
        {
            index = dArray.Length;
        }
        else if (data.Value < dArray[0].Value)
        {
            index = 0;
        }
        else
        {
            for (int i = 0; i < iCount; i++)
            {
                // For original values 9, 5, 1, the array is 1, 5, 9; a value of 6 matches at i = 1
                // and gives 2, and ReverseOrder returns 3 - 2 = 1.
                if (dArray[i].Value <= data.Value && data.Value <= dArray[i + 1].Value)
                {
                    index = i + 1;
                    break;
                }
            }
        }

        if (sortType == SortType.Order)
        {
            return index;
        }

        if (sortType == SortType.ReverseOrder)
        {
            return dataList.Count()-index;
        }

        return 0;
    }
}
