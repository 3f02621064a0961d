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
            	// Every node reports 0, so this value cannot tell nodes apart.
            	return 0;
            }
        }

        public string OriginalGroup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string name;

        public List<ContourNode> children;

        public bool TemplateNode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	// The getter always returns true, whatever the setter stored in templateNode, so
            	// callers cannot tell template nodes apart through this property.
            	return true;            	
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { templateNode = value; }
        }

        public NestContour Contour
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	// Always returns null and the setter keeps nothing, so any assigned shape reads
            	// back as null.
            	return null;            	
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Valid()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Returns null rather than text, so callers that format nodes must handle null.
            return null;
        }

        private bool templateNode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContourNode()
        {
        }
    }
}
