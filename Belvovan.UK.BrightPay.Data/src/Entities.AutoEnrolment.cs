using System.Data.Entity.Core.Objects;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Entities
    {
        public ObjectSet<AeContributionsSubmission> AeContributionsSubmissions => _aeContributionsSubmissions ?? (_aeContributionsSubmissions = CreateObjectSet<AeContributionsSubmission>("AeContributionsSubmissions"));
        private ObjectSet<AeContributionsSubmission> _aeContributionsSubmissions;

        public ObjectSet<AeWebServiceThread> AeWebServiceThreads => _aeWebServiceThreads ?? (_aeWebServiceThreads = CreateObjectSet<AeWebServiceThread>("AeWebServiceThreads"));
        private ObjectSet<AeWebServiceThread> _aeWebServiceThreads;

        public ObjectSet<AeWebServiceMessage> AeWebServiceMessages => _aeWebServiceMessages ?? (_aeWebServiceMessages = CreateObjectSet<AeWebServiceMessage>("AeWebServiceMessages"));
        private ObjectSet<AeWebServiceMessage> _aeWebServiceMessages;
    }
}
