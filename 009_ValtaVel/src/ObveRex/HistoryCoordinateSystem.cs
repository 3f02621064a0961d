using GarviZo;
using FenreLor;
using CalvoTia;
using Unit = GarviZo.Unit;

namespace ObveRex
{
    /// <summary>
    /// Coordinate system whose frame changes are broadcast through events, so children subscribed
    /// with ChainTransformsFrom are told about every move of this node.
    /// </summary>
    public class HistoryCoordinateSystem : CoordinateSystem, IAbstractStateChangeOriginator
    {
        protected CompositeStateChange changeList = null;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Subscribes this node's handlers to the parent's four events. Calling it twice for the
		/// same parent subscribes twice, so each parent change then reaches this node twice.
		/// </summary>
		public void ChainTransformsFrom(HistoryCoordinateSystem parent)
		{
			parent.OnResetFrame += worldTransform_OnResetFrame;
			parent.OnTransform += worldTransform_OnTransform;
			parent.OnTranslation += worldTransform_OnTranslation;
			parent.OnRotation += worldTransform_OnRotation;
		}

		/// <summary>
		/// Removes one subscription per event. Unchaining from a parent that was never chained does
		/// nothing, because removing an absent delegate from a C# event has no effect.
		/// </summary>
		public void UnchainTransformsFrom(HistoryCoordinateSystem parent)
		{
			parent.OnResetFrame -= worldTransform_OnResetFrame;
			parent.OnTransform -= worldTransform_OnTransform;
			parent.OnTranslation -= worldTransform_OnTranslation;
			parent.OnRotation -= worldTransform_OnRotation;
		}

		/// <summary>
		/// Calls the given delegates directly, in the order transform, translation, rotation. It
		/// passes the current frame, a default displacement and a null angle. A null delegate
		/// argument throws NullReferenceException.
		/// </summary>
		public void NotifyTransforms(TransformHandler worldTransform_OnTransform, TranslationHandler worldTransform_OnTranslation, RotationHandler worldTransform_OnRotation)
		{
			worldTransform_OnTransform(Frame);
			worldTransform_OnTranslation(BasicDisplacement.Default);
			worldTransform_OnRotation(BasicPoint.Origin, BasicVector.Normal, Unit.Degree.Null);
		}
		
		/// <summary>
		/// Transform handler. Used to propagate a transformation to all the tree nodes.
		/// </summary>
		/// <param name="xform"></param>
		public delegate void TransformHandler(BasicMatrix xform);
		
		/// <summary>
		/// Translation handler. Used to propagate a translation to all the tree nodes.
		/// </summary>
		/// <param name="vector"></param>
		public delegate void TranslationHandler(BasicVector vector);

		/// <summary>
		/// Rotation handler. Used to propagate a rotation to all the tree nodes.
		/// </summary>
		/// <param name="rotationCenter"></param>
		/// <param name="rotateOn"></param>
		/// <param name="angle"></param>
		public delegate void RotationHandler(BasicPoint rotationCenter, BasicVector rotateOn, Unit.Degree angle);

		/// <summary>
		/// Reset frame handler. Used to propagate a reset frame to all the tree nodes.
		/// </summary>
		public delegate void ResetFrameHandler();

		/// <summary>
		/// Reset frame method. Used to linke change between a parent and its children coordinate systems 
		/// and to totally reset the coordinate system frame.
		/// </summary>
		public void ResetFrame()
        {
            // Resets the frame of this node to identity, then raises the event.
            Frame = BasicMatrix.CreateIdentity();
            OnResetFrame?.Invoke();
		}
		
		/// <summary>
		/// Transformation by a matrix.
		/// </summary>
		/// <param name="xform"></param>
		public void Transform(BasicMatrix xform)
        {
			// The frame is updated before the event is raised, so subscribers reading Frame see
			// the new value.
			Frame = Frame.Multiply(xform);
			OnTransform?.Invoke(xform);
		}
		
