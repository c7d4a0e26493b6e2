using System;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class GatewaySubmission
    {
        /// <summary>
        /// The submission's XML changed, so what shows it is out of date.
        /// </summary>
        public event EventHandler XmlChanged;

        protected override void OnPropertyChanged(string property)
        {
            base.OnPropertyChanged(property);
            if (property == nameof(Xml))
            {
                XmlChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
