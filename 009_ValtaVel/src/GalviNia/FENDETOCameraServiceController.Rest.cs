using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace GalviNia
{
    /// <summary>
    /// Where the controller stands with its camera host.
    /// </summary>
    public enum FENDETOControllerStatusEnum
    {
        INITIALIZING,
        READY,
        SCANNING_FOR_HOSTS,
        SCANNING_FOR_CAMERAS,
        OFFLINE
    }

    /// <summary>
    /// The controller's REST half: the camera host it asks for hosts and cameras, and the status it reports to its
    /// handler. Hosts are looked for only at the REST host set: it is listed when it answers.
    /// </summary>
    public sealed partial class FENDETOCameraServiceController
    {
        private static readonly HttpClient restClient = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        private Action<FENDETOCameraServiceController> statusHandler;
        private string restHost;

        /// <param name="runHostDryRun">Whether a camera host run from here only goes through its steps.</param>
        public FENDETOCameraServiceController(bool runHostDryRun)
            : this(Dispatcher.CurrentDispatcher)
        {
            RunHostDryRun = runHostDryRun;
        }

        public bool RunHostDryRun { get; }

        public FENDETOControllerStatusEnum ControllerStatus { get; private set; } = FENDETOControllerStatusEnum.INITIALIZING;

        /// <summary>
        /// The handler told of each change of ControllerStatus.
        /// </summary>
        public void SetStatusHandler(Action<FENDETOCameraServiceController> handler)
        {
            statusHandler = handler;
        }

        /// <summary>
        /// Sets the camera host's address; the controller is ready with one and offline without.
        /// </summary>
        public void SetRestHost(string url)
        {
            restHost = string.IsNullOrWhiteSpace(url) ? null : url.TrimEnd('/');
            SetStatus(restHost == null ? FENDETOControllerStatusEnum.OFFLINE : FENDETOControllerStatusEnum.READY);
        }

        /// <summary>
        /// The camera hosts found: the REST host, when it answers.
        /// </summary>
        public async Task<List<string>> findHostsLocal()
        {
            SetStatus(FENDETOControllerStatusEnum.SCANNING_FOR_HOSTS);
            var hosts = new List<string>();
            if (restHost != null && await SendAsync(HttpMethod.Get, "") != null)
                hosts.Add(restHost);
            SetStatus(hosts.Count > 0 ? FENDETOControllerStatusEnum.READY : FENDETOControllerStatusEnum.OFFLINE);
            return hosts;
        }

        /// <summary>
        /// The cameras the host knows; none when there is no host or it does not answer.
        /// </summary>
        public async Task<List<NetworkCamera>> findCamerasLocalAsync()
        {
            string body = await SendAsync(HttpMethod.Get, "/cameras");
            return string.IsNullOrWhiteSpace(body) ? new List<NetworkCamera>() : JsonSerializer.Deserialize<List<NetworkCamera>>(body, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        }

        /// <summary>
        /// Asks the host to configure all its cameras.
        /// </summary>
        public Task configureAll()
        {
            return SendAsync(HttpMethod.Post, "/cameras/configure");
        }

        /// <summary>
        /// Asks the host to configure the camera at the given host name (host or host:port).
        /// </summary>
        public Task RestConfigureCameraAsync(string hostname)
        {
            return SendAsync(HttpMethod.Post, "/cameras/configure?hostname=" + Uri.EscapeDataString(hostname));
        }

        /// <summary>
        /// The host's answer, or null when there is no host or it does not answer (the controller is then offline).
        /// </summary>
        private async Task<string> SendAsync(HttpMethod method, string path)
        {
            if (restHost == null)
                return null;
            try
            {
                using (var request = new HttpRequestMessage(method, restHost + path))
                using (HttpResponseMessage response = await restClient.SendAsync(request))
                {
                    if (response.IsSuccessStatusCode)
                        return await response.Content.ReadAsStringAsync();
                }
            }
            catch (HttpRequestException)
            {
            }
            catch (TaskCanceledException)
            {
            }
            SetStatus(FENDETOControllerStatusEnum.OFFLINE);
            return null;
        }

        private void SetStatus(FENDETOControllerStatusEnum status)
        {
            if (ControllerStatus == status)
                return;
            ControllerStatus = status;
            statusHandler?.Invoke(this);
        }
    }
}
