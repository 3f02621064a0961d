/*
 * Renders one labelled editor for a single column value, picking the control from the column's
 * type and whether it is editable. Read-only columns show formatted text, or a static toggle for
 * booleans. Editable columns get a toggle, a combo box, a number input, a date picker or a plain
 * text box. Value may arrive as a CLR value or as a JsonElement, so small Get helpers normalise it
 * to string, bool, double or DateTime. The component never stores edits itself: every change goes
 * out through ValueChanged, and the parent must pass the new Value back in.
 */
using System.Text.Json;
using GalleVan.SlabManager.Models;
using GalleVan.SlabManager.Services;
namespace GalleVan.SlabManager.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;

/// <summary>
/// Holds no local copy of the value; what it shows is always the current Value parameter.
/// </summary>
public class PropertyField : ComponentBase
{
    [Parameter, EditorRequired] public ColumnDef Column { get; set; } = null!;
    [Parameter] public object? Value { get; set; }
    [Parameter] public EventCallback<object?> ValueChanged { get; set; }
    [Parameter] public List<ChoiceOptionDto>? Choices { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "field " + (Column.IsEditable ? "" : "readonly"));
        builder.OpenElement(2, "label");
        builder.AddContent(3, Column.DisplayTitle);
        if (Column.IsComputed)
        {
            builder.AddMarkupContent(4, "<span class=\"computed\">(computed)</span>");
        }
        builder.CloseElement();

