namespace Belvovan.IE.BrightContracts.Data {
	using System;
	using System.ComponentModel;
	using System.Data.Objects.DataClasses;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[EdmEntityTypeAttribute(NamespaceName="BrightContracts", Name="PhoneNumber")]
	[Serializable()]
	[DataContractAttribute(IsReference=true)]
	public class PhoneNumber : EntityObject, IPrimaryableEmployeeItem, IEmployeeItem, IEntityWithId, IEntity
	{
		#region Primitive Properties
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[DataMemberAttribute()]
		public int Id
		{
			get
			{
				return _Id;
			}
			set
			{
				if (_Id != value)
				{
					this.ReportPropertyChanging("Id");
					_Id = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Id");
				}
			}
		}
		private int _Id;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public int EmployeeId
		{
			get
			{
				return _EmployeeId;
			}
			set
			{
				if (_EmployeeId != value)
				{
					this.ReportPropertyChanging("EmployeeId");
					_EmployeeId = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("EmployeeId");
				}
			}
		}
		private int _EmployeeId;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string Type
		{
			get
			{
				return _Type;
			}
			set
			{
				if (_Type != value)
				{
					this.ReportPropertyChanging("Type");
					_Type = StructuralObject.SetValidValue(value, true);
					this.ReportPropertyChanged("Type");
				}
			}
		}
		private string _Type;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string Value
		{
			get
			{
				return _Value;
			}
			set
			{
				if (_Value != value)
				{
					this.ReportPropertyChanging("Value");
					_Value = StructuralObject.SetValidValue(value, true);
					this.ReportPropertyChanged("Value");
				}
			}
		}
		private string _Value;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsPrimary
		{
			get
			{
				return _IsPrimary;
			}
			set
			{
				if (_IsPrimary != value)
				{
					this.ReportPropertyChanging("IsPrimary");
					_IsPrimary = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("IsPrimary");
					this.OnIsPrimaryChanged();
				}
			}
		}
		private bool _IsPrimary;
		private void OnIsPrimaryChanged()
		{
			// Make sure we aren't in the middle of detaching the entity ourself
			if(this.EntityState == System.Data.EntityState.Detached)
				return;

			if(Employee == null || !IsPrimary)
				return;

			foreach(var phoneNumber in Employee.PhoneNumbers.Where(e => e != this))
				phoneNumber.IsPrimary = false;
		}

		#endregion
		#region Navigation Properties
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightContracts", "EmployeePhoneNumber", "Employee")]
		public Employee Employee
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightContracts.EmployeePhoneNumber", "Employee").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightContracts.EmployeePhoneNumber", "Employee").Value = value;
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<Employee> EmployeeReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightContracts.EmployeePhoneNumber", "Employee");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightContracts.EmployeePhoneNumber", "Employee", value);
				}
			}
		}

		#endregion
		System.Data.EntityState IEntity.EntityState { get { return this.EntityState; } }
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[EdmEntityTypeAttribute(NamespaceName="BrightContracts", Name="PhoneNumberType")]
	[Serializable()]
	[DataContractAttribute(IsReference=true)]
	public class PhoneNumberType : EntityObject, IEntityWithId, IEntity
	{
		#region Primitive Properties
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[DataMemberAttribute()]
		public int Id
		{
			get
			{
				return _Id;
			}
			set
			{
				if (_Id != value)
				{
					this.ReportPropertyChanging("Id");
					_Id = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Id");
				}
			}
		}
		private int _Id;
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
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
					this.ReportPropertyChanging("Name");
					_Name = StructuralObject.SetValidValue(value, false);
					this.ReportPropertyChanged("Name");
				}
			}
		}
		private string _Name;

		#endregion
		System.Data.EntityState IEntity.EntityState { get { return this.EntityState; } }
	}
}
