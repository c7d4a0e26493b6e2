using System;

namespace Belvovan.UK.BrightContracts.Data{public class DatabasePasswordNotCorrectException:Exception{public DatabasePasswordNotCorrectException():base("Incorrect password."){}}}