		/// <summary>
		/// Translation by a vector.
		/// </summary>
		/// <param name="vector"></param>
		public void Translate(BasicVector vector)
        {
			// Adds the vector straight onto the translation column. With frame offset (1,2,3) and
			// vector (1,0,0), the offset becomes (2,2,3) whatever the frame's rotation is.
			// Translate(x,y,z) instead multiplies by a translation matrix.
			Frame[0, 3] += vector.X;
			Frame[1, 3] += vector.Y;
			Frame[2, 3] += vector.Z;
			OnTranslation?.Invoke(vector);
		}
		
		/// <summary>
		/// Rotation on an unit vector. The center and the axis are represented by <see cref="BasicPoint">Points</see> and <see cref="BasicVector">Vectors</see> which are both defined from the absolute frame. 
		/// </summary>
		/// <param name="rotationCenter"></param>
		/// <param name="rotateOn">Vector on rotation axis</param>
		/// <param name="angle">Angle value between ]-360°;360°[</param>
		public void Rotate(BasicPoint rotationCenter, BasicVector rotateOn, Unit.Degree angle)
        {
            // The rotation is done about rotationCenter: shift by -center, rotate, then shift
            // back. The three products must stay in this order.
            BasicMatrix translateTo = BasicMatrix.CreateIdentity();
			translateTo[0, 3] = -rotationCenter.X;
			translateTo[1, 3] = -rotationCenter.Y;
			translateTo[2, 3] = -rotationCenter.Z;
			
			Frame = Frame.Multiply(translateTo);

			BasicMatrix rotation = BasicMatrix.CreateAngleAxis(angle, rotateOn.X, rotateOn.Y, rotateOn.Z);
			// With one argument, C# binds this call to the one-parameter Transform overload.
			// Subscribers get OnTransform with the pure rotation matrix, without the two shifts.
			// OnRotation is not raised by this method.
			Transform(rotation);
			
			BasicMatrix translateBack = BasicMatrix.CreateIdentity();
			translateBack[0, 3] = rotationCenter.X;
			translateBack[1, 3] = rotationCenter.Y;
			translateBack[2, 3] = rotationCenter.Z;
			Frame = Frame.Multiply(translateBack);
		}
		
		/// <summary>
		/// Transformation by a matrix.
		/// </summary>
		/// <param name="xform"></param>
		/// <param name="ignoreGroup">Let child coordinate systems in the same location relative to their parent coordinate system</param>
		public void Transform(BasicMatrix xform, bool ignoreGroup = false)
        {
			Frame = Frame.Multiply(xform);
			if (!ignoreGroup)
				OnTransform?.Invoke(xform);
		}

		/// <summary>
		/// Translation by a vector.
		/// </summary>
		/// <param name="x">x coordinate</param>
		/// <param name="y">y coordinate</param>
		/// <param name="z">z coordinate</param>
		public void Translate(double x, double y, double z)
        {
			// Homogeneous translation matrix. The identity plus x, y, z in column 3.
			BasicMatrix T = BasicMatrix.CreateIdentity();

			T[0, 3] = x;
			T[1, 3] = y;
			T[2, 3] = z;

			Frame = Frame.Multiply(T);
			// The vector runs from the origin to (x,y,z), so its components equal the translation
			// that was just applied.
			OnTranslation?.Invoke(new BasicVector(new BasicPoint(0, 0, 0), new BasicPoint(x, y, z)));
		}

		/// <summary>
		/// Translation by a vector.
		/// </summary>
		/// <param name="x">x coordinate</param>
		/// <param name="y">y coordinate</param>
		/// <param name="z">z coordinate</param>
		/// <param name="ignoreGroup">Let child coordinate systems in the same location relative to their parent coordinate system</param>
		public void Translate(double x, double y, double z, bool ignoreGroup = false)
        {
			// Same matrix build as the overload above; with ignoreGroup the children stay put.
			BasicMatrix T = BasicMatrix.CreateIdentity();

			T[0, 3] = x;
			T[1, 3] = y;
			T[2, 3] = z;

			Frame = Frame.Multiply(T);
			if (!ignoreGroup)
				OnTranslation?.Invoke(new BasicVector(new BasicPoint(0, 0, 0), new BasicPoint(x, y, z)));
		}

