/*
 * Holds a product licence's state in memory, turns it into an encrypted string and back, and keeps
 * it in step with a remote activation server. A string made by ToString is read back by Read,
 * usually through Acquire, which decrypts it, parses its name=value pairs and picks a LicenceType
 * from the caller's list, falling back to the default type when the stored data does not fit.
 * Validate, Activate, Deactivate, FillSlot and EmptySlot contact the server with a GET request
 * under activationUrl, read an XML reply and turn it into a LicenceResult, updating this object on
 * success. Expiry is measured from Ticks plus the type's Ticks, and once seen it is latched in
 * _isMarkedAsExpired so it survives a round trip through ToString and Read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;

namespace Belvovan.Utilities.Licensing {
	public class Licence {
		private static readonly bool IsLoggingEnabled;

		/// <summary>
		/// Latch for expiry. It is set by IsExpired or seeded by the constructor, written out by
		/// ToString as IsExpired=true, and cleared by a successful activation or by
		/// ForceDeactivate. While true, the licence reports expired whatever the clock says.
		/// </summary>
		private bool _isMarkedAsExpired;
		/// <summary>
		/// Cache for the derived password, filled on first use of EncryptionPassword and kept for
		/// the life of the process, so every encryption and decryption in the process uses the same
		/// key.
		/// </summary>
		private static string _encryptionPassword;

		/// <summary>
		/// Slots the licence has filled, matched by Identifier without regard to case; reconciled
		/// in place by UpdateFromResponseXml and emptied by ForceDeactivate.
		/// </summary>
		public List<Slot> Slots {get;} = new List<Slot>();

		public LicenceType Type {get; set;}
		public string Key {get; set;}
		public string Reference {get; set;}
		/// <summary>
		/// Null means the licence has no item limit: HasSlotForIdentifier then accepts any
		/// identifier, and the logging in UpdateFromResponseXml calls it Unlimited.
		/// </summary>
		public int? NumberOfItems {get; set;}
		public DateTime? InstallationDate {get; set;}
		/// <summary>
		/// Start instant of the licence in DateTime ticks; the licence runs out at Ticks +
		/// Type.Ticks. Read caps it at the current time, and activation or deactivation resets it.
		/// </summary>
		public long Ticks {get; internal set;}

		/// <summary>
		/// Starts a licence of the given type at the current UTC time, with an empty key and
		/// reference, no item limit and no slots.
		/// </summary>
		public Licence(LicenceType type) : this(DateTime.UtcNow.Ticks, type, string.Empty, string.Empty, null, null, false) {}
		public Licence(long ticks, LicenceType type) : this(ticks, type, string.Empty, string.Empty, null, null, false) {}

		/// <summary>
		/// Copies the slots into the owned Slots list rather than keeping the passed sequence; a
		/// null sequence leaves the list empty. isExpired seeds the expiry latch so a flag read
		/// from a stored string stays set.
		/// </summary>
		public Licence(long ticks, LicenceType type, string key, string reference, int? numberOfItems, IEnumerable<Slot> slots, bool isExpired) {
			this.Ticks = ticks;
			this.Type = type;
			this.Key = key;
			this.Reference = reference;
			this.NumberOfItems = numberOfItems;

			if (slots != null) {
				foreach (Slot slot in slots) {
					this.Slots.Add(slot);
				}
			}

			this._isMarkedAsExpired = isExpired;
		}

		/// <summary>
		/// Returns whole days left, rounded up, or int.MaxValue when the type has no time limit.
		/// Example: a 30-day type started 10 days and one hour ago leaves 19 days 23 hours;
		/// TimeSpan.Days gives 19 and the +1 makes it 20. With only 5 hours left, Days is 0 and the
		/// result is 1.
		/// </summary>
		public int GetNumberOfDaysRemaining() {
			if (!this.Type.Ticks.HasValue) {
				return int.MaxValue;
			}

			TimeSpan? timeRemaining = this.Type.Ticks.HasValue ? (TimeSpan?) DateTimeUtilities.Utc(this.Ticks + this.Type.Ticks.Value).Subtract(DateTime.UtcNow) : null;

			// A remaining span of zero or less means the end instant has been reached, so the
			// result is 0 rather than a negative count.
			if (timeRemaining.Value.Ticks <= 0) {
				return 0;
			}

			return timeRemaining.Value.Days + 1;
		}

		/// <summary>
		/// Compares the current UTC ticks with Ticks + Type.Ticks and ORs the outcome into the
		/// latch, so once true it stays true until an activation or deactivation clears it, even if
		/// the clock moves back. A type with null Ticks never expires by time, but an already
		/// latched flag still counts.
		/// </summary>
		public bool IsExpired() {
			this._isMarkedAsExpired = this._isMarkedAsExpired || this.Type.Ticks != null && DateTime.UtcNow.Ticks > this.Ticks + this.Type.Ticks.Value;
			return this._isMarkedAsExpired;
		}

		/// <summary>
		/// True only on the call where the licence first becomes expired, because the latch is read
		/// before IsExpired may set it. Example: latch false and time passed gives true and sets
		/// the latch; the next call sees the latch and gives false. A licence read with
		/// IsExpired=true never returns true here.
		/// </summary>
		public bool IsExpiredForFirstTime() {
			return !this._isMarkedAsExpired && this.IsExpired();
		}

		/// <summary>
		/// Builds the name=value text that Read parses, then encrypts it, so the returned value is
		/// Base64 ciphertext rather than readable text. Each value is escaped with
		/// Uri.EscapeDataString so that '&amp;' or '=' inside a key or reference cannot break
		/// Read's splitting. Ticks, TypeIdentifier (the type's Name), Key and Reference are always
		/// written; Key and Reference must not be null, since escaping null throws.
		/// </summary>
		public override string ToString() {
			StringBuilder sb = new StringBuilder();

			sb.Append("Ticks=" + Uri.EscapeDataString(this.Ticks.ToString()));
			sb.Append("&TypeIdentifier=" + Uri.EscapeDataString(this.Type.Name));
			sb.Append("&Key=" + Uri.EscapeDataString(this.Key));
			sb.Append("&Reference=" + Uri.EscapeDataString(this.Reference));

			// Left out when there is no item limit, in which case Read leaves NumberOfItems null.
			// The value is written unescaped.
			if (this.NumberOfItems != null) {
				sb.Append($"&NumberOfItems={this.NumberOfItems.Value}");
			}

			// All slots become one value: fields joined by an escaped '±', slots joined by an
			// escaped '§', each field escaped on its own. Read unescapes the whole value once and
			// then splits on those two characters, taking exactly three fields per slot. DateAdded
			// uses the sortable "s" pattern, which DateTime.Parse reads back.
			if (this.Slots.Count > 0) {
				sb.Append("&Slots=");

				bool isFirst = true;

				foreach (Slot slot in this.Slots) {
					if (isFirst) {
						isFirst = false;
					} else {
						sb.Append(Uri.EscapeDataString("§"));
					}

					sb.Append(Uri.EscapeDataString(slot.Identifier) + Uri.EscapeDataString("±") + Uri.EscapeDataString(slot.Description) + Uri.EscapeDataString("±") + Uri.EscapeDataString(slot.DateAdded.ToString("s")));
				}
			}

			// Only the latched flag is written, not a fresh clock check, so IsExpired has to have
			// been called for a just-passed expiry to be stored.
			if (this._isMarkedAsExpired) {
				sb.Append("&IsExpired=true");
			}

			return Encrypt(sb.ToString());
		}

		/// <summary>
		/// Builds the password from the entry assembly's simple name, its major version (or its
		/// minor version when the major is 0) and SystemUtilities.GetUniqueMachineId, passed
		/// through StringUtilities.ToBase32String. A licence string therefore decrypts only where
		/// all three match: moving from version 2.x to 3.x, for example, changes the password, and
		/// Read can no longer decrypt strings written before.
		/// </summary>
		private static string EncryptionPassword {
			get {
				if (string.IsNullOrEmpty(_encryptionPassword)) {
					AssemblyName assemblyName = new AssemblyName(Assembly.GetEntryAssembly().FullName);
					_encryptionPassword = StringUtilities.ToBase32String(assemblyName.Name + (assemblyName.Version.Major > 0 ? assemblyName.Version.Major : assemblyName.Version.Minor) + SystemUtilities.GetUniqueMachineId());
				}

				return _encryptionPassword;
			}
		}

		/// <summary>
		/// Encrypts with Rijndael using a key and IV both drawn from one Rfc2898DeriveBytes stream
		/// over EncryptionPassword and a fixed salt, so the same text always gives the same Base64
		/// output. Decrypt must derive its key and IV in exactly this order and with these sizes.
		/// Null or empty text throws ArgumentNullException.
		/// </summary>
		private static string Encrypt(string plainText) {
			if (string.IsNullOrEmpty(plainText)) {
				throw new ArgumentNullException("plainText");
			}

			string result;
			RijndaelManaged rm = null;

			try {
				var key = new Rfc2898DeriveBytes(EncryptionPassword, Encoding.UTF8.GetBytes("SALT_PLACEHOLDER"));
				rm = new RijndaelManaged();
				// KeySize/8 and BlockSize/8 turn bits into bytes; with RijndaelManaged's defaults
				// that is 32 key bytes followed by the next 16 bytes of the same stream for the
				// IV.
				rm.Key = key.GetBytes(rm.KeySize / 8);
				rm.IV = key.GetBytes(rm.BlockSize / 8);

				ICryptoTransform encryptor = rm.CreateEncryptor(rm.Key, rm.IV);

				// The StreamWriter and CryptoStream are disposed before ToArray is called;
				// disposing them flushes the final padded block into the memory stream, and
				// reading it any earlier would lose that block.
				using (MemoryStream msEncrypt = new MemoryStream()) {
					using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write)) {
						using (StreamWriter swEncrypt = new StreamWriter(csEncrypt)) {
							swEncrypt.Write(plainText);
						}
					}

					result = Convert.ToBase64String(msEncrypt.ToArray());
				}
			} finally {
				// Clear releases the algorithm's resources, including its key, whether or not
				// encryption succeeded.
				rm?.Clear();
			}

			return result;
		}

		/// <summary>
		/// Reverses Encrypt. Text that is not Base64 throws FormatException, and ciphertext made
		/// under a different password usually fails on padding with a CryptographicException; Read
		/// lets both propagate to its caller.
		/// </summary>
		private static string Decrypt(string cipherText) {
			if (string.IsNullOrEmpty(cipherText)) {
				throw new ArgumentNullException("cipherText");
			}

			RijndaelManaged rm = null;
			string strResult;

			try {
				var key = new Rfc2898DeriveBytes(EncryptionPassword, Encoding.UTF8.GetBytes("SALT_PLACEHOLDER"));
				rm = new RijndaelManaged();
				rm.Key = key.GetBytes(rm.KeySize / 8);
				rm.IV = key.GetBytes(rm.BlockSize / 8);

				ICryptoTransform decryptor = rm.CreateDecryptor(rm.Key, rm.IV);
				byte[] bytes = Convert.FromBase64String(cipherText);

				using (MemoryStream msDecrypt = new MemoryStream(bytes)) {
					using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read)) {
						using (StreamReader srDecrypt = new StreamReader(csDecrypt)) {
							strResult = srDecrypt.ReadToEnd();
						}
					}
				}
			} finally {
				rm?.Clear();
			}

			return strResult;
		}

		/// <summary>
		/// Checks the type list before reading: it must be non-empty, have exactly one IsDefault
		/// type (Read falls back to it with First) and at most one type that needs no key and has
		/// no time limit. A null or empty licenceString returns null rather than a licence, so
		/// callers handle the no-licence case themselves; a non-empty string that cannot be
		/// decrypted or parsed throws from Read.
		/// </summary>
		public static Licence Acquire(string licenceString, List<LicenceType> licenceTypes) {
			if (licenceTypes == null || licenceTypes.Count == 0) {
				throw new Exception("At least one license type must be defined.");
			}

			if (licenceTypes.Count(e => e.IsDefault) != 1) {
				throw new Exception("One and only one default license type must be defined.");
			}

			if (licenceTypes.Count(e => !e.IsKeyRequired && !e.Ticks.HasValue) > 1) {
				throw new Exception("Only one keyless licence type is supported.");
			}

			Licence acquired = null;

			if (!string.IsNullOrEmpty(licenceString)) {
				acquired = Licence.Read(licenceString, licenceTypes);
			}

			return acquired;
		}

		/// <summary>
		/// With no item limit every identifier counts as covered; otherwise the identifier must
		/// equal some slot's Identifier ignoring case, so "abc" matches a slot stored as "ABC".
		/// </summary>
		public bool HasSlotForIdentifier(string identifier) {
			if (this.NumberOfItems != null) {
				return this.Slots.Any(e => string.Equals(e.Identifier, identifier, StringComparison.OrdinalIgnoreCase));
			}

			return true;
		}

		/// <summary>
		/// Decrypts, splits on '&amp;' and then '=', and unescapes each value into a name-to-value
		/// map; since ToString escaped every value, neither separator appears inside one. A
		/// repeated name makes ToDictionary throw. Ticks (a valid long), TypeIdentifier, Key and
		/// Reference must all be present or "Invalid licence." is thrown; NumberOfItems, Slots and
		/// IsExpired are optional. Calling Read directly skips Acquire's checks on the type list.
		/// </summary>
		public static Licence Read(string licenceString, List<LicenceType> licenceTypes) {
			string licence = Licence.Decrypt(licenceString);
			Dictionary<string, string> licenceEntries = licence.Split('&').Select(e => e.Split('=')).Where(e => e.Length > 0).ToDictionary(keyAndValue => keyAndValue[0].Trim(), keyAndValue => Uri.UnescapeDataString(keyAndValue[1].Trim()));

			if (!licenceEntries.ContainsKey("Ticks") || !long.TryParse(licenceEntries["Ticks"], out long ticks) || !licenceEntries.ContainsKey("TypeIdentifier") || !licenceEntries.ContainsKey("Key") || !licenceEntries.ContainsKey("Reference")) {
				throw new Exception("Invalid licence.");
			}

			string typeIdentifier = licenceEntries["TypeIdentifier"];
			string licenceKey = licenceEntries["Key"];
			string licenceReference = licenceEntries["Reference"];
			// Only a plain run of digits is accepted; a missing or non-numeric value leaves the
			// item limit null, meaning unlimited.
			int? numberOfItems = licenceEntries.ContainsKey("NumberOfItems") && Regex.IsMatch(licenceEntries["NumberOfItems"], @"^\d+$") ? int.Parse(licenceEntries["NumberOfItems"]) : null;
			List<Slot> slots = new List<Slot>();

			// The Slots value was fully unescaped above, so the '§' and '±' separators written by
			// ToString are now literal characters.
			string[] strSlots = licenceEntries.ContainsKey("Slots") ? licenceEntries["Slots"].Split('§') : null;

			if (strSlots != null) {
				foreach (string strSlot in strSlots) {
					string[] strDetails = strSlot.Split('±');

					// Entries that do not split into exactly identifier, description and date are
					// dropped without error; a date that DateTime.Parse cannot read throws.
					if (strDetails.Length == 3) {
						slots.Add(new Slot(strDetails[0], strDetails[1], DateTime.Parse(strDetails[2])));
					}
				}
			}

			// Only the presence of the name matters; any value marks the licence expired.
			bool isExpired = licenceEntries.ContainsKey("IsExpired");

			// A start time later than now is pulled back to now, so a future Ticks in the string
			// cannot push the end past now plus the type's duration.
			if (ticks > DateTime.UtcNow.Ticks) {
				ticks = DateTime.UtcNow.Ticks;
			}

			// Type names are compared exactly, case included.
			LicenceType licenceType = licenceTypes.FirstOrDefault(e => string.Equals(typeIdentifier, e.Name, StringComparison.Ordinal));

			// Fall back to Non-specific licence if we didn't find a match or the other licence type details aren't matched.
			if (licenceType == null || (licenceType.IsKeyRequired && licenceKey.Length == 0) || (!string.IsNullOrEmpty(licenceType.KeyFormat) && licenceKey.Length > 0 && !Regex.IsMatch(licenceKey, licenceType.KeyFormat, RegexOptions.IgnoreCase)) || (licenceType.IsReferenceRequired && licenceReference.Length == 0) || (!string.IsNullOrEmpty(licenceType.ReferenceFormat) && licenceReference.Length > 0 && !Regex.IsMatch(licenceReference, licenceType.ReferenceFormat, RegexOptions.IgnoreCase))) {
				// Example: a type whose KeyFormat requires four capital letters, with a stored key
				// "ab12", fails the case-insensitive match and the default type is used instead.
				// An empty key skips the format test but fails IsKeyRequired. The stored Key and
				// Reference are still kept on the returned licence.
				licenceType = licenceTypes.First(e => e.IsDefault);
			}

			// Key and Reference are taken as stored, even when the type fell back to the default.
			return new Licence(ticks, licenceType, licenceEntries["Key"], licenceEntries["Reference"], numberOfItems, slots, isExpired);
		}

		/// <summary>
		/// Runs Validate on the calling thread and wraps its result, so the returned task is
		/// already complete; every other Async method here works the same way.
		/// </summary>
		public async Task<LicenceResult> ValidateAsync(string activationUrl, int productId) {
			LicenceResult result = await Task.FromResult(this.Validate(activationUrl, productId));
			return result;
		}

		/// <summary>
		/// Asks the server whether the current key, plus the reference when one is set, is still
		/// accepted. An empty key succeeds at once with no request. activationUrl is joined
		/// directly before the handler name, so it must end with its own separator. Any exception,
		/// including a network failure, bad XML or a non-numeric error code, is logged and reported
		/// as a connection error.
		/// </summary>
		public LicenceResult Validate(string activationUrl, int productId) {
			if (string.IsNullOrEmpty(this.Key)) {
				return new LicenceResult(true);
			}

			string url = string.Format("{0}ValidationRequest.ashx?ProductId={1}&Key={2}{3}", activationUrl, productId, Uri.EscapeDataString(this.Key), !string.IsNullOrEmpty(this.Reference) ? "&Reference=" + Uri.EscapeDataString(this.Reference) : string.Empty);

			HttpWebRequest wr = (HttpWebRequest) WebRequest.Create(url);
			XmlDocument resultXmlDocument = new XmlDocument();

			try {
				using (WebResponse resp = wr.GetResponse()) {
					using (StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8)) {
						resultXmlDocument.LoadXml(sr.ReadToEnd());
					}
				}

				if (IsLoggingEnabled) {
					Console.WriteLine(resultXmlDocument.OuterXml.ToFormattedXml());
				}

				XmlElement xeRoot = resultXmlDocument.DocumentElement;

				if (xeRoot == null || !xeRoot.HasAttribute("Type")) {
					return new LicenceResult(false) {
						ErrorMessage = "An unknown error occurred.",
						ErrorAdditionalInstructions = "Please try again."
					};
				} else if (xeRoot.GetAttribute("Type") != "Success") {
					string errorMessage, errorAdditionalInstructions;

					// Codes 202 and 203 concern the key, 204 the reference and 205 the
					// key-reference pair, each preferring the type's own text when set; other
					// codes, and a reply with no coded Error element, get the generic validation
					// message.
					if (xeRoot.SelectSingleNode("Error[@Code]") is XmlElement xeError) {
						int errorCode = int.Parse(xeError.GetAttribute("Code"));

						if (errorCode is 202 or 203) {
							errorMessage = this.Type.KeyInvalidMessage ?? "The licence key you entered was not recognised by the activation server.";
							errorAdditionalInstructions = this.Type.KeyInvalidAdditionalInformation ?? "Please check and try again. Ensure that you enter your licence key in exact format it was provided to you.";
						} else if (errorCode is 204) {
							errorMessage = this.Type.ReferenceInvalidMessage ?? "Please enter a valid reference";
							errorAdditionalInstructions = this.Type.ReferenceInvalidAdditionalInformation;
						} else if (errorCode is 205) {
							errorMessage = this.Type.KeyReferencePairInvalidMessage ?? "The licence key and reference combination you entered was not accepted by the activation server.";
							errorAdditionalInstructions = this.Type.KeyReferencePairInvalidAdditionalInformation ?? "Please check and try again. Ensure that you enter the correct reference.";
						} else {
							errorMessage = "An error occurred validating your licence.";
							errorAdditionalInstructions = "Please check and try again. Ensure you have an active internet connection.";
						}
					} else {
						errorMessage = "An error occurred validating your licence.";
						errorAdditionalInstructions = "Please check and try again. Ensure you have an active internet connection.";
					}

					return new LicenceResult(false) {
						ErrorMessage = errorMessage,
						ErrorAdditionalInstructions = errorAdditionalInstructions
					};
				} else {
					// The Licence element is optional; without it UpdateFromResponseXml returns
					// false and the licence is left as it was.
					bool isLicenceChanged = this.UpdateFromResponseXml(xeRoot.SelectSingleNode("Licence") as XmlElement);

					return new LicenceResult(true) {IsLicenceChanged = isLicenceChanged};
				}
			} catch (Exception ex) {
				Console.WriteLine(ExceptionUtilities.Log(ex));

				return new LicenceResult(false) {
					ErrorMessage = "An error occurred connecting to the activation server.",
					ErrorAdditionalInstructions = "Please ensure you have an active internet connection and that no firewall is blocking your access, and try again."
				};
			}
		}

		public async Task<LicenceResult> ActivateAsync(string activationUrl, int productId, LicenceType licenceType, string key, string reference) {
			LicenceResult result = await Task.FromResult(this.ActivateOrDeactivate(activationUrl, productId, licenceType, key, reference, false, DateTime.UtcNow));
			return result;
		}

		/// <summary>
		/// The current UTC time is passed as the activation time and becomes the new Ticks on
		/// success.
		/// </summary>
		public LicenceResult Activate(string activationUrl, int productId, LicenceType licenceType, string key, string reference) {
			return this.ActivateOrDeactivate(activationUrl, productId, licenceType, key, reference, false, DateTime.UtcNow);
		}

		/// <summary>
		/// A forced deactivation resets the licence locally without contacting the server;
		/// otherwise the current Key and Reference are sent and the local reset happens only once
		/// the server reports success.
		/// </summary>
		public async Task<LicenceResult> DeactivateAsync(string activationUrl, int productId, LicenceType rollbackLicenceType, DateTime rollbackLicenceDateTime, bool isForced) {
			if (isForced) {
				LicenceResult result = await Task.FromResult(this.ForceDeactivate(rollbackLicenceType, rollbackLicenceDateTime));
				return result;
			} else {
				LicenceResult result = await Task.FromResult(this.ActivateOrDeactivate(activationUrl, productId, rollbackLicenceType, this.Key, this.Reference, true, rollbackLicenceDateTime));
				return result;
			}
		}

		public LicenceResult Deactivate(string activationUrl, int productId, LicenceType rollbackLicenceType, DateTime rollbackLicenceDateTime, bool isForced) {
			if (isForced) {
				return this.ForceDeactivate(rollbackLicenceType, rollbackLicenceDateTime);
			} else {
				return this.ActivateOrDeactivate(activationUrl, productId, rollbackLicenceType, this.Key, this.Reference, true, rollbackLicenceDateTime);
			}
		}

		/// <summary>
		/// Shared by activation and deactivation: builds the ActivationRequest URL, adds
		/// IsDeactivation=True for deactivation and reads the XML reply. The key is trimmed and
		/// upper-cased, so " ab-12 " is sent and stored as "AB-12". A reference is sent when the
		/// type requires one, or on deactivation when this licence has one. Trim is called on key
		/// and reference before the try block, so a null there throws to the caller. Nothing
		/// changes on failure.
		/// </summary>
		private LicenceResult ActivateOrDeactivate(string activationUrl, int productId, LicenceType licenceType, string key, string reference, bool isDeactivation, DateTime dateTime) {
			string url = string.Format("{0}ActivationRequest.ashx?ProductId={1}&Key={2}{3}{4}", activationUrl,productId, 
				Uri.EscapeDataString(key.Trim().ToUpper()), licenceType.IsReferenceRequired || (isDeactivation && !string.IsNullOrEmpty(this.Reference)) ? "&Reference=" + Uri.EscapeDataString(reference.Trim()) : string.Empty, isDeactivation ? "&IsDeactivation=True" : string.Empty);

			HttpWebRequest wr = (HttpWebRequest) WebRequest.Create(url);
			XmlDocument resultXmlDocument = new XmlDocument();

			try {
				using (WebResponse resp = wr.GetResponse()) {
					using (StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8)) {
						resultXmlDocument.LoadXml(sr.ReadToEnd());
					}
				}

				if (IsLoggingEnabled) {
					Console.WriteLine(resultXmlDocument.OuterXml.ToFormattedXml());
				}

				XmlElement xeRoot = resultXmlDocument.DocumentElement;

				if (xeRoot == null || !xeRoot.HasAttribute("Type")) {
					return new LicenceResult(false) {
						ErrorMessage = "An unknown error occurred.",
						ErrorAdditionalInstructions = "Please try again."
					};
				} else if (xeRoot.GetAttribute("Type") != "Success") {
					string errorMessage, errorAdditionalInstructions;
					XmlElement xeError = xeRoot.SelectSingleNode("Error[@Code]") as XmlElement;

					if (xeError != null) {
						int errorCode = int.Parse(xeError.GetAttribute("Code"));

						// Besides the codes Validate handles, 206 reports a key already used and
						// 210 a refused deactivation; the generic text names the operation being
						// attempted.
						if (errorCode is 202 or 203) {
							errorMessage = licenceType.KeyInvalidMessage ?? "The licence key you entered was not accepted by the activation server.";
							errorAdditionalInstructions = licenceType.KeyInvalidAdditionalInformation ?? "Please check and try again. Ensure that you enter your licence key in exact format it was provided to you.";
						} else if (errorCode is 204) {
							errorMessage = licenceType.ReferenceInvalidMessage ?? "Please enter a valid reference";
							errorAdditionalInstructions = licenceType.ReferenceInvalidAdditionalInformation;
						} else if (errorCode is 205) {
							errorMessage = licenceType.KeyReferencePairInvalidMessage ?? "The licence key and reference combination you entered was not accepted by the activation server.";
							errorAdditionalInstructions = licenceType.KeyReferencePairInvalidAdditionalInformation ?? "Please check and try again. Ensure that you enter the correct reference.";
						} else if (errorCode is 206) {
							errorMessage = licenceType.KeyExpiredMessage ?? "The licence key you entered has already been used for activation.";
							errorAdditionalInstructions = licenceType.KeyExpiredAdditionalInformation ?? "You must purchase a new licence key to use this software. Please contact support if you have any queries.";
						} else if (errorCode is 210) {
							errorMessage = "Deactivation failed because your licence appears to be invalid.";
							errorAdditionalInstructions = "Please contact support.";
						} else {
							errorMessage = "An error occurred " + (isDeactivation ? "deactivating" : "activating") + " your licence.";
							errorAdditionalInstructions = "Please check and try again. Ensure you have an active internet connection.";
						}
					} else {
						errorMessage = "An error occurred " + (isDeactivation ? "deactivating" : "activating") + " your licence.";
						errorAdditionalInstructions = "Please check and try again. Ensure you have an active internet connection.";
					}

					return new LicenceResult(false) {
						ErrorMessage = errorMessage,
						ErrorAdditionalInstructions = errorAdditionalInstructions
					};
				} else if (!isDeactivation) {
					// On activation the licence takes the new type, key and start time and its
					// latch is cleared before the reply is merged. The reference is kept only for
					// types that require one. The Boolean from UpdateFromResponseXml is not passed
					// on; activation reports plain success.
					this.Type = licenceType;
					this.Key = key.Trim().ToUpper();
					this.Reference = licenceType.IsReferenceRequired ? reference.Trim() : string.Empty;
					this.Ticks = dateTime.Ticks;
					this._isMarkedAsExpired = false;

					this.UpdateFromResponseXml(xeRoot.SelectSingleNode("Licence") as XmlElement);
				} else {
					// A confirmed deactivation applies the same local reset as a forced one, using
					// the rollback type and time.
					return this.ForceDeactivate(licenceType, dateTime);
				}
			} catch (Exception ex) {
				// Failures here are written to the console only while a debugger is attached,
				// unlike Validate, which logs them every time.
				if (Debugger.IsAttached) {
					Console.WriteLine(ExceptionUtilities.Log(ex));
				}

				return new LicenceResult(false) {
					ErrorMessage = "An error occurred connecting to the activation server.",
					ErrorAdditionalInstructions = "Please ensure you have an active internet connection and that no firewall is blocking your access, and try again."
				};
			}

			return new LicenceResult(true);
		}

		/// <summary>
		/// Resets the licence locally to the rollback type and time: key, reference, item limit and
		/// slots are cleared and the latch is reset, so the licence then runs from
		/// rollbackLicenceDateTime for the rollback type's duration. Always returns success.
		/// </summary>
		private LicenceResult ForceDeactivate(LicenceType rollbackLicenceType, DateTime rollbackLicenceDateTime) {
			this.Type = rollbackLicenceType;
			this.Key = string.Empty;
			this.Reference = string.Empty;
			this.NumberOfItems = null;
			this.Slots.Clear();
			this.Ticks = rollbackLicenceDateTime.Ticks;
			this._isMarkedAsExpired = false;

			return new LicenceResult(true);
		}

		public async Task<LicenceResult> FillSlotAsync(string activationUrl, int productId, string identifier, string description) {
			LicenceResult result = await Task.FromResult(this.FillSlot(activationUrl, productId, identifier, description));
			return result;
		}

		/// <summary>
		/// Asks the server to attach identifier to one of the licence's slots. Slots is not changed
		/// directly; it changes only through the Licence element of a success reply, so
		/// HasSlotForIdentifier sees the new slot only if the server returns it. Codes 220 to 223
		/// cover an unlimited licence, a malformed request, no free slots and too many
		/// attach-detach cycles for the identifier; the last two use the type's ItemDescription.
		/// </summary>
		public LicenceResult FillSlot(string activationUrl, int productId, string identifier, string description) {
			string url = string.Format("{0}FillSlotRequest.ashx?ProductId={1}&Key={2}{3}&Identifier={4}&Description={5}", activationUrl, productId, Uri.EscapeDataString(this.Key), !string.IsNullOrEmpty(this.Reference) ? "&Reference=" + Uri.EscapeDataString(this.Reference) : string.Empty, Uri.EscapeDataString(identifier), Uri.EscapeDataString(description));

			HttpWebRequest wr = (HttpWebRequest) WebRequest.Create(url);
			XmlDocument resultXmlDocument = new XmlDocument();

			try {
				using (WebResponse resp = wr.GetResponse()) {
					using (StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8)) {
						resultXmlDocument.LoadXml(sr.ReadToEnd());
					}
				}

				if (IsLoggingEnabled) {
					Console.WriteLine(resultXmlDocument.OuterXml.ToFormattedXml());
				}

				XmlElement xeRoot = resultXmlDocument.DocumentElement;

				if (xeRoot == null || !xeRoot.HasAttribute("Type")) {
					return new LicenceResult(false) {
						ErrorMessage = "An unknown error occurred.",
						ErrorAdditionalInstructions = "Please try again."
					};
				} else if (xeRoot.GetAttribute("Type") != "Success") {
					string errorMessage, errorAdditionalInstructions;

					if (xeRoot.SelectSingleNode("Error[@Code]") is XmlElement xeError) {
						int errorCode = int.Parse(xeError.GetAttribute("Code"));

						if (errorCode is 202 or 203) {
							errorMessage = this.Type.KeyInvalidMessage ?? "The licence key you entered was not recognised by the activation server.";
							errorAdditionalInstructions = this.Type.KeyInvalidAdditionalInformation ?? "Please check and try again. Ensure that you enter your licence key in exact format it was provided to you.";
						} else if (errorCode is 204) {
							errorMessage = this.Type.ReferenceInvalidMessage ?? "Please enter a valid reference";
							errorAdditionalInstructions = this.Type.ReferenceInvalidAdditionalInformation;
						} else if (errorCode is 205) {
							errorMessage = this.Type.KeyReferencePairInvalidMessage ?? "The licence key and reference combination you entered was not accepted by the activation server.";
							errorAdditionalInstructions = this.Type.KeyReferencePairInvalidAdditionalInformation ?? "Please check and try again. Ensure that you enter the correct reference.";
						} else if (errorCode is 220) {
							errorMessage = "A slot cannot be added for an unlimited licence.";
							errorAdditionalInstructions = "Please refresh your data and try again.";
						} else if (errorCode is 221) {
							errorMessage = "The request format was invalid.";
							errorAdditionalInstructions = "Please refresh your data and try again.";
						} else if (errorCode is 222) {
							errorMessage = "You have already associated all available " + StringUtilities.Pluralise(this.Type.ItemDescription, true).ToLower() + ".";
							errorAdditionalInstructions = "You must upgrade your licence to continue.";
						} else if (errorCode is 223) {
							errorMessage = "You have associated and then de-associated this " + this.Type.ItemDescription.ToLower() + " with your licence too many times.";
							errorAdditionalInstructions = "Please contact support.";
						} else {
							errorMessage = "An error occurred validating your licence.";
							errorAdditionalInstructions = "Please check and try again. Ensure you have an active internet connection.";
						}
					} else {
						errorMessage = "An error occurred validating your licence.";
						errorAdditionalInstructions = "Please check and try again. Ensure you have an active internet connection.";
					}

					return new LicenceResult(false) {
						ErrorMessage = errorMessage,
						ErrorAdditionalInstructions = errorAdditionalInstructions
					};
				} else {
					bool isLicenceChanged = this.UpdateFromResponseXml(xeRoot.SelectSingleNode("Licence") as XmlElement);
					return new LicenceResult(true) {IsLicenceChanged = isLicenceChanged};
				}
			} catch (Exception ex) {
				if (Debugger.IsAttached) {
					Console.WriteLine(ExceptionUtilities.Log(ex));
				}

				return new LicenceResult(false) {
					ErrorMessage = "An error occurred connecting to the licensing server.",
					ErrorAdditionalInstructions = "Please ensure you have an active internet connection and that no firewall is blocking your access, and try again."
				};
			}
		}

		public async Task<LicenceResult> EmptySlotAsync(string activationUrl, int productId, string identifier) {
			LicenceResult result = await Task.FromResult(this.EmptySlot(activationUrl, productId, identifier));
			return result;
		}

		/// <summary>
		/// Asks the server to release the slot held by identifier; as with FillSlot, the local list
		/// changes only through the reply's Licence element. Only the key, reference and pair codes
		/// get specific messages.
		/// </summary>
		public LicenceResult EmptySlot(string activationUrl, int productId, string identifier) {
			string url = string.Format("{0}EmptySlotRequest.ashx?ProductId={1}&Key={2}{3}&Identifier={4}", activationUrl, productId, Uri.EscapeDataString(this.Key), !string.IsNullOrEmpty(this.Reference) ? "&Reference=" + Uri.EscapeDataString(this.Reference) : string.Empty, Uri.EscapeDataString(identifier));

			HttpWebRequest wr = (HttpWebRequest) WebRequest.Create(url);
			XmlDocument resultXmlDocument = new XmlDocument();

			try {
				using (WebResponse resp = wr.GetResponse()) {
					using (StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8)) {
						resultXmlDocument.LoadXml(sr.ReadToEnd());
					}
				}

				if (IsLoggingEnabled) {
					Console.WriteLine(resultXmlDocument.OuterXml.ToFormattedXml());
				}

				XmlElement xeRoot = resultXmlDocument.DocumentElement;

				if (xeRoot == null || !xeRoot.HasAttribute("Type")) {
					return new LicenceResult(false) {
						ErrorMessage = "An unknown error occurred.",
						ErrorAdditionalInstructions = "Please try again."
					};
				} else if (xeRoot.GetAttribute("Type") != "Success") {
					string errorMessage, errorAdditionalInstructions;

					if (xeRoot.SelectSingleNode("Error[@Code]") is XmlElement xeError) {
						int errorCode = int.Parse(xeError.GetAttribute("Code"));

						if (errorCode is 202 or 203) {
							errorMessage = this.Type.KeyInvalidMessage ?? "The licence key you entered was not recognised by the activation server.";
							errorAdditionalInstructions = this.Type.KeyInvalidAdditionalInformation ?? "Please check and try again. Ensure that you enter your licence key in exact format it was provided to you.";
						} else if (errorCode is 204) {
							errorMessage = this.Type.ReferenceInvalidMessage ?? "Please enter a valid reference";
							errorAdditionalInstructions = this.Type.ReferenceInvalidAdditionalInformation;
						} else if (errorCode is 205) {
							errorMessage = this.Type.KeyReferencePairInvalidMessage ?? "The licence key and reference combination you entered was not accepted by the activation server.";
							errorAdditionalInstructions = this.Type.KeyReferencePairInvalidAdditionalInformation ?? "Please check and try again. Ensure that you enter the correct reference.";
						} else {
							errorMessage = "An error occurred validating your licence.";
							errorAdditionalInstructions = "Please check and try again. Ensure you have an active internet connection.";
						}
					} else {
						errorMessage = "An error occurred validating your licence.";
						errorAdditionalInstructions = "Please check and try again. Ensure you have an active internet connection.";
					}

					return new LicenceResult(false) {
						ErrorMessage = errorMessage,
						ErrorAdditionalInstructions = errorAdditionalInstructions
					};
				} else {
					bool isLicenceChanged = this.UpdateFromResponseXml(xeRoot.SelectSingleNode("Licence") as XmlElement);

					return new LicenceResult(true) {IsLicenceChanged = isLicenceChanged};
				}
			} catch (Exception ex) {
				if (Debugger.IsAttached) {
					Console.WriteLine(ExceptionUtilities.Log(ex));
				}

				return new LicenceResult(false) {
					ErrorMessage = "An error occurred connecting to the licensing server.",
					ErrorAdditionalInstructions = "Please ensure you have an active internet connection and that no firewall is blocking your access, and try again."
				};
			}
		}

		/// <summary>
		/// Merges the server's Licence element into this object and returns true if anything
		/// changed. Slots are reconciled by identifier ignoring case: matches take the reply's
		/// description and date, new ones are added and any local slot not in the reply is removed.
		/// Example: local A and B with reply a and C leaves A updated from a, adds C, removes B,
		/// and returns true.
		/// </summary>
		private bool UpdateFromResponseXml(XmlElement xeLicence) {
			if (xeLicence == null) {
				return false;
			}

			bool isUpdated = false;

			// An all-digit attribute sets the limit; a missing or non-numeric one sets it to null,
			// meaning unlimited.
			int? responseNumberOfItems = xeLicence.HasAttribute("NumberOfItems") && Regex.IsMatch(xeLicence.GetAttribute("NumberOfItems"), @"^\d+$") ? int.Parse(xeLicence.GetAttribute("NumberOfItems")) : (int?) null;

			if (this.NumberOfItems != responseNumberOfItems) {
				if (IsLoggingEnabled) {
					Console.WriteLine("Changing licence number of items from " + (this.NumberOfItems?.ToString() ?? "'Unlimited'") + " to " + (responseNumberOfItems?.ToString() ?? "'Unlimited'") + ".");
				}

				isUpdated = true;

				this.NumberOfItems = responseNumberOfItems;
			}

			// Slot elements are read from a Slots child; a reply with none, or with no Slots
			// element, empties the local list.
			XmlNodeList responseSlots = xeLicence.SelectNodes("Slots/Slot");

			if (responseSlots != null && responseSlots.Count > 0) {
				List<Slot> matchedSlots = new List<Slot>();

				foreach (XmlElement responseSlot in responseSlots) {
					string identifier = responseSlot.GetAttribute("Identifier");
					// A missing Description gives null, which differs from any stored text and so
					// counts as a change. A missing or unreadable DateAdded throws to the calling
					// method, which reports it as a connection error.
					string description = responseSlot.HasAttribute("Description") ? responseSlot.GetAttribute("Description") : null;
					DateTime dateAdded = DateTime.Parse(responseSlot.GetAttribute("DateAdded"));
					Slot existingSlot = this.Slots.FirstOrDefault(e => string.Equals(e.Identifier, identifier, StringComparison.OrdinalIgnoreCase));

					if (existingSlot != null) {
						if (existingSlot.Description != description) {
							if (IsLoggingEnabled) {
								Console.WriteLine("Updating slot description from \"" + existingSlot.Description + "\" to \"" + description + "\"");
							}

							existingSlot.Description = description;
							isUpdated = true;
						}

						if (existingSlot.DateAdded != dateAdded) {
							if (IsLoggingEnabled) {
								Console.WriteLine("Updating slot date added from {0:s} to {1:s}", existingSlot.DateAdded, dateAdded);
							}

							existingSlot.DateAdded = dateAdded;
							isUpdated = true;
						}
					} else {
						if (IsLoggingEnabled) {
							Console.WriteLine("Adding slot for " + description + " (" + identifier + ").");
						}

						// The new slot is also stored in existingSlot so that the add to
						// matchedSlots below records it as present in the reply.
						this.Slots.Add(existingSlot = new Slot(identifier, description, dateAdded));
						isUpdated = true;
					}

					matchedSlots.Add(existingSlot);
				}

				// ToList takes a snapshot of the slots to remove before the loop, because removing
				// from Slots while enumerating it directly would throw.
				foreach (Slot unusedSlot in this.Slots.Where(e => !matchedSlots.Contains(e)).ToList()) {
					if (IsLoggingEnabled) {
						Console.WriteLine("Removing slot for " + unusedSlot.Description + " (" + unusedSlot.Identifier + ").");
					}

					this.Slots.Remove(unusedSlot);
					isUpdated = true;
				}

				matchedSlots.Clear();
			} else {
				// Copied with ToList for the same reason, since the list is emptied while it is
				// being iterated.
				foreach (Slot slot in this.Slots.ToList()) {
					if (IsLoggingEnabled) {
						Console.WriteLine("Removing slot for " + slot.Description + " (" + slot.Identifier + ").");
					}
					this.Slots.Remove(slot);
					isUpdated = true;
				}
			}

			return isUpdated;
		}
	}
}
