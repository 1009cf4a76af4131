/*
 * Describes a box-shaped physics volume that stores its own size along with physics, damage and
 * fog settings, and writes them all into template variables on Refresh. The size goes up through
 * UT3DObject, which emits the half-dimensions and pivot, while this class adds the rest. The
 * water, acid and lava subclasses only change defaults in their constructors and reuse this
 * class's fields, copy constructor and Refresh. Water and lava also override the template name.
 */
using System;

namespace UT2004MapsGenerator.UTComponents.UTVolumes
{
    internal class UTPhysicsVolume : UT3DObject
    {
        /// <summary>
        /// Each member maps to one damage class string in Refresh. None is written as the literal
        /// text None rather than a qualified class name.
        /// </summary>
        public enum DamageTypes
        {
            None,
            Burned,
            ConvoyGibbed,
            Corroded,
            Crushed,
            FellLava
        };


        /// <summary>
        /// Full sizes are stored here and UT3DObject.Refresh halves them, so the default 128
        /// reaches the template as 64.
        /// </summary>
        private System.Double breadth;
        public override System.Double Breadth
        {
            get
            {
                return breadth;
            }

            set
            {
                // The value is not checked, so zero or negative sizes are stored and written as
                // given.
                breadth = value;
            }
        }

        private System.Double width;
        public override System.Double Width
        {
            get
            {
                return width;
            }

            set
            {
                width = value;
            }
        }

        private System.Double height;
        public override System.Double Height
        {
            get
            {
                return height;
            }

            set
            {
                height = value;
            }
        }


        /// <summary>
        /// Starts at 0. This class only stores it and writes it to the priority variable.
        /// </summary>
        protected System.Int32 priority;
        public System.Int32 Priority
        {
            get
            {
                return priority;
            }

            set
            {
                priority = value;
            }
        }


        /// <summary>
        /// Stored independently of painCausing and damageType, and nothing here keeps the three
        /// consistent. That is why the acid and lava presets set all three together.
        /// </summary>
        protected System.Double damagePerSec;
        public System.Double DamagePerSec
        {
            get
            {
                return damagePerSec;
            }

            set
            {
                damagePerSec = value;
            }
        }
        protected DamageTypes damageType;
        public DamageTypes DamageType
        {
            get
            {
                return damageType;
            }

            set
            {
                damageType = value;
            }
        }


        /// <summary>
        /// Defaults to 0.3. The water and lava presets raise it to 2.4 and 4.
        /// </summary>
        protected System.Double fluidFriction;
        public System.Double FluidFriction
        {
            get
            {
                return fluidFriction;
            }

            set
            {
                fluidFriction = value;
            }
        }
        protected System.Boolean painCausing;
        public System.Boolean PainCausing
        {
            get
            {
                return painCausing;
            }

            set
            {
                painCausing = value;
            }
        }


        /// <summary>
        /// Gravity defaults to (0, 0, -950), along negative Z. Each component is written as its own
        /// variable.
        /// </summary>
        protected System.Double gravityX;
        public System.Double GravityX
        {
            get
            {
                return gravityX;
            }

            set
            {
                gravityX = value;
            }
        }

        protected System.Double gravityY;
        public System.Double GravityY
        {
            get
            {
                return gravityY;
            }

            set
            {
                gravityY = value;
            }
        }

        protected System.Double gravityZ;
        public System.Double GravityZ
        {
            get
            {
                return gravityZ;
            }

            set
            {
                gravityZ = value;
            }
        }


        protected System.Double groundFriction;
        public System.Double GroundFriction
        {
            get
            {
                return groundFriction;
            }

            set
            {
                groundFriction = value;
            }
        }

        protected System.Double terminalVelocity;
        public System.Double TerminalVelocity
        {
            get
            {
                return terminalVelocity;
            }

            set
            {
                terminalVelocity = value;
            }
        }


        /// <summary>
        /// Defaults to false. This class only stores and writes the flag and does not tie it to the
        /// fog or friction settings.
        /// </summary>
        protected System.Boolean waterVolume;
        public System.Boolean WaterVolume
        {
            get
            {
                return waterVolume;
            }

            set
            {
                waterVolume = value;
            }
        }


        protected System.Boolean distanceFog;
        public System.Boolean DistanceFog
        {
            get
            {
                return distanceFog;
            }

            set
            {
                distanceFog = value;
            }
        }

        /// <summary>
        /// Fog colour parts are plain integers with no clamping, so a value such as 300 is written
        /// as "300".
        /// </summary>
        protected System.Int32 distanceFogBlue;
        public System.Int32 DistanceFogBlue
        {
            get
            {
                return distanceFogBlue;
            }

            set
            {
                distanceFogBlue = value;
            }
        }

        protected System.Int32 distanceFogGreen;
        public System.Int32 DistanceFogGreen
        {
            get
            {
                return distanceFogGreen;
            }

            set
            {
                distanceFogGreen = value;
            }
        }

        protected System.Int32 distanceFogRed;
        public System.Int32 DistanceFogRed
        {
            get
            {
                return distanceFogRed;
            }

            set
            {
                distanceFogRed = value;
            }
        }

        protected System.Int32 distanceFogAlpha;
        public System.Int32 DistanceFogAlpha
        {
            get
            {
                return distanceFogAlpha;
            }

            set
            {
                distanceFogAlpha = value;
            }
        }

