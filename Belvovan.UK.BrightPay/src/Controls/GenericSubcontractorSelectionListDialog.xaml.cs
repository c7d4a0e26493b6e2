/*
 * Subcontractor counterpart of the employee selection dialog. The window stores either selectable
 * subcontractors or a plain list with an optional preselection, fills its list control once on
 * Loaded, and reports OK or Cancel through DialogResult. The chosen subcontractors come from
 * GetSelectedSubcontractors, which reads from the control, so call it after the dialog returns.
 */
using System.Collections.Generic;
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Controls
{
	/// <summary>
	/// Interaction logic for GenericSubcontractorSelectionListDialog.xaml.
	/// </summary>
	public partial class GenericSubcontractorSelectionListDialog : Window
	{
		public string Instructions
		{
			get { return (string)GetValue(InstructionsProperty); }
			set { SetValue(InstructionsProperty, value); }
		}

		public string OkButtonLabel
		{
			get { return (string)GetValue(OkButtonLabelProperty); }
			set { SetValue(OkButtonLabelProperty, value); }
		}

		/// <summary>
		/// Sets the control's IsAutoSelect despite the different name; write-only and usable only
		/// after the constructor has created the control.
		/// </summary>
		public bool IsAutoSelectAll
		{
			set { _subcontractorSelectionListControl.IsAutoSelect = value; }
		}

		public GenericSubcontractorSelectionListDialog(IEnumerable<Selectable<Subcontractor>> subcontractors)
		{
			_selectableSubcontractors = subcontractors;
			InitializeComponent();
		}

		public GenericSubcontractorSelectionListDialog(IEnumerable<Subcontractor> subcontractors, Subcontractor selectedSubcontractor = null)
		{
			_subcontractors = subcontractors;
			_selectedSubcontractor = selectedSubcontractor;
			InitializeComponent();
		}

		void Window_Loaded(object sender, RoutedEventArgs args)
		{
			// Detaches the handler so the control is filled only on the first Loaded event.
			Loaded -= new RoutedEventHandler(Window_Loaded);
			if (_selectableSubcontractors != null)
				_subcontractorSelectionListControl.AddRange(_selectableSubcontractors, false);
			else
				_subcontractorSelectionListControl.AddRange(_subcontractors, _selectedSubcontractor, false);
		}

		void OkButton_Click(object sender, RoutedEventArgs args)
		{
			// True marks the dialog as confirmed; callers of ShowDialog get this value back.
			DialogResult = true;
			Close();
		}

		void CancelButton_Click(object sender, RoutedEventArgs args)
		{
			DialogResult = false;
			Close();
		}

		readonly IEnumerable<Selectable<Subcontractor>> _selectableSubcontractors;
		readonly IEnumerable<Subcontractor> _subcontractors;
		readonly Subcontractor _selectedSubcontractor;

		/// <summary>
		/// No default instructions; the OK button label defaults to "OK".
		/// </summary>
		public static readonly DependencyProperty InstructionsProperty = DependencyProperty.Register("Instructions", typeof(string), typeof(GenericSubcontractorSelectionListDialog), null);
		public static readonly DependencyProperty OkButtonLabelProperty = DependencyProperty.Register("OkButtonLabel", typeof(string), typeof(GenericSubcontractorSelectionListDialog), new PropertyMetadata("OK"));

		public IEnumerable<Subcontractor> GetSelectedSubcontractors()
		{
			return _subcontractorSelectionListControl.GetSelectedSubcontractors();
		}
	}
}
