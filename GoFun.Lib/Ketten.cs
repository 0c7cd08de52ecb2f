/*
 * Collects the chain containing a position: every point reachable from it through orthogonal
 * neighbors holding the same status, found by a depth-first walk over Positionen.surrounding. A
 * HashSet shared by the walk records each position once it is popped, and only neighbors not yet
 * recorded are pushed. The result is returned as an FSharpSet, which also removes any position
 * that was pushed and popped twice.
 */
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
            // The start point's own status defines the chain, so an Empty start yields its
            // connected empty region.
            var zielStatus = BrettOperations.positionStatus(tuple.Item1, tuple.Item2, brett);
            var alreadyLookedAt = new HashSet<Tuple<int, int>>();
            Func<Tuple<int, int>, Unit> lookedAt = t =>
            {
                var x = t.Item1;
                var y = t.Item2;
                alreadyLookedAt.Add(new Tuple<int, int>(x, y));
                return null;
            };
            Func<Tuple<int, int>, bool> hasLookedAt = t =>
            {
                var x = t.Item1;
                var y = t.Item2;
                return alreadyLookedAt.Contains(new Tuple<int, int>(x, y));
            };
            
            Func<FSharpList<Tuple<int, int>>, FSharpList<Tuple<int, int>>, FSharpList<Tuple<int, int>>> lookForNext = null;
            lookForNext = (posToLookAt, found) =>
            {
                while (true)
                {
                    if ((posToLookAt.TailOrNull == null))
                    {
                        return found;
                    }
                    var tail = posToLookAt.TailOrNull;
                    var current = posToLookAt.HeadOrDefault;
                    // A position is marked when popped, before the color test, so differently
                    // colored neighbors are recorded too and never examined again.
                    lookedAt(current);
                    if (BrettOperations.positionStatus(current.Item1, current.Item2, brett) != zielStatus)
                    {
                        posToLookAt = tail;
                        continue;
                    }
                    var surrounding =
                        Microsoft.FSharp.Collections.ListModule.Filter<Tuple<int, int>>(
                            FSharpFunc<Tuple<int, int>, bool>.FromConverter((Tuple<int, int> t) =>
                            {
                                var x = t.Item1;
                                var y = t.Item2;
                                return !hasLookedAt(new Tuple<int, int>(x, y));
                            }),
                            (Positionen.surrounding(dim, current.Item1, current.Item2)));
                    // Unvisited neighbors go in front of the tail, which keeps the walk
                    // depth-first; a point still waiting on the stack is not yet marked and can be
                    // pushed again by another neighbor.
                    var next = Microsoft.FSharp.Core.Operators.op_Append(surrounding, tail);
                    found = FSharpList<Tuple<int, int>>.Cons(current, found);
                    posToLookAt = next;
                }
            };
            return SetModule.OfList(lookForNext(FSharpList<Tuple<int, int>>.Cons(tuple, FSharpList<Tuple<int, int>>.Empty), FSharpList<Tuple<int, int>>.Empty));
        }
    }

}
