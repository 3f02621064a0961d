using FenreLor.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


using PririRen;
using GarviZo;
using GarviZo.Unit;
using PelleVio;
using System.Dynamic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FenreLor
{
    /// <summary>
    /// Holds one pick result; two picks compare equal on entityT, pickVector, entity,
    /// worldCoordinate and view, while contour, unknownObject, geometryIndex, interactionFlags and
    /// nonEdgePick take no part in equality.
    /// </summary>
    public struct Pick : ITestCaptureSupport
    {
        /// <summary>
        /// Returned by PickList when it has no picks and by BinarySerializeFrom when the file is
        /// absent; it has neither entity nor unknownObject, so Valid is false for it.
        /// </summary>
        public static readonly Pick BadPick = new Pick(null, TParameter.NaN, null, default(BasicPickVector), -1);

        private double idExtensible;

        public IBasicGeometry entity;
        public bool worldCoordinate;
        public object unknownObject;
        public BasicPickVector pickVector;
        public TParameter entityT;
        public ITransformableGeometricContainer contour;
        public int view;
        public InteractionFlags interactionFlags;
        public bool nonEdgePick;
        public int geometryIndex;

        /// <summary>
        /// A struct encapsulating the information picked with the pointing device
        /// </summary>
        /// <param name="ent">the entity being picked</param>
        /// <param name="entT">at what param along the entity was picked</param>
        /// <param name="owner">the parent being picked if picked</param>
        /// <param name="pick">the closest vector to the entity from the pick point</param>
        /// <param name="viewID">in which view was the ray cast</param>
        /// <param name="nonEdgePick">is this pick from an 'Edge' pick?</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pick(IBasicGeometry ent, TParameter entT,  ITransformableGeometricContainer owner, BasicPickVector pick, int viewID, bool nonEdgePick = false)
        {
            this.entity = ent;
            this.entityT = entT;
            this.contour = owner;
            this.nonEdgePick = nonEdgePick;
            pickVector = pick;
            view = viewID;
            // Every constructor starts with world coordinates; only CreateFrom sets this field
            // afterwards.
            worldCoordinate = true;
            // -1 marks a pick that carries no geometry index; only the object constructor sets a
            // real one.
            this.geometryIndex = -1;
            unknownObject = null;
            interactionFlags = InteractionFlags.None;
            idExtensible = 0;
        }

        /// <summary>
        /// A struct encapsulating the information picked with the pointing device
        /// </summary>
        /// <param name="obj">the object being picked</param>
        /// <param name="geometryIndex">the index of the picked geometry</param>
        /// <param name="pick">the closest vector to the object from the pick point</param>
        /// <param name="viewID">in which view was the ray cast</param>
        /// <param name="interactionFlags">the interaction flags of this pick</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pick(object obj, int geometryIndex, BasicPickVector pick, int viewID, InteractionFlags interactionFlags= InteractionFlags.None)
        {
            entity = null;
            // An object pick has no position along an entity, so the parameter is NaN rather than
            // zero.
            entityT = TParameter.NaN;
            contour = null;
            nonEdgePick = false;
            pickVector = pick;
            view = viewID;
            worldCoordinate = true;
            this.geometryIndex = geometryIndex;
            unknownObject = obj;
            this.interactionFlags = interactionFlags;
            idExtensible = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pick(BasicPickVector pick, InteractionFlags interactionFlags = InteractionFlags.None, InteractionViews view = InteractionViews.Native)
        {
            entity = null;
            entityT = TParameter.NaN;
            contour = null;
            nonEdgePick = false;
            pickVector = pick;
            // The view enum is kept as its integer value, so WithoutEntity can cast it back to
            // InteractionViews.
            this.view = (int)view;
            worldCoordinate = true;
            geometryIndex = -1;
            unknownObject = null;
            this.interactionFlags = interactionFlags;
            idExtensible = 0;
        }

        /// <summary>
        /// returns the length of the pick line
        /// </summary>
        public double PickDistance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // An invalid pick vector gives a distance of 0 rather than its length.
                if (pickVector.isValid)
                    return pickVector.Length;
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The new length is applied along the unit direction from the same starting point,
                // so a value of 3 gives an end point 3 units from the start along the old
                // direction. On an invalid vector the setter changes nothing.
                var v = pickVector.Direction.UnitVector;

                if (pickVector.isValid)
                {
                    v *= value;
                    pickVector = new BasicPickVector(pickVector.startingPoint, pickVector.startingPoint + v);
                }
            }
        }

        /// <summary>
        /// returns the lines generated from the 
        /// <see cref="pickVector"/>
        /// </summary>
        public BasicInfiniteLine PickLine
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return pickVector.line;

            }
        }

        /// <summary>
        /// returns a tolerance based on the density of pixels on a monitor
        /// </summary>
        public double Tolerance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Fixed at 0.5 whatever the display; ToString reports this same value.
                return 0.5;
            }
        }

        /// <summary>
        /// returns true if pick was successful
        /// </summary>
        public bool Valid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A pick counts as successful when it has either an entity or an unknown object; a
                // pick vector alone does not make it valid.
                return !(entity == null && unknownObject == null);
            }
        }

        /// <summary>
        /// returns true if 
        /// <see cref="pickVector"/>
        /// slash
        /// <see cref="pickVector.line"/>
        /// are not null
        /// </summary>
        public bool PickLineValid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return pickVector.isValid && pickVector.line != null;
            }
        }

        /// <summary>
        /// Adds pertinent pick information to a <see cref="Dictionary{II, &lt;Key, Value&gt;}"/>
        /// </summary>
        /// <param name="info">Dictionary instance to add information to</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetInfo(ref Dictionary<string, object> info)
        {
            // TryAddValue is used for every key, so keys already in the dictionary are presumably
            // kept, and each key gets the same fixed text instead of a measured value.
            info.TryAddValue("closestEndPoint", "Pick info overureached");
            info.TryAddValue("entity in", "Pick info overureached");
            info.TryAddValue("pickVector", "Pick info overureached");
            info.TryAddValue("pickPoint", "Pick info overureached");
            info.TryAddValue("distance to entity", "Pick info overureached");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pick WithoutEntity()
        {
#pragma warning disable
            // Keeps only the pick vector, interaction flags and view; entity, parameter, contour
            // and geometry index are dropped.
            return new Pick(pickVector, interactionFlags, (InteractionViews)(this.view));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            return obj is Pick && this == (Pick)obj;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(Pick left, Pick right)
        {
            // Entity is compared by reference; two picks on the same entity at the same parameter
            // and vector but in different views are unequal.
            return (left.entityT == right.entityT &&
                    left.pickVector == right.pickVector && 
                    left.entity == right.entity &&
                    left.worldCoordinate == right.worldCoordinate && left.view == right.view );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(Pick left, Pick right)
        {
            return !(left == right);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // The parameter is truncated to an int, so picks at 0.2 and 0.7 along the same entity
            // contribute the same number here.
            int d = (int)entityT;
            string hashstring = "";
            if (entity != null)
                hashstring = hashstring + entity.GetHashCode();
            hashstring = hashstring + d;
            hashstring = hashstring + pickVector.GetHashCode();

            // The hash is the first four bytes of an MD5 digest over the text built from the
            // parts; it uses entity, parameter and pick vector but not view or worldCoordinate, so
            // picks that differ only there still share a hash, which Equals allows.
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] data = md5.ComputeHash(UTF8Encoding.Default.GetBytes(hashstring));
                return BitConverter.ToInt32(data, 0);
            }
        }

        /// <summary>
        /// returns descriptive string
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return "Pick: " + entity + " @ " + entityT.ToString() + " Tolerance = " + Tolerance.ToString() + " : " + pickVector.ToString()  ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ITestCaptureSupport CreateFrom(BinaryReader reader)
        {
            Pick p;

            // Reading order must match BinarySerializeOut: pick vector, entity flag, world flag,
            // then the parameter as a double.
            BasicPickVector pickVector = (BasicPickVector) new BasicPickVector(BasicPoint.CreateFrom(reader) as BasicPoint, BasicPoint.CreateFrom(reader) as BasicPoint);
            bool en = reader.ReadBoolean();
            bool wo = reader.ReadBoolean();
            TParameter ep = new TParameter(reader.ReadDouble());

            if (en)
            { 
                // A pick with an entity carries the stored worldCoordinate onto the result; one
                // without keeps the constructor default of true.
                if (wo)
                {
                    p = new Pick((IBasicGeometry)BasicLine.CreateFrom(reader) as IBasicGeometry, ep, null,
                                                 pickVector,
                                                 (reader.Open_Field("view")
                                                 ? reader.ReadInt32() : -1))
#pragma warning disable
                    {
                        worldCoordinate = wo
                    };
                    // This path returns at once, so the unknown-object flag and geometry index
                    // that follow are not read from the stream for it.
                    return p;
                }
                p = new Pick((IBasicGeometry)BasicLine.CreateFrom(reader) as IBasicGeometry, ep, null,
                             pickVector,
                             (reader.Open_Field("view")
                             ? reader.ReadInt32() : -1))
                {
                    worldCoordinate = wo
                };
            }
            else
            {
                // With no entity the pick is rebuilt from the vector, parameter and view only.
                p = new Pick((IBasicGeometry)null, ep, null,
                             pickVector,
                             (reader.Open_Field("view")
                             ? reader.ReadInt32() : -1));
            }
            // The stream holds a flag here rather than the object itself, so a placeholder string
            // is stored when the flag is set.
            bool isUnknown = reader.ReadBoolean();
            if (isUnknown)
                p.unknownObject = "NONE";

            p.geometryIndex = reader.ReadInt32();

            return p;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BinarySerializeOut(BinaryWriter writer)
        {
            // An invalid vector is written as BasicPickVector.INVALID so the reader always finds a
            // vector in this position.
            if (pickVector.isValid)
                writer.Write(pickVector);
            else
                writer.Write(BasicPickVector.INVALID);

            if (entity != null)
            {
                // The entity flag, world flag and parameter come first, then the entity as the
                // start and end points of the line CreateFrom rebuilds.
                writer.Write(true);
                writer.Write(worldCoordinate);
                writer.Write(entityT);
                entity.StartPoint.BinarySerializeOut(writer);
                entity.EndPoint.BinarySerializeOut(writer);
            }
            else
            {
                // No entity follows the flags and parameter.
                writer.Write(false);
                writer.Write(false);
                writer.Write(entityT);
            }
            // Written as a named field, which CreateFrom looks for with Open_Field and replaces
            // with -1 when it is absent.
            writer.Write("view", this.view);
            
            // This writes true when there is an unknown object.
            writer.Write(unknownObject != null);
            writer.Write(geometryIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string BinarySerializeOut()
        {
            // The writer leaves the stream open, so the stream can be read back after the writer
            // is flushed.
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8, true))
                {
                    BinarySerializeOut(writer);
                    writer.Flush();

                    Byte[] bytes = new byte[stream.Length];
                    String theString = "";
                    stream.Position = 0;
                    for (int i = 0; i < stream.Length; i++)
                    {
                        Byte theByte = (Byte)stream.ReadByte();
                        bytes[i] = theByte;
                        // Each byte is written in decimal followed by a dot, so bytes 1, 200 and 0
                        // give "1.200.0.".
                        theString = theString + theByte.ToString() + ".";
                    }

                    return theString;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Pick BinarySerializeFrom(string sourceFilename)
        {
            // One pair of surrounding double quotes is removed, so a path pasted with quotes still
            // works.
            if (sourceFilename.Length > 1 && sourceFilename[0] == '\"' && sourceFilename[sourceFilename.Length - 1] == '\"')
                sourceFilename = sourceFilename.Substring(1, sourceFilename.Length - 2);

            // A missing file gives BadPick rather than an exception.
            if (!File.Exists(sourceFilename))
                return BadPick;

            using (BinaryReader sr = new BinaryReader(new FileStream(sourceFilename, FileMode.Open), System.Text.Encoding.UTF8, false))
            {
                // CreateFrom does not use the instance it is called on; default(Pick) is there
                // only to reach it.
                return (Pick)default(Pick).CreateFrom(sr);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AsTestConstructor()
        {
            BasicPickVector pv = this.pickVector;

            BasicPoint startpoint = (BasicPoint)pv.startingPoint;
            // The end point is taken from the first point of the pick line rather than from the
            // end of the pick vector.
            BasicPoint endpoint = (BasicPoint)pv.line.FirstPoint;

            StringBuilder theTextString = new StringBuilder();
            theTextString.Append("BasicPickVector pickVector = new BasicPickVector(New BasicPoint(" + startpoint.X + "f, " + startpoint.Y + "f," + startpoint.Z + "f), ");
            theTextString.Append("           New BasicPoint(" + endpoint.X + "f, " + endpoint.Y + "f," + endpoint.Z + "f));");

            // Builds the text of a test that recreates this pick; it reads entity directly, so it
            // needs a pick that has an entity.
            return
                 theTextString +
                 "\nPick originalPick = new Pick(New BasicLine(New BasicPoint(0.25f, 0.75f, 0.0f), " +
                            "                         New BasicPoint(" + this.entity.StartPoint.X + "f, " + this.entity.StartPoint.Y + "f, " + this.entity.StartPoint.Z + "f), " +
                            "                         New BasicPoint(" + this.entity.EndPoint.X + "f, " + this.entity.EndPoint.Y + "f, " + this.entity.EndPoint.Z + "f))" +
                            "             entityT," +
                            "             new BasicMatrix(" + this.entity.TransformationToParent.row1.X + "f, " + this.entity.TransformationToParent.row1.Y + "f, " + this.entity.TransformationToParent.row1.W + "f, " +
                            "                             " + this.entity.TransformationToParent.row2.X + "f, " + this.entity.TransformationToParent.row2.Y + "f, " + this.entity.TransformationToParent.row2.W + "f, " +
                            "                             " + this.entity.TransformationToParent.row3.X + "f, " + this.entity.TransformationToParent.row3.Y + "f, " + this.entity.TransformationToParent.row3.W + "f)," +
                            "             false," +
                            "             pickVector);" +
                            "this.PushNewPickResult(originalPick); \n origPick = origPick1 =  originalPick;]" + "\n";
        }
        

        /// <summary>
        /// Whether the pick found something (the same as Valid).
        /// </summary>
        public bool Hit { get { return Valid; } }

        /// <summary>
        /// The interactive shape that owns the picked element; set by the shape on a hit.
        /// </summary>
        public IInteractiveGeometry OurGeometry;

        /// <summary>
        /// Where the pick lies in the world, the world it was made in, and the jig handles (such as
        /// snap points) the view draws with the hover.
        /// </summary>
        public BasicPoint worldPosition;
        public object world;
        public List<object> jigHandleRenderer;

        /// <summary>
        /// Set on a pick the tool has taken as its selection.
        /// </summary>
        public bool IsSelected;

        /// <summary>
        /// Whether the picked object (entity, other object or owner) is a T.
        /// </summary>
        public bool IsForm<T>() { return IsForm(typeof(T)); }

        /// <summary>
        /// Whether the picked object (entity, other object or owner) is of the given type.
        /// </summary>
        public bool IsForm(Type type) { return type.IsInstanceOfType(entity) || type.IsInstanceOfType(unknownObject) || type.IsInstanceOfType(contour); }

        /// <summary>
        /// The picked object as a geometric object of the drawing: the other object, else the owner.
        /// </summary>
        public NWDGeometricObject Geometry { get { return (unknownObject as NWDGeometricObject) ?? (contour as NWDGeometricObject); } }

        /// <summary>
        /// Where the pick is in the world: its world position when known, else the start of its ray.
        /// </summary>
        public BasicPoint WhereInWorld { get { return worldPosition ?? pickVector.startingPoint; } }

        /// <summary>
        /// The picked point on the entity itself, or where the pick is when it has no entity.
        /// </summary>
        public BasicPoint SpecificPick { get { return entity != null && entityT != null ? entity.ParametricPoint(entityT) : WhereInWorld; } }
    }
}
