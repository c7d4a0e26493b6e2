namespace Belvovan.UK.BrightPay.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SQLite;
    using System.Linq;
    using System.Reflection;
    using Belvovan.UK.BrightPay.Data.Batch;
    using Belvovan.Utilities;

    /// <summary>
    /// The employer details the recent files list shows and sorts by (each property's Description
    /// is its column's description), and the file as a target of a batch operation: sending its
    /// unsent submissions, or a test task.
    /// </summary>
    public partial class RecentFile : ISendGatewaySubmissionsTaskTarget, ITestTaskTarget
    {
        private string _employerReference;
        private DateTime _lastOpenedDate;
        private string _cloudId;
        private string _clientLabelColour;
        private string _clientManager;
        private string _clientStatus;
        private bool _isSelectable = true;
        private bool _isSelected;
        private BatchTaskStatus _status;
        private string _description;
        private string _additionalInformation;
        private double _progress;
        private object _order;
        private DateTime? _waitUntil;
        private int _numberOfSubmissionsSent;

        [Description("PAYE reference")]
        public string EmployerReference { get => _employerReference; set => Set(ref _employerReference, value, nameof(EmployerReference)); }

        [Description("Last opened")]
        public DateTime LastOpenedDate { get => _lastOpenedDate; set => Set(ref _lastOpenedDate, value, nameof(LastOpenedDate)); }

        public string CloudId { get => _cloudId; set => Set(ref _cloudId, value, nameof(CloudId)); }

        [Description("Label colour")]
        public string ClientLabelColour { get => _clientLabelColour; set => Set(ref _clientLabelColour, value, nameof(ClientLabelColour)); }

        [Description("Client manager")]
        public string ClientManager { get => _clientManager; set => Set(ref _clientManager, value, nameof(ClientManager)); }

        [Description("Client status")]
        public string ClientStatus { get => _clientStatus; set => Set(ref _clientStatus, value, nameof(ClientStatus)); }

        /// <summary>
        /// The columns the recent files list can show, in order.
        /// </summary>
        public static List<ColumnData> GetColumns()
        {
            return new[] { nameof(EmployerName), nameof(EmployerReference), nameof(ClientManager), nameof(ClientStatus), nameof(LastOpenedDate), nameof(FilePath) }.Select(GetColumn).ToList();
        }

        /// <summary>
        /// The columns the list can be sorted by without showing them.
        /// </summary>
        public static List<ColumnData> GetSortableOnlyColumns()
        {
            return new List<ColumnData> { GetColumn(nameof(ClientLabelColour)) };
        }

        private static ColumnData GetColumn(string propertyName)
        {
            string description = typeof(RecentFile).GetProperty(propertyName).GetCustomAttribute<DescriptionAttribute>().Description;
            return new ColumnData(propertyName, ColumnDataType.Character, description);
        }

        #region Batch task target

        public event EventHandler IsSelectedChanged;

        public bool IsSelectable { get => _isSelectable; set => Set(ref _isSelectable, value, nameof(IsSelectable)); }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected != value)
                {
                    Set(ref _isSelected, value, nameof(IsSelected));
                    IsSelectedChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public BatchTaskStatus Status { get => _status; set => Set(ref _status, value, nameof(Status)); }

        public string Description { get => _description; set => Set(ref _description, value, nameof(Description)); }

        public string AdditionalInformation { get => _additionalInformation; set => Set(ref _additionalInformation, value, nameof(AdditionalInformation)); }

        public double Progress { get => _progress; set => Set(ref _progress, value, nameof(Progress)); }

        public object Order { get => _order; set => Set(ref _order, value, nameof(Order)); }

        public DateTime? WaitUntil { get => _waitUntil; set => Set(ref _waitUntil, value, nameof(WaitUntil)); }

        public int[] TestDelay { get; set; }

        public int TestDelayIndex { get; set; }

        public long NumberOfUnsentRtiSubmissions => CountUnsentSubmissions(false);

        public long NumberOfUnsentCisSubmissions => CountUnsentSubmissions(true);

        public int NumberOfSubmissionsSent { get => _numberOfSubmissionsSent; set => Set(ref _numberOfSubmissionsSent, value, nameof(NumberOfSubmissionsSent)); }

        /// <summary>
        /// Back to ready, with nothing sent, to run again.
        /// </summary>
        public void Reset()
        {
            Status = IsSelectable ? BatchTaskStatus.Ready : BatchTaskStatus.Skip;
            Description = null;
            AdditionalInformation = null;
            Progress = 0;
            WaitUntil = null;
            NumberOfSubmissionsSent = 0;
            TestDelayIndex = 0;
        }

        /// <summary>
        /// The file's sending is done: it says how many submissions went.
        /// </summary>
        public void OnComplete()
        {
            Description = NumberOfSubmissionsSent == 1 ? "1 submission sent" : NumberOfSubmissionsSent + " submissions sent";
        }

        /// <summary>
        /// The file's submissions ready to send, CIS (CIS300 and verification requests) or RTI (the
        /// others), read from the file; no CIS ones where the employer is excluded from the count.
        /// </summary>
        private long CountUnsentSubmissions(bool isCis)
        {
            using (var connection = new SQLiteConnection(string.Format("Data Source={0}", Entities.FormatAsSQLiteDataSource(FilePath, true))))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "SELECT COUNT(*) FROM GatewaySubmissions WHERE [Status] = @status AND ([Type] IN (@cis300, @cisReq)) = @isCis" +
                    " AND NOT (@isCis AND EXISTS (SELECT 1 FROM Employers WHERE IsExcludedFromUnsentSubmissionCount))";
                command.Parameters.AddWithValue("@status", (int)GatewaySubmissionStatus.ReadyToSend);
                command.Parameters.AddWithValue("@cis300", (int)GatewaySubmissionType.Cis300);
                command.Parameters.AddWithValue("@cisReq", (int)GatewaySubmissionType.CisReq);
                command.Parameters.AddWithValue("@isCis", isCis ? 1 : 0);
                return (long)command.ExecuteScalar();
            }
        }

        #endregion

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                OnPropertyChanging(propertyName);
                field = value;
                OnPropertyChanged(propertyName);
            }
        }
    }
}
