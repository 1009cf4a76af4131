/*
 * Team flag base as a navigation point. The team is given at construction and can be changed
 * through Team. Refresh adds the team name to the template variables after the base values, and
 * Clone copies the team through the protected constructor.
 */
using System.IO;

namespace UT2004MapsGenerator.UTComponents.UTNavPoints
{
    class UTFlagBase : UTNavigationPoint
    {
        public enum TeamColor { Red, Blue };

        private TeamColor team;

        /// <summary>
        /// Property reffering to team of flag base.
        /// </summary>
        public TeamColor Team { get { return team; } set { team=value;} }

        public override string TemplateFileName
        {
            get
            {
                return "UTTemplates" + Path.DirectorySeparatorChar + "UTNavPoints" + Path.DirectorySeparatorChar +
                       "FlagBaseTemplate.txt";
            }
        }

        public UTFlagBase(TeamColor team)
            : base()
        {
            this.team = team;
        }

        protected UTFlagBase(UTFlagBase original)
            : base(original)
        {
            this.team=original.team;
        }

        public override void Refresh()
        {
            base.Refresh();
            // Each of the two enum members maps to the text "Red" or "Blue", stored under the key
            // "team" for %team% placeholders.
            switch (team)
            {
                case TeamColor.Blue:
                    variables["team"] = "Blue";
                    break;
                case TeamColor.Red:
                    variables["team"] = "Red";
                    break;
            }
        }

        public override object Clone()
        {
            return new UTFlagBase(this);
        }
    }
}
