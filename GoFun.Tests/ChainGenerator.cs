/*
 * Generates random sets of board cells, each cell adjacent to an earlier one under
 * Positionen.surrounding, for FsCheck property tests. A build status pairs the cells chosen so far
 * with a hull of (cell, neighbour list) entries. initBuilder seeds it with one random position and
 * addToHull grows it by one step. generate repeats that step up to a count, and generateChain runs
 * the whole pipeline and keeps only the cells. Each generator is wrapped in Delay, so its body,
 * and the random draws it makes, runs again on every sample.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using FsCheck;
using FsCheck.Fluent;
using NUnit.Framework;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using GoFun.Lib;

namespace GoFun.Tests
{
    static partial class ChainGenerator
    {
        /// <summary>
        /// State of a chain under construction, with F#-style structural equality, hashing and
        /// ordering over its two sets, so FsCheck and F# code can treat it like an F# record.
        /// </summary>
        [Serializable]
        internal sealed class ChainBuildStatus : IEquatable<ChainBuildStatus>, IStructuralEquatable, IComparable<ChainBuildStatus>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Each entry pairs a chain cell with the neighbours recorded for it when it was added.
            /// These lists are the pool new cells are drawn from, and the shown code only ever adds
            /// entries.
            /// </summary>
            internal FSharpSet<Tuple<Tuple<int,int>, FSharpList<Tuple<int,int>>>> HullPairs;
            /// <summary>
            /// A set, so adding a cell that is already present leaves it unchanged.
            /// </summary>
            internal FSharpSet<Tuple<int,int>> Cells;

            internal FSharpSet<Tuple<Tuple<int, int>, FSharpList<Tuple<int, int>>>> Hull
            {
                get { return HullPairs; }
            }

            internal FSharpSet<Tuple<int, int>> Items
            {
                get { return Cells; }
            }

            internal ChainBuildStatus(FSharpSet<Tuple<Tuple<int, int>, FSharpList<Tuple<int, int>>>> hull, FSharpSet<Tuple<int, int>> items)
            {                
                HullPairs = hull;
                Cells = items;
            }

            public int CompareTo(ChainBuildStatus obj)
            {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((ChainBuildStatus)obj);
            }

            /// <summary>
            /// Orders by HullPairs first and looks at Cells only on a tie. A null argument sorts
            /// this instance after it, and an object of another type makes the cast throw.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (ChainBuildStatus)obj;
                if (other == null)
                {
                    return 1;
                }

                int result = LanguagePrimitives.GenericComparisonWithComparer(comp, HullPairs, other.HullPairs);
                if (result != 0)
                {
                    return result;
                }

                return LanguagePrimitives.GenericComparisonWithComparer(comp, Cells, other.Cells);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // Hashes Cells first, then HullPairs. From 0, this line gives -1640531527 +
                // hash(Cells). The next line adds hash(HullPairs) plus that value shifted left by
                // 6 and right by 2, so swapping the two sets changes the result.
                hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, Cells) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, HullPairs) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var other = obj as ChainBuildStatus;
                if (other == null)
                {
                    return false;
                }

                return LanguagePrimitives.GenericEqualityWithComparer(comp, HullPairs, other.HullPairs)
                       && LanguagePrimitives.GenericEqualityWithComparer(comp, Cells, other.Cells);
            }

            public bool Equals(ChainBuildStatus obj)
            {
                if (obj == null)
                {
                    return false;
                }

                // Uses F#'s ER equality with no comparer passed, unlike the comparer overload
                // above.
                return LanguagePrimitives.GenericEqualityER(HullPairs, obj.HullPairs)
                       && LanguagePrimitives.GenericEqualityER(Cells, obj.Cells);
            }

            public override bool Equals(object obj)
            {
                var other = obj as ChainBuildStatus;
                if (other == null)
                {
                    return false;
                }

                return Equals(other);
            }

        }

        /// <summary>
        /// Adapts a C# lambda to the FSharpFunc type that the GenBuilder methods take.
        /// </summary>
        private static FSharpFunc<T, TResult> Fn<T, TResult>(Converter<T, TResult> f)
        {
            return FSharpFunc<T, TResult>.FromConverter(f);
        }

        /// <summary>
        /// Seeds a build with one random cell from PosGenerator.choosePos. The hull holds that cell
        /// with all of its board neighbours.
        /// </summary>
        internal static Gen<ChainBuildStatus> initBuilder(int dim) {
            var gen = GenBuilder.gen;


            return gen.Delay(Fn((Unit _) =>
                           {
                               return gen.Bind(PosGenerator.choosePos(dim), Fn((Tuple<int, int> pos) =>
                                                {
                                                    var items = SetModule.Singleton(pos);
                                                    var hull =
                                                        SetModule.Singleton(new Tuple<Tuple<int, int>, FSharpList<Tuple<int,int>>>(pos, Positionen.surrounding(dim, pos.Item1, pos.Item2)));
                                                    
                                                    return  gen.Return(new ChainBuildStatus(hull, items));
                                                }));
                           }));              
        }



        /// <summary>
        /// Picks one hull entry at random. Called only on a non-empty hull.
        /// </summary>
        private static Gen<Tuple<Tuple<int, int>, FSharpList<Tuple<int, int>>>> chooseFromHull(ChainBuildStatus status)
        {
            return Gen.elements(status.Hull);
        }

        /// <summary>
        /// The neighbours of (x, y) on the board that are not yet in the chain.
        /// </summary>
        private static FSharpList<Tuple<int, int>> freeInSurrounding(int dim, int x, int y, ChainBuildStatus status)
        {
            return ListModule.Filter(Fn((Tuple<int, int> t) => !SetModule.Contains(t, status.Items)), Positionen.surrounding(dim, x, y));
        }

        private static Gen<FSharpOption<ChainBuildStatus>> addToHull(int dim, ChainBuildStatus status)
        {
            var gen = GenBuilder.gen;
            return gen.Delay(Fn((Unit _) =>
            {
                // An empty hull yields None, which is null for an F# option. generate treats that
                // as a signal to stop.
                if (SetModule.IsEmpty(status.Hull))
                {
                    return gen.Return<FSharpOption<ChainBuildStatus>>(null);
                }

                return gen.Bind(chooseFromHull(status), Fn((Tuple<Tuple<int, int>, FSharpList<Tuple<int, int>>> hullEntry) =>
                {

                    // The drawn neighbour may already be in the chain, and then items2 equals
                    // Items.
                    var points = hullEntry.Item2;
                    return gen.Bind(Gen.elements(points), Fn((Tuple<int, int> point) =>
                    {
                                var items2 = status.Items.Add(point);

                                // Checked against the Items from before this step, so cells
                                // already in the chain are left out of the new hull entry.
                                var newForHull = freeInSurrounding(dim, point.Item1, point.Item2, status);
                                // An empty F# list has a null tail, so this branch runs when the
                                // point has no free neighbours. The cell is kept, but the hull
                                // gets no new entry.
                                if (newForHull.TailOrNull == null)
                                {
                                    return gen.Return(FSharpOption<ChainBuildStatus>.Some(new ChainBuildStatus(status.Hull, items2)));
                                }

                                var hull2 = new Tuple<Tuple<int, int>, FSharpList<Tuple<int,int>>>(point, newForHull);
                                // For example, drawing (2,3) whose only free neighbours are (2,4)
                                // and (3,3) adds the entry ((2,3), [(2,4); (3,3)]).
                                var hull = status.Hull.Add(hull2);

                                return gen.Return(FSharpOption<ChainBuildStatus>.Some(new ChainBuildStatus(hull, items2)));
                    }));
                                                                
                    
                }));
            }));
        }



        /// <summary>
        /// Runs up to n growth steps by recursion, each adding at most one cell. The result
        /// therefore has at most n more cells than status.
        /// </summary>
        private static Gen<ChainBuildStatus> generate(int dim, ChainBuildStatus status, int n) {
            var gen = GenBuilder.gen;
           return gen.Delay(Fn((Unit _) =>
            {
                if (n <= 0)
                {
                    return gen.Return(status);
                }

                return gen.Bind(addToHull(dim, status), Fn((FSharpOption<ChainBuildStatus> value) =>
                {
                    // A null option is None: growth stopped early, so the last status is returned
                    // as it stands.
                    if (value != null)
                    {
                        var status2 = value.Value;
                        return gen.ReturnFrom(generate(dim, status2, n - 1));                        
                    }

                    return gen.Return(status);
                }));

            }));
            
        }

        /// <summary>
        /// Returns only the cells. For example, maxCount 3 gives between 1 and 4 cells, fewer when
        /// a drawn neighbour was already in the chain.
        /// </summary>
        internal static Gen<FSharpSet<Tuple<int,int>>> generateChain(int dim, int maxCount) {
            var gen = GenBuilder.gen;
            return gen.Delay(Fn((Unit _) => gen.Bind(initBuilder(dim), Fn((ChainBuildStatus new_status) => gen.Bind(generate(dim, new_status, maxCount), Fn((ChainBuildStatus status) =>
                  {
                      return gen.Return(status.Items);
                  }))))));
        }

    }

}
