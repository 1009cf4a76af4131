namespace UT2004MapsGenerator.UTComponents.UTNavPoints
{
    /// <summary>
    /// Class representing information for UT2004 game that a bot generated here should perform a jump.
    /// This is useful when creating gaps in maps, which we want before jump to cross them.
    /// </summary>
    class UTJumpSpot : UTNavigationPoint
    {
        /// <summary>
        /// This defaults to false, so a plain single jump is expected unless it is set.
        /// </summary>
        bool forceDoubleJump;

        public bool ForceDoubleJump
        {
            get { return forceDoubleJump; }
            set { forceDoubleJump = value; }
        }

        public override string TemplateFileName { get { return "UTTemplates\\UTNavPoints\\JumpSpotTemplate.txt"; } }

        public UTJumpSpot() : base()
        {
            forceDoubleJump = false;
        }

        protected UTJumpSpot(UTJumpSpot original) : base(original)
        {
            forceDoubleJump = original.forceDoubleJump;
        }

        public override void Refresh ()
        {
            base.Refresh();
            // bool.ToString writes True or False with a leading capital.
            variables["forceDoubleJump"] = forceDoubleJump.ToString();
        }

        public override object Clone()
        {
 	        return new UTJumpSpot(this);
        }

    }
}
