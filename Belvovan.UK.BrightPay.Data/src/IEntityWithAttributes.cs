using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Additional interface for Entity classes that implement a local attributes extension instead of editing entity class.
    /// </summary>
    public interface IEntityWithAttributes : Belvovan.Utilities.IWithAttributes
    {
        /// <summary>
        /// The serialised Attributes column data.
        /// </summary>
        /// <value>
        /// The serialised attributes string.
        /// </value>
        string Attributes { get; set; }

        /// <summary>
        /// The deserialised attributes dictionary.
        /// </summary>
        Dictionary<string, object> AttributesDictionary { get; set; }
    }
}
