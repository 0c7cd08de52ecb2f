/*
 * Coordinate helpers for a square board of side dim: a bounds check, and the list of orthogonal
 * neighbors that stay on the board. The other modules pass their board's brettDim here, so every
 * neighbor walk stays within valid indices.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace GoFun.Lib
{
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Positionen
    {
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 2 })]
        public static bool validPos(int dim, int pos_0, int pos_1)
        {
            var tuple = new Tuple<int, int>(pos_0, pos_1);
            var x = tuple.Item1;
            var y = tuple.Item2;
            bool negative;
            if ((x < 0))
            {
                negative = true;
            }
            else
            {
                negative = (y < 0);
            }

            if (negative)
            {
                return false;
            }
            else
            {
                bool tooLarge;
                if ((x >= dim))
                {
                    tooLarge = true;
                }
                else
                {
                    tooLarge = (y >= dim);
                }

                if (tooLarge)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 2 })]
        public static FSharpList<Tuple<int, int>> surrounding(int dim, int position_0, int position_1)
        {
            var tuple = new Tuple<int, int>(position_0, position_1);
            var x = tuple.Item1;
            var y = tuple.Item2;
            FSharpFunc<Tuple<int, int>, bool> posValid = FSharpFunc<Tuple<int, int>, bool>.FromConverter((Tuple<int, int> t) =>
            {
                return Positionen.validPos(dim, t.Item1, t.Item2);
            });
            // x is the first array index, so above and below step the first index and left and
            // right step the second.
            var above = new Tuple<int, int>(x - 1, y);
            var below = new Tuple<int, int>(x + 1, y);
            var left = new Tuple<int, int>(x, y - 1);
            var right = new Tuple<int, int>(x, y + 1);
            // The order is left, above, below, right, with off-board entries dropped; for dim 9
            // and (0,4) the result is (0,3), (1,4), (0,5). A corner yields two entries, an edge
            // point three and an inner point four.
            var surrounding =
                Microsoft.FSharp.Collections.ListModule.Filter<Tuple<int, int>>(posValid,
                    FSharpList<Tuple<int, int>>.Cons(left,
                        FSharpList<Tuple<int, int>>.Cons(above,
                            FSharpList<Tuple<int, int>>.Cons(below,
                                FSharpList<Tuple<int, int>>.Cons(right, FSharpList<Tuple<int, int>>.Empty)))));
            return surrounding;
        }
    }
}
