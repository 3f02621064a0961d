/*
 * Packages and sends a sign-off. SignOffZipBuilder collects named byte arrays, checks a model's
 * selected layouts for required entries, and writes everything into an uncompressed in-memory zip.
 * Pictures get a one-character prefix when added, and Build strips it again. SignOffClient posts
 * that zip, with the company id and password, as multipart form data to the server's signoff
 * endpoint and reads the JSON answer into a SignOffResponse.
 */
using Microsoft.Win32;
using TelbeRo;
using ProtoBuf;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Numerics;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using ClasslibCPP;

namespace ObtaNor.TelneVex2
{
    public class SignOffClient
    {
        private readonly HttpClient _httpClient;
        private readonly string _baseUrl;
        private readonly string _companyCode;
        private readonly string _password;

        public SignOffClient(string baseUrl, string companyCode, string password)
        {
            // Trimming lets a base ending in '/' still give exactly one slash before signoff. A
            // null base throws here.
            _baseUrl = baseUrl.TrimEnd('/');
            _companyCode = companyCode;
            _password = password;
            _httpClient = new HttpClient();
            // Every request from this client asks for JSON, which UploadSignOffAsync expects to
            // deserialize.
            _httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
        }

        public async Task<SignOffResponse> UploadSignOffAsync(byte[] zipFileContent)
        {
            var content = new MultipartFormDataContent();
            content.Add(new StringContent(_companyCode), "companyId");
            content.Add(new StringContent(_password), "password");
            // The server receives three form parts: companyId, password, and the archive as
            // szfile, named signoff.zip.
            content.Add(new ByteArrayContent(zipFileContent), "szfile", "signoff.zip");

            var response = await _httpClient.PostAsync($"{_baseUrl}/signoff", content);
            // Any non-success status throws HttpRequestException before the body is read.
            response.EnsureSuccessStatusCode();

            var responseJson = await response.Content.ReadAsStringAsync();

            var deserializedObject = JsonSerializer.Deserialize<SignOffResponse>(responseJson);

            return deserializedObject;
        }

        /// <summary>
        /// Builds the archive from whatever the builder holds at call time, then sends it like the
        /// byte overload.
        /// </summary>
        public Task<SignOffResponse> UploadSignOffAsync(SignOffZipBuilder builder)
        {
            var zipBytes = builder.Build();
            return UploadSignOffAsync(zipBytes);
        }
    }

    public class SignOffZipBuilder
    {
        private readonly DigitalSignoffModel _data;
        private readonly Dictionary<string, byte[]> _files;

        public SignOffZipBuilder(DigitalSignoffModel data)
        {
            _data = data;
            _files = new Dictionary<string, byte[]>();
        }

        public void AddGlbFile(string filename, byte[] content)
        {
            // Same name replaces the earlier content, so each archive entry name appears once.
            _files[filename] = content;
        }

        public void AddPicture2D(string filename, byte[] content)
        {
            // For example, "slab1" becomes key "2slab12d.png", and Build writes it as entry
            // "slab12d.png". "a2d.png" keeps its name and becomes key "2a2d.png".
            var pictureName = !filename.EndsWith("2d.png") ? filename + "2d.png" : filename;
            _files['2' +  pictureName] = content;
        }

        public void AddPicture3D(string filename, byte[] content)
        {
            var pictureName = !filename.EndsWith("3d.png") ? filename + "3d.png" : filename;
            _files['3' + pictureName] = content;
        }

        private void AddFileToZip(string path, byte[] content)
        {
            _files[path] = content;
        }

        public List<string> Validate()
        {
            var errors = new List<string>();

            // With no layouts at all, only that one error is returned. Otherwise, each selected
            // layout adds one error per missing entry, and an empty list means all required
            // entries are present.
            if (_data.layouts == null || _data.layouts.Count == 0)
            {
                errors.Add("No layouts provided");
                return errors;
            }

            foreach (var layout in _data.layouts)
            {
                if (!layout.Selected)
                    continue;

                var layoutId = layout.layoutId;

                // Check required files exist in zip
                if (!_files.ContainsKey($"output2d_{layoutId}.png"))
                    errors.Add($"Missing 2D PNG picture for layout {layoutId}");

                // For layout 7 without its table, this adds "Missing slab data CSV for layout 7".
                if (!_files.ContainsKey($"slabData{layoutId}.csv"))
                    errors.Add($"Missing slab data CSV for layout {layoutId}");

                if (!_files.ContainsKey($"layout_{layoutId}.glb"))
                    errors.Add($"Missing GLB model for layout {layoutId}");
            }

            return errors;
        }

        public byte[] Build()
        {
            using (var memoryStream = new MemoryStream())
            {
                // leaveOpen is true so the memory stream outlives the archive. Disposing the
                // archive at the end of this block writes the zip's closing records into the
                // stream.
                using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true, Encoding.UTF8))
                {
                    foreach (var file in _files)
                    {
                        // Strips the '2' or '3' prefix set by AddPicture2D and AddPicture3D.
                        var fileNameWithoutExt = EliminatePictureTypeIndicator(file.Key);

                        // Create a new entry
                        var entry = archive.CreateEntry(fileNameWithoutExt, CompressionLevel.NoCompression);

                        // Write bytes into the entry
                        using (var entryStream = entry.Open())
                        {
                            entryStream.Write(file.Value, 0, file.Value.Length);
                        }
                    }
                }

                // Read only after the archive block has closed, so the bytes form a complete zip.
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Removes a leading '2' or '3' from any name longer than one character. A single-character
        /// name is returned unchanged.
        /// </summary>
        private string EliminatePictureTypeIndicator(string fileName)
        {
            if (fileName.Length > 1 && fileName[0] == '2')
            {
                return fileName.Substring(1);
            }

            if (fileName.Length > 1 && fileName[0] == '3')
            {
                return fileName.Substring(1);
            }

            return fileName;
        }
    }
}
