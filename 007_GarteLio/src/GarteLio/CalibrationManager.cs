using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GarteLio
{
    /// <summary>
    /// The calibrations kept in the calibration folder of the current connection.
    /// </summary>
    public class CalibrationManager
    {
        /// <summary>
        /// The names of the calibration files with the given part among the underscore-separated
        /// parts of their name (name_..._cameraType_..._depth).
        /// </summary>
        public List<string> GetCalibrationsForCameraType(string cameraType)
        {
            string folder = PublicSettings.CurrentConnection?.CreateFileHelper().GetCalibrationDir();
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return new List<string>();
            return Directory.GetFiles(folder).Select(Path.GetFileName).Where(name => name.Split('_').Contains(cameraType)).OrderBy(name => name, StringComparer.Ordinal).ToList();
        }
    }
}
