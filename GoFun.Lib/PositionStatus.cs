/*
 * The state of one board point; Empty is zero, so a newly allocated board starts empty.
 */
using System;
using Microsoft.FSharp.Core;

namespace GoFun.Lib
{
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public enum PositionStatus
    {
        Empty,
        Black,
        White
    }
}
