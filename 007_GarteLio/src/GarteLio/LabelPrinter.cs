using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Forms;
using RenveNex;
using ValtaVel;
using Telerik.Reporting;

namespace GarteLio
{
    /// <summary>
    /// Prints slab labels, either through the external print driver or through the label printing
    /// path, and first prints the header labels when the stock is a fabrication block.
    /// </summary>
    public class LabelPrinter
    {
        #region Public Methods

        /// This is a static method to easily print a slab.
        /// 
        /// <param name="stock">The slab to be printed</param>
        /// <param name="sds">The slabtribute definition set</param>
        /// <param name="database">The database connection</param>
        /// <param name="displayLabelForm">Whether to display the old slab label printing form</param>
        public static bool PrintSlab(Slab stock, bool preview, SlabtributeDefinitionSet sds, ServiceContracts.GallevanDBDataContext database, bool displayLabelForm)
        {
            // Instantiate label printer with the slab and the latest slabtribute definition set
            LabelPrinter lp = new LabelPrinter(stock, sds);

            // Print using the label printer
            return lp.Print(preview, null, database, displayLabelForm);
        }

        public LabelPrinter(Slab stock, SlabtributeDefinitionSet sds)
        {
            this.stock = stock;
            this.sds   = sds;
        }

        /// <summary>
        /// Loads the label printer to be ready for printing.
        /// </summary>
        public void SetupPrinter()
        {
        }

        /// <summary>
        /// Use the preassigned slabtribute data to adjust the print settings of the label printer and print the label.
        /// </summary>
        /// <param name="withPreview">Show print dialog before printing label?</param>
        /// <returns>True if the label printed, false if it was canceled.</returns>
        public bool Print(bool withPreview)
        {
            // In print-driver-only mode the driver handles everything; outside that mode this
            // overload prints nothing and reports success.
            if (AppConstants.inPrintDriverOnlyMode)
            {
                PrintDriverWrapper.WrapperResults results = PrintDriverWrapper.printSlab(stock, AppConstants.printDriverLabelXMLPath, AppConstants.printDriverLogFilePath);

                return results.success;
            }
            else
                return true;
        }

        /// <summary>
        /// Use the preassigned slabtribute data to adjust the print settings of the label printer and print the label.
        /// </summary>
        /// <param name="withPreview">Show print dialog before printing label?</param>
        /// <param name="forcedLabel">If a value is provided, then it is used in place of the automatic selection of label type (used for printing multiple header labels)</param>
        /// <param name="database">The database connection</param>
        /// <param name="displayLabelForm">Whether to display the old slab label printing form</param>
        /// <returns>True if the label printed, false if it was canceled.</returns>
        public bool Print(bool withPreview, string forcedLabel, ServiceContracts.GallevanDBDataContext database, bool displayLabelForm)
        {
            if (AppConstants.inPrintDriverOnlyMode)
            {
                PrintDriverWrapper.WrapperResults results = PrintDriverWrapper.printSlab(stock, AppConstants.printDriverLabelXMLPath, AppConstants.printDriverLogFilePath);

                return results.success;
            }
            else
            {
                // If it is a block, then we need to figure out if we need to print a header label, and if so, we will print it 3 times
                if (stock.blockSlab && String.IsNullOrEmpty(forcedLabel) && sds != null)
                {
                    bool foundExtension = false;

                    // Find out which slabtributes are marked as being used for block fabrication
                    SlabtributeDefinition sd = sds.DefinitionDictionary[BlockFabricationDefinition.BlockFabrication];

                    // Loop through the slab's slabtributes and identify if any are being used for fabrication
                    foreach (SlabDefinitionChoice sdc in stock.DefinitionChoices)
                    {
                        // The definition for this choice
                        SlabtributeDefinition thisDefinition = sds.DefinitionDictionary[sdc.DefinitionID];

                        // Only extensions registered as optional definitions are parsed;
                        // Enum.Parse throws if an extension name is not a SlabtributeFlags member.
                        foreach (Guid extensionID in thisDefinition.extensions.Keys)
                        {
                            if (OptionalSlabtributeDefinition.HasExtension(extensionID))
                            {
                                Slab.SlabtributeFlags flag = (Slab.SlabtributeFlags)Enum.Parse(typeof(Slab.SlabtributeFlags), OptionalSlabtributeDefinition.Extension(extensionID));

                                if (flag == Slab.SlabtributeFlags.BlockFabricationSlabtribute)
                                {
                                    // Check if this slabtribute is being used for fabrication
                                    if (sdc.Choice == AppConstants.blockFabricationChoice)
                                    {
                                        string headerLabel;

                                        // Before we commit to print a header label for the block, we need to get the block name and check to see if there are other blocks with this name, and attach ID numbers if there are.
                                        int?   i = 0;
                                        bool   b = false;
                                        string x = stock.blockLabel;

                                        database.generateHeaderLabelText(ref i, ref b, ref x);

                                        if (i == 0 || i == null)
                                            headerLabel = stock.blockLabel;
                                        else
                                            headerLabel = stock.blockLabel + " " + i.ToString();

                                        // Print the header label 3 times

                                        LabelPrinter lp = new LabelPrinter(stock, sds);

                                        // The three return values are ignored, so a cancelled
                                        // header print does not stop the main label from printing.
                                        lp.Print(withPreview, headerLabel, database, displayLabelForm);
                                        lp.Print(withPreview, headerLabel, database, displayLabelForm);
                                        lp.Print(withPreview, headerLabel, database, displayLabelForm);

                                        // Setup the attribute on the block that ensures the header labels are printed
                                        stock.headerLabelPrinted = true;

                                        // Exit the loops
                                        foundExtension = true;

                                        break;
                                    }
                                }
                            }
                        }

                        // The inner break only leaves the extension loop, so this flag is needed
                        // to leave the choice loop too.
                        if (foundExtension)
                            break;
                    }

                    // No header label needs to be printed, exit method
                    if (!foundExtension)
                        return false;
                }

                ///
                /// Print the label
                ///

                if (AppConstants.inReleaseMode && AppConstants.useRevisedCapturePrintProcess)
                {
                    bool x = SlabCapture.Capture.CaptureSlab(stock, AppConstants.activeSlabSize);

                    // When revised capture is on, a label is printed only after a successful
                    // capture has given the slab a non-empty ID.
                    if (x && stock.slabID != null && stock.slabID != Guid.Empty)
                        return LabelPrinting.Print.Print2(stock, displayLabelForm);
                    else
                        return false;
                }
                else
                    return LabelPrinting.Print.Print2(stock, displayLabelForm);
            }
        }

        #endregion

        #region Private Fields

        private readonly Slab stock;
        private readonly SlabtributeDefinitionSet sds;

        #endregion
    }
}
