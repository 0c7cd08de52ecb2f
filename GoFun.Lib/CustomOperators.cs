/*
 * Small combinators over FSharpFunc values: one joins two predicates with a short-circuit and, and
 * the other flips the argument order of a curried two-argument function, which setStates uses
 * inside its fold.
 */
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace GoFun.Lib
{
    [CompilationMapping(SourceConstructFlags.Module)]
    [AutoOpen]
    public static class CustomOperators
    {
        [CompilationArgumentCounts(new[] { 1, 1, 1 })]
        [SpecialName]
        public static bool op_GreaterAmpAmpGreater<a>(FSharpFunc<a, bool> pred1, FSharpFunc<a, bool> pred2, a input)
        {
            // pred2 runs only when pred1 holds for input.
            bool flag = pred1.Invoke(input);
            if (flag)
            {
                return pred2.Invoke(input);
            }
            return false;
        }

        /// <summary>
        /// Applies f to its two arguments swapped: f y x.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1, 1 })]
        public static c @switch<a, b, c>(FSharpFunc<a, FSharpFunc<b, c>> f, b x, a y)
        {
            return FSharpFunc<a, b>.InvokeFast<c>(f, y, x);
        }
    }
}
