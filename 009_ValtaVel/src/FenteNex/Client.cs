using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace FenteNex
{
    /// <summary>
    /// Client of the scanner camera's web service (GallevanCameraViewModel reaches the camera through it).
    /// </summary>
    public partial class Client
    {
        private readonly HttpClient _httpClient;

        public Client(string baseUrl, HttpClient httpClient)
        {
            BaseUrl = baseUrl;
            _httpClient = httpClient;
        }

        public Client(HttpClient httpClient)
            : this(null, httpClient)
        {
        }

        /// <summary>
        /// The camera's address, e.g. http://camera:5000/.
        /// </summary>
        public string BaseUrl { get; set; }

        /// <summary>
        /// The camera's network address (host or host:port); setting it points BaseUrl at it.
        /// </summary>
        public string IpAddress
        {
            get { return BaseUrl == null ? null : new System.Uri(BaseUrl).Authority; }
            set { BaseUrl = "http://" + value + "/"; }
        }

        /// <summary>
        /// The camera's newest images, newest first; count limits how many (all when null).
        /// </summary>
        public async Task<ICollection<ImageInfo>> GetLastImagesAsync(int? count)
        {
            string url = BaseUrl.TrimEnd('/') + "/images/last" + (count.HasValue ? "?count=" + count.Value : "");
            using (HttpResponseMessage response = await _httpClient.GetAsync(url).ConfigureAwait(false))
            {
                string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
                    throw new ApiException("The camera did not list its images.", (int)response.StatusCode, body, headers, null);
                }
                return JsonSerializer.Deserialize<List<ImageInfo>>(body);
            }
        }

        /// <summary>
        /// The scanner camera's type, as the camera registry knows it ("mv1" unless set).
        /// </summary>
        public string CameraType { get; set; } = "mv1";

        /// <summary>
        /// The camera's address (BaseUrl).
        /// </summary>
        public string Url => BaseUrl;

        /// <summary>
        /// Reaches the camera's service; throws an ApiException when it does not answer.
        /// </summary>
        public async Task ConnectAndRun()
        {
            using (HttpResponseMessage response = await _httpClient.GetAsync(BaseUrl).ConfigureAwait(false))
                await EnsureSuccessAsync(response, "The camera did not answer.").ConfigureAwait(false);
        }

        /// <summary>
        /// Sends a command, with its data when there is some, and returns the camera's answer.
        /// </summary>
        public async Task<string> SendAndListenCommandsAsync(string command, string data)
        {
            string url = BaseUrl.TrimEnd('/') + "/commands/" + System.Uri.EscapeDataString(command);
            using (var content = new StringContent(data ?? string.Empty))
            using (HttpResponseMessage response = await _httpClient.PostAsync(url, content).ConfigureAwait(false))
            {
                await EnsureSuccessAsync(response, "The camera refused the command.").ConfigureAwait(false);
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Copies a file the camera holds into the destination stream.
        /// </summary>
        public async Task SendFileAsync(string path, System.IO.Stream destination)
        {
            string url = BaseUrl.TrimEnd('/') + "/files?path=" + System.Uri.EscapeDataString(path);
            using (HttpResponseMessage response = await _httpClient.GetAsync(url).ConfigureAwait(false))
            {
                await EnsureSuccessAsync(response, "The camera did not send the file.").ConfigureAwait(false);
                await response.Content.CopyToAsync(destination).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The camera's current state.
        /// </summary>
        public async Task<CameraStates> GetCameraStatesAsync()
        {
            using (HttpResponseMessage response = await _httpClient.GetAsync(BaseUrl.TrimEnd('/') + "/state").ConfigureAwait(false))
            {
                await EnsureSuccessAsync(response, "The camera did not give its state.").ConfigureAwait(false);
                string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return (CameraStates)System.Enum.Parse(typeof(CameraStates), body.Trim().Trim('"'), true);
            }
        }

        /// <summary>
        /// Records a page in the given state (e.g. zoom gray or zoom color); returns the camera's answer.
        /// </summary>
        public Task<string> RecordPageAsync(CameraStates state)
        {
            return SendAndListenCommandsAsync("record", state.ToString());
        }

        /// <summary>
        /// Downloads the file the camera recorded under the given name; dispose the response once its stream is read.
        /// </summary>
        public async Task<FileResponse> DownloadFileAsync(CameraStates state, string fileName)
        {
            string url = BaseUrl.TrimEnd('/') + "/files?path=" + System.Uri.EscapeDataString(fileName) + "&state=" + state;
            HttpResponseMessage response = await _httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
            try
            {
                await EnsureSuccessAsync(response, "The camera did not send the file.").ConfigureAwait(false);
            }
            catch
            {
                response.Dispose();
                throw;
            }
            var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
            return new FileResponse((int)response.StatusCode, headers, await response.Content.ReadAsStreamAsync().ConfigureAwait(false), null, response);
        }

        private static async Task EnsureSuccessAsync(HttpResponseMessage response, string message)
        {
            if (response.IsSuccessStatusCode)
                return;
            string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
            throw new ApiException(message, (int)response.StatusCode, body, headers, null);
        }
    }

    /// <summary>
    /// One image the camera holds, as the service lists it.
    /// </summary>
    public partial class ImageInfo
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("timestamp")]
        public System.DateTimeOffset Timestamp { get; set; }
    }
}
