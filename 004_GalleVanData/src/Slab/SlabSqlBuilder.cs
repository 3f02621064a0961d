/*
 * Turns slab reads, counts, inserts, updates and deletes into parameterized T-SQL against an
 * allowed view or the base table. The constructor indexes the property schema by name, ignoring
 * case, and stores the allowed view names. Each Build method first resolves the target through
 * ValidateAndFormatViewContext and then appends clauses. Every value is bound as a parameter:
 * CreateParameter picks the SqlDbType from the schema entry or from the value's own type, and
 * coerces the value to match. A single paramIndex counter is passed by ref through
 * BuildWhereClause, BuildClauseSql and AppendOrderBy, so every generated placeholder within one
 * statement gets a distinct number.
 */
using System.Data;
using System.Text.Json;
using Microsoft.Data.SqlClient;

namespace GalleVan.Data.Slab;

/// <summary>
/// Builds parameterized SQL queries that map developer-friendly properties, like 'EnglishTitle' to 
/// the actual underlying database column names.
/// </summary>
internal class SlabSqlBuilder
{
    /// <summary>
    /// Property definitions keyed by Name, ignoring case; used to resolve canonical column names,
    /// to skip computed properties on writes and to choose parameter types.
    /// </summary>
    private readonly IReadOnlyDictionary<string, SlabPropertyDefinition> _schema;
    /// <summary>
    /// View names accepted by ValidateAndFormatViewContext, compared ignoring case; "dbo.Slabs" is
    /// accepted separately and does not need to be listed here.
    /// </summary>
    private readonly HashSet<string> _validViews;

    public SlabSqlBuilder(
        IReadOnlyList<SlabPropertyDefinition> schema,
        IReadOnlyList<string> validViews)
    {
        // ToDictionary throws if two definitions have names that differ only by case, so the
        // schema must have unique names under case-insensitive comparison.
        _schema = schema.ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
        // Duplicate view names are collapsed silently by the set.
        _validViews = new HashSet<string>(validViews, StringComparer.OrdinalIgnoreCase);
    }

    #region Query Generation

    /// <summary>
    /// Builds a parameterized SELECT query for searching slabs.
    /// </summary>
    public (string Sql, SqlParameter[] Parameters) BuildSelect(
        string viewContext,
        Guid? slabId = default,
        string? inventoryId = null,
        SlabQuery? query = null
    )
    {
        var sql = new System.Text.StringBuilder();
        var parameters = new List<SqlParameter>();
        // Numbering starts at 0 for each statement. For example, with both slabId and inventoryId
        // supplied they take @p0 and @p1, and the filter parameters start at @p2.
        var paramIndex = 0;

        // Validate and format view name
        var viewName = ValidateAndFormatViewContext(viewContext);

        // SELECT clause
        sql.Append($"SELECT * FROM {viewName}");

        // WHERE clauses
        var whereConditions = new List<string>();

        // View-specific parameters
        if (slabId.HasValue)
        {
            // The current index is written into the SQL here and only incremented when the
            // matching parameter is created on the next line, so the placeholder and the parameter
            // name agree.
            whereConditions.Add($"[SlabID] = @p{paramIndex}");
            parameters.Add(
                new SqlParameter($"@p{paramIndex++}", SqlDbType.UniqueIdentifier) { Value = slabId.Value }
            );
        }

        // An empty string still adds a condition; only null skips it.
        if (inventoryId is not null)
        {
            whereConditions.Add($"[InventoryID] = @p{paramIndex}");
            parameters.Add(
                new SqlParameter($"@p{paramIndex++}", SqlDbType.NVarChar, 64) { Value = inventoryId }
            );
        }

        // User-defined filters
        if (query?.Filter is { IsEmpty: false } filter)
        {
            // paramIndex is passed by ref so that the filter's placeholders continue after the
            // ones already used for slabId and inventoryId.
            var filterClause = BuildWhereClause(query.Filter, parameters, ref paramIndex);

            // An empty result means every clause was dropped (for example an In with an empty
            // list), so no condition is added and no stray AND is produced.
            if (!string.IsNullOrEmpty(filterClause))
            {
                whereConditions.Add(filterClause);
            }
        }

        // Combine WHERE conditions
        if (whereConditions.Count > 0)
        {
            sql.Append(" WHERE ");
            sql.Append(string.Join(" AND ", whereConditions));
        }

        // ORDER BY clause
        AppendOrderBy(sql, query, parameters, ref paramIndex);

        // OFFSET/FETCH for pagination
        if (query?.Offset is not null || query?.Limit is not null)
        {
            // Only add default ORDER BY if we don't already have one from SortBy or Ranking
            if (query?.Ranking is not { Terms.Count: > 0, Fields.Count: > 0 } && (query?.SortBy == null || query.SortBy.Count == 0))
            {
                // OFFSET/FETCH requires an ORDER BY. When no ranking or sort was requested, SlabID
                // gives paging a stable order. The condition mirrors AppendOrderBy: a Ranking with
                // no terms or no fields emits no ORDER BY there, so it counts as absent here.
                sql.Append(" ORDER BY [SlabID]");
            }

            // Paging uses the fixed names @offset and @limit rather than the counter; they cannot
            // clash with the numbered @p and @r names. When only Limit is given, the offset
            // defaults to 0.
            sql.Append(" OFFSET @offset ROWS");
            parameters.Add(
                new SqlParameter("@offset", SqlDbType.Int) { Value = query?.Offset ?? 0 }
            );

            // With Offset but no Limit, OFFSET alone is emitted and all remaining rows are
            // returned.
            if (query?.Limit is not null)
            {
                sql.Append(" FETCH NEXT @limit ROWS ONLY");
                parameters.Add(
                    new SqlParameter("@limit", SqlDbType.Int) { Value = query.Limit.Value }
                );
            }
        }

        // Copies the collected parameters into the returned array, in the order they were added.
        return (sql.ToString(), [.. parameters]);
    }

