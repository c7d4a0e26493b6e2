using System.Data.Entity.Core.Objects.DataClasses;

// The entity types of this assembly are mapped by their attributes (EdmEntityType,
// EdmScalarProperty, EdmRelationshipNavigationProperty) to the BrightPayModel conceptual model
// in BrightPay.csdl.
[assembly: EdmSchema]
