using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace GoFun.Lib
{
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Ketten
    {
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 2 })]
        public static FSharpSet<Tuple<int, int>> ketteVon(PositionStatus[,] brett, int position_0, int position_1)
        {
            var tuple = new Tuple<int, int>(position_0, position_1);

            var dim = BrettOperations.brettDim(brett);
            var zielStatus = BrettOperations.positionStatus(tuple.Item1, tuple.Item2, brett);
            var alreadyLookedAt = new HashSet<Tuple<int, int>>();
            Func<Tuple<int, int>, Unit> lookedAt = t =>
            {
                var item = t.Item1;
                var position = t.Item2;
                var tuple1 = new Tuple<int, int>(item, position);
                var position1 = tuple1.Item1;
                var item1 = tuple1.Item2;
                // Add returns false for a point already seen. The result is ignored because only
                // the side effect of marking is needed.
                bool flag = alreadyLookedAt.Add(new Tuple<int, int>(position1, item1));
                bool flag1 = flag;
                return null;
            };
            Func<Tuple<int, int>, bool> hasLookedAt = t =>
            {
                var item = t.Item1;
                var position = t.Item2;
                var tuple1 = new Tuple<int, int>(item, position);
                var position1 = tuple1.Item1;
                var item1 = tuple1.Item2;
                return alreadyLookedAt.Contains(new Tuple<int, int>(position1, item1));
            };
            
            Func<FSharpList<Tuple<int, int>>, FSharpList<Tuple<int, int>>, FSharpList<Tuple<int, int>>> lookForNext = null;
            lookForNext = (posToLookAt, found) =>
            {
                // This is a loop in place of recursion so that large groups do not grow the stack.
                // The worklist is depth-first, because new neighbours are prepended.
                while (true)
                {
                    var source = posToLookAt;
                    if ((source.TailOrNull == null))
                    {
                        return found;
                    }
                    var tail = source;
                    var tail1 = tail.TailOrNull;
                    var tuple1 = tail.HeadOrDefault;
                    lookedAt(tuple1);
                    // A point of another colour stays marked as looked at. It is dropped without
                    // being expanded, so the group ends at the first opposite or empty point.
                    if (BrettOperations.positionStatus(tuple1.Item1, tuple1.Item2, brett) != zielStatus)
                    {
                        var x = tail1;
                        posToLookAt = x;
                        continue;
                    }
                    // Neighbours already looked at are filtered out so that no point is expanded
                    // twice. A point can still be queued twice before it is looked at. The final
                    // conversion to a set removes such duplicates from found.
                    var surrounding =
                        Microsoft.FSharp.Collections.ListModule.Filter<Tuple<int, int>>(
                            FSharpFunc<Tuple<int, int>, bool>.FromConverter((Tuple<int, int> t) =>
                            {
                                var item = t.Item1;
                                var position = t.Item2;
                                var tuple2 = new Tuple<int, int>(item, position);
                                var position1 = tuple2.Item1;
                                var item1 = tuple2.Item2;
                                return !hasLookedAt(new Tuple<int, int>(position1, item1));
                            }),
                            (Positionen.surrounding(dim, tuple1.Item1, tuple1.Item2)));
                    var y = Microsoft.FSharp.Core.Operators.op_Append(surrounding, tail1);
                    found = FSharpList<Tuple<int, int>>.Cons(tuple1, found);
                    posToLookAt = y;
                }
            };
            return SetModule.OfList(lookForNext(FSharpList<Tuple<int, int>>.Cons(tuple, FSharpList<Tuple<int, int>>.Empty), FSharpList<Tuple<int, int>>.Empty));
        }
    }

}
