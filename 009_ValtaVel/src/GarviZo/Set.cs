using System;
using System.Collections;
using System.Collections.Generic;

namespace GarviZo
{
    /// <summary>
    /// Represents a generic, unordered collection of unique elements.
    /// Provides methods for set operations such as union, intersection, and equality comparison.
    /// Implements <see cref="System.Collections.IEnumerable"/> and <see cref="System.Collections.Generic.IEnumerable{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of elements in the set.</typeparam>
    public class Set<T> : IEnumerable, IEnumerable<T>
    {
        /// <summary>
        /// Elements live in a list, so insertion order is kept and every lookup is a linear scan
        /// using the element type's Equals.
        /// </summary>
        private List<T> m_list;
        /// <summary>
        /// Read by Add to decide whether a duplicate throws or is dropped; it can only be written,
        /// never read back from outside.
        /// </summary>
        private BadBehaviourResponses m_duplicateDataResponse;

        /// <summary>
        /// Defines options for handling attempts to add duplicate data to the <see cref="Set{T}"/>.
        /// </summary>
        public enum BadBehaviourResponses
        {
            /// <summary>
            /// Specifies that an exception should be thrown when attempting to add a duplicate element to the <see cref="Set{T}"/>.
            /// This indicates an error in data handling and immediate feedback.
            /// </summary>
            BeAggressive,

            /// <summary>
            /// Specifies that duplicate elements should be silently ignored when attempting to add them to the <see cref="Set{T}"/>.
            /// No exception is thrown, and the set remains unchanged regarding the duplicate.
            /// </summary>
            BeCool
        }

