/*
 * Holds per-field metadata for Structure fields: node kind and name, required flag, pattern,
 * format, length limit, true and false texts, and converters.
 */
using System;

namespace Belvovan.UK.GovTalk
{
    [AttributeUsage(AttributeTargets.Field)]
    class NodeAttribute : Attribute
    {
        public NodeType Type;
        public string   Name;
        public bool     IsRequired;
        public string   Pattern;
        public string   StringFormat;
        public int      MaxLength;
        public string   ValueIfTrue;
        public string   ValueIfFalse;
        public bool     IncludeIfNull;
        public object   [] ValueConverters;
    }
}
