/*
 * Sends a text command to an HTTP endpoint as a GET request and reports the outcome as a
 * TriggerResult. Send calls SendOnce, which builds the URL with BuildUrl and turns any exception
 * into a failed result carrying its message. If the first attempt to port 3056 on a loopback host
 * fails and fallback is allowed, Send retries once on port 3683. QuarilixAppProfile and
 * QuarilixAction only hold a named default port and its list of commands.
 */
using System;
using System.Net;

namespace QUARILIX.Trigger {
    internal static class TriggerClient {
        public static string BuildUrl(string host, int port, string command) {
            return string.Format("http://{0}:{1}/{2}", host, port, command.Trim().TrimStart('/'));
        }

        public static TriggerResult Send(string command, string host, int port, bool tryFallback) {
            TriggerResult primary = SendOnce(command, host, port);
            // Any one of these conditions returns the first result unchanged, so the retry happens
            // only for a failed loopback call on 3056.
            if (primary.Success || !tryFallback || port != 3056 || !IsLoopback(host)) {
                return primary;
            }

            TriggerResult legacy = SendOnce(command, host, 3683);
            legacy.UsedFallback = legacy.Success;
            // If the retry also fails, the first failure is returned with its own URL and error,
            // and its UsedFallback stays false.
            return legacy.Success ? legacy : primary;
        }

        private static TriggerResult SendOnce(string command, string host, int port) {
            string url = BuildUrl(host, port, command);
            using (WebClient client = new WebClient()) {
                try {
                    string response = client.DownloadString(url);
                    return new TriggerResult(true, url, response, null);
                } catch (Exception ex) {
                    return new TriggerResult(false, url, null, ex.Message);
                }
            }
        }

        private static bool IsLoopback(string host) {
            // Only these three literal spellings count, compared ignoring case.
            return string.Equals(host, "127.0.0.1", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(host, "::1", StringComparison.OrdinalIgnoreCase);
        }
    }

    internal sealed class TriggerResult {
        public TriggerResult(bool success, string url, string response, string error) {
            Success = success;
            Url = url;
            Response = response;
            Error = error;
        }

        public bool Success { get; private set; }
        public bool UsedFallback { get; set; }
        public string Url { get; private set; }
        public string Response { get; private set; }
        public string Error { get; private set; }
    }

    internal sealed class QuarilixAppProfile {
        public QuarilixAppProfile(string name, int defaultPort, string description, params QuarilixAction[] actions) {
            Name = name;
            DefaultPort = defaultPort;
            Description = description;
            Actions = actions;
        }

        public string Name { get; private set; }
        public int DefaultPort { get; private set; }
        public string Description { get; private set; }
        public QuarilixAction[] Actions { get; private set; }

        public override string ToString() {
            return Name;
        }
    }

    internal sealed class QuarilixAction {
        public QuarilixAction(string name, string command, string category, string notes) {
            Name = name;
            Command = command;
            Category = category;
            Notes = notes;
        }

        public string Name { get; private set; }
        public string Command { get; private set; }
        public string Category { get; private set; }
        public string Notes { get; private set; }
    }
}
