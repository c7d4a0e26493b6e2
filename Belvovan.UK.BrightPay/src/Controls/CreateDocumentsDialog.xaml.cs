using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml;
using Belvovan.BrightPay.Cloud.Common;
using NLog;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Documents;
using Belvovan.UK.BrightPay.UI;
using Belvovan.UK.BrightPay.UI.Employees;
using Belvovan.UK.BrightPay.UI.Payroll;
using Belvovan.UK.Workings;
using TaxPeriod = Belvovan.UK.BrightPay.Data.TaxPeriod;
using Belvovan.Utilities;
using DispatcherClient = Belvovan.Utilities.DispatcherClient;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Documents;
using Belvovan.Windows.Validation;
using Application = System.Windows.Application;
using FlowDocument = Belvovan.Utilities.Documents.FlowDocument;

namespace Belvovan.UK.BrightPay.Controls
{
	/// <summary>
	/// Interaction logic for CreateDocumentsDialog.xaml.
	/// </summary>
	public partial class CreateDocumentsDialog : Window
	{
		#region Construction / Event Handlers

		/// <summary>
		/// Initializes a new instance of the <see cref="CreateDocumentsDialog"/> class.
		/// </summary>
		/// <param name="mode">The mode.</param>
		/// <param name="target">The target.</param>
		/// <param name="document">The document.</param>
		public CreateDocumentsDialog(CreateDocumentsDialogMode mode, CreateDocumentsDialogTarget target, CreateDocumentsDialogDocument document)
		{
			/* Set properties. */
			Mode = mode;
			// Mode, Target and Document are set before the XAML loads because the mode-only styles
			// and the Loaded handler branch on them. ParentEntity is a plain property and must be
			// set before the window loads.
			Target = target;
			Document = document;

			/* Initialize. */
			InitializeComponent();
		}

		/// <summary>
		/// Called when [loaded].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void Window_Loaded(object sender, RoutedEventArgs args)
		{
			// Detached on first run so the setup below, which builds controls and bindings,
			// happens once even if Loaded is raised again.
			Loaded -= Window_Loaded;

			// Snapshot taken before any defaults are restored, so a context that already held
			// unsaved edits when the dialog opened is never saved by this dialog's closing
			// handler; only a context that was clean on entry gets everything changed here
			// (template choices, subjects, file names) committed on close.
			_alreadyHasChanges = Entities.HasChanges();

			// Runs after the snapshot, so whatever this resets counts as the dialog's own change
			// and is saved on close only when the context was clean on entry.
			Entities.Employer.RestoreDefaultDocumentSettings();

			// The title starts with the mode name, for example "Print P60 End of Year
			// Certificates", followed by a suffix naming the parent. PrintPreview later strips the
			// leading mode word back off.
			Title = Mode + " " + (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip ? "Payslips"
				: Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P45 ? "P45 Details of Employee Leaving Work"
				: Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P60 ? "P60 End of Year Certificates"
				: Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.Payslip ? "Payment and Deduction Statements"
				: Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.P60 ? "Subcontractor Year End Statements"
				: Document.ToString().Pluralise(true)) + (ParentEntity is Employee ? " - " + ((Employee)ParentEntity).Name + " " + ((Employee)ParentEntity).Surname
				: ParentEntity is Period ? string.Format(" - {0} Ending {1:d MMMM yyyy}", ((Period)ParentEntity).Type.Name, ((Period)ParentEntity).EndDate)
				: ParentEntity is Subcontractor ? " - " + ((Subcontractor)ParentEntity).Name
				: ParentEntity is TaxPeriod ? string.Format(" - {0} Ending {1:d MMMM yyyy}", ((TaxPeriod)ParentEntity).Type.Name, ((TaxPeriod)ParentEntity).EndDate) : null);

			/* Create selection list control. */
			if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip)
			{
				// Resource keys are built from Mode, for example
				// "EmailPeriodStatementsListHeaderTemplate"; a key that does not exist for a mode
				// makes FindResource throw. Employee ordering is disabled when the parent is a
				// single employee.
				var selectionListControl = new PayslipSelectionListControl
				{
					IsAutoSelect = true,
					IsEmployeeOrderingDisabled = ParentEntity is Employee,
					ListHeaderTemplate = ParentEntity is Period ? (DataTemplate)FindResource("{0}PeriodStatementsListHeaderTemplate".FormatInvariant(Mode))
						: ParentEntity is Employee ? (DataTemplate)FindResource("{0}EmployeeStatementsListHeaderTemplate".FormatInvariant(Mode)) : null,
					ListDataTemplate = ParentEntity is Period ? (DataTemplate)FindResource("{0}PeriodStatementsListDataTemplate".FormatInvariant(Mode))
						: ParentEntity is Employee ? (DataTemplate)FindResource("{0}EmployeeStatementsListDataTemplate".FormatInvariant(Mode)) : null
				};
				_selectionListControlContainer.Content = selectionListControl;

				/* Populate selection list control. */
				var payslips = ParentEntity is Period
					? ((Period)ParentEntity).Payslips.Where(e => !e.IsScheduled && !e.PrePayingPeriodNumber.HasValue).ToList()
					: ParentEntity is Employee 
					? ((Employee)ParentEntity).GetClosedPayslips().ToList()
					: new List<Payslip>();

				if (Mode == CreateDocumentsDialogMode.Email)
				{
					// Iterates over a copy because removing from a List while enumerating the same
					// list throws InvalidOperationException.
					foreach (var em in payslips.ToList())
					{
						// The pattern is not anchored, so an address passes if any part of it
						// matches; a null address is tested as an empty string and always fails.
						// Entries that fail are dropped and the "not listed" note is shown.
						if (Regex.IsMatch(em.Employee.PrimaryEmailAddressValue ?? string.Empty, @"[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?") == false)
						{
							IsIgnoringEntitiesWithNoEmailAddress = true;
							payslips.Remove(em);
						}
					}
				}

				// The second argument is null when every payslip is open and otherwise the
				// payslips that are not open. The list itself comes from a Period parent (without
				// scheduled or pre-paying payslips), from an Employee parent (closed payslips
				// only), or is empty for any other parent.
				selectionListControl.AddRange(payslips, payslips.All(e => e.IsOpen) ? null : payslips.Where(e => e.IsOpen == false), false);
			}
			else if (Target == CreateDocumentsDialogTarget.Employee)
			{
				var selectionListControl = new EmployeeSelectionListControl
				{
					IsAutoSelect = true,
					IsDisplayLeaversAsNormal = Document == CreateDocumentsDialogDocument.P45,
				};
				_selectionListControlContainer.Content = selectionListControl;

				/* Populate selection list control. */
				List<Employee> employees;
				if (Document == CreateDocumentsDialogDocument.P45)
					employees = Employee.GetP45Employees(Entities).ToList();
				else if (Document == CreateDocumentsDialogDocument.P60)
					employees = Employee.GetP60Employees(Entities).ToList();
				else if (Document == CreateDocumentsDialogDocument.P11D)
					employees = Entities.Local<Employee>().Where(e => e.IsP11DApplicable(true)).ToList();
				else
					employees = new List<Employee>();

				if (Mode == CreateDocumentsDialogMode.Email)
				{
					foreach (var em in employees.ToList())
					{
						if (Regex.IsMatch(em.PrimaryEmailAddressValue ?? string.Empty, @"[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?") == false)
						{
							IsIgnoringEntitiesWithNoEmailAddress = true;
							employees.Remove(em);
						}
					}
				}

				selectionListControl.AddRange(employees, false);
			}
			else if (Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.Payslip)
			{
				var selectionListControl = new SubcontractorPayslipSelectionListControl
				{
					IsAutoSelect = true,
					IsSubcontractorOrderingDisabled = ParentEntity is Subcontractor,
					ListHeaderTemplate = ParentEntity is TaxPeriod ? (DataTemplate)FindResource("SubcontractorsListHeaderTemplate")
						: ParentEntity is Subcontractor ? (DataTemplate)FindResource("TaxPeriodsListHeaderTemplate") : null,
					ListDataTemplate = ParentEntity is TaxPeriod ? (DataTemplate)FindResource("SubcontractorsListDataTemplate")
						: ParentEntity is Subcontractor ? (DataTemplate)FindResource("TaxPeriodsListDataTemplate") : null
				};
				_selectionListControlContainer.Content = selectionListControl;

				/* Populate selection list control. */
				var payslips = ParentEntity is TaxPeriod
					? ((TaxPeriod)ParentEntity).GetClosedSubcontractorPayslips(Entities).Where(e => e.NetPay != decimal.Zero).ToList()
					: ParentEntity is Subcontractor
						? ((Subcontractor)ParentEntity).GetClosedPayslips().ToList()
						: new List<SubcontractorPayslip>();

				if (Mode == CreateDocumentsDialogMode.Email)
				{
					foreach (var sp in payslips.ToList())
					{
						if (Regex.IsMatch(sp.Subcontractor.PrimaryEmailAddressValue ?? string.Empty, @"[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?") == false)
						{
							IsIgnoringEntitiesWithNoEmailAddress = true;
							payslips.Remove(sp);
						}
					}
				}

				selectionListControl.AddRange(payslips, false);
			}
			else if (Target == CreateDocumentsDialogTarget.Subcontractor)
			{
				var selectionListControl = new SubcontractorSelectionListControl
				{
					IsAutoSelect = true,
				};
				_selectionListControlContainer.Content = selectionListControl;

				/* Populate selection list control. */
				List<Subcontractor> subcontractors;
				if (Document == CreateDocumentsDialogDocument.P60)
					subcontractors = Entities.Local<Subcontractor>().Where(e => e.IsPaidInTaxYear()).ToList();
				else
					subcontractors = new List<Subcontractor>();

				if (Mode == CreateDocumentsDialogMode.Email)
				{
					foreach (var em in subcontractors.ToList())
					{
						if (Regex.IsMatch(em.PrimaryEmailAddressValue ?? string.Empty, @"[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?") == false)
						{
							IsIgnoringEntitiesWithNoEmailAddress = true;
							subcontractors.Remove(em);
						}
					}
				}

				selectionListControl.AddRange(subcontractors, false);
			}

