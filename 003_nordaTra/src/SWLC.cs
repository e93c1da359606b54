/*
 * Performs license checks. It takes a serial from the caller or from the registry, sends it to a
 * licensing server, and turns the returned support-expiry date into a token encrypted with a key
 * derived from this machine's CPU id. Callers keep that token and pass it back as
 * alreadyRegistered; later checks only decrypt it and compare it with server time, and go back to
 * the licensing server only once it has expired. When less than SoonExpireDays remain before
 * expiry, SoonExpireEvent fires. ShowSerialDialog and VarSerialNumber let the user enter a serial
 * by hand.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Security.Cryptography;
using System.Management;
using Microsoft.Win32;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

namespace nordaTra
{
    public static class SWLC
    {
        /// <summary>
        /// JSON body of the serial check response; only date_support_expires is used, by
        /// checkSELDETORSerial.
        /// </summary>
        [DataContract]
        public class ProtectionResponse
        {
            [DataMember(Name = "name")]
            public string Name { get; set; }
            [DataMember(Name = "date_support_expires")]
            public string DateSupportExpires { get; set; }
        }

        /// <summary>
        /// Sets the warning window: with an expiry at day D, SoonExpireEvent fires for any server
        /// time after D minus 30 days that is not yet past D.
        /// </summary>
        private static int SoonExpireDays = 30;
        public static event Action<DateTime> SoonExpireEvent = null;

        /// <summary>
        /// Takes the HTTP Date header of the server's response, read as UTC and returned as local
        /// time. Any failure, including a non-success status that makes GetResponse throw, falls
        /// back to the local clock.
        /// </summary>
        public static DateTime GetServerTime()
        {
            string url = "https://www.licensing.example";
            try
            {
                using (WebResponse response = WebRequest.Create(url).GetResponse())
                    return DateTime.ParseExact(response.Headers["date"], "ddd, dd MMM yyyy HH:mm:ss 'GMT'", System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat, System.Globalization.DateTimeStyles.AssumeUniversal);
            }
            catch (Exception exc)
            {
                return DateTime.Now;
            }

        }

        /// <summary>
        /// Queries WMI for processor ids. With several processors the last one read wins, with none
        /// the result stays an empty string, and a non-string value gives null.
        /// </summary>
        public static string GetCPUId()
        {
            string cpuInfo = "";
            ManagementObjectSearcher managObjSearch = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor");
            foreach (ManagementObject managObj in managObjSearch.Get())
            {
                cpuInfo = managObj["ProcessorId"] as string;
            }
            return cpuInfo;
        }

        /// <summary>
        /// Converts the text to UTF-16 bytes and encrypts it with AES. Both key and IV come from
        /// PBKDF2 over the CPU id with a fixed salt, so only a machine reporting the same CPU id
        /// can decrypt the result. The output is Base64.
        /// </summary>
        public static string Encrypt(string clearText)
        {
            // we need the bytes
            byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);

            using (Aes aes = Aes.Create())
            {
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(SWLC.GetCPUId(), new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c });
                // The key is read first (32 bytes) and then the IV (the next 16 bytes) from the
                // same derive stream; Decrypt must keep this order.
                aes.Key = key.GetBytes(32);
                aes.IV = key.GetBytes(16);

                // encrypt. the content
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        // The CryptoStream is disposed before ms is read so the final padded block
                        // is written; reading ms inside the inner using would miss it.
                        cs.Write(clearBytes, 0, clearBytes.Length);
                    }
                    clearText = Convert.ToBase64String(ms.ToArray());
                }
            }
            return clearText;
        }

        public static string Decrypt(string cipherText)
        {
            // Turns spaces back into '+', so a Base64 token whose plus signs became spaces still
            // decodes.
            cipherText = cipherText.Replace(" ", "+");
            byte[] cipherBytes = Convert.FromBase64String(cipherText);

            using (Aes aes = Aes.Create())
            {
                // Must derive key and IV exactly as Encrypt did, from the same CPU id and salt in
                // the same order, or the padding check fails and decryption throws.
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(SWLC.GetCPUId(), new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c });
                aes.Key = key.GetBytes(32);
                aes.IV = key.GetBytes(16);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(cipherBytes, 0, cipherBytes.Length);
                    }
                    cipherText = Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return cipherText;
        }

        /// <summary>
        /// Reads a serial value under HKEY_LOCAL_MACHINE and removes its spaces. A missing key
        /// throws inside the try and is rethrown with this method's own message. A missing value
        /// gives an empty string rather than null.
        /// </summary>
        public static string GetSolidWorksSerial()
        {
            try
            {
                return (Registry.LocalMachine.OpenSubKey("SOFTWARE", false)
                  .OpenSubKey("SolidWorks", false)
                  .OpenSubKey("Licenses", false)
                  .OpenSubKey("Serial Numbers", false).GetValue("SolidWorks", "") as string).Replace(" ", "");
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to find SolidWorks serial from registry!");
            }
        }

        /// <summary>
        /// Reads a value from another HKEY_LOCAL_MACHINE key, without removing spaces. A missing
        /// key is reported through this method's own exception.
        /// </summary>
        public static string GetCAMWorksSolidsCPD()
        {
            try
            {
                return Registry.LocalMachine.OpenSubKey("SOFTWARE", false)
                      .OpenSubKey("Teksoft", false)
                      .OpenSubKey("Security", false)
                      .GetValue("CPD", "") as string;
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to find CAMWorks Solids CPD from registry!");
            }
        }

        /// <summary>
        /// Returns the encrypted expiry token. A token that has not expired is returned unchanged,
        /// with only a server-time request. An expired one recurses with alreadyRegistered null, so
        /// the given or registry serial is checked online again. A token that cannot be decrypted
        /// or parsed throws instead of falling back.
        /// </summary>
        public static String checkValidSolidworksSerialOrThrow(string alreadyRegistered = null, string serial = null)
        {
            if (!string.IsNullOrEmpty(alreadyRegistered))
            {
                if (!CheckExpirationDateValid(alreadyRegistered))
                {
                    return checkValidSolidworksSerialOrThrow(null, serial);
                }
                return alreadyRegistered;
            }
            else
            {
                var _serial = (serial != null ? serial : GetSolidWorksSerial());
                if (_serial == null)
                    throw new Exception("Solidworks serial number cannot be found on this computer.");

                return checkSELDETORSerial(_serial);
            }
        }

        /// <summary>
        /// Follows the same flow as the previous method, but falls back to the registry value read
        /// by GetCAMWorksSolidsCPD.
        /// </summary>
        public static String checkValidCPDOrThrow(string alreadyRegistered = null, string serial = null)
        {
            if (!string.IsNullOrEmpty(alreadyRegistered))
            {
                if (!CheckExpirationDateValid(alreadyRegistered))
                {
                    return checkValidCPDOrThrow(null, serial);
                }
                return alreadyRegistered;
            }
            else
            {
                var _serial = (serial != null ? serial : GetCAMWorksSolidsCPD());
                if (_serial == null)
                    throw new Exception("No valid serial number can be found on this computer.");

                return checkSELDETORSerial(_serial);
            }
        }

        /// <summary>
        /// The flag chooses which registry lookup supplies the serial, and the error message names
        /// the chosen source.
        /// </summary>
        public static String checkValidSolidworksSerialOrThrow(bool isCAMWorksSolids, string alreadyRegistered = null, string serial = null)
        {
            if (!string.IsNullOrEmpty(alreadyRegistered))
            {
                if (!CheckExpirationDateValid(alreadyRegistered))
                {
                    return checkValidSolidworksSerialOrThrow(isCAMWorksSolids,null, serial);
                }
                return alreadyRegistered;
            }
            else
            {
                //Check Serial Number Registry
                var _serial = (serial != null ? serial : (isCAMWorksSolids? GetCAMWorksSolidsCPD() : GetSolidWorksSerial()));
                if (_serial == null)
                    throw new Exception((isCAMWorksSolids ? "CAMWorks Solids" : "Solidworks") + " serial number cannot be found on this computer.");

                return checkSELDETORSerial(_serial);
            }
        }

        /// <summary>
        /// The decrypted token must be the decimal text of a DateTime.ToBinary value; text that is
        /// not a number throws. The method returns false once server time passes expiry and
        /// otherwise true, first raising SoonExpireEvent inside the warning window.
        /// </summary>
        public static bool CheckExpirationDateValid(string expirationDateEncrypted)
        {
            long expirationBinary = 0;
            if( 
                long.TryParse(Decrypt(expirationDateEncrypted), out expirationBinary)
              )
            {
                DateTime expirationDateTime = DateTime.FromBinary(expirationBinary);
                var soonExpirationDateTime = expirationDateTime.AddDays(-SoonExpireDays);
                DateTime serverTime = SWLC.GetServerTime();

                if (serverTime > expirationDateTime)
                    return false;
                if (serverTime > soonExpirationDateTime)
                    SoonExpireEvent?.Invoke(expirationDateTime);
                return true;
            }
            else
                throw new Exception("Invalid expiration date format!");
        }

        /// <summary>
        /// Sends the serial as a query parameter, using the system proxy. Returns an encrypted
        /// expiry token on success and throws with a user-facing message in every other case.
        /// </summary>
        public static String checkSELDETORSerial(String serial)
        {
            string serverPath = "https://www.licensing.example";
            string checkSerialUri = serverPath + "/swcheck" + "?serialNumber=" + serial;
            // The SecurityProtocol setting is process-wide, so it also applies to every later
            // WebRequest, including those made by GetServerTime.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            WebRequest httpRequest = WebRequest.Create(checkSerialUri);
            if (httpRequest == null)
                throw new Exception("Serial number cannot be validated!\r\n\r\nProgram will now close.");

            httpRequest.Proxy = WebRequest.GetSystemWebProxy();

            HttpWebResponse serverResponse;
            try
            {
                // Any exception here, including a non-success HTTP status that WebRequest reports
                // as WebException, becomes the connection error below.
                serverResponse = httpRequest.GetResponse() as HttpWebResponse;
            }
            catch (Exception)
            {
                throw new Exception("The license cannot be validated! There is no internet connection or servers are down!\r\n\r\nVisit http:\\\\www.licensing.example or call +38610000000 or write us to support@licensing.example for assistance.");
            }

            if (
                serverResponse.StatusCode == HttpStatusCode.OK
                )
            {
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(ProtectionResponse));
                // A body that yields no object or an empty date falls through to the final
                // exception.
                ProtectionResponse checkResponse = ser.ReadObject(serverResponse.GetResponseStream()) as ProtectionResponse;

                if (checkResponse != null && !string.IsNullOrEmpty(checkResponse.DateSupportExpires))
                {
                    // Parses the date as midnight, so a license dated D counts as expired from the
                    // first moment after midnight of D; for example, a check at 09:00 on D throws.
                    DateTime expirationDateTime = DateTime.ParseExact(checkResponse.DateSupportExpires, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    var soonExpirationDateTime = expirationDateTime.AddDays(-SoonExpireDays);
                    DateTime serverTime = SWLC.GetServerTime();
                    if (serverTime > expirationDateTime)
                        throw new Exception("The license for has expired!\r\n\r\nCall +38610000000 or write us to support@licensing.example for assistance.");
                    if (serverTime > soonExpirationDateTime)
                        SoonExpireEvent?.Invoke(expirationDateTime);

                    // Builds the token that CheckExpirationDateValid reverses: the expiry's
                    // ToBinary value as decimal text, then encrypted.
                    return Encrypt(expirationDateTime.ToBinary().ToString());
                }
            }

            // Reached for a non-OK status or a response without an expiry date.
            throw new Exception("Only the customers of Example Tools Ltd. are entitled to use this application!\r\n\r\nVisit http:\\\\www.licensing.example or call +38610000000 or write us to support@licensing.example for assistance.");
        }

        /// <summary>
        /// Returns the typed line unchecked, or null when input has ended.
        /// </summary>
        public static string AskForSerialViaConsole()
        {
            Console.WriteLine("Enter valid SolidWorks product family serial number from Example Tools Ltd.:");
            return Console.ReadLine();
        }

        /// <summary>
        /// Shows the form modally. Its serial field is set only after a successful online check; if
        /// it is non-empty, the encrypted form of it replaces the caller's value. Closing the form
        /// without a successful check leaves the caller's value unchanged.
        /// </summary>
        public static void ShowSerialDialog(ref string serial)
        {
            VarSerialNumber varSerialNumber = new VarSerialNumber();
            varSerialNumber.TopLevel = true;
            varSerialNumber.TopMost = true;
            varSerialNumber.ShowDialog();
           
            
            if (!String.IsNullOrEmpty(varSerialNumber.serial))
            {
                serial = SWLC.Encrypt(varSerialNumber.serial);
            }
        }

    }
}
