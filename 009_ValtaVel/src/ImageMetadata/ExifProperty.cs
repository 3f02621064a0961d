/*
 * Wraps one System.Drawing PropertyItem, a single EXIF/TIFF tag entry of an image, so it can be
 * read, edited and printed by tag name. ToString looks up the entry's numeric Id in a static table
 * of tag names and falls back to hex when the Id is not listed. It then appends the value decoded
 * by its GDI+ type code: ASCII text is decoded, the numeric types show their first value, and any
 * other type shows its raw bytes as hex. Every property reads and writes the wrapped PropertyItem
 * directly, and the implicit conversion returns that same object. Edits made through the wrapper
 * therefore land in the PropertyItem passed to the constructor.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;

namespace ImageMetadata
{
    internal class ExifProperty
    {
        /// <summary>
        /// This is the only instance state. It is set once in the constructor and never replaced,
        /// and every property reads or writes it directly. It must not be null: any member access
        /// on a wrapper built from null throws NullReferenceException.
        /// </summary>
        private PropertyItem propertyItem;

        /// <summary>
        /// Maps a tag Id to a display name. It is shared by all instances and filled once by the
        /// static constructor. It is only used to label ToString output. A few names appear under
        /// two Ids, for example JPEGTables under 347 and 437 and FlashEnergy under 37387 and 41483,
        /// so a name cannot be mapped back to a single Id.
        /// </summary>
        private static Dictionary<int, string> tagNames;

        /// <summary>
        /// Stores the reference it is given, not a copy, so later changes through this wrapper's
        /// setters change the caller's PropertyItem as well.
        /// </summary>
        public ExifProperty(PropertyItem a)
        {
            propertyItem = a;
        }

        /// <summary>
        /// Produces "name: value". For example, Id 271 gives "Make: " followed by the value text.
        /// An Id missing from the table, such as 4660, gives "0x1234: …", and "X4" pads short Ids
        /// to four hex digits, so Id 5 gives "0x0005".
        /// </summary>
        public override string ToString()
        {
            string name;
            if (!tagNames.TryGetValue(Id, out name))
                name = "0x" + Id.ToString("X4");
            return name + ": " + ValueToString();
        }

        /// <summary>
        /// The setter replaces only the byte array and leaves Len and Type untouched. A caller who
        /// changes the array's size must also set Len to keep the entry consistent.
        /// </summary>
        public byte[] Value
        {
            get
            {
                return propertyItem.Value;
            }
            set
            {
                propertyItem.Value = value;
            }
        }

        /// <summary>
        /// This is the byte length as stored in the PropertyItem. It is not computed from Value
        /// here, so the two can disagree if only one of them is set.
        /// </summary>
        public int Len
        {
            get
            {
                return propertyItem.Len;
            }
            set
            {
                propertyItem.Len = value;
            }
        }

        /// <summary>
        /// The tag number. ToString uses it as the key into tagNames. Changing it re-labels the
        /// entry without changing its bytes.
        /// </summary>
        public int Id
        {
            get
            {
                return propertyItem.Id;
            }
            set
            {
                propertyItem.Id = value;
            }
        }

        /// <summary>
        /// The GDI+ type code. It selects how ValueToString and ValueAsDouble decode Value, so it
        /// must match the layout of the bytes.
        /// </summary>
        public short Type
        {
            get
            {
                return propertyItem.Type;
            }
            set
            {
                propertyItem.Type = value;
            }
        }

        /// <summary>
        /// Lets an ExifProperty be used wherever a PropertyItem is expected. It returns the wrapped
        /// object itself, so the caller receives the entry carrying every edit made through this
        /// wrapper. Converting a null ExifProperty throws NullReferenceException.
        /// </summary>
        public static implicit operator PropertyItem(ExifProperty a)
        {
            return a.propertyItem;
        }

        /// <summary>
        /// Produces the text after the colon in ToString. Non-text types go through DescribeValue,
        /// which uses NumericText for the numeric types.
        /// </summary>
        public string ValueToString()
        {
            // Type 2 is ASCII text; the others are numbers or raw bytes.
            return Type == 2 ? AsciiValue() : DescribeValue();
        }

        /// <summary>
        /// Reads only the first value, even when the entry holds several. BitConverter reads in the
        /// host's byte order. Value must be long enough for the type: 2 bytes for type 3, 4 bytes
        /// for types 4 and 9, and 8 bytes for rationals. Shorter or null arrays throw instead of
        /// returning 0.
        /// </summary>
        public double ValueAsDouble()
        {
            // The first value of the entry, by its GDI+ type: 1 byte, 3 short, 4 long, 5 rational,
            // 9 signed long, 10 signed rational; any other type reads as 0.
            byte[] v = Value;
            switch (Type)
            {
                case 1: return v[0];
                case 3: return System.BitConverter.ToUInt16(v, 0);
                case 4: return System.BitConverter.ToUInt32(v, 0);
                // The numerator is in bytes 0–3 and the denominator in bytes 4–7. The denominator
                // is cast to double so the division is not integer division: 1 over 250 gives
                // 0.004, not 0. A zero denominator gives Infinity, or NaN when the numerator is
                // also 0, rather than throwing.
                case 5: return System.BitConverter.ToUInt32(v, 0) / (double)System.BitConverter.ToUInt32(v, 4);
                case 9: return System.BitConverter.ToInt32(v, 0);
                // This is the same layout with signed halves, so a numerator of -1 over 3 gives
                // about -0.333.
                case 10: return System.BitConverter.ToInt32(v, 0) / (double)System.BitConverter.ToInt32(v, 4);
                // Text entries and every unlisted type end up here. A result of 0 therefore cannot
                // tell a real zero from an entry this method does not decode.
                default: return 0;
            }
        }

        /// <summary>
        /// The cast truncates the double toward zero. A rational of 1/250 (0.004) becomes 0, and
        /// 28/10 (2.8) becomes 2, so use ValueAsDouble when the fraction matters.
        /// </summary>
        public uint ValueAsUInt32()
        {
            return (uint)ValueAsDouble();
        }

        /// <summary>
        /// For the numeric types, this shows the first value as text. Any other type falls through
        /// to the hex of all bytes, so bytes {1, 2, 255} give "01-02-FF". A null Value becomes an
        /// empty string on that fallback path only: numeric types with a null Value still throw
        /// inside ValueAsDouble.
        /// </summary>
        private string DescribeValue()
        {
            return NumericText ?? System.BitConverter.ToString(Value ?? new byte[0]);
        }

        /// <summary>
        /// Decodes the bytes as ASCII and strips the trailing NUL terminators, so "abc\0" gives
        /// "abc". ASCII decoding turns bytes above 127 into '?'. A null Value gives an empty
        /// string.
        /// </summary>
        private string AsciiValue()
        {
            return System.Text.Encoding.ASCII.GetString(Value ?? new byte[0]).TrimEnd('\0');
        }

        /// <summary>
        /// Returns null to mark a type as not numeric, which sends DescribeValue to its hex
        /// fallback. Its case list must match the decoded cases of ValueAsDouble. A type listed
        /// here but not decoded there would print "0" instead of its bytes.
        /// </summary>
        private string NumericText
        {
            get
            {
                switch (Type)
                {
                    case 1:
                    case 3:
                    case 4:
                    case 5:
                    case 9:
                    case 10:
                        // The invariant culture keeps '.' as the decimal separator whatever the
                        // machine's locale, so 0.004 never prints as "0,004".
                        return ValueAsDouble().ToString(System.Globalization.CultureInfo.InvariantCulture);
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Runs once, before the first instance is created or ToString is called, so the table is
        /// always filled before any lookup. Each initializer entry is a Dictionary.Add. Adding an
        /// Id that is already present throws at type initialization, which leaves the whole class
        /// unusable, so new entries need unique keys.
        /// </summary>
        static ExifProperty()
        {
            tagNames = new Dictionary<int, string>
            {
                { 1, "InteropIndex" }, { 2, "InteropVersion" }, { 11, "ProcessingSoftware" }, { 254, "SubfileType" },
                { 255, "OldSubfileType" }, { 256, "ImageWidth" }, { 257, "ImageHeight" }, { 258, "BitsPerSample" },
                { 259, "Compression" }, { 262, "PhotometricInterpretation" }, { 263, "Thresholding" }, { 264, "CellWidth" },
                { 265, "CellLength" }, { 266, "FillOrder" }, { 269, "DocumentName" }, { 270, "ImageDescription" },
                { 271, "Make" }, { 272, "Model" }, { 273, "PreviewImageStart" }, { 274, "Orientation" },
                { 277, "SamplesPerPixel" }, { 278, "RowsPerStrip" }, { 279, "PreviewImageLength" }, { 280, "MinSampleValue" },
                { 281, "MaxSampleValue" }, { 282, "XResolution" }, { 283, "YResolution" }, { 284, "PlanarConfiguration" },
                { 285, "PageName" }, { 286, "XPosition" }, { 287, "YPosition" }, { 288, "FreeOffsets" },
                { 289, "FreeByteCounts" }, { 290, "GrayResponseUnit" }, { 291, "GrayResponseCurve" }, { 292, "T4Options" },
                { 293, "T6Options" }, { 296, "ResolutionUnit" }, { 297, "PageNumber" }, { 300, "ColorResponseUnit" },
                { 301, "TransferFunction" }, { 305, "Software" }, { 306, "ModifyDate" }, { 315, "Artist" },
                { 316, "HostComputer" }, { 317, "Predictor" }, { 318, "WhitePoint" }, { 319, "PrimaryChromaticities" },
                { 320, "ColorMap" }, { 321, "HalftoneHints" }, { 322, "TileWidth" }, { 323, "TileLength" },
                { 324, "TileOffsets" }, { 325, "TileByteCounts" }, { 326, "BadFaxLines" }, { 327, "CleanFaxData" },
                { 328, "ConsecutiveBadFaxLines" }, { 330, "SubIFD" }, { 332, "InkSet" }, { 333, "InkNames" },
                { 334, "NumberofInks" }, { 336, "DotRange" }, { 337, "TargetPrinter" }, { 338, "ExtraSamples" },
                { 339, "SampleFormat" }, { 340, "SMinSampleValue" }, { 341, "SMaxSampleValue" }, { 342, "TransferRange" },
                { 343, "ClipPath" }, { 344, "XClipPathUnits" }, { 345, "YClipPathUnits" }, { 346, "Indexed" },
                { 347, "JPEGTables" }, { 351, "OPIProxy" }, { 400, "GlobalParametersIFD" }, { 401, "ProfileType" },
                { 402, "FaxProfile" }, { 403, "CodingMethods" }, { 404, "VersionYear" }, { 405, "ModeNumber" },
                { 433, "Decode" }, { 434, "DefaultImageColor" }, { 435, "T82Options" }, { 437, "JPEGTables" },
                { 512, "JPEGProc" }, { 513, "ThumbnailOffset" }, { 514, "ThumbnailLength" }, { 515, "JPEGRestartInterval" },
                { 517, "JPEGLosslessPredictors" }, { 518, "JPEGPointTransforms" }, { 519, "JPEGQTables" }, { 520, "JPEGDCTables" },
                { 521, "JPEGACTables" }, { 529, "YCbCrCoefficients" }, { 530, "YCbCrSubSampling" }, { 531, "YCbCrPositioning" },
                { 532, "ReferenceBlackWhite" }, { 559, "StripRowCounts" }, { 700, "ApplicationNotes" }, { 999, "USPTOMiscellaneous" },
                { 4096, "RelatedImageFileFormat" }, { 4097, "RelatedImageWidth" }, { 4098, "RelatedImageHeight" }, { 18246, "Rating" },
                { 18247, "XP_DIP_XML" }, { 18248, "StitchInfo" }, { 18249, "RatingPercent" }, { 32781, "ImageID" },
                { 32931, "WangTag1" }, { 32932, "WangAnnotation" }, { 32933, "WangTag3" }, { 32934, "WangTag4" },
                { 32995, "Matteing" }, { 32996, "DataType" }, { 32997, "ImageDepth" }, { 32998, "TileDepth" },
                { 33405, "Model2" }, { 33421, "CFARepeatPatternDim" }, { 33422, "CFAPattern2" }, { 33423, "BatteryLevel" },
                { 33424, "KodakIFD" }, { 33432, "Copyright" }, { 33434, "ExposureTime" }, { 33437, "FNumber" },
                { 33445, "MDFileTag" }, { 33446, "MDScalePixel" }, { 33447, "MDColorTable" }, { 33448, "MDLabName" },
                { 33449, "MDSampleInfo" }, { 33450, "MDPrepDate" }, { 33451, "MDPrepTime" }, { 33452, "MDFileUnits" },
                { 33550, "PixelScale" }, { 33589, "AdventScale" }, { 33590, "AdventRevision" }, { 33628, "UIC1Tag" },
                { 33629, "UIC2Tag" }, { 33630, "UIC3Tag" }, { 33631, "UIC4Tag" }, { 33723, "IPTC-NAA" },
                { 33918, "IntergraphPacketData" }, { 33919, "IntergraphFlagRegisters" }, { 33920, "IntergraphMatrix" }, { 33921, "INGRReserved" },
                { 33922, "ModelTiePoint" }, { 34016, "Site" }, { 34017, "ColorSequence" }, { 34018, "IT8Header" },
                { 34019, "RasterPadding" }, { 34020, "BitsPerRunLength" }, { 34021, "BitsPerExtendedRunLength" }, { 34022, "ColorTable" },
                { 34023, "ImageColorIndicator" }, { 34024, "BackgroundColorIndicator" }, { 34025, "ImageColorValue" }, { 34026, "BackgroundColorValue" },
                { 34027, "PixelIntensityRange" }, { 34028, "TransparencyIndicator" }, { 34029, "ColorCharacterization" }, { 34030, "HCUsage" },
                { 34031, "TrapIndicator" }, { 34032, "CMYKEquivalent" }, { 34118, "SEMInfo" }, { 34152, "AFCP_IPTC" },
                { 34232, "PixelMagicJBIGOptions" }, { 34264, "ModelTransform" }, { 34306, "WB_GRGBLevels" }, { 34310, "LeafData" },
                { 34377, "PhotoshopSettings" }, { 34665, "ExifOffset" }, { 34675, "ICC_Profile" }, { 34687, "TIFF_FXExtensions" },
                { 34688, "MultiProfiles" }, { 34689, "SharedData" }, { 34690, "T88Options" }, { 34732, "ImageLayer" },
                { 34735, "GeoTiffDirectory" }, { 34736, "GeoTiffDoubleParams" }, { 34737, "GeoTiffAsciiParams" }, { 34850, "ExposureProgram" },
                { 34852, "SpectralSensitivity" }, { 34853, "GPSInfo" }, { 34855, "ISO" }, { 34856, "Opto-ElectricConvFactor" },
                { 34857, "Interlace" }, { 34858, "TimeZoneOffset" }, { 34859, "SelfTimerMode" }, { 34864, "SensitivityType" },
                { 34865, "StandardOutputSensitivity" }, { 34866, "RecommendedExposureIndex" }, { 34867, "ISOSpeed" }, { 34868, "ISOSpeedLatitudeyyy" },
                { 34869, "ISOSpeedLatitudezzz" }, { 34908, "FaxRecvParams" }, { 34909, "FaxSubAddress" }, { 34910, "FaxRecvTime" },
                { 34954, "LeafSubIFD" }, { 36864, "ExifVersion" }, { 36867, "DateTimeOriginal" }, { 36868, "CreateDate" },
                { 37121, "ComponentsConfiguration" }, { 37122, "CompressedBitsPerPixel" }, { 37377, "ShutterSpeedValue" }, { 37378, "ApertureValue" },
                { 37379, "BrightnessValue" }, { 37380, "ExposureCompensation" }, { 37381, "MaxApertureValue" }, { 37382, "SubjectDistance" },
                { 37383, "MeteringMode" }, { 37384, "LightSource" }, { 37385, "Flash" }, { 37386, "FocalLength" },
                { 37387, "FlashEnergy" }, { 37388, "SpatialFrequencyResponse" }, { 37389, "Noise" }, { 37390, "FocalPlaneXResolution" },
                { 37391, "FocalPlaneYResolution" }, { 37392, "FocalPlaneResolutionUnit" }, { 37393, "ImageNumber" }, { 37394, "SecurityClassification" },
                { 37395, "ImageHistory" }, { 37396, "SubjectArea" }, { 37397, "ExposureIndex" }, { 37398, "TIFF-EPStandardID" },
                { 37399, "SensingMethod" }, { 37434, "CIP3DataFile" }, { 37435, "CIP3Sheet" }, { 37436, "CIP3Side" },
                { 37439, "StoNits" }, { 37500, "MakerNote" }, { 37510, "UserComment" }, { 37520, "SubSecTime" },
                { 37521, "SubSecTimeOriginal" }, { 37522, "SubSecTimeDigitized" }, { 37679, "MSDocumentText" }, { 37680, "MSPropertySetStorage" },
                { 37681, "MSDocumentTextPosition" }, { 37724, "ImageSourceData" }, { 40091, "XPTitle" }, { 40092, "XPComment" },
                { 40093, "XPAuthor" }, { 40094, "XPKeywords" }, { 40095, "XPSubject" }, { 40960, "FlashpixVersion" },
                { 40961, "ColorSpace" }, { 40962, "ExifImageWidth" }, { 40963, "ExifImageHeight" }, { 40964, "RelatedSoundFile" },
                { 40965, "InteropOffset" }, { 41483, "FlashEnergy" }, { 41484, "SpatialFrequencyResponse" }, { 41485, "Noise" },
                { 41486, "FocalPlaneXResolution" }, { 41487, "FocalPlaneYResolution" }, { 41488, "FocalPlaneResolutionUnit" }, { 41489, "ImageNumber" },
                { 41490, "SecurityClassification" }, { 41491, "ImageHistory" }, { 41492, "SubjectLocation" }, { 41493, "ExposureIndex" },
                { 41494, "TIFF-EPStandardID" }, { 41495, "SensingMethod" }, { 41728, "FileSource" }, { 41729, "SceneType" },
                { 41730, "CFAPattern" }, { 41985, "CustomRendered" }, { 41986, "ExposureMode" }, { 41987, "WhiteBalance" },
                { 41988, "DigitalZoomRatio" }, { 41989, "FocalLengthIn35mmFormat" }, { 41990, "SceneCaptureType" }, { 41991, "GainControl" },
                { 41992, "Contrast" }, { 41993, "Saturation" }, { 41994, "Sharpness" }, { 41995, "DeviceSettingDescription" },
                { 41996, "SubjectDistanceRange" }, { 42016, "ImageUniqueID" }, { 42032, "OwnerName" }, { 42033, "SerialNumber" },
                { 42034, "LensInfo" }, { 42035, "LensMake" }, { 42036, "LensModel" }, { 42037, "LensSerialNumber" },
                { 42112, "GDALMetadata" }, { 42113, "GDALNoData" }, { 42240, "Gamma" }, { 44992, "ExpandSoftware" },
                { 44993, "ExpandLens" }, { 44994, "ExpandFilm" }, { 44995, "ExpandFilterLens" }, { 44996, "ExpandScanner" },
                { 44997, "ExpandFlashLamp" }, { 48129, "PixelFormat" }, { 48130, "Transformation" }, { 48131, "Uncompressed" },
                { 48132, "ImageType" }, { 48256, "ImageWidth" }, { 48257, "ImageHeight" }, { 48258, "WidthResolution" },
                { 48259, "HeightResolution" }, { 48320, "ImageOffset" }, { 48321, "ImageByteCount" }, { 48322, "AlphaOffset" },
                { 48323, "AlphaByteCount" }, { 48324, "ImageDataDiscard" }, { 48325, "AlphaDataDiscard" }, { 50215, "OceScanjobDesc" },
                { 50216, "OceApplicationSelector" }, { 50217, "OceIDNumber" }, { 50218, "OceImageLogic" }, { 50255, "Annotations" },
                { 50341, "PrintIM" }, { 50560, "USPTOOriginalContentType" }, { 50706, "DNGVersion" }, { 50707, "DNGBackwardVersion" },
                { 50708, "UniqueCameraModel" }, { 50709, "LocalizedCameraModel" }, { 50710, "CFAPlaneColor" }, { 50711, "CFALayout" },
                { 50712, "LinearizationTable" }, { 50713, "BlackLevelRepeatDim" }, { 50714, "BlackLevel" }, { 50715, "BlackLevelDeltaH" },
                { 50716, "BlackLevelDeltaV" }, { 50717, "WhiteLevel" }, { 50718, "DefaultScale" }, { 50719, "DefaultCropOrigin" },
                { 50720, "DefaultCropSize" }, { 50721, "ColorMatrix1" }, { 50722, "ColorMatrix2" }, { 50723, "CameraCalibration1" },
                { 50724, "CameraCalibration2" }, { 50725, "ReductionMatrix1" }, { 50726, "ReductionMatrix2" }, { 50727, "AnalogBalance" },
                { 50728, "AsShotNeutral" }, { 50729, "AsShotWhiteXY" }, { 50730, "BaselineExposure" }, { 50731, "BaselineNoise" },
                { 50732, "BaselineSharpness" }, { 50733, "BayerGreenSplit" }, { 50734, "LinearResponseLimit" }, { 50735, "CameraSerialNumber" },
                { 50736, "DNGLensInfo" }, { 50737, "ChromaBlurRadius" }, { 50738, "AntiAliasStrength" }, { 50739, "ShadowScale" },
                { 50740, "SR2Private" }, { 50741, "MakerNoteSafety" }, { 50752, "RawImageSegmentation" }, { 50778, "CalibrationIlluminant1" },
                { 50779, "CalibrationIlluminant2" }, { 50780, "BestQualityScale" }, { 50781, "RawDataUniqueID" }, { 50784, "AliasLayerMetadata" },
                { 50827, "OriginalRawFileName" }, { 50828, "OriginalRawFileData" }, { 50829, "ActiveArea" }, { 50830, "MaskedAreas" },
                { 50831, "AsShotICCProfile" }, { 50832, "AsShotPreProfileMatrix" }, { 50833, "CurrentICCProfile" }, { 50834, "CurrentPreProfileMatrix" },
                { 50879, "ColorimetricReference" }, { 50898, "PanasonicTitle" }, { 50899, "PanasonicTitle2" }, { 50931, "CameraCalibrationSig" },
                { 50932, "ProfileCalibrationSig" }, { 50933, "ProfileIFD" }, { 50934, "AsShotProfileName" }, { 50935, "NoiseReductionApplied" },
                { 50936, "ProfileName" }, { 50937, "ProfileHueSatMapDims" }, { 50938, "ProfileHueSatMapData1" }, { 50939, "ProfileHueSatMapData2" },
                { 50940, "ProfileToneCurve" }, { 50941, "ProfileEmbedPolicy" }, { 50942, "ProfileCopyright" }, { 50964, "ForwardMatrix1" },
                { 50965, "ForwardMatrix2" }, { 50966, "PreviewApplicationName" }, { 50967, "PreviewApplicationVersion" }, { 50968, "PreviewSettingsName" },
                { 50969, "PreviewSettingsDigest" }, { 50970, "PreviewColorSpace" }, { 50971, "PreviewDateTime" }, { 50972, "RawImageDigest" },
                { 50973, "OriginalRawFileDigest" }, { 50974, "SubTileBlockSize" }, { 50975, "RowInterleaveFactor" }, { 50981, "ProfileLookTableDims" },
                { 50982, "ProfileLookTableData" }, { 51008, "OpcodeList1" }, { 51009, "OpcodeList2" }, { 51022, "OpcodeList3" },
                { 51041, "NoiseProfile" }, { 59932, "Padding" }, { 59933, "OffsetSchema" }, { 65000, "OwnerName" },
                { 65001, "SerialNumber" }, { 65002, "Lens" }, { 65024, "KDC_IFD" }, { 65100, "RawFile" },
                { 65101, "Converter" }, { 65102, "WhiteBalance" }, { 65105, "Exposure" }, { 65106, "Shadows" },
                { 65107, "Brightness" }, { 65108, "Contrast" }, { 65109, "Saturation" }, { 65110, "Sharpness" },
                { 65111, "Smoothness" }, { 65112, "MoireFilter" }
            };
        }
    }
}
