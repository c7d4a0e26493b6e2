/*
 * Internal node kinds for field mapping, and public error categories for credentials or data.
 */
using System;

namespace Belvovan.UK.GovTalk
{
    internal enum NodeType
    {
        Any,
        Element,
        Attribute,
        Text
    }

    public enum ErrorType
    {
        MissingCredentials,
        InvalidCredentials,
        InvalidData
    }
}
