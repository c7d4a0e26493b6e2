/*
 * Runs a step-by-step payment conversation with a remote vendor service and exposes each step's
 * state as change-notifying properties for a UI to bind to. BootstrapAsync fetches the vendor
 * list, or starts at once when a configuration is already set. The caller then sets a
 * configuration and calls VendorStartAsync. After that, NextAsync, PreviousAsync and CancelAsync
 * pass the current response's action to PaymentProcessStepAsync, which sends a request and maps
 * the reply onto the properties through updateBindableProperties. An opaque context string goes
 * out with every request, is replaced by each reply, and is loaded and saved through host
 * callbacks. Failures become a locally built Errors response whose actions lead back,
 * re-authenticate or close.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Http;
using System.Linq;
using System.Threading.Tasks;

namespace Belvovan.BrightPay.Cloud.Vendor.Client.Payments {
    public class DynamicPaymentVendorServiceClient :VendorServiceClient {
        /// <summary>
        /// Built by SetVendorConfiguration as ApiBaseUrl, a slash, then PaymentActionMethod (by
        /// default "paymentaction"). Every payment step request is posted here.
        /// </summary>
        private string _paymentActionUrl;
        /// <summary>
        /// Opaque context sent as PaymentServiceRequest.Context. Each reply's Context overwrites
        /// it, even when that value is null. LoadContextCallback can replace it, and
        /// StoreContextCallback persists it.
        /// </summary>
        private string _context;
        private PaymentVendorPaymentStepEnum _paymentStep;
        private string _PaymentBatchReference;
        private List<DynamicPaymentVendorServiceConfiguration> _vendors;
        private DateTime _payDate;
        private List<ClientPaymentServicePaymentItem> _payments;
        /// <summary>
        /// The response that was showing before the latest request. ClearError and a successful
        /// re-authentication return to it.
        /// </summary>
        private PaymentServiceResponse _lastResponse;
        private PaymentServiceResponse _paymentServiceResponse;
        private bool _cancelAvailable;
        private string _cancelText;
        private bool _nextAvailable;
        private string _nextText;
        private bool _previousAvailable;
        private string _previousText;
        private string _headerText;
        private List<string> _guidanceLines;
        private List<string> _footerLines;
        private List<VendorConfigurationOption> _configurationOptions;
        private string _configurationOptionsPrompt;
        private VendorConfigurationOption _selectedVendorConfigurationOption;
        private bool _hasConfigurationOptions;
        private PaymentServiceResponseTypeEnum _responseType;
        private List<PaymentServiceErrorItem> _errors;
        private byte[] _logoSmall;
        private byte[] _logo;
        
        /// <summary>
        /// The base configuration cast to the dynamic type. It is null when no configuration is set
        /// or the set one is another type, and BootstrapAsync uses that null to decide whether to
        /// fetch vendors.
        /// </summary>
        public DynamicPaymentVendorServiceConfiguration Config {
            get {
                return this._vendorConfig as DynamicPaymentVendorServiceConfiguration;
            }
        }

        /// <summary>
        /// Called with the current context only when a PaymentsSubmitted response arrives.
        /// Exceptions it throws are traced, not rethrown.
        /// </summary>
        public Action<string> StoreContextCallback;

        /// <summary>
        /// Read at the start of BootstrapAsync and startAsync, and by RetrieveVendorsAsync when
        /// useContext is true. A value it returns replaces the current context.
        /// </summary>
        public Func<string> LoadContextCallback;
         
        /// <summary>
        /// When true, VendorStartAsync signs in straight away. When false, it first shows a local
        /// Initiate step with a "Start" button.
        /// </summary>
        public bool AutoStart { get; set; }
   
        public DynamicPaymentVendorServiceClient(VendorServiceClientConfiguration clientConfig)
        : base(clientConfig){
        }

        /// <summary>
        /// Like every bindable property below, the setter raises PropertyChanging and
        /// PropertyChanged only when the value differs. For lists and byte arrays that is a
        /// reference comparison, so changing a list in place raises nothing.
        /// </summary>
        public PaymentVendorPaymentStepEnum PaymentStep {
            get {
                return this._paymentStep;
            }
            set {
                if ((this._paymentStep != value)) {
                    this.OnPropertyChanging("PaymentStep");
                    this._paymentStep = value;
                    this.OnPropertyChanged("PaymentStep");
                }
            }
        }

        public string PaymentBatchReference {
            get {
                return this._PaymentBatchReference;
            }
            set {
                if ((this._PaymentBatchReference != value)) {
                    this.OnPropertyChanging("PaymentBatchReference");
                    this._PaymentBatchReference = value;
                    this.OnPropertyChanged("PaymentBatchReference");
                }
            }
        }

        public List<DynamicPaymentVendorServiceConfiguration> Vendors {
            get {
                return this._vendors;
            }
            set {
                if ((this._vendors != value)) {
                    this.OnPropertyChanging("Vendors");
                    this._vendors = value;
                    this.OnPropertyChanged("Vendors");
                }
            }
        }

        public System.DateTime PayDate {
            get {
                return this._payDate;
            }
            set {
                if ((this._payDate != value)) {
                    this.OnPropertyChanging("PayDate");
                    this._payDate = value;
                    this.OnPropertyChanged("PayDate");
                }
            }
        }

        public List<ClientPaymentServicePaymentItem> Payments {
            get {
                return this._payments;
            }
            set {
                if ((this._payments != value)) {
                    this.OnPropertyChanging("Payments");
                    this._payments = value;
                    this.OnPropertyChanged("Payments");
                }
            }
        }

        public PaymentServiceResponse PaymentServiceResponse {
            get {
                return this._paymentServiceResponse;
            }
            set {
                if ((this._paymentServiceResponse != value)) {
                    this.OnPropertyChanging("PaymentServiceResponse");
                    this._paymentServiceResponse = value;
                    this.OnPropertyChanged("PaymentServiceResponse");
                }
            }
        }

        public bool CancelAvailable {
            get {
                return this._cancelAvailable;
            }
            set {
                if ((this._cancelAvailable != value)) {
                    this.OnPropertyChanging("CancelAvailable");
                    this._cancelAvailable = value;
                    this.OnPropertyChanged("CancelAvailable");
                }
            }
        }

        public string CancelText {
            get {
                return this._cancelText;
            }
            set {
                if ((this._cancelText != value)) {
                    this.OnPropertyChanging("CancelText");
                    this._cancelText = value;
                    this.OnPropertyChanged("CancelText");
                }
            }
        }

        public bool NextAvailable {
            get {
                return this._nextAvailable;
            }
            set {
                if ((this._nextAvailable != value)) {
                    this.OnPropertyChanging("NextAvailable");
                    this._nextAvailable = value;
                    this.OnPropertyChanged("NextAvailable");
                }
            }
        }

        public string NextText {
            get {
                return this._nextText;
            }
            set {
                if ((this._nextText != value)) {
                    this.OnPropertyChanging("NextText");
                    this._nextText = value;
                    this.OnPropertyChanged("NextText");
                }
            }
        }

        public bool PreviousAvailable {
            get {
                return this._previousAvailable;
            }
            set {
                if ((this._previousAvailable != value)) {
                    this.OnPropertyChanging("PreviousAvailable");
                    this._previousAvailable = value;
                    this.OnPropertyChanged("PreviousAvailable");
                }
            }
        }

        public string PreviousText {
            get {
                return this._previousText;
            }
            set {
                if ((this._previousText != value)) {
                    this.OnPropertyChanging("PreviousText");
                    this._previousText = value;
                    this.OnPropertyChanged("PreviousText");
                }
            }
        }

        public string HeaderText {
            get {
                return this._headerText;
            }
            set {
                if ((this._headerText != value)) {
                    this.OnPropertyChanging("HeaderText");
                    this._headerText = value;
                    this.OnPropertyChanged("HeaderText");
                }
            }
        }

        public List<string> GuidanceLines {
            get {
                return this._guidanceLines;
            }
            set {
                if ((this._guidanceLines != value)) {
                    this.OnPropertyChanging("GuidanceLines");
                    this._guidanceLines = value;
                    this.OnPropertyChanged("GuidanceLines");
                }
            }
        }

        public List<string> FooterLines {
            get {
                return this._footerLines;
            }
            set {
                if ((this._footerLines != value)) {
                    this.OnPropertyChanging("FooterLines");
                    this._footerLines = value;
                    this.OnPropertyChanged("FooterLines");
                }
            }
        }

        public List<VendorConfigurationOption> ConfigurationOptions {
            get {
                return this._configurationOptions;
            }
            set {
                if ((this._configurationOptions != value)) {
                    this.OnPropertyChanging("ConfigurationOptions");
                    this._configurationOptions = value;
                    this.OnPropertyChanged("ConfigurationOptions");
                }
            }
        }

        public string ConfigurationOptionsPrompt {
            get {
                return this._configurationOptionsPrompt;
            }
            set {
                if ((this._configurationOptionsPrompt != value)) {
                    this.OnPropertyChanging("ConfigurationOptionsPrompt");
                    this._configurationOptionsPrompt = value;
                    this.OnPropertyChanged("ConfigurationOptionsPrompt");
                }
            }
        }

        public VendorConfigurationOption SelectedVendorConfigurationOption {
            get {
                return this._selectedVendorConfigurationOption;
            }
            set {
                if ((this._selectedVendorConfigurationOption != value)) {
                    this.OnPropertyChanging("SelectedVendorConfigurationOption");
                    this._selectedVendorConfigurationOption = value;
                    this.OnPropertyChanged("SelectedVendorConfigurationOption");
                }
            }
        }

        public bool HasConfigurationOptions {
            get {
                return this._hasConfigurationOptions;
            }
            set {
                if ((this._hasConfigurationOptions != value)) {
                    this.OnPropertyChanging("HasConfigurationOptions");
                    this._hasConfigurationOptions = value;
                    this.OnPropertyChanged("HasConfigurationOptions");
                }
            }
        }

        public PaymentServiceResponseTypeEnum ResponseType {
            get {
                return this._responseType;
            }
            set {
                if ((this._responseType != value)) {
                    this.OnPropertyChanging("ResponseType");
                    this._responseType = value;
                    this.OnPropertyChanged("ResponseType");
                }
            }
        }

        public List<PaymentServiceErrorItem> Errors {
            get {
                return this._errors;
            }
            set {
                if ((this._errors != value)) {
                    this.OnPropertyChanging("Errors");
                    this._errors = value;
                    this.OnPropertyChanged("Errors");
                }
            }
        }

        public byte[] LogoSmall {
            get {
                return this._logoSmall;
            }
            set {
                if ((this._logoSmall != value)) {
                    this.OnPropertyChanging("LogoSmall");
                    this._logoSmall = value;
                    this.OnPropertyChanged("LogoSmall");
                }
            }
        }

        public byte[] Logo {
            get {
                return this._logo;
            }
            set {
                if ((this._logo != value)) {
                    this.OnPropertyChanging("Logo");
                    this._logo = value;
                    this.OnPropertyChanged("Logo");
                }
            }
        }

        /// <summary>
        /// Leaves the current context unchanged when no callback is set or when the callback
        /// throws, in which case the error is only traced.
        /// </summary>
        private void loadContext() {
            try {
                if(this.LoadContextCallback!=null)
                    this._context=this.LoadContextCallback();
            } catch(Exception ex) {
                TraceException(ex, "Error loading context", true);
            }
            
        }

        private void storeContext() {
            try {
                if(this.StoreContextCallback!=null)
                    this.StoreContextCallback(this._context);
            } catch(Exception ex) {
                TraceException(ex, "Error storing context", true);
            }
            
        }

        /// <summary>
        /// Expects a non-null config. MinPayDate is parsed with DateTime.Parse; a missing or
        /// unparsable value falls back to today plus two days. Setting the configuration also
        /// returns PaymentStep to Initiate.
        /// </summary>
        public void SetVendorConfiguration(DynamicPaymentVendorServiceConfiguration config) {
            base.SetVendorConfiguration(config);
            this._paymentActionUrl=config.ApiBaseUrl + "/" + config.PaymentActionMethod;
            try {
                this.PayDate=DateTime.Parse(config.MinPayDate);
            } catch {
                this.PayDate=DateTime.Today.AddDays(2);
            }
            this.LogoSmall=config.VendorLogoSmallBytes;
            this.Logo=config.VendorLogoLargeBytes;
            this.PaymentStep=PaymentVendorPaymentStepEnum.Initiate;
        }
       
        /// <summary>
        /// Posts to the client BaseUrl plus "/api/paymentservice/vendors", with the freshly loaded
        /// context as the body only when useContext is true. It returns null unless the response
        /// status is Accepted.
        /// </summary>
        public async Task<List<DynamicPaymentVendorServiceConfiguration>> RetrieveVendorsAsync(bool useContext=false) {
            List<DynamicPaymentVendorServiceConfiguration> vendors=null;

            if(useContext) { this.loadContext(); }
            VendorServiceRequest request=new VendorServiceRequest(this, this._clientConfig.BaseUrl + "/api/paymentservice/vendors", "POST", useContext ? this._context : null);
            VendorServiceResponse response=await this.processRequestAsync(request, "Retrieving service information");
            if(response?.Status==VendorRequestStatus.Accepted) {
                DynamicPaymentVendorListResponse vlr=JsonUtility.Deserialize<DynamicPaymentVendorListResponse>(response.Content.ToString());
                vendors=vlr.Vendors;
            }
            return vendors;
        }
  
        /// <summary>
        /// With no configuration set, it leaves the step at SelectVendor for the user to pick from
        /// Vendors. The exception is a single vendor flagged AutoSelectedBasedOnPreviousContext,
        /// which is adopted and started at once. With a configuration already set, it starts that
        /// vendor directly. Any exception becomes an Errors screen.
        /// </summary>
        public async Task BootstrapAsync(bool autoSelectVendorUsingLastContext=false) {
            try {
                this.Reset();
                this.PaymentStep=PaymentVendorPaymentStepEnum.SelectVendor;
                this.loadContext();

                if(this.Config==null) {
                    this.Vendors=await this.RetrieveVendorsAsync(autoSelectVendorUsingLastContext);

                    // Auto-selection needs exactly one vendor. Two flagged vendors still leave the
                    // choice to the user.
                    if(this.Vendors.Count==1 && this.Vendors[0].AutoSelectedBasedOnPreviousContext) {
                        this.SetVendorConfiguration(this.Vendors[0]);
                        await this.VendorStartAsync();
                        return;
                    }
                } else {
                    await this.VendorStartAsync();
                }

            } catch(Exception ex) {
                handleException(ex, message:"Unable to connect to the payment service.");
            }
        }


        public async Task VendorStartAsync() {
            await this.startAsync(this.AutoStart);
        }

        /// <summary>
        /// Reset runs first, so the current and last responses are cleared and the first NextAsync
        /// after sign-in sends Configure. In the non-auto case, the local response's Next action is
        /// Authenticate, which PaymentProcessStepAsync routes back here with autoStart true.
        /// </summary>
        private async Task startAsync(bool autoStart) {
            try {
                this.Reset();
                this.loadContext();
                if(autoStart) { 
                    await this.authoriseAndStartAsync();
                } else {
                    this.PaymentServiceResponse=new PaymentServiceResponse() {
                        ResponseType=PaymentServiceResponseTypeEnum.Initiate,
                        HeaderText="",
                        NextAction=new PaymentServiceActionInfo() { RequestType=PaymentServiceRequestTypeEnum.Authenticate, Text="Start" }
                    };
                    this.updateBindableProperties(this.PaymentServiceResponse);
                }
            } catch(Exception ex) {
                this.handleException(ex, message:"Unable to sign in to " + this.VendorName + ".", buttonText:"Try again");
            }

        }

        /// <summary>
        /// Does nothing when a token is already held. Otherwise it acquires one and throws if
        /// sign-in did not succeed, which startAsync turns into a "Try again" error screen.
        /// </summary>
        private async Task authoriseAndStartAsync() {
            if(!this.IsAuthenticated) {
                await this.AcquireVendorServiceTokenAsync();
                if(!this.IsAuthenticated) {
                    throw new InvalidOperationException("Sign in failed.");
                }
                // PaymentServiceResponse is null after the Reset in startAsync, so this sends the
                // opening Configure request with an empty parameter.
                await this.NextAsync();
            }
        }
        
        /// <summary>
        /// Dispatches one user action to its handler; request types with no case are ignored. Every
        /// exception, including the one from a null action, is caught and shown through
        /// handleException together with the action, so callers never see it.
        /// </summary>
        public async Task PaymentProcessStepAsync(PaymentServiceActionInfo actionInfo) {
            try {
                switch(actionInfo.RequestType) {

                    case PaymentServiceRequestTypeEnum.Initiate:
                        await this.initiateAsync(actionInfo);
                        break;

                    case PaymentServiceRequestTypeEnum.Authenticate:
                        // Resets the session state and signs in, then sends the opening request.
                        await this.startAsync(true);
                        break;

                    case PaymentServiceRequestTypeEnum.ReAuthenticate:
                        await this.reauthenticateAsync(actionInfo);
                        break;

                    case PaymentServiceRequestTypeEnum.Configure:
                        await this.configureAsync(actionInfo);
                        break;

                    case PaymentServiceRequestTypeEnum.SendPayments:
                        await this.sendPaymentsAsync(actionInfo);
                        break;

                    case PaymentServiceRequestTypeEnum.ConfirmPayments:
                        await this.sendConfirmPaymentsAsync(actionInfo);
                        break;

                    case PaymentServiceRequestTypeEnum.PaymentsComplete:
                        // Completion and Cancel are local only: they invoke the host callback and
                        // send nothing to the vendor.
                        this.paymentsComplete();
                        break;

                    case PaymentServiceRequestTypeEnum.Previous:
                        await this.sendPreviousRequestAsync(actionInfo);
                        break;

                    case PaymentServiceRequestTypeEnum.Cancel:
                        this.paymentsCanceled();
                        break;

                    case PaymentServiceRequestTypeEnum.ClearError:
                        // Goes back to the previous screen, or restarts when there is none.
                        await this.clearLocalErrorAsync();
                        break;

                    default:
                        return;
                }
            } catch(Exception ex) {
                this.handleException(ex, actionInfo);
            }
        }

        /// <summary>
        /// Uses a null-conditional access so a missing action still sends Initiate with no
        /// parameter.
        /// </summary>
        private async Task initiateAsync(PaymentServiceActionInfo actionInfo) {
            await this.sendRequestAsync(new PaymentServiceRequest() {
                RequestType=PaymentServiceRequestTypeEnum.Initiate,
                Parameter=actionInfo?.Parameter
            });
        }

        private async Task configureAsync(PaymentServiceActionInfo actionInfo) {
            await this.sendRequestAsync(new PaymentServiceRequest() {
                RequestType=PaymentServiceRequestTypeEnum.Configure,
                Parameter=actionInfo.Parameter,
                SelectedOption=this.SelectedVendorConfigurationOption
            });
        }

        /// <summary>
        /// Sends only payments whose Selected flag is set, tagged with PaymentBatchReference.
        /// Payments must already be filled in, which PopulatePayments does when a SendPayments
        /// response arrives.
        /// </summary>
        private async Task sendPaymentsAsync(PaymentServiceActionInfo actionInfo) {
            PaymentServiceRequest request=new PaymentServiceRequest() {
                RequestType=PaymentServiceRequestTypeEnum.SendPayments,
                Parameter=actionInfo.Parameter,
                SelectedOption=this.SelectedVendorConfigurationOption
            };
            // Custom format with a four-digit year and zero-padded month and day, separated by
            // hyphens.
            request.PayDate=this.PayDate.ToString("yyyy-MM-dd");
            request.PaymentBatch=new PaymentServicePaymentBatch() {
                Payments=this.Payments.Where(p => (p.Selected)).ToList(),
                ApplicationReference=this.PaymentBatchReference,
                PaymentSourceIdentifier=string.Empty
            };

            await this.sendRequestAsync(request, "Sending payments");
        }

        /// <summary>
        /// Sends the same selected-payment batch as sendPaymentsAsync but without a pay date, so
        /// the batch reflects the current selections.
        /// </summary>
        private async Task sendConfirmPaymentsAsync(PaymentServiceActionInfo actionInfo) {
            PaymentServiceRequest request=new PaymentServiceRequest() {
                RequestType=PaymentServiceRequestTypeEnum.ConfirmPayments,
                Parameter=actionInfo.Parameter,
                SelectedOption=this.SelectedVendorConfigurationOption
            };
            request.PaymentBatch=new PaymentServicePaymentBatch() {
                Payments=this.Payments.Where(p => (p.Selected)).ToList(),
                ApplicationReference=this.PaymentBatchReference,
                PaymentSourceIdentifier=string.Empty
            };
                
            await this.sendRequestAsync(request, "Completing payments.");
        }

        private async Task sendPreviousRequestAsync(PaymentServiceActionInfo actionInfo) {
            await this.sendRequestAsync(new PaymentServiceRequest() {
                RequestType=PaymentServiceRequestTypeEnum.Previous,
                Parameter=actionInfo.Parameter
            });
        }

        private async Task sendCancelRequestAsync(PaymentServiceActionInfo actionInfo) {
            await this.sendRequestAsync(new PaymentServiceRequest() {
                RequestType=PaymentServiceRequestTypeEnum.Cancel
            });
        }

        private async Task<PaymentServiceResponse> paymentActionAsync(PaymentServiceRequest request, string statusText=null) {
            return await this.processPaymentServiceRequest(request, statusText ?? "Communicating with " + this.VendorName);
        }

        /// <summary>
        /// The context is set on the request before serialising, so it travels in the JSON body.
        /// The reply's context is then adopted for the next call.
        /// </summary>
        private async Task<PaymentServiceResponse> processPaymentServiceRequest(PaymentServiceRequest request, string statusText) {
            request.Context=this._context;
            VendorServiceRequest r=new VendorServiceRequest(this, this._paymentActionUrl, "POST", JsonUtility.Serialize(request));
            VendorServiceResponse response=await this.processRequestAsync(r, statusText);
            PaymentServiceResponse psr=JsonUtility.Deserialize<PaymentServiceResponse>(response.Content.ToString());
            this._context=psr.Context;
            return psr;
        }

        /// <summary>
        /// Saves the current response as _lastResponse before replacing it, so ClearError steps
        /// back exactly one screen. The busy status is cleared in finally, so a failed request
        /// never leaves the UI busy. If the request throws, the shown response stays unchanged but
        /// _lastResponse has already moved.
        /// </summary>
        private async Task sendRequestAsync(PaymentServiceRequest paymentServiceRequest, string busyStatusText=null) {
            try {
                this.SetBusyStatus(busyStatusText ?? "Communicating with " + this.VendorName);
                this._lastResponse=this.PaymentServiceResponse;
                this.PaymentServiceResponse=await this.paymentActionAsync(paymentServiceRequest);
                this.updateBindableProperties(this.PaymentServiceResponse);
            } finally {
                this.UnsetBusyStatus();
            }
        }

        /// <summary>
        /// Rebuilds every bound property from one response. Action buttons are available exactly
        /// when the matching action is non-null. Errors are cleared and set again only for an
        /// Errors response, and the response type is mapped to a PaymentStep.
        /// </summary>
        private void updateBindableProperties(PaymentServiceResponse response) {
            this.resetPropertiesForNewResponse();
            this.NextAvailable=response.NextAction!=null;
            this.NextText=response.NextAction?.Text;
            this.PreviousAvailable=response.PreviousAction!=null;
            this.PreviousText=response.PreviousAction?.Text;
            this.CancelAvailable=response.CancelAction!=null;
            this.CancelText=response.CancelAction?.Text;
            this.ConfigurationOptions=response.ConfigurationOptions?.Options;
            this.ConfigurationOptionsPrompt=response.ConfigurationOptions?.Prompt;
            this.HasConfigurationOptions=this.ConfigurationOptions!=null;
            this.ResponseType=response.ResponseType;
            this.HeaderText=response.HeaderText;
            this.Errors=null;
            this.GuidanceLines=response.GuidanceLines;
            this.FooterLines=response.FooterLines;
            this.SelectedVendorConfigurationOption=null;

            // When options are present, one is always preselected, preferring the option whose
            // Value equals SelectedValue. For example, with options A and B and SelectedValue "B",
            // B is chosen; with "Z" or a blank value, A is chosen.
            if(response.ConfigurationOptions!=null) {
                VendorConfigurationOption selected=null;
                if(response.ConfigurationOptions?.Options?.Count>0 && !string.IsNullOrWhiteSpace(response.ConfigurationOptions.SelectedValue)) {
                    selected=response.ConfigurationOptions.Options.Where(o => o.Value==response.ConfigurationOptions.SelectedValue).FirstOrDefault();
                }
                this.SelectedVendorConfigurationOption=selected ?? response.ConfigurationOptions.Options[0];
            }

            // Response types without a case leave PaymentStep as it was.
            switch(response.ResponseType) {

                case PaymentServiceResponseTypeEnum.Initiate:
                    this.PaymentStep=PaymentVendorPaymentStepEnum.Initiate;
                    break;

                case PaymentServiceResponseTypeEnum.Configure:
                    this.PaymentStep=PaymentVendorPaymentStepEnum.Configure;
                    break;

                case PaymentServiceResponseTypeEnum.SendPayments:
                    this.PaymentStep=PaymentVendorPaymentStepEnum.SendPayments;
                    // Loads payments only on the first SendPayments response, so user selections
                    // survive moving back and forward.
                    this.PopulatePayments();
                    break;

                case PaymentServiceResponseTypeEnum.Errors:
                    this.PaymentStep=PaymentVendorPaymentStepEnum.Errors;
                    this.Errors=response.Errors;
                    break;

                case PaymentServiceResponseTypeEnum.ConfirmPayments:
                    this.PaymentStep=PaymentVendorPaymentStepEnum.ConfirmPayments;
                    break;

                case PaymentServiceResponseTypeEnum.Cancelled:
                    this.PaymentStep=PaymentVendorPaymentStepEnum.Cancelled;
                    break;

                case PaymentServiceResponseTypeEnum.PaymentsSubmitted:
                    this.PaymentStep=PaymentVendorPaymentStepEnum.PaymentsSubmitted;
                    // Context is persisted only after submission. A later BootstrapAsync with
                    // autoSelectVendorUsingLastContext sends it with the vendor list request.
                    this.storeContext();
                    break;

            }
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Falls back in order: redisplay the last response, restart with sign-in when a vendor is
        /// configured, otherwise bootstrap from the vendor list.
        /// </summary>
        private async Task clearLocalErrorAsync() {
            if(this._lastResponse!=null) {
                this.PaymentServiceResponse=this._lastResponse;
                this.updateBindableProperties(this.PaymentServiceResponse);
            } else if(this._vendorConfig!=null) {
                await this.startAsync(true);
            } else {
                await this.BootstrapAsync();
            }
        }

        /// <summary>
        /// With no current response, it sends Configure with an empty parameter; this is the
        /// opening request after sign-in.
        /// </summary>
        public async Task NextAsync() {
            if(this.PaymentServiceResponse!=null) {
                await this.PaymentProcessStepAsync(this.PaymentServiceResponse.NextAction);
            }  else {
                await this.PaymentProcessStepAsync(new PaymentServiceActionInfo() {RequestType=PaymentServiceRequestTypeEnum.Configure, Parameter=string.Empty });
            }
        }

        public async Task PreviousAsync() {
            await this.PaymentProcessStepAsync(this.PaymentServiceResponse.PreviousAction);
        }

        public async Task CancelAsync() {
            await this.PaymentProcessStepAsync(this.PaymentServiceResponse.CancelAction);
        }

        /// <summary>
        /// Clears only the display text and options. The button flags, Errors, Payments and PayDate
        /// are left for updateBindableProperties or the caller to set.
        /// </summary>
        private void resetPropertiesForNewResponse() {
            this.SelectedVendorConfigurationOption=null;
            this.ConfigurationOptions=null;
            this.ConfigurationOptionsPrompt=null;
            this.HeaderText=null;
            this.GuidanceLines=null;
            this.FooterLines=null;
        }

        /// <summary>
        /// Also drops the current and last responses, so the next NextAsync starts with Configure
        /// and ClearError has nothing to return to.
        /// </summary>
        public override void Reset() {
            base.Reset();
            this.PaymentServiceResponse=null;
            this._lastResponse=null;
            this.resetPropertiesForNewResponse();
        }

        /// <summary>
        /// Must be set before a SendPayments response arrives. Otherwise PopulatePayments throws,
        /// and the step is reported as an error.
        /// </summary>
        public Func<List<ClientPaymentServicePaymentItem>> ReadAllPaymentsCallback { get; set; }

        /// <summary>
        /// Keeps an existing Payments list, so assign null to force a reload.
        /// </summary>
        public void PopulatePayments() {
            if(this.ReadAllPaymentsCallback!=null) {
                if(this.Payments==null) {
                    this.Payments=this.ReadAllPaymentsCallback();
                }
    
            } else {
                throw new InvalidOperationException("ReadAllPaymentsCallback not set");
            }
        }

        /// <summary>
        /// Hides the base method. It revokes the token, resets, and restarts, signing in again by
        /// default. Exceptions are traced, not rethrown.
        /// </summary>
        public new async Task RevokeVendorServiceTokenAsync(bool autoSignin = true) {
            try {
                await base.RevokeVendorServiceTokenAsync();

                this.Reset();
                await this.startAsync(autoSignin);
            } catch(Exception ex) {
                TraceException(ex, "Error calling RevokeVendorServiceTokenAsync", true);
            }

        }

        /// <summary>
        /// On successful sign-in it redisplays the screen that was showing before the failed
        /// request. If sign-in fails or throws, the error screen stays as it is and the exception
        /// is only traced.
        /// </summary>
        private async Task reauthenticateAsync(PaymentServiceActionInfo actionInfo) {
            try {
                await base.RevokeVendorServiceTokenAsync();
                await this.AcquireVendorServiceTokenAsync();
                if(this.IsAuthenticated) {
                    if(this._lastResponse!=null) {
                        this.PaymentServiceResponse=this._lastResponse;
                        this.updateBindableProperties(this.PaymentServiceResponse);
                    }
                }
            } catch(Exception ex) {
                TraceException(ex, "Error calling reauthenticateAsync", true);
            }
        }

        /// <summary>
        /// The header and Previous label depend on whether a token is still held. The Previous
        /// action re-authenticates instead of clearing the error.
        /// </summary>
        private void handleAuthException(Exception ex) {
            PaymentServiceResponse response;

            response=new PaymentServiceResponse() {
                HeaderText=this.IsAuthenticated ? "An authentication error occurred when sending a request to " + this.VendorName : "Unable to sign in to " + this.VendorName + ".",
                ResponseType=PaymentServiceResponseTypeEnum.Errors,
                PreviousAction=new PaymentServiceActionInfo() { Text= this.IsAuthenticated ? "Re-enter credentials" : "Sign in", RequestType=PaymentServiceRequestTypeEnum.ReAuthenticate },
                CancelAction=new PaymentServiceActionInfo() { Text="Close", RequestType=PaymentServiceRequestTypeEnum.Cancel },
                Errors=new List<PaymentServiceErrorItem>()
            };
            this.PaymentServiceResponse=response;
            this.updateBindableProperties(response);
        }

        /// <summary>
        /// Uses a generic service name when VendorName is blank. Back clears the error.
        /// </summary>
        private void handleConnectionException(Exception ex) {
            PaymentServiceResponse response;

            response=new PaymentServiceResponse() {
                HeaderText="Failed to connect to " + (string.IsNullOrWhiteSpace(this.VendorName) ? "the online payments service" : this.VendorName) + ".",
                ResponseType=PaymentServiceResponseTypeEnum.Errors,
                PreviousAction=new PaymentServiceActionInfo() { Text= "Back", RequestType=PaymentServiceRequestTypeEnum.ClearError },
                CancelAction=new PaymentServiceActionInfo() { Text="Close", RequestType=PaymentServiceRequestTypeEnum.Cancel },
                Errors=new List<PaymentServiceErrorItem>() { new PaymentServiceErrorItem() { Message="Please make sure you are online and try again." } }
            };
            this.PaymentServiceResponse=response;
            this.updateBindableProperties(response);
        }

        /// <summary>
        /// Traces the exception and any action details. It routes an Unauthorised
        /// VendorServiceException to the sign-in screen and a ConnectFailure one to the connection
        /// screen; anything else gets a generic Errors screen. message and buttonText override the
        /// default header and "Back" label. Exceptions raised while building the screen are traced
        /// and swallowed.
        /// </summary>
        private void handleException(Exception ex, PaymentServiceActionInfo actionInfo=null, 
                                        string message=null, string buttonText=null) {
            try {
                StringBuilder sb=new StringBuilder();
                PaymentServiceResponse response;

                // The leading blank line separates the action details from the traced exception in
                // the log.
                sb.AppendLine();
                this.TraceException(ex, "An error occurred processing a " + this.VendorName + " request", true);

                if(actionInfo!=null) {
                    sb.AppendLine(string.Format("The associated action was '{0}'.", actionInfo.RequestType));
                    if(actionInfo.Parameter!=null) {
                        sb.AppendLine("The associated action parameter was '" + actionInfo.Parameter + "'.");
                    }
                }

                this.TraceLine(sb.ToString(), false, ContentType.Any);

                if(ex is VendorServiceException) {
                    VendorServiceException vse=ex as VendorServiceException;

                    if(vse.Response!=null) {

                        if(vse.Response!=null && vse.Response.Status==VendorRequestStatus.Unauthorised) {
                            this.handleAuthException(ex);
                            return;
                        }
                    
                        if(vse.Response.Status==VendorRequestStatus.ConnectFailure) {
                            this.handleConnectionException(ex);
                            return;
                        }
                    
                    }
                
                }
                

                response=new PaymentServiceResponse() {
                    ResponseType=PaymentServiceResponseTypeEnum.Errors,
                    PreviousAction=new PaymentServiceActionInfo() { Text=buttonText ?? "Back", RequestType=PaymentServiceRequestTypeEnum.ClearError },
                    CancelAction=new PaymentServiceActionInfo() { Text="Close", RequestType=PaymentServiceRequestTypeEnum.Cancel },
                    Errors=new List<PaymentServiceErrorItem>()
                };
                if(string.IsNullOrWhiteSpace(response.HeaderText)) {
                    response.HeaderText=message ?? "An error occurred sending a request to " + this.VendorName;
                }
                this.PaymentServiceResponse=response;
                this.updateBindableProperties(response);
                
            } catch(Exception handlerException) {
                this.TraceException(handlerException, "Error in handleException", true);
            }

        }

        /// <summary>
        /// Invoked when the user acts on a PaymentsComplete action. Unlike the context callbacks,
        /// exceptions it throws reach handleException.
        /// </summary>
        public Action PaymentsCompleteCallback { get; set; }
        
        /// <summary>
        /// Invoked for any Cancel action, including the Close button on every error screen.
        /// </summary>
        public Action PaymentsCanceledCallback { get; set; }
        
        private void paymentsComplete() {
            if(this.PaymentsCompleteCallback!=null)
                this.PaymentsCompleteCallback();
        }
        
        private void paymentsCanceled() {
            if(this.PaymentsCanceledCallback!=null)
                this.PaymentsCanceledCallback();
        }

    }
}
