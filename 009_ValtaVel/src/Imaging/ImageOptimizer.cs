using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Imaging
{
	public partial class ImageOptimizer
	{
		/// <summary>
		/// The setting that the user controls and that the other follows.
		/// </summary>
		public enum Dependency { MaxDiskSize, Quality }

		/// <summary>
		/// MaxDiskSize when the optimizer was made with a disk size limit, else Quality.
		/// </summary>
		public Dependency InitDependency { get; private set; } = Dependency.Quality;

		/// <summary>
		/// The setting that decides the pixel dimensions of the result.
		/// </summary>
		public Dependency ResolutionDependency { get; set; } = Dependency.Quality;

		/// <summary>
		/// An optimizer for the source at the given JPEG quality; a limit below int.MaxValue
		/// bytes makes the disk size the leading setting.
		/// </summary>
		public static ImageOptimizer FromBitmap(EditableBitmap source, int quality, long limit)
		{
			var result = new ImageOptimizer(source)
			{
				quality = quality,
				maxDiskSize = limit,
				InitDependency = limit < int.MaxValue ? Dependency.MaxDiskSize : Dependency.Quality
			};
			result.UpdateEncodedResult(false);
			return result;
		}

		public void SetImage(EditableBitmap image)
		{
			Source = image;
		}

		/// <summary>
		/// Encodes Source (as JPEG unless ImageFormat names another format) into Optimized and
		/// DiskSize; with JPGSizeLimited, scaled down to MaxEncodedDiskSize pixels and fitting
		/// MaxDiskSize when one is set. With fitDiskSize and a MaxDiskSize set, the JPEG quality
		/// is first lowered to the highest that fits MaxDiskSize. With notify, PropertyChanged is
		/// raised for the changed results.
		/// </summary>
		void UpdateEncodedResult(bool fitDiskSize = true, bool notify = true)
		{
			ResetEncodedResult();
			resizedSource?.Dispose();
			resizedSource = null;
			// limited in size, the JPEG's longer side is at most MaxEncodedDiskSize pixels
			if (source != null && jpgSizeLimited && maxEncodedDiskSize > 0 && IsJpeg)
			{
				SetupEncodedResult(new CalvoTia.IteratedRange(1, (uint)maxEncodedDiskSize), new System.Threading.CancellationTokenSource());
				if (notify)
					RaisePropertyChanged(nameof(Quality));
			}
			else if (source != null)
			{
				byte[] encoded = Encode(quality < 0 || quality > 100 ? 100 : quality);
				if (fitDiskSize && maxDiskSize > 0 && encoded.Length > maxDiskSize && IsJpeg)
				{
					StuffQualityToDiskSize(maxDiskSize);
					encoded = Encode(quality);
					if (notify)
						RaisePropertyChanged(nameof(Quality));
				}
				encodedResult = new EditableBitmap(encoded);
				diskSize = encoded.Length;
			}
			if (notify)
				ApplyEncodedResult();
		}

		bool IsJpeg => imageFormat == null || imageFormat.Guid == ImageFormat.Jpeg.Guid;

		byte[] Encode(int jpegQuality, EditableBitmap image = null)
		{
			using (var stream = new MemoryStream())
			using (var copy = (image ?? resizedSource ?? source).ToBitmap())
			{
				if (IsJpeg)
				{
					var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
					using (var parameters = new EncoderParameters(1))
					{
						parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)jpegQuality);
						copy.Save(stream, codec, parameters);
					}
				}
				else
					copy.Save(stream, imageFormat);
				return stream.ToArray();
			}
		}
	}
}
