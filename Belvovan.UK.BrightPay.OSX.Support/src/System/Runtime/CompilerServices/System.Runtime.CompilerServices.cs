/*
 * Declares an empty attribute that the C# compiler recognizes by its full name for caller member
 * name parameters.
 */
using System;

namespace System.Runtime.CompilerServices
{
    internal sealed class CallerMemberNameAttribute : Attribute
    {
    }
}
