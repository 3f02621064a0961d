using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Text;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Event arguments for validation trace events
    /// </summary>
    public class ValidationTraceEvent
    {
        public string Message { get; set; }
        public DateTime Timestamp { get; set; }
    }

    /// <summary>
    /// Event arguments for validation error events
    /// </summary>
    public class ValidationErrorEvent
    {
        public Exception Exception { get; set; }
        public string Context { get; set; }
        public DateTime Timestamp { get; set; }
    }

    /// <summary>
    /// Represents a validation error for a specific slab
    /// </summary>
    public class ValidationErrorInfo
    {
        public Guid SlabUID { get; set; }
        public string InventoryID { get; set; }
        public string ErrorMessage { get; set; }
        public string ErrorType { get; set; }
        public string Details { get; set; }
        public string ProblematicStatus { get; set; }
        public string CurrentStatus { get; set; }
    }

    /// <summary>
    /// Represents a summary of validation results
    /// </summary>
    public class ValidationSummary
    {
        public int TotalErrors { get; set; }
        public int RemnantCreationErrors { get; set; }
        public int SlabLockErrors { get; set; }
        public int AffectedSlabs { get; set; }
        public int TotalSlabsBeingChanged { get; set; }
        public DateTime ValidationTimestamp { get; set; }
        public List<ValidationErrorInfo> Errors { get; set; }

        /// <summary>
        /// One line for the validation dialog: how many of the changed slabs were refused, and of
        /// what kind.
        /// </summary>
        public string GetErrorSummaryText()
        {
            return $"{AffectedSlabs} of {TotalSlabsBeingChanged} slabs cannot take their new status: " +
                   $"{RemnantCreationErrors} remnant conflict(s), {SlabLockErrors} locked slab(s).";
        }
    }

    /// <summary>
    /// Represents the result of a validation operation
    /// </summary>
    public class ValidationResult
    {
        public List<ValidationErrorInfo> Errors { get; set; }
        public int ProcessedCount { get; set; }
        public DateTime ValidationTimestamp { get; set; }
        
        /// <summary>
        /// This is false when Errors is null as well as when it is empty.
        /// </summary>
        public bool HasErrors => Errors?.Count > 0;
    }

    /// <summary>
    /// Service for validating slab status changes before applying them
    /// </summary>
    public class SlabStatusValidationService
    {
        private readonly string _connectionString;

        // Event handlers for tracing and error reporting
        public event Action<ValidationTraceEvent> TraceGenerated;
        public event Action<ValidationErrorEvent> ErrorOccurred;

        public SlabStatusValidationService(string connectionString)
        {
            // A null connection string is rejected here, so every later connection has one to
            // build on.
            _connectionString = connectionString ?? throw new ArgumentNullException(nameof(connectionString));
        }

        /// <summary>
        /// Validates slab status changes to prevent dual remnant creation and other integrity issues
        /// </summary>
        /// <param name="slabChanges">Collection of slab changes to validate</param>
        /// <param name="selectedView">Selected view for filtering (All, Prime, Secondary, etc.)</param>
        /// <param name="batchSize">Maximum number of slabs to validate in a single batch (default: 500)</param>
        /// <returns>Validation result with any errors found</returns>
        public async Task<ValidationResult> ValidateSlabStatusChangesAsync(IEnumerable<SlabChangeViewModel> slabChanges, string selectedView, int batchSize = 500)
        {
            // Break the slab processing into smaller batches to prevent connection timeouts
            var result = new ValidationResult
            {
                Errors = new List<ValidationErrorInfo>(),
                ProcessedCount = 0,
                ValidationTimestamp = DateTime.Now
            };

            try
            {
                // A view of "All" keeps every change. CreateSlabChangesDataTable applies the same
                // filter again.
                var allChanges = slabChanges.Where(c => c.NewLocation == selectedView || selectedView == "All").ToList();
                OnTraceGenerated($"Starting validation of {allChanges.Count} slab changes");

                // Process in batches to prevent timeouts with large datasets
                for (int i = 0; i < allChanges.Count; i += batchSize)
                {
                    // Skip and Take are deferred. The batch is enumerated again by Count(), by the
                    // table builder and by each FirstOrDefault lookup, and each pass rescans the
                    // list from the start.
                    var batch = allChanges.Skip(i).Take(batchSize);
                    OnTraceGenerated($"Processing batch {(i/batchSize)+1} ({batch.Count()} slabs)");
                    
                    var batchResult = await ValidateSingleBatchAsync(batch, selectedView);
                    
                    // Combine results
                    result.Errors.AddRange(batchResult.Errors);
                    // This counts table rows sent, not slab changes. A change whose Location is a
                    // legacy table adds two rows. For example, 3 changes with 2 legacy locations
                    // add 5.
                    result.ProcessedCount += batchResult.ProcessedCount;
                    
                    OnTraceGenerated($"Batch completed with {batchResult.Errors.Count} potential issues");
                }
                
                OnTraceGenerated($"Completed validation with {result.Errors.Count} total potential issues");
            }
            catch (Exception ex)
            {
                OnTraceGenerated($"Validation error: {ex.Message}\n{ex.StackTrace}");
                OnErrorOccurred(ex, "ValidateSlabStatusChangesAsync");
                // A plain throw keeps the original stack trace for callers.
                throw;
            }

            return result;
        }
        
        /// <summary>
        /// Performs validation checks on a single slab before attempting to save the change
        /// </summary>
        public async Task<ValidationResult> ValidateSingleSlabAsync(SlabChangeViewModel slabChange, string selectedView)
        {
            OnTraceGenerated($"Validating single slab change: InventoryID={slabChange.Barcode}, New Status={slabChange.NewStatus}");
            try
            {
                // A single slab goes through the same batch path, including the view filter. If
                // the view does not match its Location, the result has no errors and
                // ProcessedCount is 0.
                var result = await ValidateSingleBatchAsync(new[] { slabChange }, selectedView);
                
                if (result.HasErrors)
                {
                    OnTraceGenerated($"⚠️ VALIDATION FOUND {result.Errors.Count} ISSUES for slab {slabChange.Barcode}");
                    foreach (var error in result.Errors)
                    {
                        OnTraceGenerated($"  - Issue: {error.ErrorType} - {error.ErrorMessage}");
                    }
                }
                else
                {
                    OnTraceGenerated($"✅ Validation passed for slab {slabChange.Barcode}");
                }
                
                return result;
            }
            catch (Exception ex)
            {
                OnTraceGenerated($"❌ EXCEPTION during slab validation: {ex.Message}");
                // This raises ErrorOccurred a second time; the batch method has already raised it
                // with its own context.
                OnErrorOccurred(ex, $"ValidateSingleSlabAsync for {slabChange.Barcode}");
                throw;
            }
        }
        
        /// <summary>
        /// Internal method that validates a batch of slab changes
        /// </summary>
        private async Task<ValidationResult> ValidateSingleBatchAsync(IEnumerable<SlabChangeViewModel> batch, string selectedView)
        {
            var result = new ValidationResult
            {
                Errors = new List<ValidationErrorInfo>(),
                ProcessedCount = 0,
                ValidationTimestamp = DateTime.Now
            };

            try
            {
                // Convert batch to DataTable for stored procedure
                var slabChangesTable = CreateSlabChangesDataTable(batch, selectedView);
                
                if (slabChangesTable.Rows.Count == 0)
                {
                    OnTraceGenerated("No changes to validate in batch");
                    return result;
                }
                
                OnTraceGenerated($"Executing stored procedure to validate {slabChangesTable.Rows.Count} changes");
                
                // Call stored procedure with premium connection options
                using (var connection = new SqlConnection(_connectionString + ";Max Pool Size=500;Connection Timeout=300;Application Name=ObtaNor;Pooling=True;Enlist=False;Context Connection=False"))
                {
                    await connection.OpenAsync();
                    
                    using (var command = new SqlCommand("usp_ValidateSlabStatusChanges", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // 300 seconds, to match the connection timeout above.
                        command.CommandTimeout = 300;  // 5 minutes
                        
                        // Add connection validation
                        if (connection.State != ConnectionState.Open)
                        {
                            OnTraceGenerated($"Connection validation failed: connection not open");
                            throw new InvalidOperationException("Database connection is not open");
                        }
                        
                        OnTraceGenerated($"Connection validated for validation operation: State={connection.State}, ConnectionTimeout={connection.ConnectionTimeout}, CommandTimeout={command.CommandTimeout}");
                        
                        // Add parameters with explicit connection association
                        var param1 = new SqlParameter("@SlabChangesTable", SqlDbType.Structured) { Value = slabChangesTable };
                        // With the size fixed at 50, a longer view name is cut to 50 characters
                        // when sent.
                        var param2 = new SqlParameter("@SelectedView", SqlDbType.NVarChar, 50) { Value = selectedView };
                        
                        command.Parameters.Add(param1);
                        command.Parameters.Add(param2);
                        
                        OnTraceGenerated($"Command, connection, and parameters prepared - starting database call");
                        
                        using (var reader = await command.ExecuteReaderAsync())
                        {
                            while (await reader.ReadAsync())
                            {
                                // A DBNull column turns into an empty string through ToString, so
                                // later Contains checks never see null from this path.
                                var errorType = reader["ErrorType"].ToString();
                                var errorMessage = reader["ErrorMessage"].ToString();
                                
                                OnTraceGenerated($"Found validation issue: {errorType} - {errorMessage}");
                                
                                // Check for specific slab types having issues
                                if (errorMessage.Contains("ALREADY at status") && 
                                    !errorMessage.Contains("will be automatically moved"))
                                {
                                    OnTraceGenerated($"NO_CHANGE issue with status: {errorMessage}");
                                    
                                    // Check if this misidentified error type is preventing the status update
                                    string inventoryId = reader["InventoryID"].ToString();
                                    
                                    // Find the corresponding slab in our batch
                                    var matchingSlab = batch.FirstOrDefault(s => s.Barcode == inventoryId);
                                    if (matchingSlab != null)
                                    {
                                        string matchingStatus = matchingSlab.NewStatus ?? "";
                                        
                                        OnTraceGenerated($"Checking if this is a different status: error mentions '{matchingStatus}'");
                                            
                                        // If this is a legitimate status change, log it explicitly
                                        if (!errorMessage.Contains(matchingStatus))
                                        {
                                            OnTraceGenerated($"THIS IS A LEGITIMATE STATUS CHANGE FROM '{errorMessage}' TO '{matchingStatus}' - BYPASSING NO_CHANGE VALIDATION");
                                            continue; // Skip adding this error
                                        }
                                    }
                                }
                                
                                // Only the reader columns listed here are copied. SlabUID stays
                                // Guid.Empty and ProblematicStatus stays null on these entries.
                                var errorInfo = new ValidationErrorInfo
                                {
                                    ErrorType = errorType,
                                    ErrorMessage = errorMessage,
                                    InventoryID = reader["InventoryID"].ToString(),
                                    Details = reader["Details"].ToString(),
                                    CurrentStatus = reader["CurrentStatus"].ToString()
                                };
                                
                                result.Errors.Add(errorInfo);
                            }
                        }
                    }
                }
                
                // This is set only after the reader is fully read. The empty-table early return
                // leaves it at 0.
                result.ProcessedCount = slabChangesTable.Rows.Count;
            }
            catch (Exception ex)
            {
                // This raises ErrorOccurred and rethrows. A batch failure inside
                // ValidateSlabStatusChangesAsync is therefore reported twice, once with each
                // context.
                OnErrorOccurred(ex, "ValidateSingleBatchAsync");
                throw;
            }

            return result;
        }
        
        /// <summary>
        /// Helper method to create a DataTable from slab changes
        /// </summary>
        private DataTable CreateSlabChangesDataTable(IEnumerable<SlabChangeViewModel> slabChanges, string selectedView)
        {
            var table = new DataTable();
            // The column order and types here must match the table type the stored procedure
            // expects for @SlabChangesTable.
            table.Columns.Add("SlabUID", typeof(Guid));
            table.Columns.Add("InventoryID", typeof(string));
            table.Columns.Add("NewStatus", typeof(string));
            table.Columns.Add("OldStatus", typeof(string));
            table.Columns.Add("Location", typeof(string));
            
            int addedRows = 0;
            int skippedRows = 0;
            
            // For each slab change, determine the source table based on current state and add to appropriate row
            foreach (var change in slabChanges)
            {
                // DIAGNOSTIC: Log each change being processed
                OnTraceGenerated($"Processing change - Slab {change.Barcode}: OldStatus='{change.OldStatus}', NewStatus='{change.NewStatus}', Location={change.NewLocation}");
                
                if (selectedView != "All" && change.NewLocation != selectedView)
                {
                    skippedRows++;
                    OnTraceGenerated($"  SKIPPED: Location '{change.NewLocation}' doesn't match selectedView '{selectedView}'");
                    continue;
                }
                
                // Generate GUID if empty - prevents duplicate GUID (empty) rows in validation
                // Slabs without SlabUID would all get the same empty GUID, causing
                // false "dual remnant" errors when multiple slabs had empty GUIDs
                if ((change.SlabUID ?? Guid.Empty) == Guid.Empty)
                {
                    // This writes to the caller's view model, so later validations and the save
                    // see the same generated GUID.
                    change.SlabUID = Guid.NewGuid();
                    OnTraceGenerated($"Generated new GUID for slab {change.Barcode}");
                }
                
                // Ensure LMBY is always set to prevent validation issues with missing operator
                if (string.IsNullOrEmpty(change.Username) && !string.IsNullOrEmpty(change.SlabUID.ToString()))
                {
                    change.Username = RepCommandParameters.workingRep ?? "SYSTEM";
                    OnTraceGenerated($"Setting default LMBY value for slab {change.Barcode}");
                }
                
                // Create separate rows for each relevant table
                // 1. Row for the new table
                var newTableRow = table.NewRow();
                newTableRow["SlabUID"] = change.SlabUID;
                newTableRow["InventoryID"] = change.Barcode;
                newTableRow["NewStatus"] = change.NewStatus;
                newTableRow["OldStatus"] = change.OldStatus;
                // Every kept change gets this row whatever its own Location is.
                newTableRow["Location"] = "CombinedSlabProduction"; // Always use the new table name
                table.Rows.Add(newTableRow);
                addedRows++;
                
                // 2. If the original location is a legacy table, add a row for that too
                // This ensures the validation will properly handle the case where a slab is in both
                // the new consolidated table AND its original legacy table
                if (change.NewLocation != "CombinedSlabProduction" && !string.IsNullOrEmpty(change.NewLocation))
                {
                    var legacyRow = table.NewRow();
                    legacyRow["SlabUID"] = change.SlabUID;
                    legacyRow["InventoryID"] = change.Barcode;
                    legacyRow["NewStatus"] = change.NewStatus;
                    legacyRow["OldStatus"] = change.OldStatus;
                    legacyRow["Location"] = change.NewLocation; // Use the original location
                    table.Rows.Add(legacyRow);
                    addedRows++;
                    
                    OnTraceGenerated($"Added duplicate validation row for {change.Barcode} - one for new table and one for legacy table {change.NewLocation}");
                }
                
                // DIAGNOSTIC: Confirm successful addition
                OnTraceGenerated($"  SUCCESS: Added validation row for {change.Barcode} with NewStatus='{change.NewStatus}'");
            }
            
            // DIAGNOSTIC: Summary of rows processed
            OnTraceGenerated($"Table built with {addedRows} rows, skipped {skippedRows} rows");
            
            // DIAGNOSTIC: Final verification of critical fields
            if (table.Rows.Count > 0)
            {
                var firstRow = table.Rows[0];
                OnTraceGenerated($"First row validation check - InventoryID='{firstRow["InventoryID"]}', NewStatus='{firstRow["NewStatus"]}'");
            }
            
            return table;
        }

        /// <summary>
        /// Applies validation results to slab changes (marking them as errors if needed)
        /// </summary>
        public void ApplyValidationResults(IEnumerable<SlabChangeViewModel> slabChanges, ValidationResult validationResult)
        {
            // A null result, a null list or an empty list leaves the slabs untouched.
            if (validationResult?.Errors == null || !validationResult.HasErrors)
                return;

            foreach (var error in validationResult.Errors)
            {
                // Matching is by SlabUID, or by InventoryID when the error has no SlabUID, and the first slab found wins.
                var matchingSlab = slabChanges.FirstOrDefault(s => error.SlabUID != Guid.Empty ? s.SlabUID == error.SlabUID : s.Barcode == error.InventoryID);
                if (matchingSlab != null)
                {
                    // Mark the slab change as problematic and store error details
                    matchingSlab.HasStatusValidationError = true;
                    matchingSlab.ValidationErrorType = error.ErrorType;
                    matchingSlab.StatusValidationError = error.ErrorMessage;
                    // NewStatus is overwritten with the error's ProblematicStatus only when one is
                    // given. CreateValidationSummary later reads it back as the problematic status.
                    matchingSlab.NewStatus = error.ProblematicStatus ?? matchingSlab.NewStatus; // Store the problematic status
                }
            }
        }

        /// <summary>
        /// Creates a summary of validation results for display to the user
        /// </summary>
        public ValidationSummary CreateValidationSummary(IEnumerable<SlabChangeViewModel> slabChanges)
        {
            // slabChanges is enumerated several times here and below. A lazy sequence is evaluated
            // again on each pass.
            OnTraceGenerated($"Creating validation summary for {slabChanges.Count()} slabs");
            
            // List all slabs with their validation state
            foreach (var slab in slabChanges)
            {
                OnTraceGenerated($"Slab {slab.Barcode}: HasValidationError={slab.HasStatusValidationError}, " +
                               $"ValidationErrorType={slab.ValidationErrorType}, " +
                               $"ValidationErrorMessage={slab.StatusValidationError}");
            }
            
            // The summary is rebuilt from the HasValidationError flags on the view models, not
            // from a ValidationResult. It reflects only what ApplyValidationResults or other code
            // marked.
            var errors = slabChanges.Where(s => s.HasStatusValidationError)
                                   .Select(s => new ValidationErrorInfo 
                                   {
                                       SlabUID = s.SlabUID ?? Guid.Empty,
                                       InventoryID = s.Barcode,
                                       ErrorMessage = s.StatusValidationError,
                                       ErrorType = s.ValidationErrorType,
                                       ProblematicStatus = s.NewStatus // This now contains the problematic status
                                   })
                                   .ToList();

            // Log after filtering
            OnTraceGenerated($"Found {errors.Count} slabs with validation errors");

            // Check for dual remnant errors specifically
            var remnantErrors = errors.Where(e => e.ErrorMessage != null &&
                                                (e.ErrorMessage.Contains("another remnant status change has already been applied") ||
                                                 e.ErrorMessage.Contains("REMNANT STATUS CONFLICT") ||
                                                 e.ErrorMessage.Contains("remnant") && e.ErrorMessage.Contains("conflict"))).ToList();
            if (remnantErrors.Any())
            {
                OnTraceGenerated($"Found {remnantErrors.Count} remnant status conflict errors");
                foreach (var error in remnantErrors)
                {
                    OnTraceGenerated($"Remnant error for slab {error.InventoryID}: {error.ErrorMessage}");
                }
            }

            return new ValidationSummary
            {
                TotalErrors = errors.Count,
                RemnantCreationErrors = errors.Count(e => e.ErrorMessage != null && 
                                                     (e.ErrorMessage.Contains("another remnant status change has already been applied") ||
                                                      e.ErrorMessage.Contains("REMNANT STATUS CONFLICT") ||
                                                      e.ErrorMessage.Contains("remnant") && e.ErrorMessage.Contains("conflict"))),
                SlabLockErrors = errors.Count(e => e.ErrorMessage != null && (e.ErrorMessage.Contains("previous reading") || e.ErrorMessage.Contains("locked"))),
                AffectedSlabs = errors.Count,
                TotalSlabsBeingChanged = slabChanges.Count(),
                ValidationTimestamp = DateTime.Now,
                Errors = errors
            };
        }

        /// <summary>
        /// Exports validation errors to CSV format for user review
        /// </summary>
        public static string ExportValidationErrors(ValidationSummary summary)
        {
            var csv = new StringBuilder();
            // InventoryID and SlabUID are written without quotes. The other fields are always
            // quoted, with inner quotes doubled.
            csv.AppendLine("InventoryID,SlabUID,ErrorType,ErrorMessage,ProblematicStatus,CurrentStatus,Details");
            
            foreach (var error in summary.Errors)
            {
                csv.AppendLine($"{error.InventoryID}," +
                             $"{error.SlabUID}," +
                             $"\"{EscapeCsvField(error.ErrorType)}\"," +
                             $"\"{EscapeCsvField(error.ErrorMessage)}\"," +
                             $"\"{EscapeCsvField(error.ProblematicStatus)}\"," +
                             $"\"{EscapeCsvField(error.CurrentStatus)}\"," +
                             $"\"{EscapeCsvField(error.Details)}\"");
            }
            
            return csv.ToString();
        }
        
        /// <summary>
        /// Checks whether validation errors exist that would be problematic for saving
        /// This will be used to prevent saving when critical errors are present
        /// </summary>
        public bool HasUnresolvedValidationErrors(IEnumerable<SlabChangeViewModel> slabChanges)
        {
            // Check if any slab has validation errors
            bool hasErrors = slabChanges.Any(s => s.HasStatusValidationError);
            
            // DIAGNOSTIC: Log validation errors for debugging
            OnTraceGenerated($"Checking validation errors for {slabChanges.Count()} slabs");
            int errorCount = 0;
            
            // This second pass exists only for tracing. hasErrors above already holds the result.
            foreach (var slab in slabChanges.Where(s => s.HasStatusValidationError))
            {
                errorCount++;
                OnTraceGenerated($"Found validation error for slab {slab.Barcode}: Type={slab.ValidationErrorType}, Message={slab.StatusValidationError}");
            }
            
            OnTraceGenerated($"Found {errorCount} validation errors total (HasUnresolvedValidationErrors returning {hasErrors})");
            return hasErrors;
        }

        // Helper methods
        private void ResetCommand(SqlCommand command)
        {
            // This is used to reset a command that has issues
            if (command != null)
            {
                // Clear parameters
                command.Parameters.Clear();
                
                // Set a placeholder command text if it is missing
                if (command.CommandText == null)
                {
                    command.CommandText = "SELECT 1";
                }
            }
        }
        
        private void OnTraceGenerated(string message)
        {
            // The timestamp is local time. With no subscribers, nothing is built or raised.
            TraceGenerated?.Invoke(new ValidationTraceEvent { Message = message, Timestamp = DateTime.Now });
        }
        
        private void OnErrorOccurred(Exception ex, string context)
        {
            ErrorOccurred?.Invoke(new ValidationErrorEvent 
            { 
                Exception = ex, 
                Context = context, 
                Timestamp = DateTime.Now 
            });
        }

        private static string EscapeCsvField(string field)
        {
            // Null and empty fields both become an empty quoted value ("").
            if (string.IsNullOrEmpty(field)) return string.Empty;
            // Doubling quotes is enough inside a quoted field. Commas and line breaks stay inside
            // the quotes.
            return field.Replace("\"", "\"\"");
        }
    }
}