    /// <summary>
    /// Builds a COUNT query matching the same filters as BuildSelect.
    /// </summary>
    public (string Sql, SqlParameter[] Parameters) BuildCount(
        string viewContext,
        SlabQuery? query = null
    )
    {
        var sql = new System.Text.StringBuilder();
        var parameters = new List<SqlParameter>();
        var paramIndex = 0;

        var viewName = ValidateAndFormatViewContext(viewContext);

        // Only query.Filter narrows the count; sorting, paging and the slabId or inventoryId
        // arguments of BuildSelect do not exist here.
        sql.Append($"SELECT COUNT(*) FROM {viewName}");

        // Same WHERE logic as BuildSelect
        if (query?.Filter is { IsEmpty: false } filter)
        {
            // Numbering starts fresh at @p0 because this is a separate statement.
            var filterClause = BuildWhereClause(query.Filter, parameters, ref paramIndex);

            if (!string.IsNullOrEmpty(filterClause))
            {
                sql.Append(" WHERE ");
                sql.Append(filterClause);
            }
        }

        return (sql.ToString(), [.. parameters]);
    }

    #endregion

    #region Filter Clause Building

    /// <summary>
    /// Recursively builds a WHERE clause from a CompositeFilter.
    /// </summary>
    internal string BuildWhereClause(
        CompositeFilter filter,
        List<SqlParameter> parameters,
        ref int paramIndex
    )
    {
        // Holds the SQL for each clause and each non-empty child group at this level; all of them
        // are joined with this filter's Logic at the end.
        var conditions = new List<string>();

        // Process clauses at this level
        if (filter.Clauses is not null)
        {
            foreach (var clause in filter.Clauses)
            {
                // The SQL uses the validated, bracket-escaped name, while the raw clause.Column is
                // still passed down so that CreateParameter can look up the schema type.
                var columnName = ValidateColumnName(clause.Column);
                var condition = BuildClauseSql(columnName, clause, parameters, ref paramIndex);

                // A null from BuildClauseSql means an unsupported operator or an unusable In
                // value; that clause is left out instead of failing the query.
                if (condition is not null)
                {
                    conditions.Add(condition);
                }
            }
        }

        // Process child composite filters
        if (filter.Children is not null)
        {
            foreach (var child in filter.Children)
            {
                if (!child.IsEmpty)
                {
                    // The recursion shares the same parameter list and counter, so numbering
                    // continues across nesting levels.
                    var childClause = BuildWhereClause(child, parameters, ref paramIndex);

                    if (!string.IsNullOrEmpty(childClause))
                    {
                        // The parentheses keep a child's own AND/OR grouping intact inside its
                        // parent. For example, an And with clauses a and b plus an Or child with c
                        // and d gives "[a] = @p0 AND [b] = @p1 AND ([c] = @p2 OR [d] = @p3)".
                        conditions.Add($"({childClause})"); // Parentheses for grouping
                    }
                }
            }
        }

        if (conditions.Count == 0)
        {
            return string.Empty;
        }

        // Combine with AND or OR
        var join = filter.Logic == FilterLogic.And ? " AND " : " OR ";

        // Any Logic value other than And is joined with OR.
        return string.Join(join, conditions);
    }

