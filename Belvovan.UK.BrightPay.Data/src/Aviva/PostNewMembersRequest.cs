/*
 * Builds and tracks a pension web service request that enrols new scheme members. The public
 * constructor turns a set of enrolments into a JSON body grouped by scheme name. The message
 * constructor rebuilds the request from a stored message, and the Enrolments getter recovers the
 * enrolments from that JSON when first read. ProcessResponse moves the request and its enrolments
 * to polling on an Accepted reply, or rejects them otherwise. OnPollComplete later closes the
 * thread and settles each enrolment, and Reset returns them to unsent so they can be resent.
 * PostRequest is the shared POST base: it caches the UTF-8 body bytes and tags each request with a
 * fresh correlation attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Belvovan.BrightPay.Cloud.Client;
using Belvovan.UK.Workings;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.Aviva
{
  public sealed class PostNewMembersRequest : PostRequest
  {
    /// <summary>
    /// Both flags return true, so each instance opens its own thread; OnPollComplete closes it by
    /// setting Thread.IsComplete.
    /// </summary>
    public override bool IsRequest
    {
      get
      {
        return true;
      }
    }

    public override bool IsStartOfThreadRequest
    {
      get
      {
        return true;
      }
    }
    public override string Description
    {
      get
      {
        return "New Members Request";
      }
    }

    /// <summary>
    /// The public constructor fills this field directly, while a request loaded from a message
    /// leaves it null until Enrolments is first read.
    /// </summary>
    private List<AeEnrolment> _enrolments;
    /// <summary>
    /// Built on first read from the stored JSON when the request was loaded from a message. Each
    /// matched identifier is looked up as the identifier that was sent: the employee's works
    /// number, or the employee Guid when there is no works number. An exception stops the scan and keeps
    /// whatever was collected so far.
    /// </summary>
    internal List<AeEnrolment> Enrolments
    {
      get
      {
        if (_enrolments == null)
        {
          _enrolments = new List<AeEnrolment>();
          try
          {
            // The pattern allows spaces after the colon and an identifier made of letters, digits
            // and hyphens, so "alternativeUniqueIdentifier": "W-102" yields W-102.
            Regex regex = new Regex(Regex.Escape("\"alternativeUniqueIdentifier\":") + @" *""([A-Za-z0-9\-]+)""", RegexOptions.IgnoreCase);
            MatchCollection matches = regex.Matches(Content);

            foreach (Match m in matches)
            {
              string guid = m.Groups[1].Value;
              Employee employee = Thread.Account.Context.Employees.ToList().FirstOrDefault(e => (!string.IsNullOrEmpty(e.WorksNumber) ? e.WorksNumber : e.Guid) == guid);
              // Of the employee's enrolments in schemes of this thread's account, the one with the
              // latest MembershipDate is taken; an employee with none adds nothing.
              var enrolment = employee?.Enrolments.Where(e => e.Scheme.Account == Thread.Account).OrderByDescending(e => e.MembershipDate).FirstOrDefault();
              if (enrolment != null)
                _enrolments.Add(enrolment);
            }
          }
          catch
          { }
        }
        return _enrolments;
      }
      private set
      {
        _enrolments = value;
      }
    }

    internal PostNewMembersRequest(AeWebServiceMessage message)
      : base(message)
    { }

    public PostNewMembersRequest(AeAccount account, IEnumerable<AeEnrolment> enrolments)
      : base(account, AvivaMessageType.NewMembers, BaseUrl + "/pensionBusinessProcesses/newMembers")
    {
      // Every enrolment passed in is kept, including ones skipped below for lacking a payslip or
      // deduction, so status changes in ProcessResponse, Reset and OnPollComplete reach them too.
      Enrolments = enrolments.ToList();
      Dictionary<string, object> jsonObj = new Dictionary<string, object>();
      // The top-level groupNumber is the account's first scheme name, or an empty string when the
      // account has no schemes.
      jsonObj["groupNumber"] = account.Schemes.FirstOrDefault()?.Name ?? string.Empty;
      jsonObj["categories"] = new List<Dictionary<string, object>>();

      // There is one category per scheme name, so enrolments in schemes that share a name fall
      // into the same category.
      foreach (IGrouping<string, AeEnrolment> groupedEnrolment in Enrolments.GroupBy(e => e.Scheme.Name))
      {
        Dictionary<string, object> category = new Dictionary<string, object>();
        category["groupNumber"] = groupedEnrolment.Key;
        category["pensionPlans"] = new List<Dictionary<string, object>>();

        foreach (AeEnrolment enrolment in groupedEnrolment)
        {
          Employee employee = enrolment.Employee;
          Payslip payslip = enrolment.GetFirstMembershipPayslip();

          // An enrolment without a first membership payslip, or whose payslip has no qualifying
          // deduction for this account, produces no plan; its category can therefore end up empty.
          if (payslip == null)
            continue;

          AeQualifyingSchemeDeduction schemeDeduction = payslip.AeQualifyingSchemeDeductions.FirstOrDefault(f => f.Scheme.AeAccountId == account.Id);
          if (schemeDeduction == null)
            continue;
          Dictionary<string, object> plan = new Dictionary<string, object>();
          Dictionary<string, object> planholder = new Dictionary<string, object>();
          plan["planholders"] = planholder;
          if (!string.IsNullOrEmpty(employee.Title))
            planholder["title"] = employee.Title;
          planholder["forename"] = employee.Name.Trim();
          planholder["lastName"] = employee.Surname.Trim();
          planholder["dateOfBirth"] = employee.DateOfBirth?.ToString(PostRequest.DateFormat);
          // Any gender other than Male is sent as "Female".
          planholder["gender"] = employee.Gender == Gender.Male ? "Male" : "Female";
          // Spaces are removed, but a trailing space survives as a single space: "AB 12 34 56 "
          // becomes "AB123456 ", while "AB 12 34 56 C" becomes "AB123456C".
          if (!string.IsNullOrEmpty(employee.NationalInsuranceNumber))
            planholder["nationalInsuranceNumber"] = employee.NationalInsuranceNumber.EndsWith(" ") ? employee.NationalInsuranceNumber.Replace(" ", "") + " " : employee.NationalInsuranceNumber.Replace(" ", "");
          // The Enrolments getter searches for this value when the request is reloaded, so
          // changing the rule here breaks that lookup.
          planholder["alternativeUniqueIdentifier"] = !string.IsNullOrEmpty(employee.WorksNumber) ? employee.WorksNumber : employee.Guid;
          Dictionary<string, object> address = new Dictionary<string, object>();
          planholder["postalAddresses"] = address;
          if (!string.IsNullOrEmpty(employee.AddressLine1))
            address["addressLine1"] = employee.AddressLine1.Trim();
          if (!string.IsNullOrEmpty(employee.AddressLine2))
            address["addressLine2"] = employee.AddressLine2.Trim();
          if (!string.IsNullOrEmpty(employee.AddressLine3))
            address["addressLine3"] = employee.AddressLine3.Trim();
          if (!string.IsNullOrEmpty(employee.AddressLine4))
            address["addressLine4"] = employee.AddressLine4.Trim();
          address["postcode"] = employee.PostCode?.Trim();
          // One period's pensionable pay is scaled to a year by the period type's NumberInYear
          // before rounding; for example, 1,500 with a NumberInYear of 12 gives 18,000.
          planholder["annualSalary"] = Belvovan.UK.Workings.Extensions.RoundToNearestPound(payslip.EmployeePensionablePay * payslip.Period.Type.NumberInYear);
          // The enrolment, opt-in and join dates are checked in that order, and the first one that
          // is set decides the type; with none set, the value is null.
          planholder["employeeType"] = enrolment.EnrolmentDate != null ? "Eligible" : (enrolment.OptInDate != null ? "Non-eligible" : (enrolment.JoinDate != null ? "Entitled" : null));
          if (enrolment.OptInDate != null)
            planholder["optInDate"] = enrolment.OptInDate.Value.ToString(PostRequest.DateFormat);
          if (enrolment.EnrolmentDate != null)
            planholder["automaticEnrolmentDate"] = enrolment.EnrolmentDate.Value.ToString(PostRequest.DateFormat);
          // Retirement age is sent only when a date of birth is known.
          if (employee.DateOfBirth != null)
            planholder["retirementAge"] = employee.RetirementAge;
          if (enrolment.JoinDate != null)
            plan["dateJoinedScheme"] = enrolment.JoinDate.Value.ToString(PostRequest.DateFormat);
          List<Dictionary<string, object>> regularContributions = new List<Dictionary<string, object>>();
          plan["regularContributions"] = regularContributions;

          // Each contribution line is added only when the payslip shows a positive amount for that
          // side, so a plan carries zero, one or two lines.
          if (schemeDeduction.EmployeeContributionAmount > 0.00M)
          {
            Dictionary<string, object> contribution = new Dictionary<string, object>
            { { "contributor", "Employee" } };
            regularContributions.Add(contribution);
            // The percentage is the greater of what the payslip actually deducted and the scheme's
            // employee rate at the start of the payroll calendar.
            contribution["annualSalaryPercentage"] = Math.Max(schemeDeduction.GetActualEmployeeContributionPercentage(), schemeDeduction.Scheme.GetEmployeeContributionRate(Belvovan.UK.Workings.Constants.StartOfPayrollCalendar));
            // Short weekly periods are scaled up to four weeks. A weekly basis with Length 1 turns
            // 10.00 into 40.00, and Length 2 turns 25.00 into 50.00. A Length of 4 or more, or any
            // non-weekly basis, is sent unchanged.
            contribution["netAmount"] = payslip.Period.Type.Basis == PeriodTypeBasis.Weekly && payslip.Period.Type.Length < 4 ? schemeDeduction.EmployeeContributionAmount * (4M / payslip.Period.Type.Length) : schemeDeduction.EmployeeContributionAmount;
          }
          if (schemeDeduction.EmployerContributionAmount > 0.00M)
          {
            Dictionary<string, object> contribution = new Dictionary<string, object>
            { { "contributor", "Employer" } };
            regularContributions.Add(contribution);
            contribution["annualSalaryPercentage"] = Math.Max(schemeDeduction.GetActualEmployerContributionPercentage(), schemeDeduction.Scheme.GetEmployerContributionRate(Belvovan.UK.Workings.Constants.StartOfPayrollCalendar));
            contribution["grossAmount"] = payslip.Period.Type.Basis == PeriodTypeBasis.Weekly && payslip.Period.Type.Length < 4 ? schemeDeduction.EmployerContributionAmount * (4M / payslip.Period.Type.Length) : schemeDeduction.EmployerContributionAmount;
            // The salary exchange flag comes from the payslip's account field value and counts as
            // false when that value is absent.
            if (AeAccountFieldValue.GetBoolean(payslip.AeAccountFieldValues.FirstOrDefault(e => e.Field == AeAccountField.Aviva_IsSalaryExchange), false))
              contribution["contributionSubType"] = "Salary Exchange";
          }
          ((List<Dictionary<string, object>>)category["pensionPlans"]).Add(plan);
        }
        ((List<Dictionary<string, object>>)jsonObj["categories"]).Add(category);
      }

      // Content must be complete before OnInitialised runs and before Utf8Bytes is first read,
      // since those bytes are cached from it.
      Content = CollectionUtilities.Serialise(jsonObj, true);

      OnInitialised();
    }

    /// <summary>
    /// A 202 Accepted reply moves the request and every carried enrolment to Polling. Any other
    /// status rejects the request at once and finishes it through OnPollComplete.
    /// </summary>
    protected override void ProcessResponse(AvivaApiResponse response)
    {
      if (response.HttpStatusCode == HttpStatusCode.Accepted)
      {
        Status = AeWebServiceRequestStatus.Polling;
        foreach (AeEnrolment enrolment in Enrolments)
        {
          enrolment.SubmissionStatus = AeSubmissionStatus.Polling;
        }
        Thread.Account.RefreshEnrolmentSubmissionStatus(false);
      }
      else
      {
        Status = AeWebServiceRequestStatus.Rejected;
        this.OnPollComplete(null, response);
      }
    }
    /// <summary>
    /// Resets all containing records so they can be requeued and resent
    /// </summary>
    internal override void Reset()
    {
      // Base state is reset first, then every enrolment the request carries returns to Unsent.
      base.Reset();
      foreach (var enrolment in Enrolments)
      {
        enrolment.SubmissionStatus = AeSubmissionStatus.Unsent;
      }
    }
    /// <summary>
    /// Closes the thread and settles enrolment status from the request's Status. Accepted marks
    /// each enrolment sent, Rejected marks each one rejected, and any other status leaves them
    /// unchanged. The account's summary is refreshed in every case.
    /// </summary>
    internal void OnPollComplete(AvivaApiRequest request, AvivaApiResponse response)
    {
      Thread.IsComplete = true;
      if (Status == AeWebServiceRequestStatus.Accepted)
      {
        foreach (AeEnrolment enrolment in Enrolments)
        {
          enrolment.MarkSubmissionAsSent();
        }
      }
      else if (Status == AeWebServiceRequestStatus.Rejected)
      {
        foreach (AeEnrolment enrolment in Enrolments)
        {
          enrolment.SubmissionStatus = AeSubmissionStatus.Rejected;
        }
      }

      Thread.Account.RefreshEnrolmentSubmissionStatus(false);
    }
  }

  public abstract class PostRequest : AvivaApiRequest
  {
    /// <summary>
    /// Cached UTF-8 encoding of Content, built on the first read of Utf8Bytes; a later change to
    /// Content is not reflected.
    /// </summary>
    private byte[] _utf8Bytes;
    protected internal byte[] Utf8Bytes
    {
      get
      {
        return _utf8Bytes ?? (_utf8Bytes = Encoding.UTF8.GetBytes(Content));
      }
    }

    protected PostRequest(AeWebServiceMessage message)
      : base(message)
    { }

    protected PostRequest(AeAccount account, AvivaMessageType type, string url)
       : base(account, type, "POST", url)
    { }

    protected PostRequest(AeContributionsSubmission submission, AvivaMessageType type, string url)
       : base(submission, type, "POST", url)
    { }

    protected PostRequest(AeWebServiceThread thread, AvivaMessageType type, string url)
       : base(thread, type, "POST", url)
    { }

    protected sealed override void InitialiseAttributes()
    {
      // Each request carries a randomly generated correlation identifier (a GUID).
      SetAttribute("CorrelationId", Guid.NewGuid().ToString("D"));
    }
  }
}