			/* Set selection list control filter, if applicable. */
			if (_selectionListControlContainer.Content is ISelectionListControl selectionListControlForFilter)
			{
				// The "Has Email Address" quick filter is offered only outside Email mode, because
				// in Email mode entries without a matching address have already been removed. It
				// tests only for an empty value, so a non-empty address that the email pattern
				// would reject still counts as "Yes".
				selectionListControlForFilter.Filter = SelectionListFilter;
				/* Add 'has email address' filter option, if applicable. */
				if (Mode != CreateDocumentsDialogMode.Email)
				{
					(_selectionListControlContainer.Content as PayslipSelectionListControl)?.AddSelectByFilter("Has Email Address", new Dictionary<string, Func<Payslip, bool>>
					{
						{ "No", list => string.IsNullOrEmpty(list.Employee.PrimaryEmailAddressValue) },
						{ "Yes", list => !string.IsNullOrEmpty(list.Employee.PrimaryEmailAddressValue) },
					});
					(_selectionListControlContainer.Content as EmployeeSelectionListControl)?.AddSelectByFilter("Has Email Address", new Dictionary<string, Func<Employee, bool>>
					{
						{ "No", list => string.IsNullOrEmpty(list.PrimaryEmailAddressValue) },
						{ "Yes", list => !string.IsNullOrEmpty(list.PrimaryEmailAddressValue) },
					});
				}
			}

