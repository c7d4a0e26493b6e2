using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    public class DataFileTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        [Fact]
        public void CreatedFileIsOpenedAnEmployeeAddedSavedAndFoundOnReopening()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Department { Name = "Sales" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.Equal("Example Trading Ltd", entities.Employer.Name);
                Assert.Equal(_filePath, entities.FilePath);
                entities.Employees.AddObject(new Employee { Name = "Ann", Surname = "Walsh", JobTitle = "Clerk", DateOfBirth = new DateTime(1985, 3, 7, 0, 0, 0, DateTimeKind.Utc) });
                Assert.True(entities.HasChanges());
                entities.SaveChanges();
                Assert.False(entities.HasChanges());
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee employee = entities.Employees.Single();
                Assert.Equal("Ann Walsh", employee.FullName);
                Assert.Equal("Clerk", employee.JobTitle);
                Assert.Equal(new DateTime(1985, 3, 7), employee.DateOfBirth);
                Assert.Equal("Sales", entities.Departments.Single().Name);
            }
        }

        [Fact]
        public void RevertAllChangesDropsUnsavedAdditionsEditsAndDeletions()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } }, new[] { new Department { Name = "Sales" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                entities.Employees.Single().Surname = "Byrne";
                entities.DeleteObject(entities.Departments.Single());
                entities.Employees.AddObject(new Employee { Name = "Tom", Surname = "Hayes" });

                entities.RevertAllChanges();

                Assert.False(entities.HasChanges());
                Assert.Equal("Walsh", entities.Employees.Single().Surname);
                Assert.Single(entities.Local<Department>());
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.Equal("Walsh", entities.Employees.Single().Surname);
                Assert.Equal("Sales", entities.Departments.Single().Name);
            }
        }

        [Fact]
        public void SubcontractorWithPayslipRateAndDepartmentIsSavedAndReopened()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Department { Name = "Sales" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Subcontractor subcontractor = new Subcontractor { Type = SubcontractorType.SoleTrader, Name = "Sean", Surname = "Kelly", Utr = "1234567890", TaxPaymentStatus = SubcontractorTaxPaymentStatus.Net, TaxPeriodTypeId = TaxPeriodTypeId.Month };
                entities.Subcontractors.AddObject(subcontractor);
                subcontractor.HourlyRates.Add(new HourlyRate { Rate = 18.5m, Description = "Site work", IsAvailableToSubcontractors = true });
                subcontractor.DepartmentAssociations.Add(new SubcontractorDepartmentAssociation { Department = entities.Departments.Single(), Weighting = 1m, IsPrimary = true });
                subcontractor.Payslips.Add(new SubcontractorPayslip { IsOpen = true, TaxPeriodTypeId = TaxPeriodTypeId.Month, TaxPeriodNumber = 1, TaxPeriodEndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc), GrossPay = 1000m, CisDeductablePay = 1000m, CisDeduction = 200m, NetPay = 800m });
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Subcontractor subcontractor = entities.Subcontractors.Single();
                Assert.Equal("Sean Kelly", subcontractor.FullName);
                Assert.Equal(18.5m, subcontractor.HourlyRates.Single().Rate);
                Assert.True(subcontractor.HourlyRates.Single().IsCustom);
                Assert.Equal("Sales", subcontractor.DepartmentAssociations.Single().Department.Name);
                Assert.Equal(200m, subcontractor.GetOpenPayslip().CisDeduction);
                Assert.Same(subcontractor, entities.SubcontractorPayslips.Single().Subcontractor);
            }
        }

        [Fact]
        public void LastTaxMonthWithClosedSubcontractorPayslipsIsFoundForTheCisReturn()
        {
            Subcontractor subcontractor = new Subcontractor { Type = SubcontractorType.SoleTrader, Name = "Sean", Surname = "Kelly", TaxPaymentStatus = SubcontractorTaxPaymentStatus.Net, TaxPeriodTypeId = TaxPeriodTypeId.Week };
            subcontractor.Payslips.Add(new SubcontractorPayslip { IsOpen = false, TaxPeriodTypeId = TaxPeriodTypeId.Week, TaxPeriodNumber = 9, TaxPeriodEndDate = new DateTime(2025, 6, 7, 0, 0, 0, DateTimeKind.Utc) });
            subcontractor.Payslips.Add(new SubcontractorPayslip { IsOpen = true, TaxPeriodTypeId = TaxPeriodTypeId.Week, TaxPeriodNumber = 14, TaxPeriodEndDate = new DateTime(2025, 7, 12, 0, 0, 0, DateTimeKind.Utc) });
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { subcontractor });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                TaxMonth month = entities.GetLastMonthWithClosedSubcontractorPayslips();
                Assert.Equal(3, month.Number);
                Assert.Equal(new DateTime(2025, 7, 5), month.EndDate);
                Assert.Equal(new DateTime(2025, 6, 1), Entities.TaxWeeks[8].StartDate);
            }
        }

        [Fact]
        public void PayslipIsCalculatedSavedAndReopened()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                PeriodType monthly = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 };
                Period april = new Period { Type = monthly, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                Payslip payslip = new Payslip { Employee = entities.Employees.Single(), Period = april, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 3000m });
                entities.Payslips.AddObject(payslip);
                payslip.Calculate();
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Payslip payslip = entities.Employees.Single().GetOpenPayslip();
                Assert.Equal(3000m, payslip.GrossPay);
                Assert.Equal(3000m - payslip.Tax - payslip.EmployeeNIContributionMinusRefund, payslip.NetPay);
                Assert.Equal(390.20m, payslip.Tax);
                Assert.Equal(156.16m, payslip.EmployeeNIContribution);
                Assert.Equal("Monthly", payslip.PeriodType.Name);
                Assert.Same(payslip, entities.PeriodPayments.Single().Payslip);
            }
        }

        [Fact]
        public void HmrcPaymentsTotalTheMonthsClosedPayslipsAndCarryTheShortfall()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", AccountsOfficeReference = "123PA00012345" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Period april = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                Payslip payslip = new Payslip { Employee = entities.Employees.Single(), Period = april, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 3000m });
                payslip.StatutoryMaternityPayPayments.Add(new StatutoryMaternityPayPayment { Amount = 100m });
                entities.Payslips.AddObject(payslip);
                payslip.Calculate();
                payslip.IsOpen = false;
                payslip.PayDate = new DateTime(2025, 4, 30, 0, 0, 0, DateTimeKind.Utc);
                HmrcPayment.CreateHmrcPayments(entities, HmrcPaymentFrequency.Month);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Payslip payslip = entities.Payslips.Single();
                HmrcPayment month1 = entities.HmrcPayments.Single(e => e.PeriodEndDate == new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc));
                Assert.Equal(12, entities.HmrcPayments.Count());
                Assert.Equal(new DateTime(2025, 4, 6), month1.PeriodStartDate);
                Assert.Equal(payslip.Tax, month1.NetIncomeTax);
                Assert.Equal(92m, month1.TotalStatutoryMaternityPayRecovered);
                Assert.True(month1.HasRecoverableAmounts());
                decimal due = payslip.Tax + payslip.EmployeeNIContributionMinusRefund + payslip.EmployerNIContribution - 92m;
                Assert.Equal(due, month1.AmountDue);
                month1.AmountPaid = 100m;
                HmrcPayment month2 = entities.HmrcPayments.Single(e => e.PeriodEndDate == new DateTime(2025, 6, 5, 0, 0, 0, DateTimeKind.Utc));
                Assert.Equal(2, month2.MonthNumber);
                Assert.Equal(due - 100m, month2.AmountDue);
                month2.ResetBankPaymentDetails();
                Assert.Equal("123PA000123452602", month2.PaymentBankReference);
            }
        }

        [Fact]
        public void CarBenefitKeepsItsDetailsAsPropertiesAndWorksOutItsCashEquivalent()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Benefit benefit = new Benefit { Type = BenefitType.Car, TaxAccountingMethod = BenefitTaxAccountingMethod.P11d };
                benefit.Properties.Add(new BenefitProperty { Name = "MakeAndModel", StringValue = "Ford Focus" });
                benefit.Properties.Add(new BenefitProperty { Name = "ListPrice", DecimalValue = 30000m });
                benefit.Properties.Add(new BenefitProperty { Name = "Co2Emissions", StringValue = "120" });
                benefit.Properties.Add(new BenefitProperty { Name = "DateFirstRegistered", DateValue = new DateTime(2021, 1, 1, 0, 0, 0, DateTimeKind.Utc) });
                entities.Employees.Single().Benefits.Add(benefit);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Benefits.Car car = new Benefits.Car(entities.Employees.Single().Benefits.Single());
                Assert.Equal("Ford Focus", car.MakeAndModel);
                Assert.Equal(9000m, car.CashEquivalent);
                car.EmployeePrivateContribution = 500m;
                Assert.Equal(8500m, car.CashEquivalent);
                car.OnSaving();
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Benefit benefit = entities.Benefits.Single();
                Assert.Equal(500m, benefit.Properties.Single(e => e.Name == "EmployeePrivateContribution").DecimalValue);
                Assert.Equal(8500m, new Benefits.Car(benefit).CashEquivalent);
                Assert.NotNull(benefit.DateUpdated);
            }
        }

        [Fact]
        public void PiecePaymentsArePaidAndPaymentsNotLiableToTaxOrInsuranceAreLeftOut()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Period april = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                Payslip payslip = new Payslip { Employee = entities.Employees.Single(), Period = april, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 3000m });
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 200m, IsPayeDeducted = false, IsNationalInsuranceDeducted = false });
                payslip.PiecePayments.Add(new PiecePayment { PieceRate = new PieceRate { Name = "Box", DefaultRate = 2m, IsAvailableToEmployees = true }, Units = 50m, Rate = 2m, Amount = 100m, IsNationalInsuranceDeducted = false });
                entities.Payslips.AddObject(payslip);
                payslip.Calculate();
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Payslip payslip = entities.Payslips.Single();
                Assert.Equal(3300m, payslip.GrossPay);
                Assert.Equal(3100m, payslip.TaxablePay);
                Assert.Equal(3000m, payslip.NicablePay);
                Assert.Equal(3100m, payslip.SumOfLiablePayments);
                Assert.Equal("Box", payslip.PiecePayments.Single().PieceRate.Name);
            }
        }

        [Fact]
        public void AutoEnrolmentDeductionTakesTheSchemesRatesOnQualifyingEarningsBeforeTaxUnderANetPayArrangement()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                AeAccount account = new AeAccount { Type = AeAccountType.NestAe, Reference = "EMP123" };
                AeQualifyingScheme scheme = new AeQualifyingScheme { Name = "Staff" };
                account.Schemes.Add(scheme);
                entities.AeAccounts.AddObject(account);
                Period april = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                Payslip payslip = new Payslip { Employee = entities.Employees.Single(), Period = april, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 3000m });
                entities.Payslips.AddObject(payslip);
                new AeQualifyingSchemeDeduction(scheme, TaxReliefMethod.NetPayArrangement, payslip);
                payslip.Calculate();
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Payslip payslip = entities.Payslips.Single();
                AeQualifyingSchemeDeduction deduction = payslip.AeQualifyingSchemeDeductions.Single();
                Assert.Equal("Staff (NEST)", deduction.Scheme.Description);
                Assert.Equal(2480m, deduction.QualifyingEarnings);
                Assert.Equal(124m, deduction.EmployeeContributionAmount);
                Assert.Equal(74.40m, deduction.EmployerContributionAmount);
                Assert.Equal(2876m, payslip.TaxablePay);
                Assert.Equal(3000m - payslip.Tax - payslip.EmployeeNIContributionMinusRefund - 124m, payslip.NetPay);
            }
        }

        [Fact]
        public void AutoEnrolmentPreviewAssessesAnEligibleJobholderAndWorksOutTheMinimumContributions()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", AeStagingDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc) },
                new[] { new Employee { Name = "Ann", Surname = "Walsh", DateOfBirth = new DateTime(1990, 1, 1) } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee employee = entities.Employees.Single();
                Period april = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                employee.Payslips.Add(new Payslip { Period = april, IsOpen = true, EmployeePensionablePay = 3000m });

                AeAssessment assessment = AeAssessment.GetAssessmentPreview(employee);

                Assert.Equal("Eligible jobholder", assessment.Status);
                Assert.Equal(36000m, assessment.AnnualPensionablePay);
                Assert.Equal(2480m, assessment.PeriodQualifyingEarnings);
                Assert.Equal(124m, assessment.EmployeeContributionAmount);
                Assert.Equal(74.40m, assessment.EmployerContributionAmount);
            }
        }

        [Fact]
        public void PaternityLeavePutsItsPayOnTheOpenPayslip()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Tom", Surname = "Hayes", StartDate = new DateTime(2020, 1, 6, 0, 0, 0, DateTimeKind.Utc) } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee employee = entities.Employees.Single();
                Period may = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 2, StartDate = new DateTime(2025, 5, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 6, 5, 0, 0, 0, DateTimeKind.Utc) };
                entities.Payslips.AddObject(new Payslip { Employee = employee, Period = may, IsOpen = true, TaxCode = "1257L", StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable });
                OrdinaryPaternityLeave leave = new OrdinaryPaternityLeave { ExpectedBirthDate = new DateTime(2025, 5, 10, 0, 0, 0, DateTimeKind.Utc), QualifyingWeek = new DateTime(2025, 1, 19, 0, 0, 0, DateTimeKind.Utc), StartDate = new DateTime(2025, 5, 12, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 25, 0, 0, 0, DateTimeKind.Utc), StatutoryPaymentMethodId = 1, IsStatutoryPaySettingsLocked = true, IsUsingCalculatedAverageWeeklyEarnings = false, OverridingAverageWeeklyEarnings = 600m };
                employee.OrdinaryPaternityLeaves.Add(leave);
                leave.OnChanged();
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Payslip payslip = entities.Employees.Single().GetOpenPayslip();
                OrdinaryStatutoryPaternityPayPayment payment = payslip.OrdinaryStatutoryPaternityPayPayments.Single();
                Assert.Equal("Two pay weeks", payment.Description);
                Assert.Equal(payment.Amount, payslip.GrossPay);
                Assert.Equal(374.36m, payment.Amount);
            }
        }

        [Fact]
        public void NeonatalCareLeaveBlockPutsItsPayOnTheOpenPayslip()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh", StartDate = new DateTime(2020, 1, 6, 0, 0, 0, DateTimeKind.Utc) } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee employee = entities.Employees.Single();
                Period may = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 2, StartDate = new DateTime(2025, 5, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 6, 5, 0, 0, 0, DateTimeKind.Utc) };
                entities.Payslips.AddObject(new Payslip { Employee = employee, Period = may, IsOpen = true, TaxCode = "1257L", StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable });
                NeonatalCareLeave leave = new NeonatalCareLeave { StartDate = new DateTime(2025, 5, 12, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 25, 0, 0, 0, DateTimeKind.Utc), QualifyingWeek = new DateTime(2025, 4, 27, 0, 0, 0, DateTimeKind.Utc), StatutoryPaymentMethodId = 1, OverridingAverageWeeklyEarnings = 600m };
                leave.Blocks.Add(new NeonatalCareLeaveBlock { Tier = 1, StartDate = leave.StartDate, EndDate = leave.EndDate });
                employee.NeonatalCareLeaves.Add(leave);
                leave.OnChanged();
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Payslip payslip = entities.Employees.Single().GetOpenPayslip();
                StatutoryNeonatalCarePayPayment payment = payslip.StatutoryNeonatalCarePayPayments.Single();
                Assert.Equal("Two pay weeks", payment.Description);
                Assert.Equal(374.36m, payment.Amount);
                Assert.Equal(payment.Amount, payslip.GrossPay);
            }
        }

        [Fact]
        public void OneDayNeonatalCareLeaveBlockCountsOneWeek()
        {
            DateTime day = new DateTime(2025, 5, 12, 0, 0, 0, DateTimeKind.Utc);
            Assert.Equal(1, new NeonatalCareLeaveBlock { StartDate = day, EndDate = day }.NumberOfWeeks);
        }

        [Fact]
        public void ParentalBereavementLeaveBlockPaysNinetyPercentOfEarningsBelowTheStatutoryRate()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh", StartDate = new DateTime(2020, 1, 6, 0, 0, 0, DateTimeKind.Utc) } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee employee = entities.Employees.Single();
                Period may = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 2, StartDate = new DateTime(2025, 5, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 6, 5, 0, 0, 0, DateTimeKind.Utc) };
                entities.Payslips.AddObject(new Payslip { Employee = employee, Period = may, IsOpen = true, TaxCode = "1257L", StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable });
                ParentalBereavementLeave leave = new ParentalBereavementLeave { StartDate = new DateTime(2025, 5, 12, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 18, 0, 0, 0, DateTimeKind.Utc), QualifyingWeek = new DateTime(2025, 4, 27, 0, 0, 0, DateTimeKind.Utc), StatutoryPaymentMethodId = 1, AverageWeeklyEarnings = 200m };
                leave.Blocks.Add(new ParentalBereavementLeaveBlock { StartDate = leave.StartDate, EndDate = leave.EndDate });
                employee.ParentalBereavementLeaves.Add(leave);
                leave.OnChanged();
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                StatutoryParentalBereavementPayPayment payment = entities.Employees.Single().GetOpenPayslip().StatutoryParentalBereavementPayPayments.Single();
                Assert.Equal("One pay week.", payment.Description);
                Assert.Equal(180m, payment.Amount);
            }
        }

        [Fact]
        public void MidYearStartSummaryListsTheStartingAmounts()
        {
            Employer employer = new Employer { Name = "Example Trading Ltd" };
            Employee employee = new Employee { Name = "Ann", Surname = "Walsh", TaxCode = "1257L", IsPeriodOneBasis = true, StartingCumulativeTaxablePay = 12000m, StartingCumulativeTax = 1234.5m };
            employee.StartingNationalInsuranceTableSummaries.Add(new StartingNationalInsuranceTableSummary { NationalInsuranceTable = NationalInsuranceTable.A, NicablePay = 12000m, EmployeeNIContribution = 400m, TotalNIContribution = 1000m });

            string html = new Belvovan.UK.BrightPay.Data.Documents.MidYearStartSummaryDocument(employer, new List<Employee> { employee }).WithDefaultTableClasses().GetHtml();

            Assert.Contains("Mid Year Start Summary", html);
            Assert.Contains("1257L w1m1", html);
            Assert.Contains("1,234.50", html);
            Assert.Contains("600.00", html);
        }

        [Fact]
        public void NationalInsuranceTableIsDiscernedFromAgeCircumstanceAndLocation()
        {
            Employee employee = new Employee { NationalInsuranceAge = NationalInsuranceAge.AtLeast16AndUnder21, NationalInsuranceCircumstance = NationalInsuranceCircumstance.None, NationalInsuranceLocation = NationalInsuranceLocation.EnglishOrWelshMariner };

            Assert.Equal(NationalInsuranceTable.Y, employee.DiscernNationalInsuranceTable());
        }

        [Fact]
        public void OpeningAMissingFileFailsInsteadOfCreatingIt()
        {
            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.ThrowsAny<Exception>(() => entities.Employees.Count());
            }

            Assert.False(File.Exists(_filePath));
        }
    }
}
