/*
 * Builds one delimited string from separate items while keeping each item's raw text in _items
 * beside the rendered text in _builder. Each Append or AppendFormat call turns its input into one
 * string and hands it to addItem. addItem records the item, writes the delimiter before every item
 * but the first, applies the optional escape and wraps the item in double quotes when Enquote is
 * on. Changing Enquote or calling SetEscape replays all stored items through rebuild, so new
 * settings also cover earlier items. ToString, Length, the indexer and CopyTo work on the rendered
 * text only.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace PelleVio
{
    public class StringBuilderDelimited
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited()
        {
            // With no delimiter given, Delimiter stays empty and items are simply joined.
            _builder = new StringBuilder();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited(string delimiter)
        {
            _builder = new StringBuilder();
            Delimiter = delimiter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited(string delimiter, int capacity)
        {
            _builder = new StringBuilder(capacity);
            Delimiter = delimiter;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited(string delimiter, string value)
        {
            _builder = new StringBuilder(value);
            Delimiter = delimiter;
            // A non-empty seed becomes the first item, so the next Append gets a delimiter before
            // it and rebuild re-renders the seed. An empty seed is not recorded, so the next
            // Append starts without a delimiter.
            if (_builder.Length > 0) _items.Add(_builder.ToString());
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited(string delimiter, int capacity, int maxCapacity)
        {
            _builder = new StringBuilder(capacity, maxCapacity);
            Delimiter = delimiter;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited(string delimiter, string value, int capacity)
        {
            _builder = new StringBuilder(value, capacity);
            Delimiter = delimiter;
            if (_builder.Length > 0) _items.Add(_builder.ToString());
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited(string delimiter, string value, int startIndex, int length, int capacity)
        {
            _builder = new StringBuilder(value, startIndex, length, capacity);
            Delimiter = delimiter;
            if (_builder.Length > 0) _items.Add(_builder.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void rebuild()
        {
            // Copied first because addItem adds each item back to _items; enumerating _items while
            // adding to it would throw.
            var items = _items.ToArray();
            _items.Clear();
            // Clear keeps the builder's capacity, unlike the public Clear method, which makes a
            // new builder.
            _builder.Clear();
            foreach (var item in items)
            {
                addItem(item);
            }
        }

        /// <summary>
        /// Raw item text before escaping and quoting; rebuild re-renders the output from this list.
        /// </summary>
        private readonly List<string> _items = new List<string>();

        private StringBuilder _builder;

        /// <summary>
        /// Only the constructors set this, so the delimiter cannot change once the instance exists.
        /// </summary>
        private string _delimiter = String.Empty;
        /// <summary>
        /// Null until SetEscape is called; a null or empty target turns escaping off.
        /// </summary>
        private string _escapeTarget;
        private string _escapeCode;

        private bool _enquote;

        private string Delimiter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _delimiter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _delimiter = value; }
        }

        private string EscapeTarget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _escapeTarget; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _escapeTarget = value; }
        }

        private string EscapeCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _escapeCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _escapeCode = value; }
        }

        public bool Enquote
        { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _enquote;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // An unchanged value skips the rebuild, so re-setting the same value costs
                // nothing.
                if (_enquote == value) return;
                _enquote = value;
                rebuild();
            }
        }

        /// <summary>
        /// Passing a null or empty target disables escaping. Either way, rebuild re-renders every
        /// stored item under the new rule.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetEscape(string target, string escapeCode)
        {
            EscapeTarget = target;
            EscapeCode = escapeCode;
            rebuild();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addItem(string value)
        {
            var text = value ?? String.Empty;
            _items.Add(text);
            // The item is added before this test, so a count above one means it is not the first.
            // Null text still takes a slot: items a, null and b with delimiter "," give a,,b.
            if (_items.Count > 1)
            {
                _builder.Append(Delimiter);
            }
            if (!String.IsNullOrEmpty(EscapeTarget))
            {
                // Each occurrence of the target gets the code put in front of it. With target "
                // and code " the text a"b becomes a""b, or "a""b" once Enquote is on. The
                // delimiter is escaped only if it is the target.
                text = text.Replace(EscapeTarget, EscapeCode + EscapeTarget);
            }
            if (_enquote)
            {
                // Quotes are added after escaping, so the wrapping quotes are never escaped
                // themselves.
                _builder.Append('"').Append(text).Append('"');
            }
            else
            {
                _builder.Append(text);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            // The Delimiter, escape and Enquote settings survive, but a capacity given to the
            // constructor does not carry over to the new builder.
            _builder = new StringBuilder();
            _items.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited Append<T>(T value)
        {
            // Each call makes exactly one item: with delimiter ";", Append(12).Append("x") renders
            // 12;x.
            addItem(Convert.ToString(value));
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited Append(char value, int repeatCount)
        {
            addItem(new string(value, repeatCount));
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited Append(char[] value, int startIndex, int charCount)
        {
            addItem(new string(value, startIndex, charCount));
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited Append(string value, int startIndex, int count)
        {
            // A null string becomes an empty item instead of throwing.
            addItem(value?.Substring(startIndex, count));
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited AppendFormat(string format, object arg0)
        {
            addItem(String.Format(format, arg0));
            return this;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited AppendFormat(string format, params object[] args)
        {
            addItem(String.Format(format, args));
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited AppendFormat(IFormatProvider provider, string format, params object[] args)
        {
            addItem(String.Format(provider, format, args));
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited AppendFormat(string format, object arg0, object arg1)
        {
            addItem(String.Format(format, arg0, arg1));
            return this;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited AppendFormat(string format, object arg0, object arg1, object arg2)
        {
            addItem(String.Format(format, arg0, arg1, arg2));
            return this;
        }

        [ComVisible(false)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited AppendLine()
        {
            // The newline is its own item, so it gets a delimiter and quotes like any other: with
            // ",", Append("a").AppendLine() renders a, followed by the newline.
            addItem(Environment.NewLine);
            return this;
        }
        
        [ComVisible(false)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringBuilderDelimited AppendLine(string value)
        {
            // Here the newline is part of the item, so it ends up inside the quotes when Enquote
            // is on.
            addItem(value + Environment.NewLine);
            return this;
        }

        [ComVisible(false)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(int sourceIndex, char[] destination, int destinationIndex, int count)
        {
            // Indices count rendered characters, including delimiters, quotes and escape codes,
            // not item positions.
            _builder.CopyTo(sourceIndex, destination, destinationIndex, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int EnsureCapacity(int capacity)
        {
            return _builder.EnsureCapacity(capacity);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(StringBuilderDelimited sb)
        {
            // Compares the builders, not the item lists or the settings.
            return sb != null && _builder.Equals(sb._builder);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return _builder.ToString();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ToString(int startIndex, int length)
        {
            // For items a and b with delimiter ",", ToString(1, 1) returns the comma.
            return _builder.ToString(startIndex, length);
        }
        
        public int Capacity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _builder.Capacity;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // StringBuilder rejects a capacity below the current Length with an
                // ArgumentOutOfRangeException.
                _builder.Capacity = value;
            }
        }

        public int Length
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _builder.Length;
            }
        }

        public int MaxCapacity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _builder.MaxCapacity;
            }
        }

        public char this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Read-only view of the rendered text; there is no setter, so _items cannot drift
                // from _builder.
                return _builder[index];
            }
        }
    }
}
