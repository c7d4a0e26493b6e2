/*
 * Plain holder pairing a string key with a boolean value.
 */
namespace Belvovan.IE.BrightContracts.Data
{

    public class StringKeyAndBooleanValue
    {

        public string Key { get; set; }
        public bool Value { get; set; }

    }

}
