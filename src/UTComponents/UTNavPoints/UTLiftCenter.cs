/*
 * Marks a navigation point tied to a lift and, on Refresh, writes that lift's name as the liftTag
 * template variable.
 */
using UT2004MapsGenerator.UTComponents.UTGeometry;

namespace UT2004MapsGenerator.UTComponents.UTNavPoints
{
    internal class UTLiftCenter : UTNavigationPoint
    {
        private UTMover lift;
        public UTMover Lift
        {
            get
            {
                return lift;
            }

            set
            {
                lift = value;
            }
        }


        public override string TemplateFileName
        {
            get
            {
                return @"UTTemplates\UTNavPoints\LiftCenterTemplate.txt";
            }
        }


        /// <summary>
        /// The lift is required up front because Refresh reads its Name. A null lift makes Refresh
        /// throw.
        /// </summary>
        public UTLiftCenter(UTMover lift)
            : base()
        {
            this.lift = lift;
        }
        protected UTLiftCenter(UTLiftCenter original)
            : base(original)
        {
            this.lift = original.lift;
        }


        public override void Refresh()
        {
            base.Refresh();
            // The name is read at Refresh time, so if the lift is renamed afterwards, liftTag only
            // follows after another Refresh.
            variables["liftTag"] = lift.Name;
        }
        public override object Clone()
        {
            return new UTLiftCenter(this);
        }
    }
}
