/*
 * Reads and writes single points of a square Go board stored as a PositionStatus[,], and tests
 * whether two points are joined through same-colored neighbors. Writes never mutate their input.
 * setzePosition and setState copy the array and change one cell, and the two multi-point setters
 * fold a sequence of positions through them, so each position yields a fresh copy of the previous
 * board. Off-board positions are ignored by the writers and read as Empty by positionStatus, both
 * judged by Positionen.validPos against brettDim. areConnected walks Positionen.surrounding
 * depth-first with a visited set.
 */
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
        public static PositionStatus positionStatus(int position_0, int position_1, PositionStatus[,] brett)
        {
            if (!Positionen.validPos(BrettOperations.brettDim(brett), position_0, position_1))
            {
                return PositionStatus.Empty;
            }
            return brett[position_0, position_1];
        }

        /// <summary>
        /// Returns a copy of brett with the given position set to status. For an off-board position
        /// it returns the same array instance unchanged, so a caller can't rely on getting a
        /// distinct array; on a 9x9 board, (3,9) fails validPos and brett comes back as is.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1, 2 })]
        public static PositionStatus[,] setzePosition(PositionStatus status, PositionStatus[,] brett, int position_0, int position_1)
        {
            var tuple = new Tuple<int, int>(position_0, position_1);
            var x = tuple.Item1;
            var y = tuple.Item2;
            var dim = BrettOperations.brettDim(brett);
            var valid = Positionen.validPos(dim, x, y);
            if (!valid)
            {
                return brett;
            }
            // Copying keeps earlier boards valid as snapshots; writing into brett directly would
            // change every holder of that array.
            var newBrett = Array2DModule.Copy<PositionStatus>(brett);
            newBrett[x, y] = status;
            return newBrett;
        }

        /// <summary>
        /// Gives the same result as setzePosition, with the arguments ordered state, position,
        /// board, so it can be fixed to a state and position and then applied to a board.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 2, 1 })]
        public static PositionStatus[,] setState(PositionStatus state, int position_0, int position_1, PositionStatus[,] board)
        {
            var tuple = new Tuple<int, int>(position_0, position_1);
            var x = tuple.Item1;
            var y = tuple.Item2;
            var dim = BrettOperations.brettDim(board);
            var valid = Positionen.validPos(dim, x, y);
            if (!valid)
            {
                return board;
            }
            var newBoard = Array2DModule.Copy(board);
            newBoard[x, y] = state;
            return newBoard;
        }
        /// <summary>
        /// Sets every position in positions to state in sequence order, starting from board; an
        /// empty sequence returns board itself. A repeated position just rewrites the same value,
        /// and an off-board one leaves the board as it is.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1, 1 })]
        public static PositionStatus[,] setStates(PositionStatus state, PositionStatus[,] board, IEnumerable<Tuple<int, int>> positions)
        {
            // createSetState maps a position to a board-to-board function; switch flips the fold's
            // (board, position) order into the (position, board) order this function expects.
            FSharpFunc<Tuple<int, int>, FSharpFunc<PositionStatus[,], PositionStatus[,]>> createSetState;
            {
                createSetState = FSharpFunc<Tuple<int, int>, FSharpFunc<PositionStatus[,], PositionStatus[,]>>.FromConverter((Tuple<int, int> t) =>
                {
                    int x = t.Item1;
                    int y = t.Item2;
                    return FSharpFunc<PositionStatus[,], PositionStatus[,]>.FromConverter(board1 => BrettOperations.setState(state, x, y, board1));
                });
            }
            // Each fold step copies the whole board, so setting n points costs n array copies.
            return Microsoft.FSharp.Collections.SeqModule.Fold<Tuple<int, int>, PositionStatus[,]>(
                FSharpFunc<PositionStatus[,], FSharpFunc<Tuple<int, int>, PositionStatus[,]>>.FromConverter(
                    (PositionStatus[,] b) =>
                        FSharpFunc<Tuple<int, int>, PositionStatus[,]>.FromConverter(
                            (Tuple<int, int> a) =>
                                CustomOperators.@switch<Tuple<int, int>, PositionStatus[,], PositionStatus[,]>(createSetState, b, a))),
                board,
                positions);
        }
        /// <summary>
        /// Same result as setStates, but with setzePosition as the step and the sequence before the
        /// board; each position in ps is applied to the board returned by the previous step.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1, 1 })]
        public static PositionStatus[,] setztePositonen(PositionStatus status, IEnumerable<Tuple<int, int>> ps, PositionStatus[,] brett)
        {
            return Microsoft.FSharp.Collections.SeqModule.Fold<Tuple<int, int>, PositionStatus[,]>(
                        FSharpFunc<PositionStatus[,], FSharpFunc<Tuple<int, int>, PositionStatus[,]>>.FromConverter(
                            (PositionStatus[,] brett1) =>
                                FSharpFunc<Tuple<int, int>, PositionStatus[,]>.FromConverter(
                                    (Tuple<int, int> position) =>
                                    {
                                        int x = position.Item1;
                                        int y = position.Item2;
                                        return BrettOperations.setzePosition(status, brett1, x, y);
                                    })), brett, ps);
        }

        /// <summary>
        /// True when b can be reached from a by stepping between orthogonal neighbors whose status
        /// equals a's own, so with a Empty it tests for a shared empty region. Example: with Black
        /// at (0,0), (0,1) and (1,1), the walk goes (0,0), (0,1), (1,1) and returns true; with
        /// (0,1) Empty, (0,0) has no matching neighbor and the result is false.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 2, 2, 1 })]
        public static bool areConnected(int a_0, int a_1, int b_0, int b_1, PositionStatus[,] brett)
        {
            var a = new Tuple<int, int>(a_0, a_1);
            var b = new Tuple<int, int>(b_0, b_1);
            var dim = BrettOperations.brettDim(brett);

            Func<Tuple<int, int>, PositionStatus> status = t =>
            {
                var x = t.Item1;
                var y = t.Item2;
                return BrettOperations.positionStatus(x, y, brett);
            };

            var statusA = status(a);

            // Only neighbors matching a's status are pushed, so b is reached through this filter
            // unless b equals a.
            FSharpFunc<Tuple<int, int>, bool> gleicheFarbe = FSharpFunc<Tuple<int, int>, bool>.FromConverter((Tuple<int, int> t) =>
            {
                var x = t.Item1;
                var y = t.Item2;
                return status(new Tuple<int, int>(x, y)) == statusA;
            });
            // besucht holds the positions already expanded, and lookAt is the stack of positions
            // still to check.
            Func<FSharpSet<Tuple<int, int>>, FSharpList<Tuple<int, int>>, bool> gleicheFarbeRec = null;
            gleicheFarbeRec = (besucht, lookAt) =>
                {
                    // Every branch on a non-empty stack ends in return or continue, so the loop is
                    // left only through the returns.
                    while (true)
                    {
                        // TailOrNull is null only for the empty list; an empty stack means every
                        // reachable same-colored point was checked without meeting b.
                        if ((lookAt.TailOrNull != null))
                        {
                            var current = lookAt.HeadOrDefault;
                            bool isTarget;
                            // The target test comes before the visited test, so b is recognized
                            // the first time it is popped.
                            if ((current.Item1 == b.Item1))
                            {
                                isTarget = (current.Item2 == b.Item2);
                            }
                            else
                            {
                                isTarget = false;
                            }
                            if (isTarget)
                            {
                                return true;
                            }
                            else
                            {
                                if ((lookAt.TailOrNull != null))
                                {
                                    // A position can be pushed more than once, by different
                                    // neighbors, before it is expanded; the visited set skips the
                                    // later copies and keeps the walk from cycling around a ring
                                    // of stones.
                                    if (SetModule.Contains(current, besucht))
                                    {
                                        lookAt = lookAt.TailOrNull;
                                        continue;
                                    }
                                }
                                if ((lookAt.TailOrNull != null))
                                {
                                    var tail = lookAt.TailOrNull;
                                    var newBesucht = SetModule.Add(current, besucht);
                                    var surrounding =
                                        Microsoft.FSharp.Collections.ListModule.Filter<Tuple<int, int>>(gleicheFarbe,
                                            (Positionen.surrounding(dim, current.Item1, current.Item2)));
                                    // Neighbors go in front of the remaining tail, which makes the
                                    // search depth-first; visited neighbors are not filtered here
                                    // but dropped when popped.
                                    var next = Microsoft.FSharp.Core.Operators.op_Append(surrounding, tail);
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
                    throw new Microsoft.FSharp.Core.MatchFailureException(
                        "C:\\Users\\jdoe.EXAMPLE\\Projekte\\Mercurial\\GoFun\\GoFun.Lib\\BrettOperations.fs", 52, 18);
                };

            // The walk starts with nothing visited and only a on the stack.
            return
                gleicheFarbeRec(SetModule.Empty<Tuple<int, int>>(), FSharpList<Tuple<int, int>>.Cons(a, FSharpList<Tuple<int, int>>.Empty));
        }
    }
}
