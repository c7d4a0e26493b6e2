namespace Belvovan.UK.BrightContracts.Data{public class StringKeyAndBooleanValue{public string Key{get;set;}public bool Value{get;set;}public StringKeyAndBooleanValue(){}}}
