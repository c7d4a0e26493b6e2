/*
 * Plain request and result types passed between callers and the cloud payroll service. They cover
 * saving a payroll to the cloud, processing pending payroll requests, launching a demo payroll and
 * fetching a management URL. Each output type extends BaseOutput and adds only the value its
 * operation returns.
 */
using System.Collections.Generic;
using Belvovan.BrightPay.Cloud.Data;
using System.Data.SQLite;
using System.Data.Entity.Core.EntityClient;
using Belvovan.BrightPay.Cloud.Client.Models;

namespace Belvovan.BrightPay.Cloud.Client
{
    public class OpenPayrollInfo
    {
        public string CloudPayrollID { get; set; }
    }

    public class SavePayrollToCloudInput
    {
        public string CloudPayrollID { get; set; }

        public IContext Context { get; set; }

        public int YearEnding { get; set; }

        /// <summary>
        /// When true, the caller asks for the save to go ahead even where it would otherwise be
        /// skipped.
        /// </summary>
        public bool Force { get; set; }
    }

    public class SavePayrollToCloudOutput : BaseOutput
    {
        /// <summary>
        /// Reports whether the save actually sent data, as distinct from the call succeeding.
        /// </summary>
        public bool Uploaded { get; set; }
    }

    public class ProcessRequestsOutput : BaseOutput
    {
        public List<ClientPayrollRequestItem> Requests { get; set; }
    }

    public class LaunchDemoPayrollInput
    {
        public IContext Context { get; set; }
    }

    public class LaunchDemoPayrollOutput : BaseOutput
    {
        public string DemoPayrollUrl { get; set; }
    }

    public class GetManageUrlInput
    {
        public string CloudPayrollID { get; set; }
    }

    public class GetManageUrlOutput : BaseOutput
    {
        public string ManageUrl { get; set; }
    }
}
