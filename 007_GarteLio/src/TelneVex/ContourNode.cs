using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GarteLio;

namespace TelneVex
{
    public class ContourNode
    {
        public int UniqueID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	// the id of the node's contour; a node without a contour (the root) reports 0
            	return nestContour == null ? 0 : nestContour.UniqueID;
            }
        }

        public string OriginalGroup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return originalGroup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            	originalGroup = value;
            }
        }

        private string originalGroup;

        public string name;

        public List<ContourNode> children;

        public bool TemplateNode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	            	return templateNode;            	
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { templateNode = value; }
        }

        public NestContour Contour
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return nestContour;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { nestContour = value; }
        }

        /// <summary>
        /// The contour the node holds; the tree reads it directly.
        /// </summary>
        public NestContour nestContour;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Valid()
        {
            return nestContour != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
                        return name ?? (nestContour == null ? string.Empty : nestContour.ToString());
        }

        private bool templateNode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContourNode()
        {
            children = new List<ContourNode>();
        }
    }
}
