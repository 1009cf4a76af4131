/*
 * Each test writes a template to a new temporary file and builds a TemplateObject that points at
 * it and holds the given variables or arrays. It then passes the object through
 * UTObjectTranslator.TranslateObject into a writer over a memory stream. The test compares the
 * decoded text, or the UTException the translator throws. Together the tests cover %name%
 * substitution, # comments, @name[begin..end]@ array lines and each template error message.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UT2004MapsGenerator.UTComponents;
using Xunit;

namespace UT2004MapsGenerator.Tests
{
    /// <summary>
    /// The template rules of UTObjectTranslator, which every written object goes through.
    /// </summary>
    public class TemplateTests
    {
        /// <summary>
        /// An object whose template and values a test gives; Refresh keeps the values set here.
        /// </summary>
        class TemplateObject : UTObject
        {
            private string templateFileName;

            public TemplateObject(string templateFileName, params string[] namesAndValues)
            {
                this.templateFileName = templateFileName;
                // Arguments come in name/value pairs, so ("x", "8") sets variables["x"] to "8".
                for (int i = 0; i < namesAndValues.Length; i += 2)
                    variables[namesAndValues[i]] = namesAndValues[i + 1];
            }

            public override string TemplateFileName { get { return templateFileName; } }

            public void SetArray(string arrayName, List<UTObject> elements)
            {
                arrays[arrayName] = elements;
            }

            public override object Clone()
            {
                return this;
            }
        }

        static string templateFile(string text)
        {
            string path = Path.Combine(ProgramRunner.NewTempDirectory(), "Template.txt");
            File.WriteAllText(path, text);
            return path;
        }

        static string translate(UTObject utObject)
        {
            // StreamWriter buffers its output, so without the Flush the memory stream could still
            // be empty when it is read; replacing "\r\n" lets the expected strings use "\n"
            // whatever line ending the writer uses.
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            new UTObjectTranslator().TranslateObject(utObject, writer);
            writer.Flush();
            return Encoding.UTF8.GetString(stream.ToArray()).Replace("\r\n", "\n");
        }

        [Fact]
        public void VariablesAreReplacedAndCommentsCut()
        {
            TemplateObject obj = new TemplateObject(templateFile(
                "# a whole comment line is not written\nBegin %kind% Name=%id%\n  X=%x%,Y=%x% # cut here\nEnd\n"),
                "kind", "Actor", "id", "A1", "x", "8");

            // The whole comment line is dropped, and the text from "#" onward is cut, but the
            // space before it stays, giving "Y=8 ".
            Assert.Equal("Begin Actor Name=A1\n  X=8,Y=8 \nEnd\n", translate(obj));
        }

        [Fact]
        public void ArrayLinesRepeatEachElementWithinTheBounds()
        {
            // Bounds are inclusive and an empty side means the start or end of the array. With 4
            // elements, [1..2] gives 1 and 2, [2..] gives 2 and 3, and [..1] gives 0 and 1. [5..9]
            // lies past the end and writes nothing. %index% is the element's position and %v% is
            // read from the element itself.
            TemplateObject obj = new TemplateObject(templateFile(
                "all@list[..]@ %index%=%v%\nmid @list[1..2]@%index%=%v%\nfrom@list[2..]@ %index%\nupto@list[..1]@ %index%\nnone@list[5..9]@ %index%\n"));
            List<UTObject> elements = new List<UTObject>();
            for (int i = 0; i < 4; i++)
                elements.Add(new TemplateObject("", "v", "e" + i));
            obj.SetArray("list", elements);

            Assert.Equal("all 0=e0\nall 1=e1\nall 2=e2\nall 3=e3\nmid 1=e1\nmid 2=e2\nfrom 2\nfrom 3\nupto 0\nupto 1\n",
                translate(obj));
        }

        [Theory]
        [InlineData("Trying to get the value of nonexisting variable. Variable name: y Line: 2", "x=%x%\ny=%y%")]
        [InlineData("Unexpected end of line when reading variable name. Line: 1", "x=%x")]
        [InlineData("Empty variable name Line: 1", "x=%%")]
        [InlineData("Trying to get the nonexisting array. Array name: other Line: 1", "@other[..]@%x%")]
        [InlineData("Missing second '@' character on the line. Line: 1", "@list[..] %x%")]
        [InlineData("Too many '@' characters on the line. Line: 1", "@list[..]@ @")]
        [InlineData("Bad format of array declaration. Line: 1", "@list[..] @")]
        [InlineData("Expecting '..' in bounds declaration. Line: 1", "@list[1.2]@")]
        [InlineData("Wrong format of 'begin' bound in array declaration. Line: 1", "@list[a..2]@")]
        [InlineData("Wrong format of 'end' bound in array declaration. Line: 1", "@list[1..b]@")]
        public void ErrorsNameTheLineAndFile(string message, string template)
        {
            string path = templateFile(template);
            TemplateObject obj = new TemplateObject(path, "x", "1");
            // An empty "list" array exists, so templates that name it reach the format checks
            // instead of the missing-array error.
            obj.SetArray("list", new List<UTObject>());

            UTException e = Assert.Throws<UTException>(() => translate(obj));
            // Every message from a template line ends with " File: " and the template path.
            Assert.Equal(message + " File: " + path, e.Message);
        }

        [Fact]
        public void MissingTemplateIsReported()
        {
            // The path does not exist under the test's working directory; this message carries no
            // line or file suffix.
            UTException e = Assert.Throws<UTException>(() => translate(new TemplateObject(@"NoSuchDir\Template.txt")));
            Assert.Equal(@"Can't open file: NoSuchDir\Template.txt", e.Message);
        }
    }
}
