/*
 * Class attribute that gives the default XML node name for a structure.
 */
namespace Belvovan.UK.GovTalk
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    internal class StructureAttribute : Attribute
    {
        public string DefaultNodeName;
    }
}
