/*
 * Maps one contract sections definition row for an Entity Framework object context: a key, a
 * required date and a required content string. Each setter skips unchanged values, then reports
 * the change to the tracker around the assignment, and EntityState is exposed through IEntity.
 */
namespace Belvovan.IE.BrightContracts.Data
{
    #region Using Directives

    using System;
    using System.Data.Objects.DataClasses;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Represents a definition of contract sections.
    /// </summary>
	[Serializable, 
	 EdmEntityType(NamespaceName="BrightContracts", Name="ContractSectionsDefinition"), 
	 DataContract(IsReference=true)]
	public class ContractSectionsDefinition : EntityObject, IEntityWithId
	{
        #region Id Property

        private int _Id;
		[EdmScalarProperty(EntityKeyProperty=true, IsNullable=false), 
         DataMember]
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
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        #endregion

        #region Date Property

        private DateTime _Date;

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false), 
         DataMember]
		public DateTime Date
		{
			get
			{
				return _Date;
			}
            set
            {
                // Compares the full DateTime value, so a different time of day on the same date
                // still counts as a change and is reported.
                if (_Date != value)
                {
                    ReportPropertyChanging("Date");
                    _Date = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Date");
                }
            }
        }

        #endregion

        #region Content Property

        private string _Content;

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), 
         DataMember]
		public string Content
		{
			get
			{
				return _Content;
			}
            set
            {
                if (_Content != value)
                {
                    ReportPropertyChanging("Content");
                    // Passing false makes SetValidValue reject null, so Content must always be
                    // set; an empty string is still allowed.
                    _Content = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Content");
                }
            }
        }

        #endregion

        #region IEntity Members

        /// <summary>
        /// Explicit implementation forwarding to EntityObject's EntityState for callers that see
        /// the entity only as IEntity.
        /// </summary>
        System.Data.EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }

        #endregion
    }
}
