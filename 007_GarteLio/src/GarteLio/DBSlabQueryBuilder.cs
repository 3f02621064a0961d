/*
 * Builds one SQL SELECT string from a list of filter objects: SELECT and FROM first, then at most
 * one raw clause, then one clause per value of each remaining filter, chosen by the filter's
 * DataType, and finally ORDER BY with an optional OFFSET. The local functions share the outer
 * queryString and queryCounter, either through the closure or through ref parameters. queryCounter
 * decides whether the next clause opens with WHERE or continues with AND, so the order of the
 * calls matters. Nature properties also insert an INNER JOIN at a saved position right after the
 * FROM clause.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarteLio
{
    /// <summary>
    /// Construtor de queries SQL de filtragem para consultas em base de dados.
    /// </summary>
    public static partial class DBSlabQueryBuilder
    {
        private static string schemaName;
        private static string orderColumn;
        private static bool ascendingOrder;
        /// <summary>
        /// This is static and overwritten on every call to BuildSQLQueryFilters, so it holds the
        /// table of the most recent call.
        /// </summary>
        private static string Table { get; set; }

        /// <summary>
        /// Retorna SQL string para queries em base de dados.
        /// </summary>
        /// <param name="filters">Lista de filtros para criação de query.</param>
        /// <param name="schema">Base de dados onde encontra-se a tabela para gerar a query</param>
        /// <param name="table">Tabela a qual a query será criada</param>
        /// <param name="order">Coluna de ordenação dos resultados</param>
        /// <param name="includeTable">Retornar todas as colunas da tabela? True - Incluir todas as colunas da tabela. False - Incluir apenas a coluna de ordenação.</param>
        /// <param name="ascending">Resultado em ordem ascendente? True - Crescente. False - Decrescente</param>
        /// <returns>SQL string para query</returns>
        public static string BuildSQLQueryFilters(List<SlabtributeQuery> filters, string schema, string table, string order, bool includeTable, bool ascending, int zeroPad = 0, bool rawQuery = false)
        {
            Table = table;

            string queryString = $"SELECT";
            int queryCounter = 0;


            // When the whole table is included, the order column is listed again after the star.
            // For example, order "Id", schema "dbo" and table "Sales" give "SELECT *, Id FROM
            // dbo.Sales".
            if (includeTable) queryString += $" *, {order}";
            else queryString += $" {order}";

            queryString += $" FROM {schema}.{table}";
            // This index is taken before any WHERE text exists. Every Insert at this fixed offset
            // lands directly after the table name, so a later join ends up ahead of an earlier
            // one.
            int joinAt = queryString.Length; // os JOINs entram logo após o FROM, antes de qualquer WHERE

            // Emits at most one raw filter: the first raw filter whose SelectedProperty is set,
            // with its QueryString parts joined by spaces and wrapped in parentheses. The plain or
            // NOT form depends on whether any raw filter is non-negated, not on the NotQuery flag
            // of the filter actually written.
            void RawQueryConstructor(List<SlabtributeQuery> filters, ref string q, ref int i, int zp, string raw)
            {
                if (filters.Any(filter => (filter.RawQuery && !filter.NotQuery)))
                {
                    List<SlabtributeQuery> local = filters.Where(filter => filter.RawQuery).ToList();
                    // This function runs before the typed filters, so the WHERE written here comes
                    // first and the later typed clauses see a counter of 1 and start with AND.
                    q += " WHERE";

                    for (int f = 0; f < local.Count; f++)
                    {
                        SlabtributeQuery local_f = local[f];

                        if (local_f.SelectedProperty == null) continue;

                        i++;
                        // The caller passes a counter of 0, so after the increment i is 1 and the
                        // text has no AND. For example, the parts ["Price", "> 10"] give " (Price
                        // > 10)".
                        q += i == 1 ? $" ({string.Join(" ", local_f.QueryString)})" : $" AND ({string.Join(" ", local_f.QueryString)})";

                        local = filters.Where(filter => !filter.RawQuery).ToList();
                        // The break stops after the first raw filter that has a SelectedProperty,
                        // so any further raw filters add nothing.
                        break;
                    }
                }
                else if (filters.Any(filter => (filter.RawQuery && filter.NotQuery)))
                {
                    List<SlabtributeQuery> local = filters.Where(filter => filter.RawQuery).ToList();
                    q += " WHERE";

                    for (int f = 0; f < local.Count; f++)
                    {
                        SlabtributeQuery local_f = local[f];

                        if (local_f.SelectedProperty == null ) continue;

                        i++;
                        // This is the same as the plain branch but wrapped in NOT. For example,
                        // ["Price", "> 10"] gives " (NOT Price > 10)".
                        q += i == 1 ? $" (NOT {string.Join(" ", local_f.QueryString)})" : $" AND (NOT {string.Join(" ", local_f.QueryString)})";

                        local = filters.Where(filter => !filter.RawQuery).ToList();
                        break;
                    }
                }
            }

            // Appends one clause for a single value straight to the outer queryString and advances
            // queryCounter. Because each value gets its own AND, the values "A" and "B" give "col
            // = 'A' AND col = 'B'".
            void StringQueryConstructor(SlabtributeQuery currentFilterLocal, List<string> queryStringLocal, string item, bool currentFilterNotQuery)
            {
                queryString += queryCounter == 0 ? " WHERE" : " AND";

                // A null value always becomes IS NULL, even when the filter is negated.
                if (item == null)
                {
                    queryString += $" {currentFilterLocal.SelectedProperty }  IS NULL";
                }
                else 
                {
                    if (currentFilterNotQuery)
                    {
                        // Single quotes are doubled before quoting, so O'Neil is written as
                        // 'O''Neil'. A negated filter uses <> instead of =.
                        queryString += $" {currentFilterLocal.SelectedProperty} <> '{item.Replace("'", "''")}'";
                    }
                    else
                    {
                        queryString += $" {currentFilterLocal.SelectedProperty} = '{item.Replace("'", "''")}'";
                    }
                }
                queryCounter++;
            }

            // Turns one DateRange into a clause based on which bounds are present. .Date drops the
            // time, and the :d format writes the current culture's short date pattern inside
            // quotes.
            void DateQueryConstructor(SlabtributeQuery currentFilterLocal, List<string> queryStringLocal, SlabtributeQuery.DateRange item, bool currentFilterNotQuery)
            {
                queryString += queryCounter == 0 ? " WHERE" : " AND";


                // A range with no bounds at all matches only NULL columns.
                if (!item.StartDate.HasValue && !item.EndDate.HasValue)
                {
                    queryString += $" {currentFilterLocal.SelectedProperty} IS NULL";
                }
                else if (item.StartDate.HasValue && !item.EndDate.HasValue)
                {
                    if (currentFilterNotQuery)
                    {
                        // A negated open-ended lower bound flips to a strict less-than on the
                        // start date.
                        queryString += $" {currentFilterLocal.SelectedProperty} < '{item.StartDate.Value.Date:d}'";
                    }
                    else
                    {
                        queryString += $" ({currentFilterLocal.SelectedProperty} >= '{item.StartDate.Value.Date:d}')";
                    }

                }
                else if (!item.StartDate.HasValue && item.EndDate.HasValue)
                {
                    if (currentFilterNotQuery)
                    {
                        // A negated open-ended upper bound flips to a strict greater-than on the
                        // end date.
                        queryString += $" {currentFilterLocal.SelectedProperty} > '{item.EndDate.Value.Date:d}'";
                    }
                    else
                    {
                        queryString += $" ({currentFilterLocal.SelectedProperty} <= '{item.EndDate.Value.Date:d}')";
                    }
                }
                else if (item.StartDate.HasValue && item.EndDate.HasValue)
                {
                    if (currentFilterNotQuery)
                    {
                        // A negated closed range matches values outside both ends, joined by OR,
                        // with no outer parentheses.
                        queryString += $" {currentFilterLocal.SelectedProperty} > '{item.EndDate.Value.Date:d}' OR {currentFilterLocal.SelectedProperty} < '{item.StartDate.Value.Date:d}'";
                    }
                    else
                    {
                        // Both ends are inclusive, so a range whose start equals its end matches
                        // that single day.
                        queryString += $" ({currentFilterLocal.SelectedProperty} >= '{item.StartDate.Value.Date:d}') AND ({currentFilterLocal.SelectedProperty} <= '{item.EndDate.Value.Date:d}')";
                    }
                }
                queryCounter++;
            }

            // Mirrors DateQueryConstructor for NumericRange, but writes the values unquoted with
            // their default ToString. For example, Min 5 and Max 10 give " (col >= 5) AND (col <=
            // 10)".
            void QuantityQueryConstructor(SlabtributeQuery currentFilterLocal, List<string> queryStringLocal, SlabtributeQuery.NumericRange item, bool currentFilterNotQuery)
            {
                queryString += queryCounter == 0 ? " WHERE" : " AND";


                if (!item.MinValue.HasValue && !item.MaxValue.HasValue)
                {
                    queryString += $" {currentFilterLocal.SelectedProperty} IS NULL";
                }
                else if (item.MinValue.HasValue && !item.MaxValue.HasValue)
                {
                    if (currentFilterNotQuery)
                    {
                        queryString += $" {currentFilterLocal.SelectedProperty} < {item.MinValue.Value}";
                    }
                    else
                    {
                        queryString += $" ({currentFilterLocal.SelectedProperty} >= {item.MinValue.Value})";
                    }

                }
                else if (!item.MinValue.HasValue && item.MaxValue.HasValue)
                {
                    if (currentFilterNotQuery)
                    {
                        queryString += $" {currentFilterLocal.SelectedProperty} > {item.MaxValue.Value}";
                    }
                    else
                    {
                        queryString += $" ({currentFilterLocal.SelectedProperty} <= {item.MaxValue.Value})";
                    }
                }
                else if (item.MinValue.HasValue && item.MaxValue.HasValue)
                {
                    if (currentFilterNotQuery)
                    {
                        queryString += $" {currentFilterLocal.SelectedProperty} > {item.MaxValue.Value} OR {currentFilterLocal.SelectedProperty} < {item.MinValue.Value}";
                    }
                    else
                    {
                        queryString += $" ({currentFilterLocal.SelectedProperty} >= {item.MinValue.Value}) AND ({currentFilterLocal.SelectedProperty} <= {item.MaxValue.Value})";
                    }
                }
                queryCounter++;
            }

            // Adds one clause per non-null QueryString entry. The ref parameters are the outer
            // queryCounter and queryString, so the caller sees the updated text and count.
            void BoolQueryConstructor(List<SlabtributeQuery> filters, ref int i, ref string q, int zp, SlabtributeQuery f)
            {
                if (f.QueryString.Where(item => item != null).ToList().Any())
                {
                    // bool.TryParse ignores case, so "true" and "TRUE" both parse. Entries that
                    // fail to parse become null.
                    List<bool?> abs = f.QueryString.Where(x => x != null).Select(x => bool.TryParse(x.ToString(), out bool value) ? value : (bool?)null).ToList();

                    //Para pesquisar múltiplos valores do tipo boolean o BuildSQLQueryFilters pesquisa true ou false OU null, sendo representado por () NULL
                    for (int u = 0; u < abs.Count; u++)
                    {
                        if (i == 0)
                        {
                            // bool.ToString gives "True", which is upper-cased to the SQL literal
                            // TRUE.
                            q += $" WHERE ({f.SelectedProperty} = {abs[u].ToString().ToUpper()} OR {f.SelectedProperty} IS NULL)";
                        }
                        else
                        {
                            q += $" AND ({f.SelectedProperty} = { abs[u].ToString().ToUpper()} OR {f.SelectedProperty} IS NULL)";
                        }


                        i++;
                    }
                }
            }

            // The raw clause is built first so that it owns the opening WHERE.
            RawQueryConstructor(filters, ref queryString, ref queryCounter, zeroPad, rawQuery.ToString());




            string queryStringList;
            // This list is created only in the typed branch below. Until that branch runs it is
            // null when handed to the clause builders.
            List<string> queryStringLocal = null;

            // Raw filters are left out here because RawQueryConstructor has already handled them.
            // Filters with no SelectedProperty are skipped entirely.
            foreach (SlabtributeQuery currentFilter in filters.Where(filter => !filter.RawQuery))
            {
                if (currentFilter.SelectedProperty == null)
                    continue;

                else if (currentFilter.DataType == typeof(string) || currentFilter.DataType == typeof(Enum)
                    || currentFilter.DataType == typeof(DateTime) || currentFilter.DataType == typeof(byte)
                    || currentFilter.DataType == typeof(int) || currentFilter.DataType == typeof(long) || currentFilter.DataType == typeof(double) || currentFilter.DataType == typeof(float)
                    || currentFilter.DataType == typeof(decimal))
                {
                    // Quotes each value and joins the results with ", ", so ["A", "B"] gives "'A',
                    // 'B'". An empty QueryString makes Aggregate throw InvalidOperationException.
                    queryStringList = (from stringz in currentFilter.QueryString
                                       select $"'{stringz}'").Aggregate((x, y) => $"{x}, {y}");

                    if (queryStringList == "NULL" || queryStringList == "null")
                    {
                        if (queryCounter == 0)
                        {
                            queryString += $" WHERE {currentFilter.SelectedProperty} IS NULL";
                        }
                        else
                        {
                            queryString += $" AND {currentFilter.SelectedProperty} IS NULL";
                        }
                    }

                    else
                    {
                        // Applies only when the SelectedProperty text parses as a NatureProperty
                        // member. The four listed members map to a numeric prefix, and any other
                        // member keeps 0.
                        if (Enum.TryParse(currentFilter.SelectedProperty.ToString(), out NatureProperty natureProperty))
                        {
                            int nature = 0;
                            switch (natureProperty)
                            {
                                case NatureProperty.Nature1:
                                    nature = 1;
                                    break;
                                case NatureProperty.Nature9:
                                    nature = 9;
                                    break;
                                case NatureProperty.Nature2:
                                    nature = 2;
                                    break;
                                case NatureProperty.Nature3:
                                    nature = 3;
                                    break;
                            }

                            // Inserted at joinAt rather than appended, so the join stays ahead of
                            // WHERE clauses that were already written.
                            queryString = queryString.Insert(joinAt, $" INNER JOIN {schema}.DimNatureza ON DimNatureza.CodDimNatureza = {table}.{currentFilter.SelectedProperty}");
                            // Each comma-separated entry, with its leading space trimmed, is
                            // passed to NatureCode and prefixed with the nature number. With
                            // Nature9, each entry becomes "9" followed by NatureCode's result for
                            // that entry.
                            queryStringList = String.Join(",", (from st in queryStringList.Split(',').ToList()
                                                                select $"{nature}{NatureCode(st.TrimStart())}"));
                            // This writes back into the caller's filter object, so the list passed
                            // in is changed by this call.
                            currentFilter.SelectedProperty = natureProperty;
                        }

                        queryStringLocal = new List<string>();

                        // Numeric values are kept as split, with their quotes and spaces. String
                        // and Enum values lose surrounding spaces, and DateTime values also lose
                        // their quotes.
                        foreach (string str in queryStringList.Split(','))
                        {
                            if (currentFilter.DataType != typeof(string) && currentFilter.DataType != typeof(Enum) &&
                                currentFilter.DataType != typeof(DateTime))
                            {
                                queryStringLocal.Add(str);
                            }
                            else
                            {
                                queryStringLocal.Add($"{(currentFilter.DataType == typeof(DateTime) ? str.Trim(' ', '\'') : str.Trim(' '))}");
                            }
                        }

                        // Each value appends the column name and increments queryCounter, so every
                        // clause after this one starts with AND.
                        for (int queryNumber = 0; queryNumber < queryStringLocal.Count; queryNumber++)
                        {
                            if (zeroPad > 0)
                                queryString += $" {currentFilter.SelectedProperty }";
                            else
                                queryString += $" {currentFilter.SelectedProperty }";
                            queryCounter++;
                        }
                    }

                }

                // Booleans are not in the typed list above, so they come straight here. The
                // continue skips the string, date and numeric dispatch below.
                if (currentFilter.DataType == typeof(bool) || currentFilter.DataType == typeof(bool?))
                {
                    BoolQueryConstructor(filters, ref queryCounter, ref queryString, zeroPad, currentFilter);
                    continue;
                }

                if (currentFilter.DataType == typeof(string) || currentFilter.DataType == typeof(Enum))
                {
                    bool currentFilterNotQuery = currentFilter.NotQuery;
                    // Notes whether the filter has exactly one entry, so that a lone null can be
                    // turned into IS NULL after the non-null values are handled.
                    bool wasNull = currentFilter.QueryString.Count==1;
                    currentFilter.QueryString.Where(x => x != null).ToList().ForEach(item => {
                        StringQueryConstructor(currentFilter, queryStringLocal, item, currentFilterNotQuery);
                    });
                    // IS NULL is added only when the single entry is null. Nulls inside longer
                    // lists are dropped by the Where above.
                    if (wasNull && currentFilter.QueryString[0]==null)
                    {
                        StringQueryConstructor(currentFilter, queryStringLocal, null, currentFilterNotQuery);
                    }
                }
                else if (currentFilter.DataType == typeof(DateTime))
                {
                    bool currentFilterNotQuery = currentFilter.NotQuery;

                    // Distinct uses DateRange's default equality comparer, and each remaining
                    // range adds its own AND-ed clause.
                    currentFilter.DateRanges.Where(x => x != null).Distinct().ToList().ForEach(item => {
                        DateQueryConstructor(currentFilter, queryStringLocal, item, currentFilterNotQuery);
                    });
                }
                else if (currentFilter.DataType == typeof(byte) || currentFilter.DataType == typeof(int) || currentFilter.DataType == typeof(double) || currentFilter.DataType == typeof(long) ||
                         currentFilter.DataType == typeof(float))
                {
                    bool currentFilterNotQuery = currentFilter.NotQuery;

                    // decimal passes the typed check above but is not listed here, so decimal
                    // filters add no range clause.
                    currentFilter.NumericRanges.Where(x => x != null).Distinct().ToList().ForEach(item =>{
                        QuantityQueryConstructor(currentFilter, queryStringLocal, item, currentFilterNotQuery);
                    });
                }
            }

            // With no paging, a non-empty order ends the query with ORDER BY and a semicolon. An
            // empty order with zeroPad 0 adds neither.
            if (order != "" && zeroPad == 0)
            {
                queryString += $" ORDER BY {order}";

                queryString += ascending ? " ASC" : " DESC";

                queryString += ";";
            }
            else if (zeroPad > 0)
            {
                // A positive zeroPad becomes the number of rows to skip. For example, zeroPad 20,
                // order "Id" and descending give " ORDER BY Id DESC OFFSET 20 ROWS;".
                queryString += $" ORDER BY {order}";

                queryString += ascending ? " ASC" : " DESC";

                queryString += $" OFFSET {zeroPad} ROWS;";
            }

            return queryString;
        }
    }
}
