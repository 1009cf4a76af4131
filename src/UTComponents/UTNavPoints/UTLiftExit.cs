/*
 * Navigation point tied to a mover that is used as a lift. Refresh writes the mover's name and a
 * suggested key frame into the template variables. The copy constructor shares the same mover
 * object instead of cloning it, so copies refer to one lift.
 */
using System.IO;
using UT2004MapsGenerator.UTComponents.UTGeometry;

namespace UT2004MapsGenerator.UTComponents.UTNavPoints
{
    class UTLiftExit:UTNavigationPoint
    {
        private UTMover lift;
        private int suggestedKeyFrame;

        public UTMover Lift { get { return lift; } set { lift = value; } }
        public int SuggestedKeyFrame { get { return suggestedKeyFrame; } set { suggestedKeyFrame = value; } }

        public override string TemplateFileName
        {
            get
            {
                return "UTTemplates" + Path.DirectorySeparatorChar + "UTNavPoints" + Path.DirectorySeparatorChar +
                        "LiftExitTemplate.txt";
            }
        }

        public UTLiftExit(UTMover lift)
            : base()
        {
            this.lift = lift;
            // Default value written as suggestedKeyFrame unless the property is changed.
            this.suggestedKeyFrame = 255;
        }

        protected UTLiftExit(UTLiftExit original)
            : base(original)
        {
            this.lift = original.lift;
            this.suggestedKeyFrame = original.suggestedKeyFrame;
        }

        public override void Refresh()
        {
            base.Refresh();
            // Reads lift.Name, so a lift must be set by the time Refresh runs.
            variables["liftTag"] = lift.Name;
            variables["suggestedKeyFrame"] = suggestedKeyFrame.ToString();
        }

        public override object Clone()
        {
            return new UTLiftExit(this);
        }
    }
}