    /// <summary>
    /// Builds SQL for a single filter clause.
    /// </summary>
    private string? BuildClauseSql(
        string columnName,
        FilterClause clause,
        List<SqlParameter> parameters,
        ref int paramIndex
    )
    {
        // Returns a SQL fragment and, for each bound value, adds a parameter and advances
        // paramIndex; returns null for unhandled operators.
        switch (clause.Operator)
        {
            case FilterOperator.IsNull:
                return $"[{columnName}] IS NULL";

            case FilterOperator.IsNotNull:
                return $"[{columnName}] IS NOT NULL";

            case FilterOperator.Equals:
                // In SQL, "= NULL" never evaluates to true, so a null Equals value is rewritten as
                // IS NULL, and a null NotEquals value (below) as IS NOT NULL.
                if (clause.Value is null)
                {
                    return $"[{columnName}] IS NULL";
                }
                parameters.Add(CreateParameter($"@p{paramIndex}", clause.Column, clause.Value));
                return $"[{columnName}] = @p{paramIndex++}";

            case FilterOperator.NotEquals:
                if (clause.Value is null)
                {
                    return $"[{columnName}] IS NOT NULL";
                }
                parameters.Add(CreateParameter($"@p{paramIndex}", clause.Column, clause.Value));
                return $"[{columnName}] <> @p{paramIndex++}";

            case FilterOperator.Contains:
                // LIKE patterns are always bound as NVARCHAR(max), bypassing schema typing. A null
                // value becomes "%%", which matches every non-null value.
                var containsPattern = "%" + EscapeLikePattern(clause.Value?.ToString() ?? "") + "%";
                parameters.Add(new SqlParameter($"@p{paramIndex}", SqlDbType.NVarChar, -1) { Value = containsPattern });
                return $"[{columnName}] LIKE @p{paramIndex++}";

            case FilterOperator.StartsWith:
                // Only the value's text is escaped, so the trailing % stays a real wildcard. For
                // example, "A_1" becomes "A[_]1%".
                var startsWithPattern = EscapeLikePattern(clause.Value?.ToString() ?? "") + "%";
                parameters.Add(new SqlParameter($"@p{paramIndex}", SqlDbType.NVarChar, -1) { Value = startsWithPattern });
                return $"[{columnName}] LIKE @p{paramIndex++}";

            case FilterOperator.EndsWith:
                var endsWithPattern = "%" + EscapeLikePattern(clause.Value?.ToString() ?? "");
                parameters.Add(new SqlParameter($"@p{paramIndex}", SqlDbType.NVarChar, -1) { Value = endsWithPattern });
                return $"[{columnName}] LIKE @p{paramIndex++}";

            case FilterOperator.GreaterThan:
                parameters.Add(CreateParameter($"@p{paramIndex}", clause.Column, clause.Value));
                return $"[{columnName}] > @p{paramIndex++}";

            case FilterOperator.GreaterThanOrEqual:
                parameters.Add(CreateParameter($"@p{paramIndex}", clause.Column, clause.Value));
                return $"[{columnName}] >= @p{paramIndex++}";

            case FilterOperator.LessThan:
                parameters.Add(CreateParameter($"@p{paramIndex}", clause.Column, clause.Value));
                return $"[{columnName}] < @p{paramIndex++}";

            case FilterOperator.LessThanOrEqual:
                parameters.Add(CreateParameter($"@p{paramIndex}", clause.Column, clause.Value));
                return $"[{columnName}] <= @p{paramIndex++}";

            // Captures both indexes before building the text. For example, starting at paramIndex
            // 3 this yields "BETWEEN @p3 AND @p4" and leaves the counter at 5.
            case FilterOperator.Between:
                parameters.Add(CreateParameter($"@p{paramIndex}", clause.Column, clause.Value));
                var p1 = paramIndex++;

                parameters.Add(CreateParameter($"@p{paramIndex}", clause.Column, clause.ValueTo));
                var p2 = paramIndex++;

                return $"[{columnName}] BETWEEN @p{p1} AND @p{p2}";

            case FilterOperator.In:
                // A value that is not enumerable cannot form an IN list, so the clause is dropped.
                if (clause.Value is not System.Collections.IEnumerable collection)
                {
                    return null;
                }

                var inParams = new List<string>();

                // Each item gets its own parameter, typed through the schema. For example, [1, 2,
                // 3] starting at index 0 gives "IN (@p0, @p1, @p2)".
                foreach (var item in collection)
                {
                    parameters.Add(
                        CreateParameter($"@p{paramIndex}", clause.Column, item)
                    );
                    inParams.Add($"@p{paramIndex++}");
                }

                // An empty collection returns null, because "IN ()" is not valid SQL.
                return inParams.Count > 0
                    ? $"[{columnName}] IN ({string.Join(", ", inParams)})"
                    : null;

            default:
                return null;
        }
    }

