namespace GarteLio
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// A selection or choice from a SlabtributeDef
    /// </summary>
    public class SlabtributeChoice : IComparable, ICloneable
    {
        /// <summary>
        /// Set only by the constructor. Clone copies it, so a clone keeps the identity of its
        /// source.
        /// </summary>
        public Guid UniqueID { get; private set; }

        /// <summary>
        /// The Choice name used for Slab files and Xml Los parts
        /// </summary>
        public string Choice { get; set; }

        /// <summary>
        /// Choice Order
        /// </summary>
        public int Ordinal { get; set; }

        /// <summary>
        /// SlabtributeDef that this Choice belongs to
        /// </summary>
        public GarteLio.Slabtributes.SlabtributeDef Owner { get; set; }

        /// <summary>
        /// Each child choice is defined by a parent that enables it
        /// </summary>
        public SlabtributeChoice ParentChoice { get; set; }

        /// <summary>
        /// Choice and Owner, as Value and ParentField.
        /// </summary>
        public string Value { get => Choice; set => Choice = value; }

        public GarteLio.Slabtributes.SlabtributeDef ParentField { get => Owner; set => Owner = value; }

        /// <summary>
        /// The administration screens' names for Choice and Owner.
        /// </summary>
        public string Name { get => Choice; set => Choice = value; }

        public GarteLio.Slabtributes.SlabtributeDef Def { get => Owner; set => Owner = value; }

        /// <summary>
        /// Short code of the choice, shown when it has no name.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Heading shown when none was given.
        /// </summary>
        public string DefaultHeading { get; set; }

        private string heading;

        /// <summary>
        /// Heading shown in the choice tree; falls back to DefaultHeading.
        /// </summary>
        public string Heading { get => heading ?? DefaultHeading; set => heading = value; }

        /// <summary>
        /// Choices enabled by this one; null when it has none.
        /// </summary>
        public GarteLio.Slabtributes.SlabtributeChoices Children { get; set; }

        /// <summary>
        /// Whether the choice opens into its children; null when not set.
        /// </summary>
        public bool? Expandable { get; set; }

        /// <summary>
        /// The choice names from the top-level choice down to this one, joined by '/'.
        /// </summary>
        public string Path => ParentChoice == null ? Choice : ParentChoice.Path + "/" + Choice;

        /// <summary>
        /// A stored choice value as shown to the user; null shows as an empty string.
        /// </summary>
        public static string GetDisplayString(string value)
        {
            return value ?? "";
        }

        /// <summary>
        /// Construct a new Choice
        /// </summary>
        /// <param name="choice">The Choice name used for Slab files and Xml Los parts</param>
        /// <param name="ordinal">The top level list order</param>
        /// <param name="owner">Parent SlabtributeDefinition</param>
        /// <param name="parentChoice">The Choice that enables this Choice</param>
        public SlabtributeChoice(System.Guid uniqueID, string choice, int ordinal = -1, GarteLio.Slabtributes.SlabtributeDef owner = null, SlabtributeChoice parentChoice = null)
        {
            UniqueID = uniqueID;
            Choice = choice;
            Ordinal = ordinal;
            Owner = owner;
            ParentChoice = parentChoice;
        }

        /// <summary>
        /// Display string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Choice: '" + Owner+ "':'" + Choice + "'";
        }

        public int GetDepth()
        {
            // Returns 0 for a top-level choice, plus one for each parent up the chain. For
            // example, a choice whose parent itself has a root parent gives 2.
            return ParentChoice == null ? 0 : 1 + ParentChoice.GetDepth();
        }

        /// <summary>
        /// Default Comparer
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            SlabtributeChoice srt = obj as SlabtributeChoice;
            if (srt != null)
            {
                // Sorts by Ordinal ascending, so the default Ordinal of -1 sorts ahead of 0.
                return this.Ordinal - srt.Ordinal;
            }
            else
            {
                // A null argument lands here too, because "as" yields null for both null and
                // non-choice objects.
                throw new ArgumentException("Can't compare SlabtributeChoice to non-choice!");
            }           
        }

        /// <summary>
        /// Clone self
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The copy is shallow. Owner and ParentChoice are shared with the original, not
            // duplicated.
            return new SlabtributeChoice(UniqueID, Choice, Ordinal, Owner, ParentChoice);            
        }

        /// <summary>
        /// The level of the choice in its choice tree: 0 for a top-level choice.
        /// </summary>
        public int ChoiceLevel => GetDepth();

    }


}
