/*
 * Gives navigation points two lists of path entries, forced and proscribed, where each entry names
 * another navigation point. The private Path type wraps that name in a UTObject so the lists fit
 * the arrays dictionary that templates are filled from. AddForcedPath and AddProscribedPath append
 * entries, and Refresh publishes both lists.
 */
using System;
using System.Collections.Generic;

namespace UT2004MapsGenerator.UTComponents.UTNavPoints
{
    /// <summary>
    /// Holds the forced and proscribed path lists. Refresh exposes them as the forcedPaths and
    /// proscribedPaths arrays.
    /// </summary>
    internal abstract class UTNavigationPoint : UTPlacableObject
    {
        /// <summary>
        /// Path has no template file of its own and serves as an element of the path lists,
        /// carrying navPointName. Each new Path still goes through the UTObject constructor, so it
        /// takes a generated name and advances the shared counter.
        /// </summary>
        private class Path : UTObject
        {
            private System.String navPointName;
            public System.String NavPointName
            {
                get
                {
                    return navPointName;
                }

                set
                {
                    navPointName = value;
                }
            }

            public override System.String TemplateFileName
            {
                get
                {
                    throw new NotSupportedException();
                }
            }

            public Path(System.String navPointName)
            {
                this.navPointName = navPointName;
            }

            protected Path(Path original)
                : base(original)
            {
                navPointName = original.navPointName;
            }

            public override void Refresh()
            {
                base.Refresh();
                variables["navPointName"] = navPointName;
            }

            public override object Clone()
            {
                return new Path(this);
            }
        }

        private System.Collections.Generic.List<UTObject> forcedPaths;
        private System.Collections.Generic.List<UTObject> proscribedPaths;

        public UTNavigationPoint()
            : base()
        {
            forcedPaths = new List<UTObject>();
            proscribedPaths = new List<UTObject>();
        }
        /// <summary>
        /// Clones every path so the copy's lists are independent of the original.
        /// </summary>
        protected UTNavigationPoint(UTNavigationPoint original)
            : base(original)
        {
            forcedPaths = new List<UTObject>();
            for (int i = 0; i < original.forcedPaths.Count; i++)
            {
                forcedPaths.Add((UTObject)original.forcedPaths[i].Clone());
            }

            proscribedPaths = new List<UTObject>();
            for (int i = 0; i < original.proscribedPaths.Count; i++)
            {
                proscribedPaths.Add((UTObject)original.proscribedPaths[i].Clone());
            }
        }
        public override void Refresh()
        {
            base.Refresh();
            // The live lists go into arrays, not copies, so paths added after this Refresh already
            // show up there. The owner does not call Refresh on each Path, so a path's
            // navPointName variable exists only once Refresh has been called on that path itself.
            arrays["forcedPaths"] = forcedPaths;
            arrays["proscribedPaths"] = proscribedPaths;
        }
        public void AddForcedPath(System.String navPointName)
        {
            // There is no duplicate or null check here. Adding the same name twice gives two
            // entries, and one name can sit in both lists.
            forcedPaths.Add(new Path(navPointName));
        }
        public void AddProscribedPath(System.String navPointName)
        {
            proscribedPaths.Add(new Path(navPointName));
        }
    }
}
