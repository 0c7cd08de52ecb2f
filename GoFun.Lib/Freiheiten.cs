/*
 * Counts the liberties of a single point: how many of its orthogonal on-board neighbors are Empty,
 * using Positionen.surrounding and BrettOperations.positionStatus.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;

namespace GoFun.Lib
{
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Freiheiten
    {
        /// <summary>
        /// Only the direct neighbors of this point are counted, not those of its whole chain. On an
        /// empty 9x9 board, (0,0) gives 2, (0,4) gives 3 and (4,4) gives 4.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 2 })]
        public static int fürSteinAuf(PositionStatus[,] brett, int position_0, int position_1)
        {
            var tuple = new Tuple<int, int>(position_0, position_1);
            var dim = BrettOperations.brettDim(brett);

            FSharpList<Tuple<int, int>> emptyPositions = Microsoft.FSharp.Collections.ListModule.Filter<Tuple<int, int>>(FSharpFunc<Tuple<int, int>, bool>.FromConverter((Tuple<int, int> t) =>
            {
                int x = t.Item1;
                int y = t.Item2;
                return BrettOperations.positionStatus(x, y, brett) == PositionStatus.Empty;
            }), Positionen.surrounding(dim, tuple.Item1, tuple.Item2));
            return Microsoft.FSharp.Collections.ListModule.Length<Tuple<int, int>>(emptyPositions);
        }
    }
}
