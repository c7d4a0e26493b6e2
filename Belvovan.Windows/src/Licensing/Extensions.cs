/*
 * Loads, saves and enforces a licence for an application that keeps its licence as a stored
 * string. Reading falls back to a default licence built from the first-run time and stores it, so
 * later reads find a saved string. The slot check returns null when the caller may go on, and
 * otherwise returns an exception object for the caller to act on. On the way it may ask the user,
 * fill a slot through the activation service, and save the changed licence with
 * WriteLicenceString.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Belvovan.Utilities;
using Belvovan.Utilities.Licensing;

namespace Belvovan.Windows.Licensing
{
    public static class Extensions
    {
        public static Licence ReadLicenceString(this ILicensedApplication application, System.Collections.Generic.List<LicenceType> licenceTypes)
        {
            Licence licence = null;

            try
            {
                // A parse failure is logged, not rethrown, so a corrupt or missing string falls
                // through to the default licence below.
                licence = Licence.Acquire(application.LicenceString, licenceTypes);
            }
            catch (Exception ex)
            {
                // Under a debugger the error goes to the console; otherwise it is written to the
                // Windows event log as a warning.
                if (Debugger.IsAttached) Console.WriteLine(ExceptionUtilities.Log(ex, null));
                else
                {
                    EventLog.WriteEntry("BrightPay", ExceptionUtilities.Log(ex, "Failed to read licence."), EventLogEntryType.Warning);
                }
            }
            // Null here covers both a failed Acquire that threw and one that returned null.
            if (licence == null)
            {
                long dayNumberFrom0 = application.FirstRunDateTime.Ticks;
                // The value passed is the first-run time in ticks. First throws
                // InvalidOperationException if no licence type has IsDefault set.
                licence = new Licence(dayNumberFrom0, licenceTypes.First(e => e.IsDefault));
                // Storing the new licence lets the next read acquire it instead of building
                // another default.
                application.LicenceString = licence.ToString();
            }

            return licence;

        }


        public static void WriteLicenceString(this ILicensedApplication application, Licence licence)
        {
            try
            {

                application.LicenceString = licence.ToString();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached) Console.WriteLine(ExceptionUtilities.Log(ex, null));
                else
                {
                    EventLog.WriteEntry("BrightPay", ExceptionUtilities.Log(ex, "Failed to write licence."), EventLogEntryType.Warning);
                }

                // Unlike reading, a failed write is rethrown after logging, so the caller learns
                // the licence was not saved.
                throw;
            }
        }

        public static LicenceRestrictionException GetSlotsRestrictionException(this ILicensedApplication application, string identifier, string description, string dialogTitle, Window dialogOwner, Action manageSlotsAction)
        {
            Licence licence = application.Licence;

            // Returning null means no restriction, because this identifier already holds a slot.
            if (licence.HasSlotForIdentifier(identifier)) return null;

            // This hard cast needs the implementer to be a WPF Application, or it throws
            // InvalidCastException. Its Dispatcher is used further down.
            var application1 = (Application) (object) application;

            string itemNameSingle = licence.Type.ItemDescription;
            string itemName = StringUtilities.Pluralise(itemNameSingle, true);

            // A free slot remains, for example 2 slots used out of a NumberOfItems of 3, so the
            // user is offered to associate this identifier. NumberOfItems.Value throws if the
            // licence has no item limit.
            if (licence.Slots.Count < licence.NumberOfItems.Value)
            {
                var dlg = new YesNoDialog()
                {
                    Title = dialogTitle,
                    Message = description + " (" + identifier + ") is not currently associated with your " + licence.Type.Name + " licence. Would you like to add this association now?",
                    AdditionalInformation = "You have a limited " + licence.Type.Name + " licence that is restricted to " + Int32Utilities.ToWordString(licence.NumberOfItems.Value, false) + " " + itemName.ToLower() + ". You have already associated " +
                                            Int32Utilities.ToWordString(licence.Slots.Count, false) + " " + itemName.ToLower() + " with your licence.",
                    WindowStartupLocation = dialogOwner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen,
                    Owner = dialogOwner
                };

                if (dlg.ShowDialog().GetValueOrDefault())
                {
                    // Result blocks the calling thread until the activation request finishes.
                    var associateIdentifierResult = licence.FillSlotAsync(application.ActivationUrl, application.ProductId, identifier, description).Result;
                    // Only a successful change is saved. A success with no change, or a declined
                    // dialog, ends at the generic exception below.
                    if (associateIdentifierResult.IsSuccess && associateIdentifierResult.IsLicenceChanged)
                    {
                        application.WriteLicenceString(licence);
                        return null;
                    }

                    if (!associateIdentifierResult.IsSuccess)
                    {
                        return new LicenceRestrictionException(associateIdentifierResult.ErrorMessage + " " + associateIdentifierResult.ErrorAdditionalInstructions);
                    }
                }

                return new LicenceRestrictionException("An association with " + description + " (" + identifier + ") has not been added to your " + licence.Type.Name + " licence.");
            }
            // All slots are used, for example 3 of 3, so only upgrading or removing an association
            // helps.
            if (licence.Slots.Count >= licence.NumberOfItems.Value)
            {
                var dlg = new YesNoDialog()
                {
                    Title = dialogTitle,
                    Message = $"You have a limited {licence.Type.Name} licence that is restricted to {licence.NumberOfItems.Value} {itemName.ToLower()}.",
                    AdditionalInformation = $"You already have {licence.NumberOfItems.Value} {itemName.ToLower()} associated with your licence. To continue, you need to either upgrade your licence or remove an existing {itemNameSingle.ToLower()} association from your list.",
                    YesButtonLabel = "Manage Licence/" + itemName + "...",
                    NoButtonLabel = "Close",
                    WindowStartupLocation = dialogOwner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen,
                    Owner = dialogOwner
                };
                
                if (dlg.ShowDialog().GetValueOrDefault())
                {
                    // BeginInvoke queues the action on the application's dispatcher instead of
                    // running it here.
                    application1.Dispatcher.BeginInvoke(manageSlotsAction);
                }
                // IsHandled marks that the user has already been shown the dialog, so this
                // exception carries no message.
                return new LicenceRestrictionException() { IsHandled = true };
            }

            return null;
        }
    }
}
