using System;
using FsCheck;

namespace GoFun.Tests
{
    static class PosGenerator
    {
        /// <summary>
        /// A random position on the board: both coordinates in [0, dim).
        /// </summary>
        internal static Gen<Tuple<int, int>> choosePos(int dim)
        {
            return Gen.two(Gen.choose(0, dim - 1));
        }
    }
}
