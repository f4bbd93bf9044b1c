/*
 * Talks to a licence server over HTTP. TryActivateAsync posts an activation request, and
 * TryRefreshAsync posts a status check built from a stored licence; both send JSON and read the
 * reply as a LicenseActivationResponse. Neither method throws to its caller. Missing input,
 * network errors and unreadable replies all become a LicenseActivationResult whose Success,
 * Skipped and ServerRejected flags describe the outcome. Activation reports problems as failures,
 * while refresh reports most problems as skipped. Refresh marks ServerRejected only when the reply
 * says no under status 403 or 404.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace BrineTra
{
    public sealed class LicenseActivationClient
    {
        public async Task<LicenseActivationResult> TryActivateAsync(ActivationRequest request, string endpoint)
        {
            if (request == null)
            {
                return LicenseActivationResult.CreateSkipped("No activation request is available.");
            }

            if (string.IsNullOrWhiteSpace(endpoint))
            {
                return LicenseActivationResult.CreateSkipped("No activation endpoint is configured.");
            }

            try
            {
                using (HttpClient client = new HttpClient())
                {
                    // Each call uses a fresh HttpClient with a 12-second limit. A timeout surfaces
                    // as an exception, so it ends in the catch below as a failed result.
                    client.Timeout = TimeSpan.FromSeconds(12);

                    string json = JsonConvert.SerializeObject(request);
                    using (var content = new StringContent(json, Encoding.UTF8, "application/json"))
                    using (var response = await client.PostAsync(endpoint, content).ConfigureAwait(false))
                    {
                        string responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        // An empty body deserializes to null and takes the branch below. A body
                        // that is not valid JSON throws and is reported by the catch.
                        LicenseActivationResponse result = JsonConvert.DeserializeObject<LicenseActivationResponse>(responseText);

                        if (result == null)
                        {
                            // With no parsed body, the HTTP status picks the message: a success
                            // code reads as an empty response, and anything else as, for example,
                            // "Activation server returned 500."
                            return response.IsSuccessStatusCode
                                ? LicenseActivationResult.CreateFailed("Activation server response was empty.")
                                : LicenseActivationResult.CreateFailed("Activation server returned " + ((int)response.StatusCode).ToString() + ".");
                        }

                        // An error status still uses the server's own message when it sent one.
                        // Only a blank message falls back to the status code.
                        if (!response.IsSuccessStatusCode && string.IsNullOrWhiteSpace(result.Message))
                        {
                            return LicenseActivationResult.CreateFailed("Activation server returned " + ((int)response.StatusCode).ToString() + ".");
                        }

                        // The outcome rests on the body's Success flag rather than the HTTP
                        // status. For example, status 500 with Success true and a non-blank
                        // message is returned as success.
                        return result.Success
                            ? LicenseActivationResult.CreateSuccess(result.Message, result.LicenseMode, result.LicenseToken, result.Modules)
                            : LicenseActivationResult.CreateFailed(result.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                return LicenseActivationResult.CreateFailed("Activation request failed: " + ex.Message);
            }
        }

        public async Task<LicenseActivationResult> TryRefreshAsync(ActivatedLicense license, string endpoint)
        {
            if (license == null)
            {
                return LicenseActivationResult.CreateSkipped("No local license is available.");
            }

            if (string.IsNullOrWhiteSpace(endpoint))
            {
                return LicenseActivationResult.CreateSkipped("No license status endpoint is configured.");
            }

            try
            {
                using (HttpClient client = new HttpClient())
                {
                    // A shorter 8-second limit than activation. Here a timeout or network error
                    // yields Skipped rather than Failed.
                    client.Timeout = TimeSpan.FromSeconds(8);

                    // Only the machine id, serial-key hash and token are sent, all copied from the
                    // stored licence.
                    LicenseStatusRequest statusRequest = new LicenseStatusRequest
                    {
                        MachineId = license.MachineId,
                        SerialKeyHash = license.SerialKeyHash,
                        LicenseToken = license.LicenseToken
                    };
                    string json = JsonConvert.SerializeObject(statusRequest);
                    using (var content = new StringContent(json, Encoding.UTF8, "application/json"))
                    using (var response = await client.PostAsync(endpoint, content).ConfigureAwait(false))
                    {
                        string responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        LicenseActivationResponse result = JsonConvert.DeserializeObject<LicenseActivationResponse>(responseText);

                        if (result == null)
                        {
                            // An empty status reply is treated as skipped, whereas activation
                            // treats the same case as failed.
                            return LicenseActivationResult.CreateSkipped("License status response was empty.");
                        }

                        if (result.Success)
                        {
                            return LicenseActivationResult.CreateSuccess(result.Message, result.LicenseMode, result.LicenseToken, result.Modules);
                        }

                        // For example, Success false under status 403 or 404 gives ServerRejected.
                        // The same body under 500, or even 200, gives Skipped carrying the
                        // server's message.
                        int statusCode = (int)response.StatusCode;
                        return statusCode == 403 || statusCode == 404
                            ? LicenseActivationResult.CreateServerRejected(result.Message)
                            : LicenseActivationResult.CreateSkipped(result.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                return LicenseActivationResult.CreateSkipped("License status refresh failed: " + ex.Message);
            }
        }
    }

    /// <summary>
    /// The JSON shape both calls expect. Newtonsoft matches property names case-insensitively when
    /// reading, and keys missing from the reply leave false or null in place.
    /// </summary>
    public sealed class LicenseActivationResponse
    {
        public bool Success
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public string LicenseMode
        {
            get;
            set;
        }

        public string LicenseToken
        {
            get;
            set;
        }

        public List<string> Modules
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The JSON body posted by TryRefreshAsync. With default settings, its property names become
    /// the JSON keys as written.
    /// </summary>
    public sealed class LicenseStatusRequest
    {
        public string MachineId
        {
            get;
            set;
        }

        public string SerialKeyHash
        {
            get;
            set;
        }

        public string LicenseToken
        {
            get;
            set;
        }
    }

    public sealed class LicenseActivationResult
    {
        /// <summary>
        /// Private, so results come only from the four factories. It normalizes its inputs: a blank
        /// message becomes a fixed default text, a null mode or token becomes an empty string, and
        /// null modules become an empty list. Modules is a new copy, so later changes to the passed
        /// sequence do not show here.
        /// </summary>
        private LicenseActivationResult(bool success, bool skipped, bool serverRejected, string message, string licenseMode, string licenseToken, IEnumerable<string> modules)
        {
            Success = success;
            Skipped = skipped;
            ServerRejected = serverRejected;
            Message = string.IsNullOrWhiteSpace(message) ? "No activation message returned." : message;
            LicenseMode = licenseMode ?? string.Empty;
            LicenseToken = licenseToken ?? string.Empty;
            Modules = new List<string>(modules ?? new string[0]);
        }

        public bool Success
        {
            get;
        }

        public bool Skipped
        {
            get;
        }

        public bool ServerRejected
        {
            get;
        }

        public string Message
        {
            get;
        }

        public string LicenseMode
        {
            get;
        }

        public string LicenseToken
        {
            get;
        }

        public List<string> Modules
        {
            get;
        }

        /// <summary>
        /// The only factory that sets Success. It passes the server's mode, token and modules
        /// through, with nulls normalized by the constructor.
        /// </summary>
        public static LicenseActivationResult CreateSuccess(string message, string licenseMode, string licenseToken, IEnumerable<string> modules)
        {
            return new LicenseActivationResult(
                true,
                false,
                false,
                message,
                licenseMode,
                licenseToken,
                modules);
        }

        /// <summary>
        /// Failed is the case with all three flags false. Failed, ServerRejected and Skipped differ
        /// only in which flag is set, and none of them carries a mode, token or modules.
        /// </summary>
        public static LicenseActivationResult CreateFailed(string message)
        {
            return new LicenseActivationResult(false, false, false, message, string.Empty, string.Empty, null);
        }

        public static LicenseActivationResult CreateServerRejected(string message)
        {
            return new LicenseActivationResult(false, false, true, message, string.Empty, string.Empty, null);
        }

        public static LicenseActivationResult CreateSkipped(string message)
        {
            return new LicenseActivationResult(false, true, false, message, string.Empty, string.Empty, null);
        }
    }
}
