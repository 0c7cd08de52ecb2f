/*
 * Builds a 9x9 board with black and white stones and prints it as a grid. It then prints the chain
 * at (2,2), each stone's liberties and two connectivity checks.
 */
using System;
using GoFun.Lib;

// A 9x9 board with a few black and white stones.
var brett = BrettOperations.setztePositonen(PositionStatus.Black,
    new[] { Tuple.Create(2, 2), Tuple.Create(2, 3), Tuple.Create(3, 3), Tuple.Create(6, 6) }, new PositionStatus[9, 9]);
// setStates takes the board before the positions, while setztePositonen takes it last.
brett = BrettOperations.setStates(PositionStatus.White, brett,
    new[] { Tuple.Create(1, 2), Tuple.Create(2, 4), Tuple.Create(4, 3) });

var dim = BrettOperations.brettDim(brett);
for (var x = 0; x < dim; x++)
{
    for (var y = 0; y < dim; y++)
    {
        // The status value indexes the three-character string, so it must be 0, 1 or 2.
        Console.Write(".XO"[(int)BrettOperations.positionStatus(x, y, brett)]);
    }
    Console.WriteLine();
}

var kette = Ketten.ketteVon(brett, 2, 2);
Console.WriteLine("Chain of the black stone at (2, 2): " + string.Join(" ", kette));
foreach (var stein in kette)
{
    Console.WriteLine($"Liberties of {stein}: {Freiheiten.fürSteinAuf(brett, stein.Item1, stein.Item2)}");
}
Console.WriteLine("(2, 2) connected to (3, 3): " + BrettOperations.areConnected(2, 2, 3, 3, brett));
// (6,6) is a lone black stone with no orthogonal neighbour in the (2,2) group.
Console.WriteLine("(2, 2) connected to (6, 6): " + BrettOperations.areConnected(2, 2, 6, 6, brett));
