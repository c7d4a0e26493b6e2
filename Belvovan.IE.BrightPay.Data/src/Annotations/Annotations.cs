// ReSharper disable once CheckNamespace

using System;

namespace Belvovan.IE.BrightPay.Data.Annotations
{
    /// <summary>
    /// Values are fixed so a marked parameter keeps the same condition meaning wherever the number
    /// is stored or compared.
    /// </summary>
    public enum AssertionConditionType {
        /// <summary>
        ///     Indicates that the marked parameter should be evaluated to true.
        /// </summary>
        IS_TRUE = 0,

        /// <summary>
        ///     Indicates that the marked parameter should be evaluated to false.
        /// </summary>
        IS_FALSE = 1,

        /// <summary>
        ///     Indicates that the marked parameter should be evaluated to null value.
        /// </summary>
        IS_NULL = 2,

        /// <summary>
        ///     Indicates that the marked parameter should be evaluated to not null value.
        /// </summary>
        IS_NOT_NULL = 3,
    }

    /// <summary>
    /// Flag values combine bitwise; UpdatedContent (6) already includes ModifyExistingContent (2)
    /// plus bit 4.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        UpdatedContent = 6,
    }

    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is 7, the union of Access, Assign and InstantiatedWithFixedConstructorSignature,
        /// and leaves out bit 8.
        /// </summary>
        Default = 7,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default and Itself share the value 1, so they are the same flag; WithMembers (3) is
        /// Itself plus Members.
        /// </summary>
        Default = 1,
        Itself = 1,
        Members = 2,
        WithMembers = 3,
    }
}