    #endregion

    #region Sorting and Paging

    /// <summary>
    /// Escapes special characters ([, % and _) in SQL LIKE patterns.
    /// </summary>
    private static string EscapeLikePattern(string pattern)
    {
        // Escape wildcards by wrapping them in brackets
        return pattern
            .Replace("[", "[[]")
            .Replace("%", "[%]")
            .Replace("_", "[_]");
    }

    /// <summary>
    /// Appends ORDER BY clause combining search ranking and sort columns.
    /// </summary>
    private void AppendOrderBy(
        System.Text.StringBuilder sql,
        SlabQuery? query,
        List<SqlParameter> parameters,
        ref int paramIndex
    )
    {
        // Ranking needs both terms and fields; if either list is empty it contributes nothing.
        // BuildSelect checks the same condition when it decides whether to add the default paging
        // order.
        var hasRanking = query?.Ranking is { Terms.Count: > 0, Fields.Count: > 0 };
        var hasSort = query?.SortBy?.Count > 0;

        if (!hasRanking && !hasSort)
        {
            return;
        }

        // Ranking comes first, so ranked rows lead, and the sort columns only order rows within
        // each rank.
        sql.Append(" ORDER BY ");
        var first = true;

        if (hasRanking)
        {
            var ranking = query!.Ranking!;
            // Order by whether the match is in the specified fields
            // Using CASE expression to prioritize items where match is in specified fields
            var termParams = new List<string>();

            // Term parameters use the @r prefix but share the @p counter, so their numbers never
            // repeat within the statement.
            foreach (var term in ranking.Terms)
            {
                var param = $"@r{paramIndex}";
                parameters.Add(new SqlParameter(param, SqlDbType.NVarChar, 256) { Value = term });
                termParams.Add(param);
                paramIndex++;
            }

            // The same term placeholders are reused for every ranking field. For example, terms
            // ["a","b"] and fields [X, Y] starting at index 2 give "CASE WHEN [X] IN (@r2, @r3) OR
            // [Y] IN (@r2, @r3) THEN 0 ELSE 1 END".
            var termList = string.Join(", ", termParams);

            sql.Append("CASE WHEN ");

            for (var i = 0; i < ranking.Fields.Count; i++)
            {
                if (i > 0)
                {
                    sql.Append(" OR ");
                }

                // Ranking matches are exact equality through IN, not substring matches; rows
                // matching in any field get 0 and sort ahead of the rest.
                var column = ValidateColumnName(ranking.Fields[i]);
                sql.Append($"[{column}] IN ({termList})");
            }

            sql.Append(" THEN 0 ELSE 1 END");
            // Clearing the flag makes the first sort column below be preceded by a comma.
            first = false;
        }

        // Then add user-specified sort columns
        if (hasSort)
        {
            // Columns are applied in list order and ascend unless Descending is set.
            foreach (var sortDescriptor in query!.SortBy)
            {
                if (!first)
                {
                    sql.Append(", ");
                }
                first = false;

                var column = ValidateColumnName(sortDescriptor.Column);
                sql.Append($"[{column}]");

                if (sortDescriptor.Descending)
                {
                    sql.Append(" DESC");
                }
            }
        }
    }

