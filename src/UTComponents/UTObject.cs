/*
 * Base for every generated map element. It owns a name, a variables map of strings and an arrays
 * map of object lists, which are what a template is filled from. Subclasses override Refresh, call
 * the base first and then add their own keys, so GetValue and GetArray find keys only after
 * Refresh has run. New objects draw names from one counter shared by all subclasses, while copies
 * keep the original's name.
 */
using System;
using System.Collections.Generic;

namespace UT2004MapsGenerator.UTComponents
{
    internal abstract class UTObject : System.ICloneable
    {
        /// <summary>
        /// Shared by all subclasses, so the first object of any kind is named UTObject0, the next
        /// UTObject1, and so on.
        /// </summary>
        private static int utObjectCounter = 0;


        protected System.String name;
        public System.String Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }


        public abstract System.String TemplateFileName
        {
            get;
        }


        protected System.Collections.Generic.Dictionary<System.String, System.String> variables =
            new Dictionary<string, string>();
        protected System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.List<UTObject>> arrays =
            new Dictionary<string, List<UTObject>>();


        public UTObject()
        {
            GenerateNewName();
        }
        /// <summary>
        /// Copies only the name. On the copy, variables and arrays start empty until its own
        /// Refresh runs.
        /// </summary>
        protected UTObject(UTObject original)
        {
            name = original.name;
        }


        public abstract System.Object Clone();
        public virtual void Refresh()
        {
            variables["name"] = name;
        }
        public System.String GetValue(System.String variableName)
        {
            // A missing key throws UTException rather than returning null, which is what happens
            // when Refresh has not yet run.
            if (false == variables.ContainsKey(variableName))
            {
                throw new UTException("Trying to get the value of nonexisting variable. " +
                    "Variable name: " + variableName);
            }

            return variables[variableName];
        }
        public System.Collections.Generic.List<UTObject> GetArray(System.String arrayName)
        {
            if (false == arrays.ContainsKey(arrayName))
            {
                throw new UTException("Trying to get the nonexisting array. " +
                    "Array name: " + arrayName);
            }

            return arrays[arrayName];
        }
        public void GenerateNewName()
        {
            // Post-increment: with the counter at 5, the object becomes UTObject5 and the counter
            // moves to 6. A clone can call this to stop sharing its source's name.
            name = "UTObject" + utObjectCounter++;
        }
    }
}
