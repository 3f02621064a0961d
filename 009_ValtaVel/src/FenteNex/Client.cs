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

        /// <summary>
        /// The camera's address, e.g. http://camera:5000/.
        /// </summary>
        public string BaseUrl { get; set; }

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
