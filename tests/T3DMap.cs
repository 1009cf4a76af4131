using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace UT2004MapsGenerator.Tests
{
    /// <summary>
    /// A written .t3d map read back: whether it is whole, and each actor's own properties (the lines
    /// directly inside Begin Actor, not those of its brush).
    /// </summary>
    class T3DMap
    {
        public class Actor
        {
            public string Class;
            public Dictionary<string, string> Properties = new Dictionary<string, string>();
        }

        public readonly string Text;
        public readonly List<Actor> Actors = new List<Actor>();

        public T3DMap(string path)
        {
            Text = File.ReadAllText(path);
            Actor actor = null;
            foreach (string line in Text.Split('\n').Select(l => l.TrimEnd('\r')))
            {
                if (line.StartsWith("Begin Actor "))
                {
                    actor = new Actor();
                    actor.Class = line.Split(' ').Single(part => part.StartsWith("Class=")).Substring(6);
                    Actors.Add(actor);
                }
                else if (actor != null && line.StartsWith("    ") && line[4] != ' ' && line.Contains('='))
                {
                    int eq = line.IndexOf('=');
                    actor.Properties[line.Substring(4, eq - 4)] = line.Substring(eq + 1);
                }
            }
        }

        public IEnumerable<Actor> OfClass(string actorClass)
        {
            return Actors.Where(a => a.Class == actorClass);
        }

        /// <summary>
        /// Begin Map first, End Map last, every Begin closed by its own End, no template mark left.
        /// </summary>
        public void AssertWhole()
        {
            string[] lines = Text.TrimEnd().Split('\n').Select(l => l.Trim()).ToArray();
            Assert.Equal("Begin Map", lines.First());
            Assert.Equal("End Map", lines.Last());
            Stack<string> open = new Stack<string>();
            foreach (string line in lines)
            {
                if (line.StartsWith("Begin "))
                    open.Push(line.Split(' ')[1]);
                else if (line.StartsWith("End "))
                    Assert.Equal(open.Pop(), line.Split(' ')[1]);
            }
            Assert.Empty(open);
            Assert.DoesNotContain("%", Text);
            Assert.DoesNotContain("@", Text);
        }
    }
}