			/* Design Templates. */
			DesignTemplates = GetDesignTemplates(Mode, Target, Document);
			if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip && Mode == CreateDocumentsDialogMode.Print)
			{
				// A stored identifier that this mode no longer offers is replaced by the first
				// available template before binding, so the combo never binds to a missing value.
				if (DesignTemplates.Any(e => e.Identifier == Entities.Employer.PayslipPrintTemplate) == false)
					Entities.Employer.PayslipPrintTemplate = DesignTemplates.First().Identifier;
				// The binding has no source, so it resolves against the inherited DataContext, and
				// a change of selection writes the template choice straight back to that property.
				_templateComboBox.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Entities.Employer.PayslipPrintTemplate)));
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip && Mode == CreateDocumentsDialogMode.Email)
			{
				if (DesignTemplates.Any(e => e.Identifier == Entities.Employer.PayslipEmailTemplate) == false)
					Entities.Employer.PayslipEmailTemplate = DesignTemplates.First().Identifier;
				_templateComboBox.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Entities.Employer.PayslipEmailTemplate)));
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip && Mode == CreateDocumentsDialogMode.Export)
			{
				if (DesignTemplates.Any(e => e.Identifier == Entities.Employer.PayslipExportTemplate) == false)
					Entities.Employer.PayslipExportTemplate = DesignTemplates.First().Identifier;
				_templateComboBox.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Entities.Employer.PayslipExportTemplate)));
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P45 && Mode == CreateDocumentsDialogMode.Print)
			{
				if (DesignTemplates.Any(e => e.Identifier == Entities.Employer.P45PrintTemplate) == false)
					Entities.Employer.P45PrintTemplate = DesignTemplates.First().Identifier;
				_templateComboBox.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Entities.Employer.P45PrintTemplate)));
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P45 && Mode == CreateDocumentsDialogMode.Email)
			{
				if (DesignTemplates.Any(e => e.Identifier == Entities.Employer.P45EmailTemplate) == false)
					Entities.Employer.P45EmailTemplate = DesignTemplates.First().Identifier;
				_templateComboBox.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Entities.Employer.P45EmailTemplate)));
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P45 && Mode == CreateDocumentsDialogMode.Export)
			{
				if (DesignTemplates.Any(e => e.Identifier == Entities.Employer.P45ExportTemplate) == false)
					Entities.Employer.P45ExportTemplate = DesignTemplates.First().Identifier;
				_templateComboBox.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Entities.Employer.P45ExportTemplate)));
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P60 && Mode == CreateDocumentsDialogMode.Print)
			{
				if (DesignTemplates.Any(e => e.Identifier == Entities.Employer.P60PrintTemplate) == false)
					Entities.Employer.P60PrintTemplate = DesignTemplates.First().Identifier;
				_templateComboBox.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Entities.Employer.P60PrintTemplate)));
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P60 && Mode == CreateDocumentsDialogMode.Email)
			{
				if (DesignTemplates.Any(e => e.Identifier == Entities.Employer.P60EmailTemplate) == false)
					Entities.Employer.P60EmailTemplate = DesignTemplates.First().Identifier;
				_templateComboBox.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Entities.Employer.P60EmailTemplate)));
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P60 && Mode == CreateDocumentsDialogMode.Export)
			{
				if (DesignTemplates.Any(e => e.Identifier == Entities.Employer.P60ExportTemplate) == false)
					Entities.Employer.P60ExportTemplate = DesignTemplates.First().Identifier;
				_templateComboBox.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Entities.Employer.P60ExportTemplate)));
			}
			else if (Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.Payslip && Mode == CreateDocumentsDialogMode.Print)
			{
				if (DesignTemplates.Any(e => e.Identifier == Entities.Employer.SubcontractorPayslipPrintTemplate) == false)
					Entities.Employer.SubcontractorPayslipPrintTemplate = DesignTemplates.First().Identifier;
				_templateComboBox.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Entities.Employer.SubcontractorPayslipPrintTemplate)));
			}
			else if (Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.Payslip && Mode == CreateDocumentsDialogMode.Email)
			{
				if (DesignTemplates.Any(e => e.Identifier == Entities.Employer.SubcontractorPayslipEmailTemplate) == false)
					Entities.Employer.SubcontractorPayslipEmailTemplate = DesignTemplates.First().Identifier;
				_templateComboBox.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Entities.Employer.SubcontractorPayslipEmailTemplate)));
			}
			else if (Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.Payslip && Mode == CreateDocumentsDialogMode.Export)
			{
				if (DesignTemplates.Any(e => e.Identifier == Entities.Employer.SubcontractorPayslipExportTemplate) == false)
					Entities.Employer.SubcontractorPayslipExportTemplate = DesignTemplates.First().Identifier;
				_templateComboBox.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(Entities.Employer.SubcontractorPayslipExportTemplate)));
			}
			else
			{
				// P11D and subcontractor year-end documents keep no stored choice; the first
				// template is selected on every open.
				_templateComboBox.SelectedIndex = 0;
			}

			/* Options. */
			if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip)
			{
				_optionsControlContainer.Content = new PayslipDocumentOptionsControl();
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P45)
			{
				_optionsControlContainer.Content = new P45DocumentOptionsControl();
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P60)
			{
				_optionsControlContainer.Content = new P60DocumentOptionsControl();
			}
			else
			{
				_optionsControlContainer.Content = null;
			}

			/* Email. */
			if (Mode == CreateDocumentsDialogMode.Email)
			{
				string emailSubjectBindingPath = null;
				if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip)
				{
					emailSubjectBindingPath = "PayslipEmailSubject";
					EmailSubjectSmartTextOptions = PayslipSmartTextOptions.ToList();
				}
				else if (Target == CreateDocumentsDialogTarget.Employee)
				{
					// The path is built from the enum name, so P45 binds to "P45EmailSubject" and
					// P11D to "P11DEmailSubject"; every enum value reaching here needs a property
					// of that exact name.
					emailSubjectBindingPath = $"{Document}EmailSubject";
					EmailSubjectSmartTextOptions = EmployeeSmartTextOptions.ToList();
				}
				else if (Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.Payslip)
				{
					emailSubjectBindingPath = "SubcontractorPayslipEmailSubject";
					EmailSubjectSmartTextOptions = SubcontractorPayslipSmartTextOptions.ToList();
				}
				else if (Target == CreateDocumentsDialogTarget.Subcontractor)
				{
					// For a subcontractor P60 this gives "SubcontractorP60EmailSubject".
					emailSubjectBindingPath = $"Subcontractor{Document}EmailSubject";
					EmailSubjectSmartTextOptions = SubcontractorSmartTextOptions.ToList();
				}

				_emailSubjectTextBox.SetBinding(TextBox.TextProperty, new Binding(emailSubjectBindingPath)
				{
					UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
					ValidationRules =
						{
							new NotNullValidationRule()
							{
								Message = "Please enter a valid email subject.",
								AdditionalInformation = "This field is mandatory. A value must be entered before any emails can be sent.",
							},
						}
				});

				string emailBodyBindingPath = null;
				if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip)
				{
					emailBodyBindingPath = "PayslipEmailBody";
					EmailBodySmartTextOptions = PayslipSmartTextOptions.ToList();
				}
				else if (Target == CreateDocumentsDialogTarget.Employee)
				{
					emailBodyBindingPath = $"{Document}EmailBody";
					EmailBodySmartTextOptions = EmployeeSmartTextOptions.ToList();
				}
				else if (Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.Payslip)
				{
					emailBodyBindingPath = "SubcontractorPayslipEmailBody";
					EmailBodySmartTextOptions = SubcontractorPayslipSmartTextOptions.ToList();
				}
				else if (Target == CreateDocumentsDialogTarget.Subcontractor)
				{
					emailBodyBindingPath = $"Subcontractor{Document}EmailBody";
					EmailBodySmartTextOptions = SubcontractorSmartTextOptions.ToList();
				}
				_emailBodyTextBox.SetBinding(TextBox.TextProperty, new Binding(emailBodyBindingPath)
				{
					UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
				});
				// The email checkbox is bound to the same employer property as the export
				// checkbox.
				_emailIsPasswordProtectedCheckBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(Entities.Employer.PayslipIsPasswordProtected)));
			}

			/* Export. */
			if (Mode == CreateDocumentsDialogMode.Export)
			{
				string exportFileNameBindingPath = null;
				if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip)
				{
					ExportDirectoryPath = App.GetExportPath(Entities.FilePath, "Payslips");
					exportFileNameBindingPath = "PayslipExportFileName";
					ExportFileNameSmartTextOptions = PayslipSmartTextOptions.ToList();
				}
				else if (Target == CreateDocumentsDialogTarget.Employee)
				{
					ExportDirectoryPath = App.GetExportPath(Entities.FilePath, $"{Document}");
					// Same naming rule: P60 binds to "P60ExportFileName", and the export folder is
					// named after the document.
					exportFileNameBindingPath = $"{Document}ExportFileName";
					ExportFileNameSmartTextOptions = EmployeeSmartTextOptions.ToList();
				}
				else if (Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.Payslip)
				{
					ExportDirectoryPath = App.GetExportPath(Entities.FilePath, "Subcontractors");
					exportFileNameBindingPath = "SubcontractorPayslipExportFileName";
					ExportFileNameSmartTextOptions = SubcontractorPayslipSmartTextOptions.ToList();
				}
				else if (Target == CreateDocumentsDialogTarget.Subcontractor)
				{
					ExportDirectoryPath = App.GetExportPath(Entities.FilePath, "Subcontractors");
					exportFileNameBindingPath = $"Subcontractor{Document}ExportFileName";
					ExportFileNameSmartTextOptions = SubcontractorSmartTextOptions.ToList();
				}
				_exportFileNameTextBox.SetBinding(TextBox.TextProperty, new Binding(exportFileNameBindingPath)
				{
					UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
					ValidationRules =
						{
							new NotNullValidationRule()
							{
								Message = "Please enter a valid file name.",
								AdditionalInformation = "This field is mandatory. A value must be entered before any documents can be exported.",
							},
						}
				});
				_exportIsPasswordProtectedCheckBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(Entities.Employer.PayslipIsPasswordProtected)));
			}
		}

		/// <summary>
		/// Called when window is closing.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
		private void Window_Closing(object sender, CancelEventArgs args)
		{
			/* Cancel processing. */
			if (_cancellationTokenSource != null && _cancellationTokenSource.IsCancellationRequested == false)
				_cancellationTokenSource.Cancel();

			/* Commit entity changes. */
			if (_alreadyHasChanges == false)
				((ObjectContext)Entities).SaveChanges();
		}

		/// <summary>
		/// Called when cancelled.
		/// </summary>
		private void CancelButton_Click(object sender, RoutedEventArgs args)
		{
			// A first press while a job is running only cancels it and leaves the window open; the
			// job's own cleanup clears the source, and the next press closes. The Cancel button
			// has no mode style, so IsProcessing never disables it.
			if (_cancellationTokenSource != null && _cancellationTokenSource.IsCancellationRequested == false)
			{
				_cancellationTokenSource.Cancel();
				return;
			}

			DialogResult = false;
			Close();
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// True when the entity context had unsaved edits before the dialog opened; the closing
		/// handler skips saving in that case.
		/// </summary>
		private bool _alreadyHasChanges;
		private CancellationTokenSource _cancellationTokenSource;

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the mode.
		/// </summary>
		/// <value>
		/// The mode.
		/// </value>
		public static readonly DependencyProperty ModeProperty = DependencyProperty.Register(nameof(Mode), typeof(CreateDocumentsDialogMode), typeof(CreateDocumentsDialog));

		/// <summary>
		/// Gets or sets the mode.
		/// </summary>
		/// <value>
		/// The mode.
		/// </value>
		public CreateDocumentsDialogMode Mode
		{
			get { return (CreateDocumentsDialogMode)GetValue(ModeProperty); }
			set { SetValue(ModeProperty, value); }
		}

		/// <summary>
		/// Gets or sets the target.
		/// </summary>
		/// <value>
		/// The target.
		/// </value>
		public static readonly DependencyProperty TargetProperty = DependencyProperty.Register(nameof(Target), typeof(CreateDocumentsDialogTarget), typeof(CreateDocumentsDialog));

		/// <summary>
		/// Gets or sets the target.
		/// </summary>
		/// <value>
		/// The target.
		/// </value>
		public CreateDocumentsDialogTarget Target
		{
			get { return (CreateDocumentsDialogTarget)GetValue(TargetProperty); }
			set { SetValue(TargetProperty, value); }
		}

		/// <summary>
		/// Gets or sets the document.
		/// </summary>
		/// <value>
		/// The document.
		/// </value>
		public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register(nameof(Document), typeof(CreateDocumentsDialogDocument), typeof(CreateDocumentsDialog));

		/// <summary>
		/// Gets or sets the document.
		/// </summary>
		/// <value>
		/// The document.
		/// </value>
		public CreateDocumentsDialogDocument Document
		{
			get { return (CreateDocumentsDialogDocument)GetValue(DocumentProperty); }
			set { SetValue(DocumentProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is processing.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is processing; otherwise, <c>false</c>.
		/// </value>
		public static readonly DependencyProperty IsProcessingProperty = DependencyProperty.Register(nameof(IsProcessing), typeof(bool), typeof(CreateDocumentsDialog));

		/// <summary>
		/// Gets or sets a value indicating whether this instance is processing.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is processing; otherwise, <c>false</c>.
		/// </value>
		public bool IsProcessing
		{
			get { return (bool)GetValue(IsProcessingProperty); }
			set { SetValue(IsProcessingProperty, value); }
		}

		/// <summary>
		/// Gets or sets the parent entity.
		/// </summary>
		/// <value>
		/// The parent entity.
		/// </value>
		public object ParentEntity { get; set; }

		/// <summary>
		/// Gets the document owner.
		/// </summary>
		/// <value>
		/// The document owner.
		/// </value>
		public string DocumentOwner
		{
			// Names what the list is made of, for the "select at least one" prompt: an Employee
			// parent lists pay periods, a Subcontractor parent lists tax periods, and anything
			// else falls back to the target, so an Employee target under a Period reads "Please
			// select at least one employee."
			get
			{
				if (ParentEntity != null)
				{
					if (ParentEntity is Employee)
						return "Pay period";
					if (ParentEntity is Subcontractor)
						return "Tax period";
				}
				return Target.ToString();
			}
		}

		/// <summary>
		/// Gets the name of the selectable.
		/// </summary>
		/// <value>
		/// The name of the selectable.
		/// </value>
		public string SelectableName => Document == CreateDocumentsDialogDocument.Payslip ? "Payslip" : Target.ToString();

		/// <summary>
		/// Gets or sets the selection list filter.
		/// </summary>
		/// <value>
		/// The selection list filter.
		/// </value>
		public Filter SelectionListFilter { get; set; }

		/// <summary>
		/// Gets or sets the design templates.
		/// </summary>
		/// <value>
		/// The design templates.
		/// </value>
		public static readonly DependencyProperty DesignTemplatesProperty = DependencyProperty.Register(nameof(DesignTemplates), typeof(List<DesignTemplate>), typeof(CreateDocumentsDialog));

		/// <summary>
		/// Gets or sets the design templates.
		/// </summary>
		/// <value>
		/// The design templates.
		/// </value>
		public List<DesignTemplate> DesignTemplates
		{
			get { return (List<DesignTemplate>)GetValue(DesignTemplatesProperty); }
			set { SetValue(DesignTemplatesProperty, value); }
		}

		/// <summary>
		/// Gets the design templates available for the given mode, target and document.
		/// </summary>
		/// <param name="Mode">The mode.</param>
		/// <param name="Target">The target.</param>
		/// <param name="Document">The document.</param>
		/// <returns>The available design templates.</returns>
		private static List<DesignTemplate> GetDesignTemplates(CreateDocumentsDialogMode Mode, CreateDocumentsDialogTarget Target, CreateDocumentsDialogDocument Document)
		{
			// The parameters share the names of the instance properties, so inside this static
			// method they refer only to the arguments. Each mode, target and document combination
			// returns its own list, and any combination not listed returns an empty list.
			if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip)
			{
				if (Mode == CreateDocumentsDialogMode.Print)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("BrightPay-A4", "BrightPay - Two Per Page - A4 Blank", "Prints two payslips per page on blank A4 paper.", "/Resources/Templates/Payslip/BrightPay-A4-PrintPreview.png"),
						new DesignTemplate("BrightPay-A5", "BrightPay - One Per Page - A5 Blank", "Prints one payslip per page on blank A5 paper (landscape).", "/Resources/Templates/Payslip/BrightPay-A5-PrintPreview.png", true, false) { IsExportEquivalent = true },
						new DesignTemplate("BrightPay-Single-A4", "BrightPay - One Per Page - A4 Blank", "Prints one payslips per page on blank A4 paper.", "/Resources/Templates/Payslip/BrightPay-Single-A4-PrintPreview.png"),
						new DesignTemplate("Belvovan-Standard", "Belvovan Payroll Manager - Two Per Page - A4 Stationery", "Prints two payslips per page on Belvovan Payroll Manager A4 perforated stationery.", "/Resources/Templates/Payslip/Belvovan-Standard-PrintPreview.png", isStationery: true),
						new DesignTemplate("Belvovan-Security", "Belvovan Payroll Manager - One Per Page - A4 Security Stationery", "Prints one payslip per page on Belvovan Payroll Manager A4 security stationery.", "/Resources/Templates/Payslip/Belvovan-Security-PrintPreview.png", isStationery: true),
						new DesignTemplate("SGE011", "SGE011 (Sage SE96 compatible) - Two Per Page - A4 Stationery", "Prints two payslips per page on SGE011 A4 perforated stationery.", "/Resources/Templates/Payslip/SGE011-PrintPreview.png", isStationery: true),
						new DesignTemplate("Iris-FY95", "IRIS FY95 - Two Per Page - A4 Stationery", "Prints two payslips per page on IRIS FY95 A4 perforated stationery.", "/Resources/Templates/Payslip/Iris-FY95-PrintPreview.png", isStationery: true),
					};
				}

				if (Mode == CreateDocumentsDialogMode.Email)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("UK-BrightPay-" + "2025/26".Substring(2).Replace('/', '-') + "-Payslip-A5-Single", "BrightPay - PDF - A5", "Attaches a single A5 PDF payslip to each email.", "/Resources/Templates/Payslip/BrightPay-A5-ExportPreview.png"),
						new DesignTemplate("UK-BrightPay-" + "2025/26".Substring(2).Replace('/', '-') + "-Payslip-A4-Single", "BrightPay - PDF - A4", "Attaches a single A4 PDF payslip to each email.", "/Resources/Templates/Payslip/BrightPay-Single-A4-ExportPreview.png"),
					};
				}

				if (Mode == CreateDocumentsDialogMode.Export)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("BrightPay-A5", "BrightPay - A5", "One A5 payslip per document.", "/Resources/Templates/Payslip/BrightPay-A5-ExportPreview.png"),
						new DesignTemplate("BrightPay-Single-A4", "BrightPay - A4", "One A4 payslip per document.", "/Resources/Templates/Payslip/BrightPay-Single-A4-ExportPreview.png"),
					};
				}
			}

			if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P45)
			{
				if (Mode == CreateDocumentsDialogMode.Print)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("Hmrc", "HMRC - A4 Blank", "Prints selected P45 parts on blank A4 paper.", "/Resources/Templates/P45/Hmrc/Part1A-PrintPreview.png") { IsExportEquivalent = true },
						new DesignTemplate("Hmrc.Blank", "HMRC - A4 Stationery", "Prints selected P45 parts on HMRC A4 stationery.", "/Resources/Templates/P45/Hmrc/Part1A-PrintPreview.png", isStationery: true),
					};
				}

				if (Mode == CreateDocumentsDialogMode.Email)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("UK-Hmrc-P45", "HMRC - A4", "Attaches an A4 P45 PDF to each email.", "/Resources/Templates/P45/Hmrc/Part1A-ExportPreview.png"),
					};
				}

				if (Mode == CreateDocumentsDialogMode.Export)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("Hmrc", "HMRC - A4", "One A4 P45 per document.", "/Resources/Templates/P45/Hmrc/Part1A-ExportPreview.png"),
					};
				}
			}

			if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P60)
			{
				if (Mode == CreateDocumentsDialogMode.Print)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("BrightPay", "BrightPay - One Per Page - A4 Blank", "Prints one P60 per page on blank A4 paper.", "/Resources/Templates/P60/BrightPay-PrintPreview.png") { IsExportEquivalent = true },
						new DesignTemplate("Hmrc.SingleSheet", "HMRC Single Sheet - One Per Page - A4", "Prints one payslip per page on HMRC A4 Single Sheet stationery.", "/Resources/Templates/P60/Hmrc.SingleSheet-PrintPreview.png", isStationery: true),
					};
				}

				if (Mode == CreateDocumentsDialogMode.Email)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("UK-BrightPay-P60-" + "2025/26".Substring(2).Replace('/', '-') + "-A4", "BrightPay A4", "Attaches a single A4 PDF P60 to each email.", "/Resources/Templates/P60/BrightPay-ExportPreview.png"),
					};
				}

				if (Mode == CreateDocumentsDialogMode.Export)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("BrightPay", "BrightPay A4", "One A4 P60 Certificate per document.", "/Resources/Templates/P60/BrightPay-ExportPreview.png"),
					};
				}
			}

			if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P11D)
			{
				if (Mode == CreateDocumentsDialogMode.Print)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("BrightPay", "BrightPay - One Per Page - A4 Blank", "Prints one P11D per page on blank A4 paper.", "/Resources/Templates/P11D/BrightPay-PrintPreview.png") { IsExportEquivalent = true },
					};
				}

				if (Mode == CreateDocumentsDialogMode.Email)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("BrightPay", "BrightPay - A4", "Attaches a single A4 PDF P11D to each email.", "/Resources/Templates/P11D/BrightPay-ExportPreview.png"),
					};
				}

				if (Mode == CreateDocumentsDialogMode.Export)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("BrightPay", "BrightPay - A4", "One A4 P11D per document.", "/Resources/Templates/P11D/BrightPay-ExportPreview.png"),
					};
				}
			}

			if (Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.Payslip)
			{
				if (Mode == CreateDocumentsDialogMode.Print)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("Hmrc", "HMRC - One Per Page - A4 Blank", "Prints one statement per page on blank A4 paper.", "/Resources/Templates/Cis/Hmrc-PrintPreview.png"),
						new DesignTemplate("BrightPay-A4", "BrightPay - Two Per Page - A4 Blank", "Prints two statements per page on blank A4 paper.", "/Resources/Templates/Cis/BrightPay-A4-PrintPreview.png"),
						new DesignTemplate("BrightPay-A5", "BrightPay - One Per Page - A5 Blank", "Prints one statement per page on blank A5 paper (landscape).", "/Resources/Templates/Cis/BrightPay-A5-PrintPreview.png", true, false) { IsExportEquivalent = true },
					};
				}

				if (Mode == CreateDocumentsDialogMode.Email)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("UK-HMRC-CISPDS-A4", "HMRC - PDF - A4", "Attaches a single A4 PDF statement to each email.", "/Resources/Templates/Cis/Hmrc-ExportPreview.png"),
						new DesignTemplate("UK-BrightPay-CISPDS-A5-Single", "BrightPay - PDF - A5", "Attaches a single A5 PDF statement to each email.", "/Resources/Templates/Cis/BrightPay-A5-ExportPreview.png"),
					};
				}

				if (Mode == CreateDocumentsDialogMode.Export)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("Hmrc", "HMRC - A4", "One A4 statement per document.", "/Resources/Templates/Cis/Hmrc-ExportPreview.png"),
						new DesignTemplate("BrightPay-A5", "BrightPay - A5", "One A5 statement per document.", "/Resources/Templates/Cis/BrightPay-A5-ExportPreview.png"),
					};
				}
			}

			if (Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.P60)
			{
				if (Mode == CreateDocumentsDialogMode.Print)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("BrightPay", "BrightPay - One Per Page - A4 Blank", "Prints one statement per page on blank A4 paper.", "/Resources/Templates/Cis/BrightPay-YearEnd-PrintPreview.png") { IsExportEquivalent = true },
					};
				}

				if (Mode == CreateDocumentsDialogMode.Email)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("BrightPay", "BrightPay - A4", "Attaches a single A4 PDF statement to each email.", "/Resources/Templates/Cis/BrightPay-YearEnd-ExportPreview.png"),
					};
				}

				if (Mode == CreateDocumentsDialogMode.Export)
				{
					return new List<DesignTemplate>()
					{
						new DesignTemplate("BrightPay", "BrightPay - A4", "One A4 statement per document.", "/Resources/Templates/Cis/BrightPay-YearEnd-ExportPreview.png"),
					};
				}
			}

			return new List<DesignTemplate>();
		}

		#endregion

		#region Print Printing Support

		private void PrintPreviewButton_Click(object sender, RoutedEventArgs args)
		{
			/* Validate form. */
			if (IsValid() == false)
				return; // Validation has failed.

			/* Print preview. */
			PrintPreview();
		}

		/// <summary>
		/// Handles the Click event of the PrintPreviewInsteadOfExportHyperlink control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="args">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void PrintPreviewInsteadOfExportHyperlink_Click(object sender, RoutedEventArgs args)
		{
			/* Validate form. */
			if (IsValid(CreateDocumentsDialogMode.Print, true) == false)
				return; // Validation has failed.

			/* Print preview. */
			PrintPreview(GetDesignTemplates(CreateDocumentsDialogMode.Print, Target, Document).FirstOrDefault(e => e.IsExportEquivalent)?.Identifier);
		}

		/// <summary>
		/// Prints the preview.
		/// </summary>
		/// <param name="template">Template name override.</param>
		private void PrintPreview(string template = null)
		{
			if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip)
			{
				// Stripping "Print ", "Email " or "Export " turns "Export Payslips" into
				// "Payslips" for the viewer title. An override template from the preview link
				// takes precedence over the stored print template.
				this.FindWindow<MainWindow>().ShowPayslipsDocumentViewerWindow(Title.Replace(Mode + " ", ""), template ?? Entities.Employer.PayslipPrintTemplate, template != null ? (GetDesignTemplates(CreateDocumentsDialogMode.Print, Target, Document).FirstOrDefault(e => e.Identifier == template)?.IsPrintLandscape ?? false) : ((DesignTemplate)_templateComboBox.SelectedItem).IsPrintLandscape, DocumentViewerWindow_Printed, GetContextualEmployee(), GetSelectedPayslips().Select(e => (Dictionary<string, object>)e.GetPrintablePayslip()).ToArray());
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P45)
			{
				this.FindWindow<MainWindow>().ShowP45DocumentViewerWindow($"{Entities.Employer.Name} - P45 Details of Employee Leaving Work (2025/26)", template ?? Entities.Employer.P45PrintTemplate, GetContextualEmployee(), GetSelectedEmployees().Select(e => (Dictionary<string, object>)e.GetP45Dictionary()).ToArray());
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P60)
			{
				this.FindWindow<MainWindow>().ShowP60DocumentViewerWindow($"{Entities.Employer.Name} - P60 End of Year Certificates (2025/26)", template ?? Entities.Employer.P60PrintTemplate, GetContextualEmployee(), GetSelectedEmployees().Select(e => (Dictionary<string, object>)e.GetP60Dictionary()).ToArray());
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P11D)
			{
				this.FindWindow<MainWindow>().ShowP11DDocumentViewerWindow(GetSelectedEmployees().ToList());
			}
			else if (Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.Payslip)
			{
				this.FindWindow<MainWindow>().ShowSubcontractorPayslipsDocumentViewerWindow(Title.Replace(Mode + " ", ""), template ?? Entities.Employer.SubcontractorPayslipPrintTemplate, GetSelectedSubcontractorPayslips().Select(e => (Dictionary<string, object>)e.GetPrintablePayslip()).ToArray());
			}
			else if (Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.P60)
			{
				this.FindWindow<MainWindow>().ShowSubcontractorYearEndDocumentViewerWindow(GetSelectedSubcontractors().ToList());
			}
		}

		/// <summary>
		/// Handles the Printed event of the Document Viewer window control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="args">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void DocumentViewerWindow_Printed(object sender, EventArgs args)
		{
			// The Printed event may arrive from another thread, so the stamping is marshalled to
			// the UI thread at Background priority.
			Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
			{
				// Only Print mode stamps the date; a preview opened from Email or Export through
				// the "instead" link leaves LastPrintedDate untouched.
				if (Mode == CreateDocumentsDialogMode.Print && Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip)
				{
					/* Update last printed date for the printed payslips. */
					var printedDate = DateTime.UtcNow;
					// Every printed payslip gets the same UTC timestamp.
					foreach (var payslip in GetSelectedPayslips())
						payslip.LastPrintedDate = printedDate;
				}
			}));
		}

		#endregion

		#region Email Printing Support

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="CreateDocumentsDialog"/> should ignore employees with no email address.
		/// </summary>
		/// <value>
		///   <c>true</c> if is ignoring employees with no email address; otherwise, <c>false</c>.
		/// </value>
		public static readonly DependencyProperty IsIgnoringEntitiesWithNoEmailAddressProperty = DependencyProperty.Register(nameof(IsIgnoringEntitiesWithNoEmailAddress), typeof(bool), typeof(CreateDocumentsDialog));

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="CreateDocumentsDialog"/> should ignore employees with no email address.
		/// </summary>
		/// <value>
		///   <c>true</c> if is ignoring employees with no email address; otherwise, <c>false</c>.
		/// </value>
		public bool IsIgnoringEntitiesWithNoEmailAddress
		{
			get { return (bool)GetValue(IsIgnoringEntitiesWithNoEmailAddressProperty); }
			set { SetValue(IsIgnoringEntitiesWithNoEmailAddressProperty, value); }
		}

		/// <summary>
		/// Gets the smart text options for employee documents.
		/// </summary>
		public static List<ComboBoxData> EmployeeSmartTextOptions { get; } = new List<ComboBoxData>()
		{
			new ComboBoxData("[first-name]", "Employee's First Name"),
			new ComboBoxData("[surname]", "Employee's Surname"),
			new ComboBoxData("[works-number]", "Employee's Works Number"),
			new ComboBoxData("[tax-year-name]", "Tax Year Name"),
			new ComboBoxData("[tax-year-end-date]", "Tax Year End Date"),
		};

		/// <summary>
		/// Gets the smart text options for payslips.
		/// </summary>
		public static List<ComboBoxData> PayslipSmartTextOptions { get; } = new List<ComboBoxData>()
		{
			new ComboBoxData("[first-name]", "Employee's First Name"),
			new ComboBoxData("[surname]", "Employee's Surname"),
			new ComboBoxData("[works-number]", "Employee's Works Number"),
			new ComboBoxData("[period-type]", "Period Type (Week, Month, etc.)"),
			new ComboBoxData("[period-start-date]", "Period Start Date"),
			new ComboBoxData("[period-end-date]", "Period End Date"),
			new ComboBoxData("[period-number]", "Period Number"),
			new ComboBoxData("[pay-date]", "Payslip Pay Date"),
		};

		/// <summary>
		/// Gets the smart text options for subcontractor documents.
		/// </summary>
		public static List<ComboBoxData> SubcontractorSmartTextOptions { get; } = new List<ComboBoxData>()
		{
			new ComboBoxData("[first-name]", "Employee's First Name"),
			new ComboBoxData("[surname]", "Employee's Surname"),
			new ComboBoxData("[works-number]", "Employee's Works Number"),
			new ComboBoxData("[tax-year-name]", "Tax Year Name"),
			new ComboBoxData("[tax-year-end-date]", "Tax Year End Date"),
		};

		/// <summary>
		/// Gets the smart text options for subcontractor payslips.
		/// </summary>
		public static List<ComboBoxData> SubcontractorPayslipSmartTextOptions { get; } = new List<ComboBoxData>()
		{
			new ComboBoxData("[trading-name]", "Subcontractor's Trading Name"),
			new ComboBoxData("[first-name]", "Subcontractor's First Name"),
			new ComboBoxData("[surname]", "Subcontractor's Surname"),
			new ComboBoxData("[works-number]", "Subcontractor's Works Number"),
			new ComboBoxData("[period-type]", "Period Type (Week, Month, etc.)"),
			new ComboBoxData("[period-start-date]", "Period Start Date"),
			new ComboBoxData("[period-end-date]", "Period End Date"),
			new ComboBoxData("[period-number]", "Period Number"),
			new ComboBoxData("[pay-date]", "Payslip Pay Date"),
		};

		/// <summary>
		/// Gets or sets the email subject smart text options.
		/// </summary>
		/// <value>
		/// The email subject smart text options.
		/// </value>
		public static readonly DependencyProperty EmailSubjectSmartTextOptionsProperty = DependencyProperty.Register(nameof(EmailSubjectSmartTextOptions), typeof(List<ComboBoxData>), typeof(CreateDocumentsDialog));

		/// <summary>
		/// Gets or sets the email subject smart text options.
		/// </summary>
		/// <value>
		/// The email subject smart text options.
		/// </value>
		public List<ComboBoxData> EmailSubjectSmartTextOptions
		{
			get { return (List<ComboBoxData>)GetValue(EmailSubjectSmartTextOptionsProperty); }
			set { SetValue(EmailSubjectSmartTextOptionsProperty, value); }
		}

		/// <summary>
		/// Gets or sets the email body smart text options.
		/// </summary>
		/// <value>
		/// The email body smart text options.
		/// </value>
		public static readonly DependencyProperty EmailBodySmartTextOptionsProperty = DependencyProperty.Register(nameof(EmailBodySmartTextOptions), typeof(List<ComboBoxData>), typeof(CreateDocumentsDialog));

		/// <summary>
		/// Gets or sets the email body smart text options.
		/// </summary>
		/// <value>
		/// The email body smart text options.
		/// </value>
		public List<ComboBoxData> EmailBodySmartTextOptions
		{
			get { return (List<ComboBoxData>)GetValue(EmailBodySmartTextOptionsProperty); }
			set { SetValue(EmailBodySmartTextOptionsProperty, value); }
		}

		/// <summary>
		/// Handles the Click event of the SendEmailsButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="args">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private async void SendEmailsButton_Click(object sender, RoutedEventArgs args)
		{
			/* Validate form. */
			if (IsValid() == false)
				return; // Validation has failed.

			/* Enter processing mode. */
			IsProcessing = true;
			_cancellationTokenSource = new CancellationTokenSource();

			/* Add a short delay to allow the screen to update. */
			/* Note: We need at least 2 seconds now due to the loading of embedded PDF files. */
			try
			{
				// A cancel during this wait resets the processing state and returns before any
				// request is built.
				await Task.Delay(2000, _cancellationTokenSource.Token);
			}
			catch (TaskCanceledException) // Can be safely ignored.
			{
				OnEmailProcessingCompleted();
				return;
			}

			/* Get all required payslips. */
			DispatcherClient.Request request = null;
			var dispatchUrl = ConfigurationManager.AppSettings["Dispatcher.Url.Legacy"];
			if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip)
			{
				request = new EmailPayslipsRequest(dispatchUrl, Entities.Employer, GetSelectedPayslips());
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P45)
			{
				request = new EmailP45sRequest(dispatchUrl, Entities.Employer, GetSelectedEmployees());
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P60)
			{
				request = new EmailP60sRequest(dispatchUrl, Entities.Employer, GetSelectedEmployees());
			}
			else if (Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.Payslip)
			{
				request = new EmailSubcontractorPayslipsRequest(dispatchUrl, Entities.Employer, GetSelectedSubcontractorPayslips());
			}
			else if (Target == CreateDocumentsDialogTarget.Employee)
			{
				// Payslip, P45 and P60 are taken by earlier branches, so among the shown documents
				// only P11D reaches here and sets a file name and byte source.
				string exportFileName = null;
				Func<IEmailRecipient, byte[]> getDocumentBytes = null;
				var isPasswordProtected = _emailIsPasswordProtectedCheckBox.IsChecked ?? false;
				if (Document == CreateDocumentsDialogDocument.P11D)
				{
					exportFileName = Entities.Employer.P11DExportFileName;
					// A document is protected only when the box is ticked and the recipient has a
					// non-empty password; otherwise null is passed and the PDF is left
					// unprotected.
					getDocumentBytes = e => new BenefitsDocument(BenefitTaxAccountingMethod.ExcludingBenefitsTransferred, new[] { (Employee)e }).GetPrintDocument().GetPdfBytes(isPasswordProtected && string.IsNullOrEmpty(e.DocumentPassword) == false ? e.DocumentPassword : null, GetA4PortraitDocumentInfo(), _cancellationTokenSource);
				}
				request = new EmailFlowDocumentsRequest(dispatchUrl, GetSelectedEmployees(), _emailReplyToTextBox.Text, _emailCcTextBox.Text, _emailSubjectTextBox.Text, _emailBodyTextBox.Text, exportFileName, isPasswordProtected) { FillSmartTextFunc = FillSmartText, GetDocumentBytes = getDocumentBytes };
			}
			else if (Target == CreateDocumentsDialogTarget.Subcontractor)
			{
				string exportFileName = null;
				Func<IEmailRecipient, byte[]> getDocumentBytes = null;
				var isPasswordProtected = _emailIsPasswordProtectedCheckBox.IsChecked ?? false;
				if (Document == CreateDocumentsDialogDocument.P60)
				{
					exportFileName = Entities.Employer.SubcontractorP60ExportFileName;
					// Same rule as for P11D: protection needs both the ticked box and a non-empty
					// password on the subcontractor.
					getDocumentBytes = e => new SubcontractorYearEndDocument(new[] { (Subcontractor)e }).GetPrintDocument().GetPdfBytes(isPasswordProtected && string.IsNullOrEmpty(e.DocumentPassword) == false ? e.DocumentPassword : null, GetA4PortraitDocumentInfo(), _cancellationTokenSource);
				}
				request = new EmailFlowDocumentsRequest(dispatchUrl, GetSelectedSubcontractors(), _emailReplyToTextBox.Text, _emailCcTextBox.Text, _emailSubjectTextBox.Text, _emailBodyTextBox.Text, exportFileName, isPasswordProtected) { FillSmartTextFunc = FillSmartText, GetDocumentBytes = getDocumentBytes };
			}
			if (request == null)
				return;

			/* Set the User Agent, from custom file. */
			if (Application.Current.Properties["UserAgent"] != null)
				request.UserAgent = Application.Current.Properties["UserAgent"].ToString();

			// Both handlers are attached before Send so neither outcome can be missed. They
			// marshal to the UI thread, and the IsLoaded check stops a dialog from appearing over
			// a window that has already closed.
			request.Sent += (s, a) => Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
			{
				/* Do not continue if main window is closing. */
				if (IsLoaded == false)
					return;

				/* Show success notification. */
				var dialog = new YesNoDialog
				{
					Title = Title,
					IconImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/tick-32x32.png")),
					IconImageWidth = 32,
					IconImageHeight = 32,
					Message = "The emails have been queued.",
					AdditionalInformation = "The emails have been added to a delivery queue, and will be sent as soon as possible. This may take longer at busy times. To avoid delays or problems with spam filters, please ensure that the email address payslips@mailer.example is added to applicable safe sender lists.",
					YesButtonLabel = "Send More",
					NoButtonLabel = "Close",
					Owner = this
				};
				// "Send More" (true) leaves the window open for another batch; "Close" or
				// dismissing the prompt closes it.
				if (dialog.ShowDialog().GetValueOrDefault() == false)
				{
					OnEmailProcessingCompleted();
					/* Finally close this window. */
					DialogResult = false;
					Close();
				}
				else
				{
					OnEmailProcessingCompleted();
				}
			}));

			request.Error += (s, a) => Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
			{
				/* Do not continue if main window is closing. */
				if (IsLoaded == false)
					return;

				/* Show connection failed notification. */
				var dialog = new MessageDialog
				{
					Title = Title,
					IconImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/x-32x32.png")),
					IconImageWidth = 32,
					IconImageHeight = 32,
					Message = "The email server could not be contacted.",
					AdditionalInformation = "Please ensure your internet connection is active.",
					Owner = this
				};
				dialog.ShowDialog();

				/* Restore the processing state. */
				OnEmailProcessingCompleted();
			}));

			/* Send. */
			request.Send();
		}

		/// <summary>
		/// Called when email sending has completed (either successfully or due to an error).
		/// </summary>
		private void OnEmailProcessingCompleted()
		{
			// Clearing IsProcessing re-enables the mode-only panels that the style triggers
			// disabled.
			IsProcessing = false;
			// With the source cleared, Cancel goes back to closing the window, and a later Send
			// starts with a fresh source.
			_cancellationTokenSource = null;
		}

		#endregion

		#region Export Printing Support

		/// <summary>
		/// Gets or sets the export directory path.
		/// </summary>
		/// <value>
		/// The export directory path.
		/// </value>
		public static readonly DependencyProperty ExportDirectoryPathProperty = DependencyProperty.Register(nameof(ExportDirectoryPath), typeof(string), typeof(CreateDocumentsDialog));

		/// <summary>
		/// Gets or sets the export directory path.
		/// </summary>
		/// <value>
		/// The export directory path.
		/// </value>
		public string ExportDirectoryPath
		{
			get { return (string)GetValue(ExportDirectoryPathProperty); }
			set { SetValue(ExportDirectoryPathProperty, value); }
		}

		/// <summary>
		/// Gets or sets the export file name smart text options.
		/// </summary>
		/// <value>
		/// The export file name smart text options.
		/// </value>
		public static readonly DependencyProperty ExportFileNameSmartTextOptionsProperty = DependencyProperty.Register(nameof(ExportFileNameSmartTextOptions), typeof(List<ComboBoxData>), typeof(CreateDocumentsDialog));

		/// <summary>
		/// Gets or sets the export file name smart text options.
		/// </summary>
		/// <value>
		/// The export file name smart text options.
		/// </value>
		public List<ComboBoxData> ExportFileNameSmartTextOptions
		{
			get { return (List<ComboBoxData>)GetValue(ExportFileNameSmartTextOptionsProperty); }
			set { SetValue(ExportFileNameSmartTextOptionsProperty, value); }
		}

		/// <summary>
		/// Handles the Click event of the BrowseExportDirectoryPathButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="args">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void BrowseExportDirectoryPathButton_Click(object sender, RoutedEventArgs args)
		{
			// Starts from the current folder when it exists, then the default export folder,
			// otherwise lets the dialog choose.
			var dialog = new System.Windows.Forms.FolderBrowserDialog
			{
				Description = "Select a directory.",
				SelectedPath = Directory.Exists(ExportDirectoryPath) ? ExportDirectoryPath : Directory.Exists(App.GetExportPath()) ? App.GetExportPath() : null
			};
			// Cancelling, or choosing a path that does not exist, leaves the current folder
			// unchanged.
			if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK || string.IsNullOrEmpty(dialog.SelectedPath) || Directory.Exists(dialog.SelectedPath) == false)
				return; // User cancelled.
			/* Folder selected, let's update the textbox now. */
			ExportDirectoryPath = dialog.SelectedPath;
		}

		/// <summary>
		/// Handles the Click event of the ExportButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="args">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private async void ExportButton_Click(object sender, RoutedEventArgs args)
		{
			/* Validate form. */
			if (IsValid() == false)
				return; // Validation has failed.

			/* Get entities to be exported, page resource paths, and other required values. */
			var entities = default(IList);
			// Every input is copied into locals on the UI thread before the background task
			// starts, because dependency properties and TextBox text can only be read on the
			// thread that owns them.
			var directoryPath = ExportDirectoryPath;
			var fileNamePattern = _exportFileNameTextBox.Text;
			var pageResourcePaths = default(List<string>);
			var getEntityDictionary = default(Func<object, Dictionary<string, object>>);
			var getFlowDocumentContent = default(Func<object, FlowDocument>);
			// Read from the employer rather than from the checkbox; the export checkbox is bound
			// to this same property, so the two agree, and reading it here keeps the background
			// task off the UI control.
			var isPasswordProtected = Entities.Employer.PayslipIsPasswordProtected;
			var getEntityPassword = default(Func<object, string>);
			if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip)
			{
				entities = GetSelectedPayslips().ToList();
				pageResourcePaths = new List<string> { "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/Payslip/" + Entities.Employer.PayslipExportTemplate };
				getEntityDictionary = e => (Dictionary<string, object>)((Payslip)e).GetPrintablePayslip();
				getEntityPassword = e => ((Payslip)e).Employee.DocumentPassword;
			}
			else if (Target == CreateDocumentsDialogTarget.Employee)
			{
				entities = GetSelectedEmployees().ToList();
				if (Document == CreateDocumentsDialogDocument.P45)
				{
					// Only the parts the employer has ticked are included, in the order Part 1,
					// 1A, 2, 3; with none ticked each P45 gets no pages.
					pageResourcePaths = new List<string>();
					if (Entities.Employer.P45IsPart1Included)
						pageResourcePaths.Add("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" + Entities.Employer.P45ExportTemplate + "/Part 1");
					if (Entities.Employer.P45IsPart1AIncluded)
						pageResourcePaths.Add("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" + Entities.Employer.P45ExportTemplate + "/Part 1A");
					if (Entities.Employer.P45IsPart2Included)
						pageResourcePaths.Add("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" + Entities.Employer.P45ExportTemplate + "/Part 2");
					if (Entities.Employer.P45IsPart3Included)
						pageResourcePaths.Add("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" + Entities.Employer.P45ExportTemplate + "/Part 3");
					getEntityDictionary = e => (Dictionary<string, object>)((Employee)e).GetP45Dictionary();
				}
				else if (Document == CreateDocumentsDialogDocument.P60)
				{
					pageResourcePaths = new List<string> { "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P60/" + Entities.Employer.P60ExportTemplate };
					getEntityDictionary = e => (Dictionary<string, object>)((Employee)e).GetP60Dictionary();
				}
				else if (Document == CreateDocumentsDialogDocument.P11D)
				{
					// P11D and subcontractor year-end documents leave pageResourcePaths null,
					// which routes them to the flow-document export.
					getFlowDocumentContent = e => new BenefitsDocument(BenefitTaxAccountingMethod.ExcludingBenefitsTransferred, new[] { (Employee)e });
				}
				getEntityPassword = e => ((Employee)e).DocumentPassword;
			}
			else if (Target == CreateDocumentsDialogTarget.Subcontractor && Document == CreateDocumentsDialogDocument.Payslip)
			{
				entities = GetSelectedSubcontractorPayslips().ToList();
				pageResourcePaths = new List<string> { "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/Cis/" + Entities.Employer.SubcontractorPayslipExportTemplate };
				getEntityDictionary = e => (Dictionary<string, object>)((SubcontractorPayslip)e).GetPrintablePayslip();
				getEntityPassword = e => ((SubcontractorPayslip)e).Subcontractor.DocumentPassword;
			}
			else if (Target == CreateDocumentsDialogTarget.Subcontractor)
			{
				entities = GetSelectedSubcontractors().ToList();
				if (Document == CreateDocumentsDialogDocument.P60)
				{
					getFlowDocumentContent = e => new SubcontractorYearEndDocument(new[] { (Subcontractor)e });
				}
				getEntityPassword = e => ((Subcontractor)e).DocumentPassword;
			}
			else
			{
				// Unlisted combinations export nothing and still report success.
				entities = new List<object>();
			}

			/* Enter processing mode. */
			IsProcessing = true;
			_cancellationTokenSource = new CancellationTokenSource();

			/* Export documents. */
			var isSuccess = false;
			try
			{
				/* Add a short delay to allow the screen to update. */
				await Task.Delay(1000, _cancellationTokenSource.Token);

				/* Begin exporting. */
				await Task.Factory.StartNew(() =>
				{
					// WPF page and document objects must be created on an STA thread, and default
					// thread-pool threads are MTA, so the work is queued on StaTaskScheduler
					// instead.
					if (pageResourcePaths != null)
						ExportFixedDocument(entities, directoryPath, fileNamePattern, pageResourcePaths, getEntityDictionary, isPasswordProtected, getEntityPassword);
					else
						ExportFlowDocument(entities, directoryPath, fileNamePattern, getFlowDocumentContent, isPasswordProtected, getEntityPassword);
				}, _cancellationTokenSource.Token, TaskCreationOptions.None, new StaTaskScheduler(10));

				/* Note that the export has finished successfully. */
				isSuccess = true;
			}
			catch (TaskCanceledException) // Can be safely ignored.
			{
			}
			catch (Exception) // A more serious exception has occurred.
			{
				// Marshals to the UI thread before showing the dialog. isSuccess stays false, so
				// no success prompt follows; a TaskCanceledException is caught first and shows
				// nothing at all.
				Dispatcher.Invoke((Action)delegate
				{
					var dialog = new MessageDialog
					{
						Title = Title,
						Message = "One or more documents were unable to be exported.",
						AdditionalInformation = "Please ensure you have access to the specified export folder, that the folder is not read-only, and that you are not trying to overwrite a file which is in use by another process (e.g. opened in Adobe Reader).",
						Owner = this
					};
					dialog.ShowDialog();
				});
			}

			/* Exit processing mode. */
			IsProcessing = false;
			// Runs on every outcome. Clearing the source means the next Cancel press closes the
			// window instead of cancelling.
			_cancellationTokenSource = null;

			/* Show success notification. */
			if (isSuccess == false)
				return;
			var finishedDialog = new YesNoCancelDialog
			{
				Title = Title,
				Message = "The PDF documents have been successfully exported.",
				YesButtonLabel = "Open Export Folder...",
				NoButtonLabel = "Export More",
				CancelButtonLabel = "Close",
				DefaultResult = YesNoCancelResult.Cancel,
				Owner = this
			};
			finishedDialog.ShowDialog();
			switch (finishedDialog.YesNoCancelResult)
			{
				case YesNoCancelResult.Yes:
					// Failure to launch Explorer is ignored; the window closes either way.
					try { Process.Start("explorer.exe", ExportDirectoryPath); }
					catch { /* Intentionally blank. */ }

					/* Finally close this window. */
					DialogResult = false;
					Close();
					break;
				// "Export More" keeps the window open with the same settings.
				case YesNoCancelResult.No:
					// Nothing to be done - the dialog stays open for further exports.
					break;
				case YesNoCancelResult.Cancel:
					DialogResult = false;
					Close();
					break;
			}
		}

		/// <summary>
		/// Exports the fixed document.
		/// </summary>
		/// <param name="entities">The entities.</param>
		/// <param name="directoryPath">The directory path.</param>
		/// <param name="fileNamePattern">The file name pattern.</param>
		/// <param name="pageResourcePaths">The page resource paths.</param>
		/// <param name="getEntityDictionary">The get entity dictionary.</param>
		/// <param name="isPasswordProtected">The is password protected.</param>
		/// <param name="getEntityPassword">The get entity password.</param>
		private void ExportFixedDocument(IList entities, string directoryPath, string fileNamePattern, List<string> pageResourcePaths, Func<object, Dictionary<string, object>> getEntityDictionary, bool isPasswordProtected, Func<object, string> getEntityPassword)
		{
			/* Create map documents for each page resource path. */
			var mapDocuments = new Dictionary<string, XmlDocument>();
			// Each map is loaded once here and reused for every entity, instead of being parsed
			// once per document.
			foreach (var pageResourcePath in pageResourcePaths)
			{
				var mapDocument = new XmlDocument();
				var mapResource = Application.GetResourceStream(new Uri(pageResourcePath + ".map.xml"))?.Stream;
				if (mapResource != null)
				{
					mapDocument.Load(mapResource);
					// Logo placeholders are pointed at a temporary copy of the employer's logo.
					// When no file is produced the placeholder stays as it is.
					var logoNodes = mapDocument.SelectNodes("//Image[@Source='{EmployerLogo}']");
					if (logoNodes != null && logoNodes.Count > 0)
					{
						var logoPath = Entities.Employer.SaveLogoTempFile(false);
						if (logoPath != null)
						{
							foreach (XmlElement node in logoNodes)
							{
								node.SetAttribute("Source", logoPath);
							}
						}
					}
					// A page whose map resource is missing gets no entry here, while the page loop
					// below looks every path up in this dictionary.
					mapDocuments[pageResourcePath] = mapDocument;
				}
			}

			/* Export each entity to PDF at specified location. */
			foreach (var entity in entities)
			{
				/* Determine path and filename that the payslip should be exported to. */
				var pdfFileName = FillSmartText(Regex.Replace(fileNamePattern, @"\s+", " "), entity).RemoveInvalidFilenameCharacters();
				// Whitespace runs in the pattern were collapsed to one space before smart text was
				// filled, so "Payslip  [works-number]" for works number 42 gives "Payslip 42", and
				// then ".pdf" is added. Two entities that produce the same name write to the same
				// path.
				var pdfPath = Path.Combine(directoryPath, pdfFileName);
				// The check is case-sensitive, so a name already ending ".PDF" still gets ".pdf"
				// appended.
				if (!pdfPath.EndsWith(".pdf"))
					pdfPath += ".pdf";

				/* Fill fixed document- one page per page resource path. */
				var fixedDocumentBuilder = new FixedDocumentBuilder();
				for (var i = 0; i < pageResourcePaths.Count; i++)
				{
					var pageResourcePath = pageResourcePaths[i];
					fixedDocumentBuilder.AddPageFromResource(pageResourcePath + ".xaml");
					// One page per resource path and in list order, so the P45 parts come out in
					// the order they were added above; the same map is applied to every entity.
					fixedDocumentBuilder.Map(mapDocuments[pageResourcePath], getEntityDictionary?.Invoke(entity));
				}

				/* Save final document to PDF. */
				fixedDocumentBuilder.FixedDocument.SavePdfFile(pdfPath, isPasswordProtected ? getEntityPassword?.Invoke(entity) : null, _cancellationTokenSource);
				// The cancellation check comes after the save, so the file in progress is finished
				// before the export stops.
				fixedDocumentBuilder.RemoveAllChildren();

				/* We allow other non-render related things to be processed while we're waiting. */
				fixedDocumentBuilder.FixedDocument.Dispatcher.Invoke(DispatcherPriority.Background, new DispatcherOperationCallback(delegate { return null; }), null);

				/* Throw cancellation exception if requested (used in normal cancel and also when window closes). */
				if (_cancellationTokenSource.IsCancellationRequested)
					throw new TaskCanceledException();

				/* Update last exported date. */
				var exportedDateProperty = entity.GetType().GetProperty("LastExportedDate", BindingFlags.Public | BindingFlags.Instance);
				// Set through reflection because the entity list is untyped; types without a
				// public LastExportedDate are skipped. It comes after the cancellation check, so
				// the entity whose file was just written when cancel arrived is not stamped.
				exportedDateProperty?.SetValue(entity, DateTime.UtcNow);
			}
		}

		/// <summary>
		/// Exports the flow document.
		/// </summary>
		/// <param name="entities">The entities.</param>
		/// <param name="directoryPath">The directory path.</param>
		/// <param name="fileNamePattern">The file name pattern.</param>
		/// <param name="getDocumentContent">Content of the document.</param>
		/// <param name="isPasswordProtected">The is password protected.</param>
		/// <param name="getEntityPassword">The get entity password.</param>
		private void ExportFlowDocument(IList entities, string directoryPath, string fileNamePattern, Func<object, FlowDocument> getDocumentContent, bool isPasswordProtected, Func<object, string> getEntityPassword)
		{
			/* Export each entity to PDF at specified location. */
			foreach (var entity in entities)
			{
				/* Determine path and filename that the payslip should be exported to. */
				var pdfFileName = FillSmartText(Regex.Replace(fileNamePattern, @"\s+", " "), entity).RemoveInvalidFilenameCharacters();
				var pdfPath = Path.Combine(directoryPath, pdfFileName);
				if (!pdfPath.EndsWith(".pdf"))
					pdfPath += ".pdf";

				/* Create document content. */
				var document = getDocumentContent?.Invoke(entity);
				if (_cancellationTokenSource.IsCancellationRequested)
					throw new TaskCanceledException();

				/* Save final document to PDF. */
				var xpsPath = Path.GetTempFileName();
				document.GetPrintDocument().SaveAsXpsDocument(xpsPath, GetA4PortraitDocumentInfo());
				// After a cancel the PDF step is skipped but the temporary file is still removed
				// before the exception is thrown.
				if (!_cancellationTokenSource.IsCancellationRequested)
					xpsPath.SaveXpsDocumentToPdfFile(pdfPath, isPasswordProtected ? getEntityPassword?.Invoke(entity) : null, _cancellationTokenSource);
				try
				{
					File.Delete(xpsPath);
				}
				catch
				{
				}

				/* Throw cancellation exception if requested (used in normal cancel and also when window closes). */
				if (_cancellationTokenSource.IsCancellationRequested)
					throw new TaskCanceledException();
			}
		}

		#endregion

		#region Form Validation

		/// <summary>
		/// Determines whether this instance is valid.
		/// </summary>
		/// <returns>
		///   <c>true</c> if the form is valid; otherwise, <c>false</c>.
		/// </returns>
		private bool IsValid() => IsValid(Mode);

		/// <summary>
		/// Determines whether this instance is valid.
		/// </summary>
		/// <param name="mode">The mode.</param>
		/// <param name="isFormIgnored">if set to <c>true</c> [is form ignored].</param>
		/// <returns></returns>
		private bool IsValid(CreateDocumentsDialogMode mode, bool isFormIgnored = false)
		{
			// Without a selection list there is nothing to validate, and the check fails silently.
			if (!(_selectionListControlContainer.Content is ISelectionListControl selectionList))
				return false;

			if (selectionList.HasSelection == false)
			{
				/* Please select one or more {entity}. */
				var dialog = new MessageDialog
				{
					Title = "BrightPay 2025/26",
					Message = "Please select at least one " + DocumentOwner.ToLower() + ".",
					Owner = this
				};
				dialog.ShowDialog();
				return false; // Validation has failed.
			}

			if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip)
			{
				// The list can have a selection while this is empty, when every selected payslip
				// has zero pay and the employer has chosen to ignore zero payslips.
				if (GetSelectedPayslips().Any() == false)
				{
					var dialog = new MessageDialog
					{
						Title = "BrightPay 2025/26",
						Message = "All the selected payslips are 'zero' payslips.",
						AdditionalInformation = "You have chosen to ignore 'zero' payslips, and so none are to be printed.",
						Owner = this
					};
					dialog.ShowDialog();
					return false; // Validation has failed.
				}
			}
			else if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P60)
			{
				// Likewise empty when every selected employee is unpaid in the year and the
				// employer has chosen to ignore unpaid employees.
				if (GetSelectedEmployees().Any() == false)
				{
					var dialog = new MessageDialog
					{
						Title = "BrightPay 2025/26",
						Message = "All the selected employees have not been paid in the 2025/26 tax year.",
						AdditionalInformation = "You have chosen to ignore employees who have not received any pay, and so none are to be printed.",
						Owner = this
					};
					dialog.ShowDialog();
					return false; // Validation has failed.
				}
			}

			// The "print preview instead" link passes true so that empty email or export fields,
			// such as the mandatory subject or file name, do not block a preview.
			if (isFormIgnored == false)
			{
				/* Validate data entry forms. */
				if (this.Validate() == false)
				{
					return false; // Validation has failed.
				}
			}

			/* Validate specific export data. */
			if (mode == CreateDocumentsDialogMode.Export)
			{
				/* Check path exists. */
				if (Directory.Exists(ExportDirectoryPath) == false)
				{
					/* Directory does not exist. */
					var directoryDialog = new MessageDialog
					{
						Title = "BrightPay 2025/26",
						Message = "The specified folder does not exist.",
						Owner = this
					};
					directoryDialog.ShowDialog();
					return false; // Validation has failed.
				}
			}

			return true;
		}

		#endregion

		#region Contextual

		/// <summary>
		/// Gets the selected employees.
		/// </summary>
		/// <returns></returns>
		private IEnumerable<Employee> GetSelectedEmployees()
		{
			/* Get selection list content. */
			if (!(_selectionListControlContainer.Content is EmployeeSelectionListControl selectionList))
				return new List<Employee>();

			/* Special check for when exporting P60 payroll reports. */
			if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.P60)
				return selectionList.GetSelectedEmployees().Where(e => Entities.Employer.P60IsIgnoringUnpaidEmployees == false || e.IsPaidInTaxYear());
			// Returns a lazy sequence, so every caller sees the current selection and the current
			// employer setting at the moment it is enumerated.
			return selectionList.GetSelectedEmployees();
		}

		/// <summary>
		/// Gets the selected payslips.
		/// </summary>
		/// <returns></returns>
		private IEnumerable<Payslip> GetSelectedPayslips()
		{
			/* Get selection list content. */
			if (!(_selectionListControlContainer.Content is PayslipSelectionListControl selectionList))
				return new List<Payslip>();

			/* Special check for when exporting regular payslips. */
			if (Target == CreateDocumentsDialogTarget.Employee && Document == CreateDocumentsDialogDocument.Payslip)
				return selectionList.GetSelectedPayslips().Where(e => Entities.Employer.PayslipIsIgnoringZeroPayslips == false || e.Pay != decimal.Zero);
			// When zero payslips are ignored, only payslips with Pay other than zero are returned;
			// printing, emailing, exporting and validation all read through here.
			return selectionList.GetSelectedPayslips();
		}

		/// <summary>
		/// Gets the contextual employee. (Used when printing/exporting notes on payslips.)
		/// </summary>
		private Employee GetContextualEmployee()
		{
			/* Return the only employee that has been selected. */
			var employees = GetSelectedEmployees().ToList();
			if (employees.Count == 1)
				return employees[0];

			/* Return employee from selected payslips, if they are all for the same employee. */
			var payslips = GetSelectedPayslips().ToList();
			// With an employee list the container holds no payslip list, so this is empty; with a
			// payslip list it gives one employee only when every selected payslip belongs to the
			// same person, otherwise null.
			employees = payslips.Select(e => e.Employee).Distinct().ToList();
			if (employees.Count == 1)
				return employees[0];

			/* Otherwise return null. */
			return null;
		}

		/// <summary>
		/// Gets the selected subcontractors.
		/// </summary>
		/// <returns></returns>
		private IEnumerable<Subcontractor> GetSelectedSubcontractors()
		{
			/* Get selection list content. */
			if (!(_selectionListControlContainer.Content is SubcontractorSelectionListControl selectionList))
				return new List<Subcontractor>();

			return selectionList.GetSelectedSubcontractors();
		}

		/// <summary>
		/// Gets the selected payslips.
		/// </summary>
		/// <returns></returns>
		private IEnumerable<SubcontractorPayslip> GetSelectedSubcontractorPayslips()
		{
			/* Get selection list content. */
			if (!(_selectionListControlContainer.Content is SubcontractorPayslipSelectionListControl selectionList))
				return new List<SubcontractorPayslip>();

			// List items that are not already SubcontractorPayslip are resolved to the
			// subcontractor's payslip for the parent tax period. With a Subcontractor parent the
			// period passed is null, and items that resolve to nothing are dropped.
			return selectionList.GetSelectedPayslips().Select(e => e as SubcontractorPayslip ?? e.Subcontractor.GetPayslip(ParentEntity as TaxPeriod)).Where(e => e != null);
		}

		/// <summary>
		/// Gets the contextual subcontractor. (Used when printing/exporting notes on payslips.)
		/// </summary>
		private Subcontractor GetContextualSubcontractor()
		{
			/* Return the only subcontractor that has been selected. */
			var subcontractors = GetSelectedSubcontractors().ToList();
			if (subcontractors.Count == 1)
				return subcontractors[0];

			/* Return subcontractor from selected payslips, if they are all for the same subcontractor. */
			var payslips = GetSelectedSubcontractorPayslips().ToList();
			subcontractors = payslips.Select(e => e.Subcontractor).Distinct().ToList();
			if (subcontractors.Count == 1)
				return subcontractors[0];

			/* Otherwise return null. */
			return null;
		}

		#endregion

		#region ComboBox Select Smart Text

		/// <summary>
		/// Handles the Executed event of the SelectSmartText command.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="ExecutedRoutedEventArgs" /> instance containing the event data.</param>
		private void SelectSmartText_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			args.Handled = true;
			var menuHyperlink = args.OriginalSource as MenuHyperlink;
			// Depends on the XAML layout: each Insert Smart Text link sits in a DockPanel whose
			// next sibling is the TextBox it fills. Moving either breaks the lookup.
			var textBox = menuHyperlink.FindAncestor<DockPanel>().GetNextSibling<TextBox>();
			// Setting SelectedText inserts at the caret or replaces the current selection.
			textBox.SelectedText = args.Parameter as string;
			// Pushes the new text to the bound employer property at once, which also re-runs the
			// mandatory-field rule.
			textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
			textBox.Focus();
		}

		/// <summary>
		/// Fill smart text from the given entity.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="entity">The entity.</param>
		private static string FillSmartText(string text, object entity)
		{
			/* Employee. */
			if (entity is Employee)
			{
				return FillSmartText(text, (Employee)entity);
			}

			/* Payslip. */
			if (entity is Payslip)
			{
				return FillSmartText(text, (Payslip)entity);
			}

			/* Subcontractor. */
			if (entity is Subcontractor)
			{
				return FillSmartText(text, (Subcontractor)entity);
			}

			/* Subcontractor Payslip. */
			if (entity is SubcontractorPayslip)
			{
				return FillSmartText(text, (SubcontractorPayslip)entity);
			}

			// Any other entity type gets the text back unchanged, placeholders included.
			return text;
		}

		/// <summary>
		/// Fill smart text from the given instance of an Employee and Format.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="employee">The employee.</param>
		private static string FillSmartText(string text, Employee employee)
		{
			text = text.Replace("[first-name]", employee.Name);
			text = text.Replace("[surname]", employee.Surname);
			text = text.Replace("[works-number]", employee.WorksNumber);
			text = text.Replace("[tax-year-name]", "2025/26");
			// Dates use dashes instead of slashes because this text also becomes file names, and a
			// slash is not allowed in a Windows file name.
			text = text.Replace("[tax-year-end-date]", (Constants.StartOfFollowingPayrollCalendar.AddDays(-1)).ToString("dd-MM-yyyy"));

			return text;
		}

		/// <summary>
		/// Fill smart text from the given instance of a Payslip and Format.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="payslip">The payslip.</param>
		private static string FillSmartText(string text, Payslip payslip)
		{
			text = text.Replace("[first-name]", payslip.Employee.Name);
			text = text.Replace("[surname]", payslip.Employee.Surname);
			text = text.Replace("[works-number]", payslip.Employee.WorksNumber);
			text = text.Replace("[period-type]", payslip.Period.Type.Name);
			text = text.Replace("[period-number]", payslip.Period.Number.ToString());
			text = text.Replace("[period-start-date]", payslip.Period.StartDate.ToString("dd-MM-yyyy"));
			text = text.Replace("[period-end-date]", payslip.Period.EndDate.ToString("dd-MM-yyyy"));
			// A payslip with no pay date yields a null replacement, which String.Replace treats as
			// empty, so the placeholder is removed.
			text = text.Replace("[pay-date]", payslip.PayDate?.ToString("dd-MM-yyyy"));
			text = text.Replace("[tax-year-name]", "2025/26");
			text = text.Replace("[tax-year-end-date]", (Constants.StartOfFollowingPayrollCalendar.AddDays(-1)).ToString("dd-MM-yyyy"));

			return text;
		}

		/// <summary>
		/// Fill smart text from the given instance of an Subcontractor and Format.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="subcontractor">The subcontractor.</param>
		private static string FillSmartText(string text, Subcontractor subcontractor)
		{
			text = text.Replace("[trading-name]", subcontractor.TradingName);
			text = text.Replace("[first-name]", subcontractor.Name);
			text = text.Replace("[surname]", subcontractor.Surname);
			text = text.Replace("[works-number]", subcontractor.WorksNumber);
			text = text.Replace("[tax-year-name]", "2025/26");
			text = text.Replace("[tax-year-end-date]", (Constants.StartOfFollowingPayrollCalendar.AddDays(-1)).ToString("dd-MM-yyyy"));

			return text;
		}

		/// <summary>
		/// Fill smart text from the given instance of an Subcontractor Payslip and Format.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="payslip">The payslip.</param>
		private static string FillSmartText(string text, SubcontractorPayslip payslip)
		{
			text = text.Replace("[trading-name]", payslip.Subcontractor.TradingName);
			text = text.Replace("[first-name]", payslip.Subcontractor.Name);
			text = text.Replace("[surname]", payslip.Subcontractor.Surname);
			text = text.Replace("[works-number]", payslip.Subcontractor.WorksNumber);
			// The period type comes from the subcontractor's own setting, not from the payslip.
			text = text.Replace("[period-type]", payslip.Subcontractor.TaxPeriodTypeId.GetDescription());
			text = text.Replace("[period-number]", payslip.TaxPeriodNumber.ToString());
			text = text.Replace("[period-start-date]", Entities.GetTaxPeriod(payslip.TaxPeriodTypeId, payslip.TaxPeriodEndDate)?.StartDate.ToString("dd-MM-yyyy"));
			text = text.Replace("[period-end-date]", payslip.TaxPeriodEndDate.ToString("dd-MM-yyyy"));
			text = text.Replace("[pay-date]", payslip.PayDate?.ToString("dd-MM-yyyy"));
			text = text.Replace("[tax-year-name]", "2025/26");
			text = text.Replace("[tax-year-end-date]", (Constants.StartOfFollowingPayrollCalendar.AddDays(-1)).ToString("dd-MM-yyyy"));

			return text;
		}

		#endregion

		#region Document Support

		/// <summary>
		/// Gets an A4 portrait document info suitable for PDF export functions.
		/// </summary>
		private static DocumentInfo GetA4PortraitDocumentInfo()
		{
			return new DocumentInfo
			{
				PageWidth = 210,
				PageHeight = 297,
				LeftMargin = 10,
				TopMargin = 10,
				RightMargin = 10,
				BottomMargin = 10,
			};
		}

		#endregion
	}
}