    #endregion

    #region Write Operations

    /// <summary>
    /// Builds a parameterized INSERT statement for creating a slab.
    /// </summary>
    public (string Sql, SqlParameter[] Parameters, Guid SlabId) BuildInsert(
        string viewContext,
        SlabWriteRequest request
    )
    {
        // The view is resolved before the SlabID check, so an unknown view is reported first.
        var viewName = ValidateAndFormatViewContext(viewContext);
        var parameters = new List<SqlParameter>();
        var paramIndex = 0;
        var columns = new List<string>();
        var values = new List<string>();

        // Properties that are auto-populated by SQL triggers or defaults
        var autoHandled = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "ValidFrom",
            "ValidTo",
            "LastChangedBy",
        };

        // Add all properties from request
        Guid slabId;

        // SlabID is required for insert operations
        if (
            request.Properties.TryGetValue("SlabID", out var slabIdObj)
            && slabIdObj is Guid slabIdValue
        )
        {
            // Only a value that is already a Guid is accepted; a GUID given as a string, or a
            // missing key, leads to the exception below.
            slabId = slabIdValue;
        }
        else
        {
            throw new ArgumentException("SlabID is required for insert operations", nameof(request));
        }

        // SlabID is not in the skip set, so it is written as a column along with the other
        // properties; the keys are the request's own names.
        foreach (var (key, value) in request.Properties)
        {
            // Skip auto-handled properties
            if (autoHandled.Contains(key))
                continue;

            // Computed schema properties are skipped. Keys not found in the schema are still
            // written, under their escaped names.
            if (_schema.TryGetValue(key, out var schemaProp) && schemaProp.IsComputed)
                continue;

            var columnName = ValidateColumnName(key);
            columns.Add($"[{columnName}]");

            var paramName = $"@p{paramIndex}";
            values.Add(paramName);
            // The original key, not the escaped column name, is used for the schema lookup that
            // decides the parameter type.
            parameters.Add(CreateParameter(paramName, key, value));
            paramIndex++;
        }

        var sql = $"INSERT INTO {viewName} ({string.Join(", ", columns)}) " +
                  $"VALUES ({string.Join(", ", values)})";

