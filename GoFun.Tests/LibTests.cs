/*
 * Unit tests for the board, position, chain, liberty and operator functions, checked against small
 * hand-drawn boards. Random chains from ChainGenerator test chain lookup and connectivity over
 * many shapes.
 */
using System;
using System.Linq;
using FsCheck;
using GoFun.Lib;
using Microsoft.FSharp.Core;
using NUnit.Framework;

namespace GoFun.Tests
{
    public class LibTests
    {
        /// <summary>
        /// Short names for the three cell states, so the expected values in the assertions stay
        /// readable.
        /// </summary>
        const PositionStatus E = PositionStatus.Empty, B = PositionStatus.Black, W = PositionStatus.White;

        static Tuple<int, int> P(int x, int y) => Tuple.Create(x, y);

        /// <summary>Builds a board from rows of '.', 'B' and 'W'.</summary>
        static PositionStatus[,] Board(params string[] rows)
        {
            // The board is square, with its size taken from the row count. rows[x][y] puts row
            // strings along x, so Board("...", "..B", "...") sets [1,2] to Black. Any other
            // character becomes Empty, and a row shorter than the row count throws
            // IndexOutOfRangeException.
            var brett = new PositionStatus[rows.Length, rows.Length];
            for (var x = 0; x < rows.Length; x++)
                for (var y = 0; y < rows.Length; y++)
                    brett[x, y] = rows[x][y] == 'B' ? B : rows[x][y] == 'W' ? W : E;
            return brett;
        }

        [Test]
        public void SetOnePosition()
        {
            var brett = new PositionStatus[9, 9];
            // Both setters must pass the same checks. The later check on brett requires each to
            // return a new board and leave the input untouched.
            foreach (var neu in new[] { BrettOperations.setzePosition(B, brett, 2, 3), BrettOperations.setState(B, 2, 3, brett) })
            {
                Assert.AreEqual(B, neu[2, 3]);
                Assert.AreEqual(1, neu.Cast<PositionStatus>().Count(s => s != E));
            }
            Assert.AreEqual(0, brett.Cast<PositionStatus>().Count(s => s != E));
            // For an off-board position, the same board instance must come back, not a copy.
            Assert.AreSame(brett, BrettOperations.setzePosition(B, brett, 9, 0));
            Assert.AreSame(brett, BrettOperations.setState(W, 0, -1, brett));
        }

        [Test]
        public void SetSeveralPositions()
        {
            var brett = new PositionStatus[9, 9];
            // (9,1) and (-1,4) are off a 9x9 board, so only two cells may change.
            var ps = new[] { P(0, 0), P(8, 2), P(9, 1), P(-1, 4) };
            foreach (var neu in new[] { BrettOperations.setStates(W, brett, ps), BrettOperations.setztePositonen(W, ps, brett) })
            {
                Assert.AreEqual(W, neu[0, 0]);
                Assert.AreEqual(W, neu[8, 2]);
                Assert.AreEqual(2, neu.Cast<PositionStatus>().Count(s => s != E));
            }
            Assert.AreEqual(E, brett[0, 0]);
            Assert.AreSame(brett, BrettOperations.setStates(W, brett, new Tuple<int, int>[0]));
            Assert.AreSame(brett, BrettOperations.setztePositonen(W, new Tuple<int, int>[0], brett));
        }

        [Test]
        public void ReadBoard()
        {
            var brett = Board("...", "..B", "...");
            Assert.AreEqual(3, BrettOperations.brettDim(brett));
            Assert.AreEqual(B, BrettOperations.positionStatus(1, 2, brett));
            Assert.AreEqual(E, BrettOperations.positionStatus(2, 1, brett));
            // Reading off-board coordinates must give Empty rather than throw.
            Assert.AreEqual(E, BrettOperations.positionStatus(3, 0, brett));
            Assert.AreEqual(E, BrettOperations.positionStatus(0, -1, brett));
        }

