/*
 * Sends a PATCH to the company resource identified by the account's API user id. The body holds
 * only the employer's auto-enrolment staging date. The request data is built once in the
 * constructor and exposed through Data.
 */
using System.Collections.Generic;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data.SmartPension
{
    // https://api.smartpension.co.uk/docs#updating-a-company
    public class UpdateCompanyOperation : OperationWithData
    {
        private readonly Dictionary<string, object> _data;
        protected override Dictionary<string, object> Data => _data;

        public UpdateCompanyOperation(AeAccount account)
            : base($"companies/{account.ApiUserId}", "PATCH")
        {
            _data = new Dictionary<string, object>();
            var company = new Dictionary<string, object>();
            _data["company"] = company;

            // The staging date must be set, because Value throws on null. It is formatted with
            // DateFormat and nested under a 'company' key.
            company["staging_on"] = account.Context.Employer.AeStagingDate.Value.ToString(DateFormat);
        }

        internal override void OnResultReceived()
        {
            if (Result != null)
            {
                switch (Result.HttpStatus)
                {
                    case 200:
                    case 201:
                        break;
                }
            }
        }

        internal override void OnResultNotReceived()
        {
        }
    }
}
