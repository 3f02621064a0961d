using System;
using System.Drawing;
using System.IO;
using Imaging;
using FenreLor;
using PelleVio;

namespace GarteLio {
    // Deprecated: see CalibrationData2.
    [Obsolete("Use CalibrationData2")]
    public class CalibrationData {
		// The image file name only, the directory is the same as the data file we load from:
		public string identifier { get; set; }
		public Grid correctionGrid { get; set; }
		public double DPI { get; set; }
		public int pixelsX { get; set; }
		public int pixelsY { get; set; }
		public double focalLength { get; set; }	// focal length is specified by user, as a estimate
		public string camera { get; set; } // e.g., "Canon G12"
	
		// This is the distance from the camera to the top surface of the slab for the images
		// we took of the calibration jig. 
		public double depth { get; set; }
	
		// Note: not generally the same as correctionGrid.origin:
		public PointF localOrigin { get; set; }
	
		private string AppendPath(string a) {
			// Only the file name part of identifier is kept, so any directory stored in it is
			// ignored and the image always resolves inside the given directory.
			string bName = Path.GetFileName(identifier);
			return Path.Combine(a, bName);
		}
	
		// You're going to want this image to determine how to transform from the calibration
		// data onto the actual photo that accompanies it. 
		public Bitmap GetCalibrationImage(FileHelper helper, string dataDirectory) {
			// Identifiers shorter than two characters are treated as having no image, so no file
			// access is attempted; a null identifier throws here instead.
			if (identifier.Length < 2) { // fairly generous lower bound on possible filenames
				return null;
			}
			string path = AppendPath(dataDirectory);
                       Bitmap result = null;
                       try {
                               // Any load failure is traced and null is returned, so callers must
                               // handle a missing image the same as an absent one.
                               result = new Bitmap(helper.CorrectPath(path));
                       }
                       catch (Exception e)
                       {
                               System.Diagnostics.Trace.WriteLine($"Exception on calibration data read {e.Message} for path {path}");
                       }
			return result;
		}
	
		public class Save {
			public Bitmap image;
			public string dataDirectory;
		}
	
		private void SaveImage(Save saveData, FileHelper helper, string name) {
		    string path = AppendPath(saveData.dataDirectory);
		    try {
			// When the name equals CameraPicker.none, nothing is written.
			if (!name.Equals(CameraPicker.none)) 
			    helper.SaveIfDifferent(saveData.image, path, 
					true, true);
		    } catch (Exception e) {
			// Save errors are traced and swallowed, so the caller is never told the image was not
			// written.
			System.Diagnostics.Trace.WriteLine("runtime exception attempting to save calibration file " + path + ", skipping it. Is the fendeto file corrupted? Exception was " + e.Message + ", call stack is " + e.StackTrace);
		    }
		}

		public void SetCalibrationImage(Bitmap image, FileHelper helper, string dataDirectory) {
			SaveImage(new Save() { image = image, dataDirectory = dataDirectory }, helper, identifier);
		}
		public void SetCalibrationImage(EditableBitmap image, FileHelper helper, string dataDirectory) {
			// Copies the editable bitmap into a new Bitmap before saving.
			SaveImage(new Save() { image = new Bitmap(image.AsImage())
					       , dataDirectory = dataDirectory }, helper, identifier);
			    
		}

		public override string ToString() {
			string startName = identifier;
			int extensionPosition = startName.IndexOf(".png");
			// Takes the text after the first 11 characters up to the first ".png", so the
			// identifier must be at least 11 characters and contain ".png" at or past index 11;
			// otherwise Substring throws.
			string result = "Correction image for " + startName.Substring(11, extensionPosition-11) + "\n";
			result += "DPI: " + DPI + "\n";
			result += "Pixels X: " + pixelsX + "\n";
			result += "Pixels Y: " + pixelsY + "\n";
			result += "Focal length: " + focalLength + "\n";
			result += "Camera: " + camera + "\n";
			result += "Grid: " + correctionGrid.ToString();
			return result;
		}
    }
}
