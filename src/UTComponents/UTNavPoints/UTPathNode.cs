/*
 * Plain navigation point with its own template and no extra fields; Clone returns a new copy built
 * through the base copy constructor.
 */
namespace UT2004MapsGenerator.UTComponents.UTNavPoints
{
    class UTPathNode : UTNavigationPoint
    {
        public override string TemplateFileName { get { return "UTTemplates\\UTNavPoints\\PathNodeTemplate.txt"; } }

        public UTPathNode() : base()
        {
        }

        protected UTPathNode(UTPathNode original) : base(original)
        {
        }

        public override object Clone()
        {
            return new UTPathNode(this);
        }
    }
}