        if (!Column.IsEditable)
        {
            if (Column.Type == "Boolean")
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "toggle readonly " + (GetBoolValue() ? "on" : ""));
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "readonly-value");
                builder.AddContent(9, FormatReadonlyValue());
                if (Column.HasUnits)
                {
                    builder.OpenElement(10, "span");
                    builder.AddAttribute(11, "class", "unit");
                    builder.AddContent(12, GetUnitSuffix());
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
        }
        else
        {
            switch (Column.Type)
            {
                case "Boolean":
                    builder.OpenElement(13, "div");
                    builder.AddAttribute(14, "class", "toggle " + (GetBoolValue() ? "on" : ""));
                    builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleBool));
                    builder.CloseElement();
                    break;
                // Choice and Hierarchy need a non-empty Choices list; without one they match no
                // other case and fall through to the plain text box.
                case "Choice" when Choices is { Count: > 0 }:
                    builder.OpenComponent<TelerikComboBox<ChoiceOptionDto, string>>(16);
                    builder.AddComponentParameter(17, "Data", Choices);
                    builder.AddComponentParameter(18, "Value", GetStringValue());
                    builder.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<string>(this, v => OnStringChanged(v)));
                    builder.AddComponentParameter(20, "TextField", "Display");
                    builder.AddComponentParameter(21, "ValueField", "Value");
                    builder.AddComponentParameter(22, "Filterable", true);
                    builder.AddComponentParameter(23, "ClearButton", true);
                    builder.AddComponentParameter(24, "Placeholder", "Select...");
                    builder.AddComponentParameter(25, "Width", "100%");
                    builder.CloseComponent();
                    break;
                case "Hierarchy" when Choices is { Count: > 0 }:
                    builder.OpenComponent<TelerikComboBox<ChoiceOptionDto, string>>(26);
                    builder.AddComponentParameter(27, "Data", Choices);
                    builder.AddComponentParameter(28, "Value", GetStringValue());
                    builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, v => OnStringChanged(v)));
                    builder.AddComponentParameter(30, "TextField", "Display");
                    builder.AddComponentParameter(31, "ValueField", "Value");
                    builder.AddComponentParameter(32, "Filterable", true);
                    builder.AddComponentParameter(33, "ClearButton", true);
                    builder.AddComponentParameter(34, "Placeholder", "Select...");
                    builder.AddComponentParameter(35, "Width", "100%");
                    builder.CloseComponent();
                    break;
                // Numeric columns with units are shown in display units and converted back to
                // storage units on change. Numeric columns without units use the raw value below.
                case "Numeric" when Column.HasUnits:
                    builder.OpenElement(36, "div");
                    builder.AddAttribute(37, "class", "numeric-input-group");
                    builder.OpenElement(38, "input");
                    builder.AddAttribute(39, "type", "number");
                    // Display value formatted with the unit's decimal places, not the raw stored
                    // number.
                    builder.AddAttribute(40, "value", GetDisplayNumeric());
                    builder.AddAttribute(41, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnNumericWithUnitsChanged));
                    builder.AddAttribute(42, "step", "any");
                    builder.CloseElement();
                    builder.AddMarkupContent(43, "\n                    ");
                    builder.OpenElement(44, "span");
                    builder.AddAttribute(45, "class", "unit");
                    builder.AddContent(46, GetUnitSuffix());
                    builder.CloseElement();
                    builder.CloseElement();
                    break;
                case "Numeric":
                case "Currency":
                    builder.OpenElement(47, "div");
                    builder.AddAttribute(48, "class", "numeric-input-group");
                    // Editable currency always shows a literal $, while the read-only path formats
                    // with the current culture's currency symbol.
                    if (Column.Type == "Currency")
                    {
                        builder.AddMarkupContent(49, "<span class=\"unit\">$</span>");
                    }
                    builder.OpenElement(50, "input");
                    builder.AddAttribute(51, "type", "number");
                    builder.AddAttribute(52, "value", GetRawNumeric());
                    builder.AddAttribute(53, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnNumericChanged));
                    builder.AddAttribute(54, "step", "any");
                    builder.CloseElement();
                    builder.CloseElement();
                    break;
                case "Date":
                    builder.OpenComponent<TelerikDatePicker<DateTime?>>(55);
                    builder.AddComponentParameter(56, "Value", GetDateValue());
                    builder.AddComponentParameter(57, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, v => OnDateChanged(v)));
                    builder.AddComponentParameter(58, "Width", "100%");
                    builder.AddComponentParameter(59, "Format", "MMM d, yyyy");
                    builder.CloseComponent();
                    break;
                default:
                    builder.OpenElement(60, "input");
                    builder.AddAttribute(61, "type", "text");
                    builder.AddAttribute(62, "value", GetStringValue());
                    builder.AddAttribute(63, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnStringChanged(e.Value?.ToString())));
                    builder.CloseElement();
                    break;
            }
        }
        builder.CloseElement();
    }

    string? GetStringValue()
    {
        if (Value is null) return null;
        // A JSON string is unwrapped without quotes; any other JSON kind returns its raw text, so
        // the number 12.5 gives "12.5".
        if (Value is JsonElement je) return je.ValueKind == JsonValueKind.String ? je.GetString() : je.ToString();
        return Value.ToString();
    }

    bool GetBoolValue()
    {
        if (Value is null) return false;
        if (Value is bool b) return b;
        // Only a JSON true counts; a JSON string "true" reads as false here.
        if (Value is JsonElement je) return je.ValueKind == JsonValueKind.True;
        // Plain strings parse case-insensitively, so "True" and "true" both give true; anything
        // unparsable gives false.
        return bool.TryParse(Value.ToString()!, out var r) && r;
    }

    double? GetRawDouble()
    {
        if (Value is null) return null;
        // A JsonElement must be a JSON number; a JSON string such as "12" gives null, whereas a
        // plain string "12" reaches the TryParse below and gives 12.
        if (Value is JsonElement je) return je.ValueKind == JsonValueKind.Number ? je.GetDouble() : null;
        if (Value is double d) return d;
        if (Value is decimal m) return (double)m;
        if (Value is float f) return f;
        if (Value is int i) return i;
        if (Value is long l) return l;
        return double.TryParse(Value.ToString(), out var r) ? r : null;
    }

    /// <summary>
    /// "G" keeps the shortest round-trip form, so 2.5 becomes "2.5" and a null value stays null,
    /// leaving the input empty.
    /// </summary>
    string? GetRawNumeric() => GetRawDouble()?.ToString("G");

    string? GetDisplayNumeric()
    {
        var raw = GetRawDouble();
        if (raw is null) return null;
        var displayValue = UnitConverter.ToDisplay(raw.Value, Column.Name, Column.NumericType, Column.NumericUnits);
        var actualUnit = UnitConverter.ResolveUnit(Column.NumericType, Column.NumericUnits);
        var decimals = UnitConverter.GetDecimalPlaces(Column.NumericType, actualUnit);
        // For example, if GetDecimalPlaces returns 2, a display value of 3.14159 renders as
        // "3.14".
        return displayValue.ToString($"F{decimals}");
    }

    DateTime? GetDateValue()
    {
        if (Value is null) return null;
        if (Value is DateTime d) return d;
        if (Value is JsonElement je && je.ValueKind == JsonValueKind.String && DateTime.TryParse(je.GetString(), out var r)) return r;
        return DateTime.TryParse(Value.ToString(), out var result) ? result : null;
    }

    string FormatReadonlyValue()
    {
        if (Column.Type == "Numeric" && Column.HasUnits)
        {
            var d = GetRawDouble();
            if (d is null) return "";
            // Keeps only the text before the first space, so a formatted result like "12.50 in"
            // becomes "12.50"; the unit is rendered separately by GetUnitSuffix.
            return UnitConverter.Format(d.Value, Column.Name, Column.NumericType, Column.NumericUnits).Split(' ')[0];
        }
        if (Column.Type is "Numeric" or "Currency")
        {
            var d = GetRawDouble();
            if (d is null) return "";
            // "C2" and "N2" use the current culture, so 1234.5 shows as "$1,234.50" or "1,234.50"
            // under en-US.
            return Column.Type == "Currency" ? d.Value.ToString("C2") : d.Value.ToString("N2");
        }
        if (Column.Type == "Date") return GetDateValue()?.ToString("MMM d, yyyy") ?? "";
        return GetStringValue() ?? "";
    }

    string GetUnitSuffix()
    {
        if (!Column.HasUnits) return "";
        var actualUnit = UnitConverter.ResolveUnit(Column.NumericType, Column.NumericUnits);
        var isArea = Column.NumericType == "Area";
        // Area columns get squared suffixes; an unknown resolved unit yields an empty suffix.
        return actualUnit switch
        {
            "Inch" => isArea ? "in²" : "in",
            "Foot" => isArea ? "ft²" : "ft",
            "Millimeter" => isArea ? "mm²" : "mm",
            "Centimeter" => isArea ? "cm²" : "cm",
            "Meter" => isArea ? "m²" : "m",
            _ => ""
        };
    }

    async Task OnStringChanged(string? value) => await ValueChanged.InvokeAsync(value);
    /// <summary>
    /// An empty or unparsable entry is sent as null, which clears the value rather than keeping the
    /// previous number.
    /// </summary>
    async Task OnNumericChanged(ChangeEventArgs e) { if (double.TryParse(e.Value?.ToString(), out var v)) await ValueChanged.InvokeAsync(v); else await ValueChanged.InvokeAsync(null); }
    /// <summary>
    /// The typed number is in display units, so it is converted back with ToStorage before being
    /// raised; unparsable input sends null.
    /// </summary>
    async Task OnNumericWithUnitsChanged(ChangeEventArgs e) { if (double.TryParse(e.Value?.ToString(), out var v)) { var storageValue = UnitConverter.ToStorage(v, Column.Name, Column.NumericType, Column.NumericUnits); await ValueChanged.InvokeAsync(storageValue); } else await ValueChanged.InvokeAsync(null); }
    async Task OnDateChanged(DateTime? value) => await ValueChanged.InvokeAsync(value);
    /// <summary>
    /// Sends the negation of the current Value; the toggle only changes once the parent passes the
    /// new Value back in.
    /// </summary>
    async Task ToggleBool() => await ValueChanged.InvokeAsync(!GetBoolValue());
}
