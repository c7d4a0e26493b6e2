namespace Belvovan.UK.BrightContracts.Data
{
}
