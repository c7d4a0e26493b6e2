#pragma warning disable 1591

using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.IE.BrightPay.Data
{
    #region Entities
    
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="EmailAddressType")]
	[Serializable()]
	[DataContractAttribute(IsReference=true)]
	public class EmailAddressType : EntityObject, IEntity
	{
        #region Primitive Properties

		[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[DataMemberAttribute()]
		public long Id
		{
			get
			{
				return _Id;
			}
			set
			{
				if (_Id != value)
				{
					ReportPropertyChanging("Id");
					_Id = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Id");
				}
			}
		}
		private long _Id;
    
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				if (_Name != value)
				{
					ReportPropertyChanging("Name");
					_Name = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("Name");
				}
			}
		}
		private string _Name;

		EntityState IEntity.EntityState
		{
			get
			{
				return EntityState;
			}
		}
    
    #endregion
    }
    #endregion
}
#pragma warning restore 1591
