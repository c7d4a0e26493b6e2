/*
 * Builds the four-page SMP1 fixed document one page per AddNextPage call. Each call adds a XAML
 * page template picked by the counter _i; pages two to four also load an XML map from the
 * application's resources and Map the stored form object onto that page, while page one is added
 * without mapping. The return value reports whether further pages remain.
 */
using System;
using System.Windows;
using System.Xml;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    public class Smp1Document : AsyncronousFixedDocumentBuilder
    {
        #region Private fields

        private readonly object _smp1;
        /// <summary>
        /// Counts pages added so far; it is never reset, so one instance builds one document.
        /// </summary>
        private int _i;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Smp1Document"/> class.
        /// </summary>
        public Smp1Document( object smp1 ) : base( MeasurementUnit.Centimetres )
        {
            _smp1 = smp1;
            // Bounds the counter in AddNextPage; raising it without adding branches would make
            // extra calls add no page yet still return true.
            ProjectedNumberOfPages = 4;
        }

        #endregion

        #region Member methods

        /// <summary>
        /// Adds the next page.
        /// </summary>
        public override bool AddNextPage()
        {
            if( _i == 0 )
            {
                AddPageFromResource( "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SMP1/Hmrc.Page1.xaml" );
            }
            else if( _i == 1 )
            {
                AddPageFromResource( "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SMP1/Hmrc.Page2.xaml" );
                // The map XML is loaded fresh for each page and applied with the object passed to
                // the constructor.
                var document = new XmlDocument(); document.Load( Application.GetResourceStream( new Uri( "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SMP1/Hmrc.Page2.map.xml" ) ).Stream );
                Map( document, _smp1 );
            }
            else if( _i == 2 )
            {
                AddPageFromResource( "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SMP1/Hmrc.Page3.xaml" );
                var document = new XmlDocument(); document.Load( Application.GetResourceStream( new Uri( "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SMP1/Hmrc.Page3.map.xml" ) ).Stream );
                Map( document, _smp1 );
            }
            else if( _i == 3 )
            {
                AddPageFromResource( "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SMP1/Hmrc.Page4.xaml" );
                var document = new XmlDocument(); document.Load( Application.GetResourceStream( new Uri( "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SMP1/Hmrc.Page4.map.xml" ) ).Stream );
                Map( document, _smp1 );
            }
            // Trace: _i 0 adds page one and returns 1 < 4, true; _i 3 adds page four and returns 4
            // < 4, false; a later call adds nothing and returns false.
            return ++_i < ProjectedNumberOfPages;
        }

        #endregion
    }
}