        [Test]
        public void Connection()
        {
            // Black (0,0), (1,0), (2,0) and (2,1) form one group, and white walls off the black
            // stone at (1,2). The empty cells (3,0) and (3,1) are enclosed by black and white. The
            // empty cells from (0,2) run along the right side down to (3,3).
            var brett = Board(
                "BW..",
                "BWB.",
                "BBW.",
                "..W.");
            Assert.IsTrue(BrettOperations.areConnected(0, 0, 2, 1, brett), "black path");
            Assert.IsFalse(BrettOperations.areConnected(0, 0, 1, 2, brett), "black walled off");
            Assert.IsTrue(BrettOperations.areConnected(0, 2, 3, 3, brett), "empty path");
            Assert.IsFalse(BrettOperations.areConnected(0, 2, 3, 0, brett), "empty walled off");
            Assert.IsTrue(BrettOperations.areConnected(1, 1, 1, 1, brett));
            // A position counts as connected to itself, even when it is off the board.
            Assert.IsTrue(BrettOperations.areConnected(7, -2, 7, -2, brett));
        }

        [Test]
        public void Liberties()
        {
            var brett = Board(
                "B....",
                ".....",
                "..BW.",
                "..B..",
                ".....");
            // Each expected value is the number of Empty orthogonal neighbours of that one cell.
            // At (2,2), (1,2) and (2,1) are empty, (3,2) is black and (2,3) is white, which gives
            // 2.
            Assert.AreEqual(2, Freiheiten.fürSteinAuf(brett, 0, 0));
            Assert.AreEqual(3, Freiheiten.fürSteinAuf(brett, 0, 3));
            Assert.AreEqual(4, Freiheiten.fürSteinAuf(brett, 1, 1));
            Assert.AreEqual(2, Freiheiten.fürSteinAuf(brett, 2, 2));
        }

        [Test]
        public void ChainsOfRandomStones()
        {
            // 100 chains are drawn at size 10, each with at most 13 cells on a 9x9 board.
            foreach (var kette in Gen.sample(10, 100, ChainGenerator.generateChain(9, 12)))
            {
                var brett = BrettOperations.setztePositonen(B, kette, new PositionStatus[9, 9]);
                var erste = kette.MinimumElement;
                foreach (var stein in kette)
                {
                    // Looking up the chain from any of its stones must give back the whole
                    // generated set.
                    Assert.AreEqual(kette, Ketten.ketteVon(brett, stein.Item1, stein.Item2));
                    Assert.IsTrue(BrettOperations.areConnected(erste.Item1, erste.Item2, stein.Item1, stein.Item2, brett));
                }
            }
        }

        [Test]
        public void ChainEndsAtOtherColour()
        {
            var brett = Board("BBWB", "....", "....", "....");
            // The white stone at (0,2) ends the chain, so the black stone at (0,3) is excluded.
            CollectionAssert.AreEqual(new[] { P(0, 0), P(0, 1) }, Ketten.ketteVon(brett, 0, 1));
        }

        [Test]
        public void Positions()
        {
            // The range -1..9 reaches one past each edge of a 9x9 board.
            for (var x = -1; x <= 9; x++)
                for (var y = -1; y <= 9; y++)
                    Assert.AreEqual(x >= 0 && x < 9 && y >= 0 && y < 9, Positionen.validPos(9, x, y), $"({x}, {y})");
            // The expected order is left, above, below and right, which is the order surrounding
            // builds its list.
            CollectionAssert.AreEqual(new[] { P(4, 3), P(3, 4), P(5, 4), P(4, 5) }, Positionen.surrounding(9, 4, 4));
            CollectionAssert.AreEqual(new[] { P(1, 0), P(0, 1) }, Positionen.surrounding(9, 0, 0));
            CollectionAssert.AreEqual(new[] { P(8, 7), P(7, 8) }, Positionen.surrounding(9, 8, 8));
        }

        [Test]
        public void AndOperator()
        {
            var calls = 0;
            var yes = FSharpFunc<int, bool>.FromConverter(i => true);
            var no = FSharpFunc<int, bool>.FromConverter(i => false);
            var counted = FSharpFunc<int, bool>.FromConverter(i => ++calls > 0);
            Assert.IsTrue(CustomOperators.op_GreaterAmpAmpGreater(yes, counted, 1));
            Assert.IsFalse(CustomOperators.op_GreaterAmpAmpGreater(yes, no, 1));
            Assert.IsFalse(CustomOperators.op_GreaterAmpAmpGreater(no, counted, 1));
            // counted ran once, for the yes case. With no as the first function, the operator must
            // not call the second.
            Assert.AreEqual(1, calls);
        }
    }
}
