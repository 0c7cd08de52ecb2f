using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace GoFun.Lib
{
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    [Microsoft.FSharp.Core.AutoOpenAttribute]
    public static partial class BrettOperations
    {
        /// <summary>
        /// Boards are square, so the first dimension is the board's dimension.
        /// </summary>
        public static int brettDim(PositionStatus[,] brett)
        {
            return Array2DModule.Length1<PositionStatus>(brett);
        }

        /// <summary>
        /// An off-board position reads as Empty.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 2, 1 })]
        public static PositionStatus positionStatus(int _arg1_0, int _arg1_1, PositionStatus[,] brett)
        {
            if (!Positionen.validPos(BrettOperations.brettDim(brett), _arg1_0, _arg1_1))
            {
                return PositionStatus.Empty;
            }
            return brett[_arg1_0, _arg1_1];
        }

        /// <summary>
        /// Returns a new board and leaves the argument unchanged. An off-board position returns the
        /// very same array uncopied, so callers must not rely on always getting a fresh array.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1, 2 })]
        public static PositionStatus[,] setzePosition(PositionStatus status, PositionStatus[,] brett, int _arg1_0, int _arg1_1)
        {
            var tuple = new Tuple<int, int>(_arg1_0, _arg1_1);
            var tuple1 = tuple;
            var position = tuple1.Item1;
            var item = tuple1.Item2;
            var dim = BrettOperations.brettDim(brett);
            var tmp2 = Positionen.validPos(dim, position, item);
            var tmp1 = tmp2;
            if (!tmp1)
            {
                return brett;
            }
            var newBrett = Array2DModule.Copy<PositionStatus>(brett);
            newBrett[position, item] = status;
            return newBrett;
        }

        /// <summary>
        /// This behaves the same as setzePosition, with the arguments in an order suited to partial
        /// application: position first, board last.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 2, 1 })]
        public static PositionStatus[,] setState(PositionStatus state, int _arg1_0, int _arg1_1, PositionStatus[,] board)
        {
            var tuple = new Tuple<int, int>(_arg1_0, _arg1_1);
            var tuple1 = tuple;
            var position = tuple1.Item1;
            var item = tuple1.Item2;
            var dim = BrettOperations.brettDim(board);
            var tmp2 = Positionen.validPos(dim, position, item);
            var tmp1 = tmp2;
            if (!tmp1)
            {
                return board;
            }
            var newBoard = Array2DModule.Copy(board);
            newBoard[position, item] = state;
            return newBoard;
        }
        /// <summary>
        /// Applies setState for each position in sequence order. Each step copies the whole board,
        /// so n positions make n copies. An empty sequence returns the input board itself.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1, 1 })]
        public static PositionStatus[,] setStates(PositionStatus state, PositionStatus[,] board, IEnumerable<Tuple<int, int>> positions)
        {
            var positions1 = positions;
            FSharpFunc<Tuple<int, int>, FSharpFunc<PositionStatus[,], PositionStatus[,]>> createSetState;
            {
                PositionStatus positionStatus = state;
                createSetState = FSharpFunc<Tuple<int, int>, FSharpFunc<PositionStatus[,], PositionStatus[,]>>.FromConverter((Tuple<int, int> t) =>
                {
                    int item = t.Item1;
                    int item1 = t.Item2;
                    return FSharpFunc<PositionStatus[,], PositionStatus[,]>.FromConverter(board1 => BrettOperations.setState(positionStatus, item, item1, board1));
                });
            }
            // The fold passes each board on to the next step. Off-board positions leave the board
            // unchanged and are skipped silently.
            return Microsoft.FSharp.Collections.SeqModule.Fold<Tuple<int, int>, PositionStatus[,]>(
                FSharpFunc<PositionStatus[,], FSharpFunc<Tuple<int, int>, PositionStatus[,]>>.FromConverter(
                    (PositionStatus[,] b) =>
                        FSharpFunc<Tuple<int, int>, PositionStatus[,]>.FromConverter(
                            (Tuple<int, int> a) =>
                                CustomOperators.@switch<Tuple<int, int>, PositionStatus[,], PositionStatus[,]>(createSetState, b, a))),
                board,
                positions1);
        }
        /// <summary>
        /// This is the same fold as setStates, built on setzePosition. Duplicate positions just
        /// rewrite the same status.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1, 1 })]
        public static PositionStatus[,] setztePositonen(PositionStatus status, IEnumerable<Tuple<int, int>> ps, PositionStatus[,] brett)
        {
            var ps1 = ps;
            var status1 = status;
            return Microsoft.FSharp.Collections.SeqModule.Fold<Tuple<int, int>, PositionStatus[,]>(
                        FSharpFunc<PositionStatus[,], FSharpFunc<Tuple<int, int>, PositionStatus[,]>>.FromConverter(
                            (PositionStatus[,] brett1) =>
                                FSharpFunc<Tuple<int, int>, PositionStatus[,]>.FromConverter(
                                    (Tuple<int, int> tupledArg) =>
                                    {
                                        int item = tupledArg.Item1;
                                        int item1 = tupledArg.Item2;
                                        return BrettOperations.setzePosition(status1, brett1, item, item1);
                                    })), brett, ps1);
        }

        /// <summary>
        /// True when b can be reached from a through orthogonal neighbours that have a's status,
        /// including empty. When a equals b the result is always true, even off the board.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 2, 2, 1 })]
        public static bool areConnected(int a_0, int a_1, int b_0, int b_1, PositionStatus[,] brett)
        {
            var a = new Tuple<int, int>(a_0, a_1);
            var b = new Tuple<int, int>(b_0, b_1);
            var dim = BrettOperations.brettDim(brett);

            Func<Tuple<int, int>, PositionStatus> status = t =>
            {
                var item = t.Item1;
                var position = t.Item2;
                var tuple = new Tuple<int, int>(item, position);
                var position1 = tuple.Item1;
                var item1 = tuple.Item2;
                return BrettOperations.positionStatus(position1, item1, brett);
            };

            var statusA = status(a);

            FSharpFunc<Tuple<int, int>, bool> gleicheFarbe = FSharpFunc<Tuple<int, int>, bool>.FromConverter((Tuple<int, int> t) =>
            {
                var item = t.Item1;
                var position = t.Item2;
                var tuple = new Tuple<int, int>(item, position);
                var position1 = tuple.Item1;
                var item1 = tuple.Item2;
                var tuple1 = tuple;
                // Every neighbour is compared with a's status, not with the status of the current
                // point. The search therefore never leaves a's colour.
                return status(tuple1) == statusA;
            });
            Func<FSharpSet<Tuple<int, int>>, FSharpList<Tuple<int, int>>, bool> gleicheFarbeRec = null;
            gleicheFarbeRec = (besucht, lookAt) =>
                {
                    while (true)
                    {
                        var ll = lookAt;
                        if ((ll.TailOrNull != null))
                        {
                            var tail = ll;
                            var tuple = tail.HeadOrDefault;
                            var x = tuple;
                            var y = b;
                            var x1 = x;
                            var y1 = y;
                            bool tmp1;
                            // Tuples are compared field by field. The target b is tested before
                            // the visited check, so b is found as soon as it reaches the head of
                            // the list.
                            if ((x1.Item1 == y1.Item1))
                            {
                                tmp1 = (x1.Item2 == y1.Item2);
                            }
                            else
                            {
                                tmp1 = false;
                            }
                            if (tmp1)
                            {
                                return true;
                            }
                            else
                            {
                                if ((ll.TailOrNull != null))
                                {
                                    var tail3 = ll;
                                    var tuple1 = tail3.HeadOrDefault;
                                    // Points already in besucht are dropped. Without this, two
                                    // adjacent stones would push each other onto the list forever.
                                    if (SetModule.Contains(tuple1, besucht))
                                    {
                                        var x3 = tail3.TailOrNull;
                                        var x4 = besucht;
                                        lookAt = x3;
                                        besucht = x4;
                                        continue;
                                    }
                                }
                                if ((ll.TailOrNull != null))
                                {
                                    var s = ll;
                                    var tail4 = s.TailOrNull;
                                    var tuple1 = s.HeadOrDefault;
                                    // The point is marked when it is expanded, not when it is
                                    // queued. Duplicates in the list are caught by the check
                                    // above.
                                    var newBesucht = SetModule.Add(tuple1, besucht);
                                    var surrounding =
                                        Microsoft.FSharp.Collections.ListModule.Filter<Tuple<int, int>>(gleicheFarbe,
                                            (Positionen.surrounding(dim, tuple1.Item1, tuple1.Item2)));
                                    var next = Microsoft.FSharp.Core.Operators.op_Append(surrounding, tail4);
                                    lookAt = next;
                                    besucht = newBesucht;
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    }
                    // This can only be reached if the match above covers no case. Every branch
                    // either returns or continues, so it does not occur in practice.
                    throw new Microsoft.FSharp.Core.MatchFailureException(
                        "C:\\Users\\jdoe.EXAMPLE\\Projekte\\Mercurial\\GoFun\\GoFun.Lib\\BrettOperations.fs", 52, 18);
                };

            return
                gleicheFarbeRec(SetModule.Empty<Tuple<int, int>>(), FSharpList<Tuple<int, int>>.Cons(a, FSharpList<Tuple<int, int>>.Empty));
        }
    }
}
