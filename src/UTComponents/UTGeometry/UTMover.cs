using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace UT2004MapsGenerator.UTComponents.UTGeometry
{
    /// <summary>
    /// A static-mesh mover with keyframed positions. Its size is stored only as a scale against the
    /// mesh.
    /// </summary>
    class UTMover:UT3DObject
    {
        public enum InitialStates { StandOpenTimed, BumpOpenTimed, ConstantLoop };
        public enum EncroachTypes { Stop, Return, Crush, Ignore };

        private UTStaticMeshInfo staticMesh;
        /// <summary>
        /// Current scale of static mesh along X-axis
        /// </summary>
        private double scaleX;
        /// <summary>
        /// Current scale of static mesh along Y-axis
        /// </summary>
        private double scaleY;
        /// <summary>
        /// Current scale of static mesh along Z-axis
        /// </summary>
        private double scaleZ;
        private double moveTime;
        private double delayTime;
        private double stayOpenTime;
        private List<UTObject> positions;
        private InitialStates initialState;
        private EncroachTypes encroachType;

        public UTStaticMeshInfo StaticMesh { get { return staticMesh; } set { staticMesh = value; } }
        /// <summary>
        /// Property refers to coefficient of enlargement (or needed lessening) of Static mesh 
        /// which is used by th Mover, along X-axis.
        /// </summary>
        public double ScaleX { get { return scaleX; } set { scaleX = value; } }
        /// <summary>
        /// Property refers to coefficient of enlargement (or needed lessening) of Static mesh 
        /// which is used by th Mover, along Y-axis.
        /// </summary>
        public double ScaleY { get { return scaleY; } set { scaleY = value; } }
        /// <summary>
        /// Property refers to coefficient of enlargement (or needed lessening) of Static mesh 
        /// which is used by th Mover, along Z-axis.
        /// </summary>
        public double ScaleZ { get { return scaleZ; } set { scaleZ = value; } }
        /// <summary>
        /// Property refers to breadth of the mover; it is computed from the static mesh
        /// and setting it changes the scale along X-axis.
        /// </summary>
        public override double Breadth
        {
            get { return StaticMesh.Breadth * scaleX; }
            // Setting a size divides by the mesh extent, so the mesh must be assigned first. For
            // example, setting Breadth to 256 on a mesh with breadth 128 gives scaleX = 2. A zero
            // extent gives infinity or NaN.
            set { scaleX = value / StaticMesh.Breadth; }
        }
        /// <summary>
        /// Property refers to width of the mover; it is computed from the static mesh
        /// and setting it changes the scale along Y-axis.
        /// </summary>
        public override double Width
        {
            get { return StaticMesh.Width * scaleY; }
            set { scaleY = value / StaticMesh.Width; }
        }
        /// <summary>
        /// Property refers to height of the mover; it is computed from the static mesh
        /// and setting it changes the scale along Z-axis.
        /// </summary>
        public override double Height
        {
            get { return StaticMesh.Height * scaleZ; }
            set { scaleZ = value / StaticMesh.Height; }
        }
        /// <summary>
        /// Property referring to moving time of the mover from one key point to the other.
        /// </summary>
        public double MoveTime { get { return moveTime; } set { moveTime = value; } }
        /// <summary>
        /// Property referring to time the mover waits at key point.
        /// </summary>
        public double DelayTime { get { return delayTime; } set { delayTime = value; } }
        /// <summary>
        /// Property referring to time the mover is not coming back (in state BumpOpenTimed).
        /// </summary>
        public double StayOpenTime { get { return stayOpenTime; } set { stayOpenTime = value; } }
        /// <summary>
        /// Number of key points the mover has.
        /// </summary>
        public int NumKeys { get { return positions.Count; } }
        /// <summary>
        /// Property referring to state that mover should be in at the beginning of the game.
        /// </summary>
        public InitialStates InitialState { get { return initialState; } set { initialState = value; } }
        /// <summary>
        /// Property referring to reaction of mover on encroachment.
        /// </summary>
        public EncroachTypes EncroachType { get { return encroachType; } set { encroachType = value; } }

        public override string TemplateFileName
        {
            get
            {
                return "UTTemplates" + Path.DirectorySeparatorChar + "UTGeometry" + Path.DirectorySeparatorChar +
                        "MoverTemplate.txt";
            }
        }
        /// <summary>
        /// The static mesh is mandatory.
        /// </summary>
        /// <param name="staticMesh">static mesh used by the mover</param>
        public UTMover(UTStaticMeshInfo staticMesh)
            : base()
        {
            this.scaleX = 1.0;
            this.scaleY = 1.0;
            this.scaleZ = 1.0;
            this.moveTime = 1.0;
            this.delayTime = 0.0;
            this.stayOpenTime = 0.0;
            this.positions = new List<UTObject>();
            this.initialState = InitialStates.BumpOpenTimed;
            this.encroachType = EncroachTypes.Return;

            this.staticMesh = staticMesh;

            // Key 0 is always the rest position at zero offset, so NumKeys is at least 1 for a
            // mover built here.
            positions.Add(new MoverPosition());
        }

        protected UTMover(UTMover original)
            : base(original)
        {
            this.staticMesh = original.staticMesh;
            this.scaleX = original.scaleX;
            this.scaleY = original.scaleY;
            this.scaleZ = original.scaleZ;
            this.moveTime = original.moveTime;
            this.delayTime = original.delayTime;
            this.stayOpenTime = original.stayOpenTime;
            this.initialState = original.initialState;
            this.encroachType = original.encroachType;
            // The key positions are copied one by one, so a clone's later AddPosition calls do not
            // change the original mover.
            this.positions = new List<UTObject>();
            for (int i = 0; i < original.positions.Count; ++i)
            {
                this.positions.Add((MoverPosition)original.positions[i].Clone());
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            // ConstantLoop is written as-is. An unmapped value would leave initialState unchanged
            // from whatever base.Refresh set.
            switch (initialState)
            {
                case InitialStates.BumpOpenTimed:
                    variables["initialState"] = "BumpOpenTimed";
                    break;
                case InitialStates.ConstantLoop:
                    variables["initialState"] = "ConstantLoop";
                    break;
                case InitialStates.StandOpenTimed:
                    variables["initialState"] = "StandOpenTimed";
                    break;
            }
            switch (encroachType)
            {
                case EncroachTypes.Crush:
                    variables["moverEncroachType"] = "ME_CrushWhenEncroach";
                    break;
                case EncroachTypes.Ignore:
                    variables["moverEncroachType"] = "ME_IgnoreWhenEncroach";
                    break;
                case EncroachTypes.Return:
                    variables["moverEncroachType"] = "ME_ReturnWhenEncroach";
                    break;
                case EncroachTypes.Stop:
                    variables["moverEncroachType"] = "ME_StopWhenEncroach";
                    break;
            }
            variables["numKeys"] = positions.Count.ToString();
            // ToString uses the current culture, so the decimal separator in the emitted text
            // depends on the machine locale.
            variables["moveTime"] = moveTime.ToString();
            variables["stayOpenTime"] = stayOpenTime.ToString();
            variables["delayTime"] = delayTime.ToString();
            variables["staticMesh"] = staticMesh.Name;
            variables["scaleX"] = scaleX.ToString();
            variables["scaleY"] = scaleY.ToString();
            variables["scaleZ"] = scaleZ.ToString();
            // The template's @keyPos[..]@ lines iterate this list, using %index% and the offset
            // variables.
            arrays["keyPos"] = positions;
        }

        /// <summary>
        /// Adds new key position of Mover.
        /// </summary>
        /// <param name="x">Position along X-axis (relative to Mover's pivot)</param>
        /// <param name="y">Position along Y-axis (relative to Mover's pivot)</param>
        /// <param name="z">Position along Z-axis (relative to Mover's pivot)</param>
        public void AddPosition(double x, double y, double z)
        {
            positions.Add(new MoverPosition(x, y, z));
        }

        public override object Clone()
        {
            return new UTMover(this);
        }

        /// <summary>
        /// A keyframe offset that is only written through the mover's array lines. It has no
        /// template of its own, so TemplateFileName throws.
        /// </summary>
        private class MoverPosition : UTObject
        {
            private double offsetX;
            private double offsetY;
            private double offsetZ;

            public double OffsetX { get { return offsetX; } set { offsetX = value; } }
            public double OffsetY { get { return offsetY; } set { offsetY = value; } }
            public double OffsetZ { get { return offsetZ; } set { offsetZ = value; } }

            public override string TemplateFileName
            {
                get { throw new NotSupportedException(); }
            }

            public MoverPosition()
                : base()
            {
                this.offsetX = 0.0;
                this.offsetY = 0.0;
                this.offsetZ = 0.0;
            }

            public MoverPosition(double offsetX, double offsetY, double offsetZ)
                : base()
            {
                this.offsetX = offsetX;
                this.offsetY = offsetY;
                this.offsetZ = offsetZ;
            }

            protected MoverPosition(MoverPosition original)
                : base(original)
            {
                this.offsetX = original.offsetX;
                this.offsetY = original.offsetY;
                this.offsetZ = original.offsetZ;
            }

            public override void Refresh()
            {
                base.Refresh();
                variables["offsetX"] = offsetX.ToString();
                variables["offsetY"] = offsetY.ToString();
                variables["offsetZ"] = offsetZ.ToString();
            }

            public override object Clone()
            {
                return new MoverPosition(this);
            }
        }
    }
}
