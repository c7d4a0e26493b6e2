/*
 * Builds the text of a bank payments file from one or more payments, shows it, and lets the user
 * save it to disk or copy it to the clipboard. Construction prepares a name-sorted template view
 * and the date. Loading fills the view, picks a bank account and then the template that account
 * last used. Later binding updates regenerate the text through UpdateFileContents. Saving writes
 * that text, stores the chosen template name on the account and commits the entities.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Microsoft.Win32;

using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.Utilities;
using Belvovan.Windows.Validation;

using Extensions = Belvovan.Windows.Extensions;
using MessageDialog = Belvovan.Windows.MessageDialog;
using YesNoDialog = Belvovan.Windows.YesNoDialog;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Interaction logic for CreateBacsFileDialog.xaml
    /// </summary>
    public partial class CreateBacsFileDialog
        : Window
    {
        public static readonly DependencyProperty BankAccountProperty = DependencyProperty.Register( "BankAccount", typeof( BankAccount ), typeof( CreateBacsFileDialog ), null );
        public static readonly DependencyProperty BankFileTemplateProperty = DependencyProperty.Register( "BankFileTemplate", typeof( BankFileTemplate ), typeof( CreateBacsFileDialog ), null );
        public static readonly DependencyProperty DateProperty = DependencyProperty.Register( "Date", typeof( DateTime ), typeof( CreateBacsFileDialog ), null );
        /// <summary>
        /// Holds the generated file text, which UpdateFileContents resets to an empty string
        /// whenever the inputs are missing or invalid.
        /// </summary>
        public static readonly DependencyProperty FileContentsProperty = DependencyProperty.Register( "FileContents", typeof( String ), typeof( CreateBacsFileDialog ) );



        public BankAccount BankAccount
        {
            get
            {
                return (BankAccount)GetValue( BankAccountProperty );
            }
            set
            {
                SetValue( BankAccountProperty, value );
            }
        }


        public BankFileTemplate BankFileTemplate
        {
            get
            {
                return (BankFileTemplate)GetValue( BankFileTemplateProperty );
            }
            set
            {
                SetValue( BankFileTemplateProperty, value );
            }
        }


        public DateTime Date
        {
            get
            {
                return (DateTime)GetValue( DateProperty );
            }
            set
            {
                SetValue( DateProperty, value );
            }
        }


        public String FileContents
        {
            get
            {
                return (String)GetValue( FileContentsProperty );
            }
            set
            {
                SetValue( FileContentsProperty, value );
            }
        }


        public CollectionViewSource BankFileTemplatesViewSource { get; set; }

        /// <summary>
        /// Set only by the public constructor taking a sequence; the single-payment constructor
        /// wraps its payment in a one-element array first.
        /// </summary>
        readonly IEnumerable<IBankPayment> _payments;




        /// <summary>
        /// Runs before InitializeComponent in the public constructors, so the template view source
        /// and Date already exist when the XAML is loaded.
        /// </summary>
        private CreateBacsFileDialog( DateTime date )
        {
            BankFileTemplatesViewSource = new CollectionViewSource
            {
                Source = new ObservableCollection<BankFileTemplate>()
            };

            // Only the view is sorted; the underlying ObservableCollection keeps insertion order,
            // and OnBankAccountChanged searches that collection directly.
            BankFileTemplatesViewSource.SortDescriptions.Add( new SortDescription( "Name", ListSortDirection.Ascending ) );

            Date = date;
        }




        public CreateBacsFileDialog( IBankPayment payment, DateTime date )
            : this( new IBankPayment[] { payment }, date )
        {
        }


        public CreateBacsFileDialog( IEnumerable<IBankPayment> payments, DateTime date )
            : this( date )
        {
            _payments = payments;

            InitializeComponent();
        }




        private void Window_Loaded( Object sender, RoutedEventArgs args )
        {
            // Unsubscribing makes this setup run once, since WPF can raise Loaded again when the
            // window is re-added to the visual tree.
            Loaded -= Window_Loaded;

            foreach ( var payment in _payments.OfType<HmrcPayment>() )
            {
                payment.ResetBankPaymentDetails();
            }


            foreach ( var bankFileTemplate in BankFileTemplate.GetBankFileTemplates() )
            {
                ( (ObservableCollection<BankFileTemplate>)BankFileTemplatesViewSource.Source ).Add( bankFileTemplate );
            }

            // Prefers the account marked primary, else the first account; with no accounts
            // BankAccount stays null and OnBankAccountChanged returns without generating text.
            BankAccount = Entities.BankAccounts.FirstOrDefault( e => e.IsPrimary ) ?? Entities.BankAccounts.FirstOrDefault();
            OnBankAccountChanged();
        }


        private void Dialog_SourceUpdated( object sender, DataTransferEventArgs args )
        {
            args.Handled = true;

            UpdateFileContents();
        }


        /// <summary>
        /// Marks the event handled so handlers further up the tree do not process the same update
        /// again; the contents are rebuilt once through OnBankAccountChanged.
        /// </summary>
        private void BankAccountComboBox_SourceUpdated( object sender, DataTransferEventArgs args )
        {
            args.Handled = true;

            OnBankAccountChanged();
        }




        private void OnBankAccountChanged()
        {
            if ( BankAccount is null )
            {
                return;
            }

            // Matches the account's stored template name exactly; when nothing matches,
            // BankFileTemplate becomes null.
            BankFileTemplate = ( (ObservableCollection<BankFileTemplate>)BankFileTemplatesViewSource.Source ).FirstOrDefault( e => e.Name == BankAccount.BankFileTemplateName );

            UpdateFileContents();
        }


        private void UpdateFileContents()
        {
            // Clears the text instead of leaving output from earlier, now invalid inputs on
            // screen.
            if ( _payments is null || !this.Validate( false ) )
            {
                FileContents = String.Empty;

                return;
            }

            FileContents = BankFileTemplate.GetBankFile( BankFileTemplate, Entities.Employer, BankAccount, _payments, Date );
        }




        private void Save_Executed( Object sender, ExecutedRoutedEventArgs args )
        {
            args.Handled = true;

            if ( _payments is null || !this.Validate( false ) )
            {
                return;
            }

            // Used when the account has no file name pattern of its own.
            var bankFileName = BankAccount.BacsFileName
                ?? "bank-file-[date]-[time].txt";

            // Adds an extension only when the name has no dot anywhere, so "payroll" becomes
            // "payroll.txt" while "pay.run" is kept as is.
            if ( bankFileName.IndexOf( '.' ) == -1 )
            {
                bankFileName += ".txt";
            }

            // Hyphens in place of colons keep the name valid, e.g. a time of 14:05:09 becomes
            // "14-05-09"; DateTime.Now is read separately for the date and the time.
            bankFileName = bankFileName.Replace( "[date]", DateTime.Now.ToString( "dd-MMM-yy" ) );
            bankFileName = bankFileName.Replace( "[time]", DateTime.Now.ToString( "HH-mm-ss" ) );
            bankFileName = bankFileName.Replace( "[employer-name]", Entities.Employer.Name );
            bankFileName = bankFileName.Replace( "[employer-paye-reference]", Entities.Employer.FullPayeReference );

            // Invalid characters are stripped after substitution because the employer name or PAYE
            // reference may contain them.
            var saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = App.GetExportPath( Entities.FilePath, "Bank Payments Files" ),
                FileName = FileUtilities.RemoveInvalidFilenameCharacters( bankFileName, String.Empty ),
                Filter = "All Files (*.*)|*.*",
                OverwritePrompt = true
            };

            var dialogResult = saveFileDialog.ShowDialog();

            // ShowDialog returns a nullable bool, so both false and null count as a cancel and
            // nothing is written.
            if ( dialogResult != true )
            {
                return;
            }

            // Writes in ISO-8859-1 rather than the StreamWriter default of UTF-8, replacing any
            // existing file.
            using ( var streamWriter = new StreamWriter( saveFileDialog.FileName, append: false, Encoding.GetEncoding( "ISO-8859-1" ) ) )
            {
                streamWriter.Write( FileContents );
            }

            // Stored only after a successful write, so the next time this account is selected
            // OnBankAccountChanged preselects this template.
            BankAccount.BankFileTemplateName = BankFileTemplate.Name;
            Entities.SaveChanges();


            var yesNoDialog =
                new YesNoDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "The bank payments file was successfully created.",
                    YesButtonLabel = "Open File Location...",
                    NoButtonLabel = "Close",
                    Owner = this
                };

            if ( yesNoDialog.ShowDialog() == true )
            {
                try
                {
                    // The /select switch opens the folder with the new file highlighted; any
                    // failure to launch Explorer is ignored and the dialog still closes.
                    Process.Start( "explorer.exe", "/select,\"" + saveFileDialog.FileName + "\"" );
                }
                catch
                {
                }
            }

            // Tells the caller of ShowDialog that a file was created.
            DialogResult = true;
            Close();
        }


        private void Copy_Executed( Object sender, ExecutedRoutedEventArgs args )
        {
            args.Handled = true;

            // Copies whatever is currently shown, which is an empty string when validation has
            // failed.
            Clipboard.SetText( FileContents );

            var errorDialog =
                new MessageDialog
                {
                    Title = Title,
                    Message = "The bank file text has been successfully copied to the clipboard.",
                    Owner = this
                };

            errorDialog.ShowDialog();
        }




        /// <summary>
        /// Walks from the clicked menu item to its context menu, then to the DockPanel around the
        /// menu's target, and takes the first TextBox inside it; the item's Tag string replaces the
        /// current selection or is inserted at the caret.
        /// </summary>
        private void MenuItem_Click( Object sender, RoutedEventArgs args )
        {
            var menuItem = (MenuItem)sender;
            var contextMenu = Extensions.FindAncestor<ContextMenu>( menuItem );
            var dockPanel = Extensions.FindAncestor<DockPanel>( contextMenu.PlacementTarget );
            var textBox = Extensions.FindDescendant<TextBox>( dockPanel );

            textBox.SelectedText = (String)menuItem.Tag;

            // Pushes the new text to the bound source at once, since a TextBox binding by default
            // updates only on lost focus.
            textBox.GetBindingExpression( TextBox.TextProperty )?.UpdateSource();
        }
    }
}