		/// <summary>
		/// Translation by a vector.
		/// </summary>
		/// <param name="vector"></param>
		/// <param name="ignoreGroup">Let child coordinate systems in the same location relative to their parent coordinate system</param>
		public void Translate(BasicVector vector, bool ignoreGroup = false)
        {
			// Same direct column update as Translate(BasicVector), with the same world-axis
			// meaning.
			Frame[0, 3] += vector.X;
			Frame[1, 3] += vector.Y;
			Frame[2, 3] += vector.Z;
			if (!ignoreGroup)
				OnTranslation?.Invoke(vector);
		}

		/// <summary>
		/// Rotation on an unit vector. The center and the axis are represented by Points and Vectors which are both defined from the absolute frame. 
		/// </summary>
		/// <param name="rotationCenter"></param>
		/// <param name="rotateOn">Vector on rotation axis</param>
		/// <param name="angle">Angle value between ]-360°;360°[</param>
		/// <param name="ignoreGroup">Let child coordinate systems in the same location relative to their parent coordinate system</param>
		public void Rotate(BasicPoint rotationCenter, BasicVector rotateOn, Unit.Degree angle, bool ignoreGroup = false)
		{
			// Same shift, rotate, shift-back sequence as the other Rotate overload.
			BasicMatrix translateTo = BasicMatrix.CreateIdentity();
			translateTo[0, 3] = -rotationCenter.X;
			translateTo[1, 3] = -rotationCenter.Y;
			translateTo[2, 3] = -rotationCenter.Z;

			Frame = Frame.Multiply(translateTo);

			BasicMatrix rotation = BasicMatrix.CreateAngleAxis(angle, rotateOn.X, rotateOn.Y, rotateOn.Z);
			// The two-parameter Transform raises OnTransform with the rotation matrix only, unless
			// ignoreGroup is set.
			Transform(rotation, ignoreGroup);

			BasicMatrix translateBack = BasicMatrix.CreateIdentity();
			translateBack[0, 3] = rotationCenter.X;
			translateBack[1, 3] = rotationCenter.Y;
			translateBack[2, 3] = rotationCenter.Z;
			Frame = Frame.Multiply(translateBack);
		}

		/// <summary>
		/// Set or Get the current frame of the coordinate system
		/// </summary>
		public override BasicMatrix Frame
		{
			get { return base.Frame; }
			set { base.Frame = value; }
		}

		/// <summary>
		/// Transaction status
		/// </summary>
		/// <returns></returns>
		public virtual bool InTransaction()
        {
            return changeList != null;
        }

		/// <summary>
		/// Begin a transaction
		/// </summary>
		/// <param name="changeList"></param>
		public void StartTransaction(CompositeStateChange changeList)
        {
            this.changeList = changeList;
        }

		/// <summary>
		/// Complete the transaction and record it into the given change list
		/// </summary>
		public void EndTransaction()
        {
            changeList = null;
        }
        
		/// <summary>
		/// Abort the transaction removing empty change
		/// </summary>
		public void CancelNullTransactions()
        {
            if (changeList != null && changeList.NoChange)
                EndTransaction();
        }

		/// <summary>
		/// Update to the new state described by the given change
		/// </summary>
		/// <param name="change"></param>
		/// <returns>true on success</returns>
		public bool Update(AbstractStateChange change)
        {
			change.target = this;
			if (!(change is PropertyStateChange propertyChange) || !propertyChange.ApplyTo(this, false))
				return false;
			changeList?.Add(change);
			return true;
        }

