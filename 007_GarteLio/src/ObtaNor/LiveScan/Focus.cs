/*
 * Live-scan focus: data collection, the scan outcome categories, configuration, the general
 * export, and several named export formats.
 */
#pragma warning disable 1591

namespace ObtaNor.LiveScan
{
    public enum Focus
    {
        DataCollection,
        LocationChanged,
        NotScanned,
        NotExpected,
        Unknown,
        Configure,
        Export,
        ExportTalvalorCSV,
        ExportIntelliCADCSV,
        ExportIntelliCADMacroCSV,
        ExportEagleXML,
        ExportEagleCSV,
        ExportGMA
    }
}