        /// <summary>
        /// Start and end are not checked against each other. The presets use pairs such as 8 to
        /// 2000 and 4 to 300.
        /// </summary>
        protected System.Double distanceFogStart;
        public System.Double DistanceFogStart
        {
            get
            {
                return distanceFogStart;
            }

            set
            {
                distanceFogStart = value;
            }
        }

        protected System.Double distanceFogEnd;
        public System.Double DistanceFogEnd
        {
            get
            {
                return distanceFogEnd;
            }

            set
            {
                distanceFogEnd = value;
            }
        }


        public override System.String TemplateFileName
        {
            get
            {
                return @"UTTemplates\UTVolumes\PhysicsVolumeTemplate.txt";
            }
        }


        /// <summary>
        /// The defaults describe a 128-unit cube with no damage, no fog, ground friction 8 and
        /// terminal velocity 2500. Subclass constructors run after this one and overwrite only the
        /// fields they change.
        /// </summary>
        public UTPhysicsVolume()
        {
            breadth = 128;
            width = 128;
            height = 128;
            priority = 0;
            damagePerSec = 0;
            damageType = DamageTypes.None;
            fluidFriction = 0.3;
            painCausing = false;
            gravityX = 0;
            gravityY = 0;
            gravityZ = -950;
            groundFriction = 8;
            terminalVelocity = 2500;
            waterVolume = false;
            distanceFog = false;
            distanceFogBlue = 0;
            distanceFogGreen = 0;
            distanceFogRed = 0;
            distanceFogAlpha = 0;
            distanceFogStart = 0;
            distanceFogEnd = 0;
        }
        /// <summary>
        /// Copies every field one by one, which also covers subclasses that add no fields of their
        /// own. A new field needs a line here, or clones fall back to that type's default value.
        /// </summary>
        protected UTPhysicsVolume(UTPhysicsVolume original)
            : base(original)
        {
            breadth = original.breadth;
            width = original.width;
            height = original.height;
            priority = original.priority;
            damagePerSec = original.damagePerSec;
            damageType = original.damageType;
            fluidFriction = original.fluidFriction;
            painCausing = original.painCausing;
            gravityX = original.gravityX;
            gravityY = original.gravityY;
            gravityZ = original.gravityZ;
            groundFriction = original.groundFriction;
            terminalVelocity = original.terminalVelocity;
            waterVolume = original.waterVolume;
            distanceFog = original.distanceFog;
            distanceFogBlue = original.distanceFogBlue;
            distanceFogGreen = original.distanceFogGreen;
            distanceFogRed = original.distanceFogRed;
            distanceFogAlpha = original.distanceFogAlpha;
            distanceFogStart = original.distanceFogStart;
            distanceFogEnd = original.distanceFogEnd;
        }


        public override void Refresh()
        {
            base.Refresh();
            // Maps the enum to a qualified damage class, for example FellLava to Engine.FellLava.
            // An undefined enum value matches no case, so the damageType entry stays as it was
            // before, or is never created.
            switch (damageType)
            {
                case DamageTypes.None:
                    variables["damageType"] = "None";
                    break;
                case DamageTypes.Burned:
                    variables["damageType"] = "Gameplay.Burned";
                    break;
                case DamageTypes.ConvoyGibbed:
                    variables["damageType"] = "UnrealGame.ConvoyGibbed";
                    break;
                case DamageTypes.Corroded:
                    variables["damageType"] = "Gameplay.Corroded";
                    break;
                case DamageTypes.Crushed:
                    variables["damageType"] = "Engine.Crushed";
                    break;
                case DamageTypes.FellLava:
                    variables["damageType"] = "Engine.FellLava";
                    break;
            }
            
            // Doubles use their default ToString, so 0.3 is written as "0.3" and a whole value
            // such as 2500 as "2500", with no decimal part.
            variables["damagePerSec"] = damagePerSec.ToString();
            variables["fluidFriction"] = fluidFriction.ToString();
            // Booleans go through Boolean.ToString, so they arrive as "True" or "False" with a
            // capital first letter.
            variables["bPainCausing"] = painCausing.ToString();
            variables["gravityX"] = gravityX.ToString();
            variables["gravityY"] = gravityY.ToString();
            variables["gravityZ"] = gravityZ.ToString();
            variables["groundFriction"] = groundFriction.ToString();
            variables["terminalVelocity"] = terminalVelocity.ToString();
            variables["bWaterVolume"] = waterVolume.ToString();
            variables["bDistanceFog"] = distanceFog.ToString();
            variables["distanceFogBlue"] = distanceFogBlue.ToString();
            variables["distanceFogGreen"] = distanceFogGreen.ToString();
            variables["distanceFogRed"] = distanceFogRed.ToString();
            variables["distanceFogAlpha"] = distanceFogAlpha.ToString();
            variables["distanceFogStart"] = distanceFogStart.ToString();
            variables["distanceFogEnd"] = distanceFogEnd.ToString();
            variables["priority"] = priority.ToString();
        }
        /// <summary>
        /// A subclass gets clones of its own type only by overriding Clone with its own copy
        /// constructor, as the water and lava volumes do.
        /// </summary>
        public override System.Object Clone()
        {
            return new UTPhysicsVolume(this);
        }
    }
}
