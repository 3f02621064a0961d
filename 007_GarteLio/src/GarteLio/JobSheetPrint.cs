/*
 * Builds a Telerik report source for one job item and sends it to printing. The constructor loads
 * the item by its WWRef. Print then calls BuildFile, which picks the template folder and creates a
 * UriReportSource pointing at the template file. BuildFile fills that source with named parameters
 * taken from the item, its cutback and flooring waste records, its job and client, and the
 * matching machine. Templates read these parameters by name, so a renamed parameter here no longer
 * reaches them.
 */
using System;
using System.Linq;
using GarteLio.GallevanDatabase;
using Telerik.Reporting;
using System.IO;
using System.Diagnostics;

namespace GarteLio
{
    /// <summary>
    /// Prints the job sheet for a layout
    /// </summary>
    public class JobSheetPrint
    {
        Guid m_wwRef;
        JobItem m_layout;

        /// <summary>
        /// Single throws InvalidOperationException when no job item, or more than one, has this
        /// WWRef, so construction fails before anything is printed.
        /// </summary>
        public JobSheetPrint(GallevanDBDataContext database, Guid layout)
        {
            m_wwRef = layout;

            // Get current layout
            m_layout = database.JobItems.Single(t => t.WWRef == layout);
        }

        /// <summary>
        /// Builds file and sends report details
        /// </summary>
        /// <returns></returns>
        private ReportSource BuildFile(string templateFileName, string forcedDataDirectory = null, string disclaimer = null, bool useIso = false)
        {
            string directory;
            // A non-empty forced directory overrides both defaults; otherwise the template comes
            // from Templates/Iso when useIso is set and Templates/Data when it is not, under the
            // application data folder.
            if (String.IsNullOrEmpty(forcedDataDirectory))
            {
                if (useIso)
                {
                    directory = Path.Combine(Utilities.AppDataFolderPath, "Templates", "Iso");
                }
                else
                {
                    directory = Path.Combine(Utilities.AppDataFolderPath, "Templates", "Data");
                }
            }
            else
            {
                directory = forcedDataDirectory;
            }
            ReportSource result;
            
            // Cutback and Flooring are first added as false so templates always receive both; each
            // is added again as true only when the related record has an ID, a loaded object and a
            // non-empty code.
            result = new UriReportSource() { Uri = Path.Combine(directory, templateFileName) };


            // Intialize parameters ofr condition purposes
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("Cutback", false));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("Flooring", false));

            // Set cutback details
            if (m_layout.CutbackID != null && m_layout.Cutback != null && !String.IsNullOrEmpty(m_layout.Cutback.Code))
            {
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("CutBackWidth", m_layout.Cutback.Width));
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("CutBackLength1", m_layout.Cutback.Length1));
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("CutBackLength2", m_layout.Cutback.Length2));
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("CutBackCode", m_layout.Cutback.Code));
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("Cutback", true));
            }

            // Set Flooring details
            if (m_layout.FlooringWasteID != null && m_layout.FlooringWaste != null && !String.IsNullOrEmpty(m_layout.FlooringWaste.Code))
            {
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("FlooringWidth", m_layout.FlooringWaste.Width));
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("FlooringLength1", m_layout.FlooringWaste.Length1));
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("FlooringLength2", m_layout.FlooringWaste.Length2));
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("FlooringCode", m_layout.FlooringWaste.Code));
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("Flooring", true));
            }
            // Assign the block name as the description if it existss
            string desc = m_layout.ItemNote + ":  " + (m_layout.BlockName == null ? m_layout.Description : m_layout.BlockName);
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("StreetRef", m_layout.Sref + "_" + m_layout.StreetSref));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("Parent", m_layout.ParentID));

            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("Description", desc));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("Street", m_layout.Street));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("SRef", m_layout.Sref));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("SlabLength", m_layout.Length));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("SlabWidth", m_layout.Width));

            // Set the job details
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("JobName", m_layout.JobDetails.JobName));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("CompanyRef", m_layout.JobDetails.Client.ClientCode));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("Date", DateTime.Now.ToString("hh:mm tt dd/MM/yyyy")));

            // Form material name and code: append material code index if ranges more than one nestnum
            string materialName = m_layout.Description;
            string materialCode = m_layout.Code;
            // Counts distinct descriptions across the whole job: items described "A", "A" and "B"
            // give two groups, so an item with Code "X", Description "A" and Nest 3 prints as
            // "X#3" and "A#3"; with one description both stay unchanged.
            int nestNumsCount = m_layout.JobDetails.JobItems.GroupBy(x => x.Description).Count();
            if (nestNumsCount > 1)
            {
                materialCode += "#" + m_layout.Nest;
                materialName += "#" + m_layout.Nest;
            }
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("MaterialName", materialName));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("MaterialCode", materialCode));

            // Machine + stacking info
            Machine machine = GallevanDBDataContext.Database.Machines.FirstOrDefault(x => x.MachineRef == m_layout.MachineRef);
            // Looked up through the static GallevanDBDataContext.Database rather than the
            // constructor's context; with no matching MachineRef both machine parameters are sent
            // as empty strings so the template still receives them.
            if (machine != null)
            {
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("MachineName", machine.Description));
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("WasteToPX", machine.WasteToPX));
            }
            else
            {
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("MachineName", string.Empty));
                (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("WasteToPX", string.Empty));
            }

            // Other details
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter() { Name = "Disclaimer", Value = disclaimer ?? string.Empty });
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("SlabQty", 1));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("TotalQty", 1));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("SlabArea", (double)m_layout.Length/1000 * (double)m_layout.Width/1000));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("Thickness", m_layout.Thickness));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("MatCode", m_layout.Code));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("Material", m_layout.Description));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("VatRate", 0));
            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("VatRate", 0));

            (result as Telerik.Reporting.UriReportSource).Parameters.Add(new Parameter("Archived", m_layout.Done));


            // SlabArea in the parameters above is Length / 1000 times Width / 1000, so 2000 by
            // 1500 gives 3.0.
            return result;
        }

        /// <summary>
        /// Generates a report then prints it.
        /// </summary>
        public void Print(string templateFileName, string forcedDataDirectory = null, string disclaimer = null, bool useIso=false)
        {
            var result = BuildFile(templateFileName, forcedDataDirectory, disclaimer, useIso);

            // Debug.WriteLine is conditional on DEBUG, so release builds log nothing here.
            Debug.WriteLine("Print: URL{0}", result);

            // BuildFile has finished before this call, so the source holds every parameter when it
            // is handed to Printing.Print.
            Printing.Print(result);
        }
    }
}