		/// <summary>
		/// Revert ot the old state described by the given change
		/// </summary>
		/// <param name="change"></param>
		/// <returns></returns>
		public bool Revert(AbstractStateChange change)
        {
			return change is PropertyStateChange propertyChange && propertyChange.ApplyTo(this, true);
        }

		/// <summary>
		/// Ask for the change to be done again
		/// </summary>
		/// <param name="change"></param>
		/// <returns></returns>
		public bool Repeat(ref AbstractStateChange change)
        {
			return change is PropertyStateChange propertyChange && propertyChange.ApplyTo(this, false);
		}

		/// <summary>
		/// TransformHandler event
		/// </summary>
		public event TransformHandler OnTransform;

		private void worldTransform_OnTransform(BasicMatrix xform)
		{
			// The parent's change is made here too, which passes it on to this node's children.
			Transform(xform);
		}

		/// <summary>
		/// TranslationHandler event
		/// </summary>
		public event TranslationHandler OnTranslation;

		private void worldTransform_OnTranslation(BasicVector vector)
		{
			Translate(vector);
		}

		/// <summary>
		/// RotationHandler event
		/// </summary>
		public event RotationHandler OnRotation;

		private void worldTransform_OnRotation(BasicPoint rotationCenter, BasicVector rotateOn, Unit.Degree angle)
		{
			Rotate(rotationCenter, rotateOn, angle);
		}

		/// <summary>
		/// ResetFrameHandler event
		/// </summary>
		public event ResetFrameHandler OnResetFrame;

		private void worldTransform_OnResetFrame()
		{
			ResetFrame();
		}
	}
	
    /// <summary>
    /// Parent–child relations between coordinate systems, held under a single root node.
    /// </summary>
    public class CoordinateSystemTree
    {
		private TreeNode<HistoryCoordinateSystem> root;

		/// <summary>
		/// Return the truth of the exitence of the nodes with the given match : child is one of 
		/// the direct offspring of parent
		/// </summary>
		public bool HasRelationship(HistoryCoordinateSystem parent, HistoryCoordinateSystem child)
        {
            TreeNode<HistoryCoordinateSystem> node = root?.GetNode(parent);
            return node != null && IsDirectChild(node, child);
        }

		private static bool IsDirectChild(TreeNode<HistoryCoordinateSystem> node, HistoryCoordinateSystem child)
		{
			foreach (TreeNode<HistoryCoordinateSystem> c in node.Children)
				if (c.Data == child)
					return true;
			return false;
		}
		
		/// <summary>
		/// Detect the current directing node and assign the given child to its list
		/// </summary>
		public bool AddChild(HistoryCoordinateSystem parent, HistoryCoordinateSystem child)
        {
            // The first parent given becomes the root; later ones must already be in the tree.
            if (root == null)
                root = new TreeNode<HistoryCoordinateSystem>(parent);
            TreeNode<HistoryCoordinateSystem> node = root.GetNode(parent);
            if (node == null || IsDirectChild(node, child))
                return false;
            node.AddChild(child);
            child.ChainTransformsFrom(parent);
            return true;
		}
		
		/// <summary>
		/// Remove the given relationship childish
		/// </summary>
		public bool RemoveChild(HistoryCoordinateSystem parent, HistoryCoordinateSystem child)
        {
            TreeNode<HistoryCoordinateSystem> node = root?.GetNode(parent);
            if (node == null || !node.RemoveChild(child))
                return false;
            child.UnchainTransformsFrom(parent);
            return true;
		}
		
		/// <summary>
		/// Takes the child away from whichever parent holds it.
		/// </summary>
		public bool MakeOrphan(HistoryCoordinateSystem child)
        {
            TreeNode<HistoryCoordinateSystem> parent = root?.GetParent(child);
            return parent != null && RemoveChild(parent.Data, child);
        }
    }
}