        #region Initialization
        /// <summary>
        /// Initializes a new instance of the <see cref="Set{T}"/> class.
        /// The set is initially empty, and duplicate items will throw an exception when added by default.
        /// </summary>
        public Set()
        {
            m_list = new List<T>();
            // A set made this way throws on the first duplicate Add, including through the
            // explicit conversion from a list.
            DuplicateDataResponse = BadBehaviourResponses.BeAggressive;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Set{T}"/> class by combining elements from an array of existing sets.
        /// The resulting set contains unique elements from all provided source sets.
        /// Duplicate items will be ignored by default.
        /// </summary>
        /// <param name="sources">An array of <see cref="Set{T}"/> instances from which to combine elements.</param>
        public Set(Set<T>[] sources)
        {
            // Must be set before the copy loop, because different sources may share elements and
            // Add would otherwise throw on the second copy.
            DuplicateDataResponse = BadBehaviourResponses.BeCool;
            m_list = new List<T>();
            // A null array or a null entry in it throws here; the elements end up in source order,
            // first occurrence kept.
            foreach (Set<T> source in sources)
            {
                foreach (T element in source)
                {
                    Add(element);
                }
            }
        }
        #endregion

        #region Methods and Operators
        /// <summary>
        /// Removes all elements from the <see cref="Set{T}"/>.
        /// </summary>
        public void Clear()
        {
            m_list.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="Set{T}"/> contains no elements.
        /// </summary>
        /// <returns><c>true</c> if the set is empty; otherwise, <c>false</c>.</returns>
        public bool IsEmpty()
        {
            return m_list.Count == 0;
        }

        /// <summary>
        /// Creates a new <see cref="List{T}"/> containing all unique elements of the <see cref="Set{T}"/>.
        /// </summary>
        /// <returns>A <see cref="List{T}"/> containing the unique elements of the set.</returns>
        public List<T> ToArrayList()
        {
            List<T> items = new List<T>(m_list);
            return items;
        }

        /// <summary>
        /// Removes a specific element from the <see cref="Set{T}"/>.
        /// An exception is thrown if the element is not in the set.
        /// </summary>
        /// <param name="target">The element to remove from the set.</param>
        /// <returns><c>true</c> if the element was successfully removed.</returns>
        /// <exception cref="Exception">Thrown if the element to be removed is not found in the set.</exception>
        public bool Remove(T target)
        {
            // List.Remove takes out only the first equal element, which is the single one while
            // the set holds no duplicates.
            bool b = m_list.Remove(target);
            if (!b)
            {
                // attempting to remove a non-existent item is illegal
                var illegalRemove = true;
                if (illegalRemove)
                {
                    // Removing an absent element throws rather than returning false, so callers
                    // should check Contains first.
                    throw new Exception("Trying t remove something not there");
                }
            }
            return b;
        }

        /// <summary>
        /// Adds an element to the <see cref="Set{T}"/>.
        /// If the element already exists in the set, the behavior is determined by the <see cref="DuplicateDataResponse"/> setting.
        /// </summary>
        /// <param name="member">The element to add.</param>
        /// <exception cref="Exception">Thrown if the element already exists in the set and <see cref="DuplicateDataResponse"/> is set to <see cref="BadBehaviourResponses.BeAggressive"/>.</exception>
        public void Add(T member)
        {
            // trying to add duplicate data
            if (m_list.IndexOf(member) > -1)
            {
                // duplicte data means we have a design error
                if (m_duplicateDataResponse == BadBehaviourResponses.BeAggressive)
                {
                    // Under the default BeAggressive setting a second copy of an equal element
                    // throws instead of being ignored.
                    throw new Exception("Duplicate data");
                }
                // BeCool means we silently reject duplicate data
                else if (m_duplicateDataResponse == BadBehaviourResponses.BeCool)
                {
                    // do nothing
                }
                else throw new Exception("Unknown response");
            }
            // no duplicate, add the member
            else
            {
                // Each Add scans the whole list, so building a set of n elements costs about n
                // squared comparisons.
                m_list.Add(member);
            }
        }

        /// <summary>
        /// Determines whether the <see cref="Set{T}"/> contains a specific element.
        /// </summary>
        /// <param name="target">The element to locate in the set.</param>
        /// <returns><c>true</c> if the element is found in the set; otherwise, <c>false</c>.</returns>
        public bool Contains(T target)
        {
            // Uses the element type's Equals, so two distinct objects with value equality count as
            // the same member.
            return m_list.IndexOf(target) > -1;
        }
        #endregion

        #region Properties and Indexers
        public int Count
        {
            get { return m_list.Count; }
        }

        /// <summary>
        /// Sets the strategy for handling attempts to add duplicate data to the set.
        /// </summary>
        public BadBehaviourResponses DuplicateDataResponse
        {
            // Setting this after elements exist changes only later Adds; elements already stored
            // are not checked again.
            set { m_duplicateDataResponse = value; }
        }
        #endregion

        #region Operators
        /// <summary>
        /// Provides an explicit conversion of a <see cref="List{T}"/> to a <see cref="Set{T}"/>.
        /// </summary>
        /// <param name="array">The list to convert.</param>
        /// <returns>The <see cref="Set{T}"/> containing the elements of the input list.</returns>
        public static explicit operator Set<T>(List<T> array)
        {
            Set<T> c = new Set<T>();
            foreach (T item in array)
            {
                // Goes through Add with the default BeAggressive setting, so a list such as {1, 2,
                // 1} throws on the second 1.
                c.Add(item);
            }
            return c;
        }

        /// <summary>
        /// Performs a union operation on two <see cref="Set{T}"/> instances (s1 + s2).
        /// The result set will contain unique elements from both input sets.
        /// </summary>
        /// <param name="s1">The first set.</param>
        /// <param name="s2">The second set.</param>
        /// <returns>A new <see cref="Set{T}"/> containing the union of <paramref name="s1"/> and <paramref name="s2"/>.</returns>
        public static Set<T> operator |(Set<T> s1, Set<T> s2)
        {
            // The combining constructor uses BeCool, so elements present in both operands appear
            // once; s1's order comes first.
            Set<T> result = new Set<T>(new[] { s1, s2 });
            return result;
        }

        /// <summary>
        /// Performs an intersection operation on two <see cref="Set{T}"/> instances (s1 * s2).
        /// The result set will contain only elements common to both input sets.
        /// </summary>
        /// <param name="s1">The first set.</param>
        /// <param name="s2">The second set.</param>
        /// <returns>A new <see cref="Set{T}"/> containing the intersection of <paramref name="s1"/> and <paramref name="s2"/>.</returns>
        public static Set<T> operator &(Set<T> s1, Set<T> s2)
        {
            // BeCool keeps the intersection from throwing if s1 ever holds equal elements twice.
            Set<T> result = new Set<T> { DuplicateDataResponse = BadBehaviourResponses.BeCool };
            // In an intersection, an element must be in both s1 and s2.
            foreach(T item1 in s1)
            {
                foreach(T item2 in s2)
                {
                    // Uses the default comparer, which agrees with the list's IndexOf, so & and
                    // Contains treat equality the same way.
                    if (EqualityComparer<T>.Default.Equals(item1, item2))
                    {
                        result.Add(item1); // Add one element to the intersection
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Compares two <see cref="Set{T}"/> instances for equality.
        /// Two sets are considered equal if they contain the same number of elements and all elements in one set are present in the other.
        /// This operator also performs null checks.
        /// </summary>
        /// <param name="s1">The first set to compare.</param>
        /// <param name="s2">The second set to compare.</param>
        /// <returns><c>true</c> if the sets are considered equal; otherwise, <c>false</c>.</returns>
        /// <exception cref="ArgumentException">Thrown if either <paramref name="s1"/> or <paramref name="s2"/> is <c>null</c>.</exception>
        public static bool operator ==(Set<T> s1, Set<T> s2)
        {
            bool b;
            if (s1 is null || s2 is null)
            {
                // Comparing with null throws instead of returning false, which also applies to !=.
                throw new ArgumentException("null arg");
            }

            // Equal counts plus every element of s1 found in s2 gives equality only while neither
            // set holds duplicates; element order does not matter.
            b = s1.m_list.Count == s2.m_list.Count;
            if (b)
            {
                // same thing 
                List<T> m1 = s1.m_list;
                List<T> m2 = s2.m_list;
                foreach (T item in m1)
                {
                    // Each lookup is a linear scan, so comparing two sets of n elements costs
                    // about n squared comparisons.
                    b = m2.IndexOf(item) > -1;
                    if (!b)
                    {
                        break;
                    }
                }
            }
            return b;
        }

        /// <summary>
        /// Compares two <see cref="Set{T}"/> instances for inequality.
        /// This operator relies on the equality operator (<see cref="op_Equality"/>), including its null checks.
        /// </summary>
        /// <param name="s1">The first set to compare.</param>
        /// <param name="s2">The second set to compare.</param>
        /// <returns><c>true</c> if the sets are not equal; otherwise, <c>false</c>.</returns>
        public static bool operator !=(Set<T> s1, Set<T> s2)
        {
            return !(s1 == s2);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current <see cref="Set{T}"/>.
        /// </summary>
        /// <param name="obj">The object to compare with the current set.</param>
        /// <returns><c>true</c> if the specified object is equal to the current set; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not a Set of the same T, or a null argument, is not equal.
            Set<T> c = obj as Set<T>;
            if (c is null)
            {
                return false;
            }
            return c == this;
        }

        /// <summary>
        /// Serves as a hash function for a <see cref="Set{T}"/> object.
        /// </summary>
        /// <returns>A hash code for the current <see cref="Set{T}"/>.</returns>
        public override int GetHashCode()
        {
            // Combines element hashes without regard to order, so sets that compare equal hash
            // the same.
            int hash = 0;
            foreach (T item in m_list)
            {
                hash = unchecked(hash + EqualityComparer<T>.Default.GetHashCode(item));
            }
            return hash;
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="Set{T}"/>.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents the current set.</returns>
        public override string ToString()
        {
            // A null element throws here when its ToString is called.
            return string.Join(",", m_list.ConvertAll<string>(delegate (T i) { return i.ToString(); }));
        }
        #endregion

        #region IEnumerable and IEnumerable<T> Implementation
        /// <summary>
        /// Returns an enumerator that iterates through the elements of the <see cref="Set{T}"/>.
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/> that can be used to iterate through the set.</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // The untyped enumerator hands off to the typed one, so both walk the list in
            // insertion order.
            return ((IEnumerable<T>)this).GetEnumerator();
        }

        /// <summary>
        /// Returns a strongly typed enumerator that iterates through the elements of the <see cref="Set{T}"/>.
        /// </summary>
        /// <returns>An <see cref="IEnumerator{T}"/> that can be used to iterate through the set.</returns>
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            // The list enumerator throws if the set is changed while it is being enumerated.
            return m_list.GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Returns the element at the specified index in the set.
        /// </summary>
        /// <param name="index">The zero-based index of the element to retrieve.</param>
        /// <returns>The element at the specified index.</returns>
        public T this[int index] => m_list[index];

        /// <summary>
        /// Returns the zero-based index of the specified element in the <see cref="Set{T}"/>.
        /// </summary>
        /// <param name="target">The element to locate.</param>
        /// <returns>The index of the element if found; otherwise, -1.</returns>
        public int IndexOf(T target)
        {
            return m_list.IndexOf(target);
        }

        /// <summary>
        /// Creates a new array containing all elements of the <see cref="Set{T}"/>.
        /// </summary>
        /// <returns>An array containing the set's elements.</returns>
        public T[] ToArray()
        {
            return m_list.ToArray();
        }
    }
}
