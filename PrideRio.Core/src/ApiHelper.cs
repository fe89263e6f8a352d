/*
 * Builds endpoint strings by placing each id between a prefix and a suffix, either as one flat
 * list or split into groups of 20, and builds a single query string that repeats an ids parameter.
 * Two generic helpers cut a list into consecutive chunks of a fixed size, one lazily and one
 * eagerly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core
{
    public static class ApiHelper
    {
        public static List<string> GetBatchEndPoints(List<Int32> Ids,string endPointString1,string endPointString2)
        {
            List<string> endPointList= new List<string>();
            foreach(Int32 Id in Ids)
            {
                endPointList.Add(endPointString1+ Id + endPointString2);
            }
            return endPointList;
        }

        public static List<List<string>> GetBatchEndPointsByLimit(List<Int32> Ids, string endPointString1, string endPointString2)
        {
            List<string> endPointList = new List<string>();

            foreach (Int32 Id in Ids)
            {
                endPointList.Add(endPointString1 + Id + endPointString2);
            }

            // Split takes a chunk size, not a chunk count: 45 ids give lists of 20, 20 and 5
            // endpoints, and no ids give an empty outer list.
            List<List<string>> endPointLists = endPointList.Split(20);
            return endPointLists;
        }

        public static IEnumerable<List<T>> splitList<T>(List<T> locations, int nSize = 30)
        {
            for (int i = 0; i < locations.Count; i += nSize)
            {
                yield return locations.GetRange(i, Math.Min(nSize, locations.Count - i));
            }
        }

        public static List<List<T>> Split<T>(this List<T> list, int parts)
        {
            // Each item's index divided by the size gives its group key, so indexes 0–19 share key
            // 0 and the original order is kept.
            var splits = list.Select((p, index) => new { p, index })
                             .GroupBy(x => x.index / parts)
                             .Select(grp => grp.Select(g => g.p).ToList());
            return splits.ToList();
        }


        public static string JoinString(string endPoint, List<int> Ids)
        {
            var parameter = Ids.Select(id => String.Format("ids={0}", id)).ToArray();
            // For ids 1 and 2 the result is endPoint?ids=1&ids=2; an empty id list leaves a
            // trailing question mark.
            return String.Format(endPoint + "?{0}", String.Join("&", parameter));
        }
    }
}
