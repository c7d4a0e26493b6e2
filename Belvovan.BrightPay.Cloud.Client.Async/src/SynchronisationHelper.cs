/*
 * Runs a single synchronisation on a shared CloudClient, using a context it creates itself, and
 * disposes that context once the run ends. OneOffSync is the only entry point. It builds a helper,
 * subscribes the helper to the client's success and failure events, and then starts the sync
 * tagged with a fresh GUID. Each handler ignores events whose identity does not match that GUID,
 * so other syncs on the same client do not end this one. The first matching event unsubscribes
 * both handlers and disposes the context.
 */
using Belvovan.BrightPay.Cloud.Data;
using System;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    public class SynchronisationHelper
    {
        /// <summary>
        /// This value is unique to each helper, and it is both the identity sent with the sync and
        /// the filter used in both handlers.
        /// </summary>
        readonly string _guid = Guid.NewGuid().ToString();
        readonly CloudClient _cloudClient;
        readonly IContext _context;
        readonly Action<IContext> _disposeContext;
        SynchronisationHelper(CloudClient cloudClient, Func<IContext> createContext, Action<IContext> disposeContext)
        {
            _cloudClient = cloudClient;
            // The context is created when the helper is built, so createContext must not be null.
            _context = createContext.Invoke();
            _disposeContext = disposeContext;
        }

        void Synchronise()
        {
            // The handlers are attached before the sync starts, so completion events cannot be
            // missed. The client's event subscriptions also hold a reference to this helper until
            // the sync ends.
            _cloudClient.SynchronisedEmployer += CloudClient_SynchronisedEmployer;
            _cloudClient.SynchroniseFailed += CloudClient_SynchroniseFailed;
            _cloudClient.Synchronise(_guid, _context, true);
        }

        void CloudClient_SynchronisedEmployer(object sender, CloudClientEventArgs args)
        {
            if (!String.Equals(args.Identity, _guid))
                return;

            OnSynchronisationEnded();
        }

        void CloudClient_SynchroniseFailed(object sender, SynchroniseFailedEventArgs args)
        {
            if (!String.Equals(args.Identity, _guid))
                return;

            OnSynchronisationEnded();
        }

        /// <summary>
        /// Both handlers are removed, whichever event arrived, so the helper reacts only once.
        /// disposeContext may be null, in which case the context is left open.
        /// </summary>
        void OnSynchronisationEnded()
        {
            _cloudClient.SynchronisedEmployer -= CloudClient_SynchronisedEmployer;
            _cloudClient.SynchroniseFailed -= CloudClient_SynchroniseFailed;
            _disposeContext?.Invoke(_context);
        }

        public static void OneOffSync(CloudClient cloudClient, Func<IContext> createContext, Action<IContext> disposeContext)
        {
            // If the client is missing or signed out, nothing is created and no context is made.
            if (cloudClient == null || !cloudClient.IsSignedIn)
                return;

            SynchronisationHelper syncHelper = new SynchronisationHelper(cloudClient, createContext, disposeContext);
            syncHelper.Synchronise();
        }
    }
}
