/*
 * Navigation point marking where a player spawns, carrying a team number that Refresh writes as
 * text into the teamNumber template variable; Clone copies it so stored level copies stay
 * independent.
 */
namespace UT2004MapsGenerator.UTComponents.UTNavPoints
{
    class UTPlayerStart : UTNavigationPoint
    {
        private int teamNumber; // is zero for first team and 1 for the other

        public int TeamNumber
        {
            get { return teamNumber; }
            set { teamNumber = value; }
        }

        public override string TemplateFileName { get { return "UTTemplates\\UTNavPoints\\PlayerStartTemplate.txt"; } }

        public UTPlayerStart() : base()
        {
            teamNumber = 0;
        }

        protected UTPlayerStart(UTPlayerStart original) : base(original)
        {
            teamNumber = original.teamNumber;
        }

        public override void Refresh()
        {
            base.Refresh();
            // Written as a plain integer with no range check, so a value like 2 is emitted
            // unchanged.
            variables["teamNumber"] = teamNumber.ToString();
        }

        public override object Clone()
        {
            return new UTPlayerStart(this);
        }
    }
}