        // The SlabID from the request is returned so the caller knows the new row's key without
        // reading it back.
        return (sql, [.. parameters], slabId);
    }

   /// <summary>
    /// Builds a parameterized UPDATE statement for modifying a slab.
    /// </summary>
    public (string Sql, SqlParameter[] Parameters) BuildUpdate(
        string viewContext,
        Guid slabId,
        SlabWriteRequest request
    )
    {
        // This check runs before the view is resolved, so an empty request is rejected even for an
        // unknown view.
        if (request.Properties.Count == 0)
        {
            throw new ArgumentException("No properties to update", nameof(request));
        }

        var viewName = ValidateAndFormatViewContext(viewContext);
        var parameters = new List<SqlParameter>();
        var paramIndex = 0;
        var sets = new List<string>();

        // Properties SQL triggers manage, not the compiled statement
        var autoHandled = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "ValidFrom",
            "ValidTo",
            "LastChangedBy",
        };

        // Add SET clauses
        foreach (var (key, value) in request.Properties)
        {
            // SlabID is the row key used in the WHERE clause and is never part of SET.
            if (key.Equals("SlabID", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            if (autoHandled.Contains(key))
            {
                continue;
            }

            if (_schema.TryGetValue(key, out var p) && p.IsComputed)
            {
                continue;
            }

            var columnName = ValidateColumnName(key);
            sets.Add($"[{columnName}] = @p{paramIndex}");
            parameters.Add(CreateParameter($"@p{paramIndex}", key, value));
            paramIndex++;
        }

        // Also thrown when properties were supplied but all of them were skipped (SlabID,
        // trigger-managed or computed).
        if (sets.Count == 0)
        {
            throw new ArgumentException("No valid properties to update", nameof(request));
        }

        // Add WHERE clause
        parameters.Add(
            new SqlParameter("@slabId", SqlDbType.UniqueIdentifier) { Value = slabId }
        );

        // The key uses the fixed name @slabId outside the @p numbering, so it cannot collide with
        // the SET parameters.
        var sql =
            $"UPDATE {viewName} SET {string.Join(", ", sets)} " +
            $"WHERE [SlabID] = @slabId";

        return (sql, [.. parameters]);
    }

    /// <summary>
    /// Builds a parameterized DELETE statement for removing a slab.
    /// </summary>
    public (string Sql, SqlParameter[] Parameters) BuildDelete(
        string viewContext,
        Guid slabId
    )
    {
        var viewName = ValidateAndFormatViewContext(viewContext);

        // Removes only rows whose SlabID matches; nothing is validated beyond the view name.
        var sql = $"DELETE FROM {viewName} " +
                  $"WHERE [SlabID] = @slabId";

        var parameters = new[]
        {
            new SqlParameter("@slabId", SqlDbType.UniqueIdentifier) { Value = slabId },
        };

        return (sql, parameters);
    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// Validates a view context and returns the formatted view name.
    /// </summary>
    internal string ValidateAndFormatViewContext(string viewContext)
    {
        // Null, empty or whitespace-only names are rejected before any lookup.
        if (string.IsNullOrWhiteSpace(viewContext))
        {
            throw new ArgumentException("View context is required", nameof(viewContext));
        }

        // Handle base table separately
        if (viewContext.Equals("dbo.Slabs", StringComparison.OrdinalIgnoreCase))
        {
            // The base table bypasses _validViews and keeps its own schema.
            return "[dbo].[Slabs]";
        }

        // Validate against known views
        if (!_validViews.Contains(viewContext))
        {
            // Every other name must be in the allowed set, so callers cannot name arbitrary
            // objects.
            throw new ArgumentException($"Unknown view: {viewContext}", nameof(viewContext));
        }

        // Escape brackets for bracketed identifier
        var escapedViewName = viewContext.Replace("]", "]]");
        // Allowed views are placed in the SSSlabBrowser schema, with any "]" doubled so the name
        // stays one bracketed identifier. For example, "Active" becomes
        // "[SSSlabBrowser].[Active]".
        return $"[SSSlabBrowser].[{escapedViewName}]";
    }

    /// <summary>
    /// Validates and normalizes a column name, using schema mapping if available.
    /// </summary>
    private string ValidateColumnName(string columnName)
    {
        // Built-in columns (not in schema)
        var builtInColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SlabID",
            "InventoryID",
            "ParentSlabUID",
            "Template",
            "CalibrationUID",
            "CreationDate",
            "ValidFrom",
            "ValidTo",
            "LastChangedBy",
        };

        // Built-in names are returned exactly as the caller spelled them.
        if (builtInColumns.Contains(columnName))
        {
            return columnName;
        }

        // Check user schema
        if (_schema.TryGetValue(columnName, out var property))
        {
            // Schema matches return the definition's own casing rather than the caller's spelling.
            // For example, "englishtitle" becomes "EnglishTitle".
            return property.Name.Replace("]", "]]");
        }

        // Escape brackets for safety
        return columnName.Replace("]", "]]");
    }

    /// <summary>
    /// Creates a SQL parameter with type inference based on property schema and value.
    /// For schema properties, uses the property's type. Otherwise, infers the type from the value.
    /// </summary>
    private SqlParameter CreateParameter(string paramName, string propertyOrColumnName, object? value)
    {
        // Unwrap JsonElement if present (from filter parsing)
        value = UnwrapJsonElement(value);

        // Handle null
        if (value is null || value is DBNull)
        {
            // A null or DBNull value becomes an untyped DBNull parameter, whatever the schema
            // type.
            return new SqlParameter(paramName, DBNull.Value);
        }

        // Handle Guid
        if (value is Guid)
        {
            // A Guid is typed as UniqueIdentifier before the schema lookup, so schema types do not
            // apply to Guid values.
            return new SqlParameter(paramName, SqlDbType.UniqueIdentifier) { Value = value };
        }

        // Strategy 1: Try user property lookup first
        if (_schema.TryGetValue(propertyOrColumnName, out var prop))
        {
            var sqlType = GetSqlDbType(prop.Type, prop.NumericType);
            // The value is converted to match the schema-derived type. For example, a Choice
            // property given 5 is bound as NVarChar with the string "5".
            var coerced = CoerceValue(value, sqlType);
            var param = new SqlParameter(paramName, sqlType) { Value = coerced };

            // Set size for NVARCHAR types
            if (sqlType is SqlDbType.NVarChar)
            {
                // TextBlob properties get NVARCHAR(max); every other NVarChar-mapped property gets
                // size 64.
                param.Size = prop.Type is SlabPropertyType.TextBlob ? -1 : 64;
            }

            return param;
        }

        // Strategy 2: Fallback to value-based inference
        SqlParameter matchValue;
        switch (value)
        {
            case Guid guid:
                matchValue = new SqlParameter(paramName, SqlDbType.UniqueIdentifier) { Value = value };
                break;

            case int i:
                matchValue = new SqlParameter(paramName, SqlDbType.Int) { Value = value };
                break;

            case long l:
                matchValue = new SqlParameter(paramName, SqlDbType.BigInt) { Value = value };
                break;

            case double d:
                matchValue = new SqlParameter(paramName, SqlDbType.Float) { Value = value };
                break;

            case decimal dec:
                matchValue = new SqlParameter(paramName, SqlDbType.Decimal) { Value = value };
                break;

            case bool b:
                matchValue = new SqlParameter(paramName, SqlDbType.Bit) { Value = value };
                break;

            case DateTime dt:
                matchValue = new SqlParameter(paramName, SqlDbType.DateTime2) { Value = value };
                break;

            case string s:
                // Without a schema entry, strings longer than 64 characters are bound as
                // NVARCHAR(max). For example, a 70-character value gets size -1.
                matchValue = new SqlParameter(paramName, SqlDbType.NVarChar, s.Length > 64 ? -1 : 64) { Value = value };
                break;

            default:
                // Other CLR types are left for SqlClient to infer from the value.
                matchValue = new SqlParameter(paramName, value);
                break;
        }

        return matchValue;
    }

    /// <summary>
    /// Maps SlabPropertyType to SqlDbType for parameterized queries.
    /// </summary>
    private static SqlDbType GetSqlDbType(SlabPropertyType type, string? numericType) => type switch
    {
        SlabPropertyType.TextBlob => SqlDbType.NVarChar,
        SlabPropertyType.Text32 => SqlDbType.NVarChar,
        SlabPropertyType.Choice => SqlDbType.NVarChar,
        SlabPropertyType.Hierarchy => SqlDbType.NVarChar,
        SlabPropertyType.Label => SqlDbType.NVarChar,
        SlabPropertyType.Numeric => numericType?.ToLowerInvariant() switch
        {
            "int" or "integer" => SqlDbType.Int,
            "bigint" or "long" => SqlDbType.BigInt,
            _ => SqlDbType.Float,
        },
        SlabPropertyType.Currency => SqlDbType.Decimal,
        SlabPropertyType.Date => SqlDbType.DateTime2,
        SlabPropertyType.Boolean => SqlDbType.Bit,
        SlabPropertyType.L => SqlDbType.Float,
        _ => SqlDbType.NVarChar, // Fallback for unknown types
    };

    /// <summary>
    /// Unwraps JsonElement to its underlying CLR type for SQL parameter creation.
    /// The API reads its JSON body values through this too, so an array arrives as a list.
    /// </summary>
    internal static object? UnwrapJsonElement(object? value)
    {
        // Any value that is not a JsonElement is returned unchanged.
        if (value is not JsonElement element)
        {
            return value;
        }

        // Strings that parse as a GUID become Guid. Numbers are tried as Int32, then Int64, then
        // Double, so 5 becomes int, 3000000000 becomes long, and 1.5 becomes double. Arrays unwrap
        // recursively into a List, which the In operator then enumerates. Objects return their raw
        // JSON text.
        return element.ValueKind switch
        {
            JsonValueKind.Undefined or JsonValueKind.Null => null,
            JsonValueKind.String => element.TryGetGuid(out var guid) ? guid : element.GetString(),
            JsonValueKind.Number => element.TryGetInt32(out var i)
                ? (object)i
                : (element.TryGetInt64(out var l) ? (object)l : element.GetDouble()),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            JsonValueKind.Array => element.EnumerateArray().Select(e => UnwrapJsonElement(e)).ToList(),
            _ => element.GetRawText(),
        };
    }

    /// <summary>
    /// Coerces a value to the appropriate type for SQL parameter.
    /// </summary>
    private static object? CoerceValue(object? value, SqlDbType sqlType)
    {
        // Null is returned as-is; CreateParameter has already turned a null value into DBNull
        // before calling here.
        if (value is null)
        {
            return null;
        }

        // Numeric conversions
        switch (sqlType)
        {
            // Every value bound to an NVarChar column is sent as its ToString text.
            case SqlDbType.NVarChar:
                return value.ToString();

            case SqlDbType.Float:
                if (value is int i)
                {
                    return (double)i;
                }

                if (value is long l)
                {
                    return (double)l;
                }

                if (value is string sFloat && double.TryParse(sFloat, out var d))
                {
                    return d;
                }

                break;

            // The (int) casts drop any fraction, so a double of 2.9 becomes 2; strings must parse
            // with int.TryParse or they pass through unchanged.
            case SqlDbType.Int:
                if (value is long lLong)
                {
                    return (int)lLong;
                }

                if (value is double dInt)
                {
                    return (int)dInt;
                }

                if (value is string sInt && int.TryParse(sInt, out var i2))
                {
                    return i2;
                }

                break;

            // Only int and double are converted here; strings reach the parameter unchanged.
            case SqlDbType.BigInt:
                if (value is int iInt)
                {
                    return (long)iInt;
                }

                if (value is double dLong)
                {
                    return (long)dLong;
                }

                break;

            case SqlDbType.Decimal:
                if (value is int dInt2)
                {
                    return (decimal)dInt2;
                }

                if (value is long lDec)
                {
                    return (decimal)lDec;
                }

                if (value is double dDec)
                {
                    return (decimal)dDec;
                }

                if (value is string sDec && decimal.TryParse(sDec, out var dec))
                {
                    return dec;
                }

                break;

            // A string that is not "true" or "false" (ignoring case) becomes false, for example
            // "yes". Values of other types, such as long, fall through unchanged.
            case SqlDbType.Bit:
                if (value is int iBit)
                {
                    return iBit != 0;
                }

                if (value is string sBool)
                {
                    return bool.TryParse(sBool, out var b) && b;
                }

                break;

            case SqlDbType.DateTime2:
                // DateTime.TryParse uses the current culture, so the accepted date formats depend
                // on the server's locale.
                if (value is string sDate && DateTime.TryParse(sDate, out var dt))
                {
                    return dt;
                }

                break;

            case SqlDbType.UniqueIdentifier:
                if (value is string sGuid && Guid.TryParse(sGuid, out var guid))
                {
                    return guid;
                }

                break;
        }

        // Values with no matching conversion, or that fail to parse, are returned unchanged, and
        // the parameter's SqlDbType governs any conversion when the statement runs.
        return value;
    }

    #endregion
}
