/*
 * Turns typed slab barcodes into database slab records held in a bindable Slabs list. LoadFromText
 * clears the list, splits the input into tokens, and first queries the data context for each token
 * that matches the barcode pattern. Only when that finds nothing does it run raw SQL that compares
 * trimmed barcodes and takes the newest row. A Slabs change notification follows each token.
 */
using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Threading;
using System.Text.RegularExpressions;
using System.Data;

namespace GarteLio
{
    public partial class LoadSlabByIDModel : BindableBase
    {
        /// <summary>
        /// Matches a digit, a dash, a digit, a dash, five to eight digits, one non-word character
        /// and a digit from 0 to 3, so "1-2-12345.0" passes but "1-2-1234.0" does not.
        /// </summary>
        private Regex regexSlabInput;

        public List<DBSlab> Slabs { get; set; }

        private GallevanDBDataContext DataContext { get; }

        public LoadSlabByIDModel(GallevanDBDataContext database, Dispatcher dispatcher = null)
        {
            this.regexSlabInput = new Regex(@"^\d-\d-\d{5,8}\W[0-3]$");
            this.Slabs = new List<DBSlab>();
            this.DataContext = database;
        }

        public void LoadFromText(string idText)
        {
            this.Slabs.Clear();
            // Empty entries from adjacent separators are dropped, so "a, b" yields two tokens.
            List<string> textList = idText.Split(new char[] { ',', ';', ' ', '|', '\n', '\r', '\t' })
                .ToList()
                .FindAll(item => !string.IsNullOrEmpty(item));

            foreach (var text in textList)
            {
                if (this.regexSlabInput.Match(text.Trim()).Success)
                {
                    Guid found = Guid.Empty;
                    // AsEnumerable runs the filter in memory, which lets it skip SlabIDs already
                    // added for an earlier token.
                    List<DBSlab> dbSlabs = this.DataContext.Slabs
                        .AsEnumerable()
                        .Where(slab => 
                        slab.BarcodeText == text && 
                        this.Slabs.FirstOrDefault(slbA => slbA.SlabID == slab.SlabID) == null)
                        .Select(slab => new DBSlab(this.DataContext, slab))
                        .ToList();

                    if (dbSlabs.Count > 0)
                    {
                        foreach (var slab in dbSlabs)
                        {
                            this.Slabs.Add(slab);
                        }
                        // A hit here skips the SQL fallback for this token.
                        continue;
                    }

                    using (SqlCommand sqlCommand = this.DataContext.CreateCommand() as SqlCommand)
                    {
                        // Sorting newest first makes the first usable row the most recent slab
                        // whose trimmed barcode equals the token.
                        sqlCommand.CommandText = @"
                            SELECT GuidID, DateTimeStamp
                            FROM Slabs 
                            WHERE RTRIM(LTRIM(BarcodeText)) = @Barcode 
                            ORDER BY DateTimeStamp DESC";

                        sqlCommand.Parameters.Add(new SqlParameter("@Barcode", text));
                        sqlCommand.CommandTimeout = 120;

                        // The connection is opened only when needed and is closed again below once
                        // the reader finishes.
                        if (sqlCommand.Connection.State != ConnectionState.Open)
                        {
                            sqlCommand.Connection.Open();
                        }

                        using (SqlDataReader dataReader = sqlCommand.ExecuteReader())
                        {
                            // Reading stops at the first row with a non-null GuidID, because found
                            // is then no longer empty.
                            while (found == Guid.Empty && dataReader.Read())
                            {
                                if (dataReader.IsDBNull(0))
                                {
                                    continue;
                                }

                                found = dataReader.GetGuid(0);

                                // An entry already in the list with that ID is reused; otherwise
                                // the slab is loaded from the data context, and null means no such
                                // slab exists there.
                                DBSlab dbSlab = 
                                    this.Slabs.FirstOrDefault(slab => slab.SlabID == found) ??
                                    this.DataContext.Slabs.Where(slab => slab.SlabID == found).AsEnumerable().Select(slab => new DBSlab(this.DataContext, slab)).FirstOrDefault();

                                if (dbSlab != null)
                                {
                                    this.Slabs.Add(dbSlab);
                                }
                            }
                        }

                        if (sqlCommand.Connection.State == ConnectionState.Open)
                        {
                            sqlCommand.Connection.Close();
                        }
                    }
                }

                base.OnPropertyChanged("Slabs");
            }
        }
    }
}
