/*
 * Lists the 32 counties as an enum that the Entity Framework model and data contract serialization
 * can both carry, each with a Description text for display.
 */
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// EdmEnumTypeAttribute ties this enum to the County enum type in the BrightPayModel conceptual
    /// model, so Entity Framework can map it to a column. DataContract, with EnumMember on each
    /// value, lets DataContractSerializer write the members by name.
    /// </summary>
    [DataContract][EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "County")]
    public enum County
    {
        /// <summary>
        /// No values are given, so each member takes its position counting from 0: Antrim is 0,
        /// Dublin is 9 and Wicklow is 31. Entity Framework stores the underlying integer. A county
        /// inserted anywhere but the end would shift every later value, and existing rows would
        /// then read as different counties.
        /// </summary>
        [EnumMember][Description("Antrim")]
        Antrim,
        [EnumMember][Description("Armagh")]
        Armagh,
        [EnumMember][Description("Carlow")]
        Carlow,
        [EnumMember][Description("Cavan")]
        Cavan,
        [EnumMember][Description("Clare")]
        Clare,
        [EnumMember][Description("Cork")]
        Cork,
        [EnumMember][Description("Derry")]
        Derry,
        [EnumMember][Description("Donegal")]
        Donegal,
        [EnumMember][Description("Down")]
        Down,
        [EnumMember][Description("Dublin")]
        Dublin,
        [EnumMember][Description("Fermanagh")]
        Fermanagh,
        [EnumMember][Description("Galway")]
        Galway,
        [EnumMember][Description("Kerry")]
        Kerry,
        [EnumMember][Description("Kildare")]
        Kildare,
        [EnumMember][Description("Kilkenny")]
        Kilkenny,
        [EnumMember][Description("Laois")]
        Laois,
        [EnumMember][Description("Leitrim")]
        Leitrim,
        [EnumMember][Description("Limerick")]
        Limerick,
        [EnumMember][Description("Longford")]
        Longford,
        [EnumMember][Description("Louth")]
        Louth,
        [EnumMember][Description("Mayo")]
        Mayo,
        [EnumMember][Description("Meath")]
        Meath,
        [EnumMember][Description("Monaghan")]
        Monaghan,
        [EnumMember][Description("Offaly")]
        Offaly,
        [EnumMember][Description("Roscommon")]
        Roscommon,
        [EnumMember][Description("Sligo")]
        Sligo,
        [EnumMember][Description("Tipperary")]
        Tipperary,
        [EnumMember][Description("Tyrone")]
        Tyrone,
        [EnumMember][Description("Waterford")]
        Waterford,
        [EnumMember][Description("Westmeath")]
        Westmeath,
        [EnumMember][Description("Wexford")]
        Wexford,
        [EnumMember][Description("Wicklow")]
        Wicklow
    }
}
