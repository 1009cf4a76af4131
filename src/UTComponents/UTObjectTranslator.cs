/*
 * Turns one UTObject into text by reading its template file line by line. Each line first loses
 * everything after '#'. It is then either written once with its %name% placeholders filled from
 * the object's values, or, when it carries an @name[begin..end]@ declaration, repeated once for
 * each element of the named array within those bounds, with %index% replaced by the element's
 * position. Lines that expand to nothing are dropped. Each parse or lookup error is rethrown as a
 * UTException tagged with the template line number and the file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace UT2004MapsGenerator.UTComponents
{    
    /// <summary>
    /// Class responsible for translating UTObject and its parameters to text in UnrealScript format,
    /// basing on templates.
    /// </summary>
    class UTObjectTranslator
    {
        /// <summary>
        /// Translates given UTObject to text and writes it to output file.
        /// </summary>
        /// <param name="utObject">UTObject to be translated</param>
        /// <param name="outputFile">output file</param>
        public void TranslateObject(UTObject utObject, StreamWriter outputFile)
        {
            // The template path is relative, so it resolves against the process working directory.
            // Templates are named with either separator; '/' is opened on every system.
            string fileName = utObject.TemplateFileName;
            StreamReader inputFile;
            try
            {
                inputFile = new StreamReader(fileName.Replace('\\', '/'));
            }
            catch (Exception)
            {
                // Any failure to open the file, including a missing file, becomes a UTException
                // that names the path as the object gave it.
                throw new UTException("Can't open file: " + fileName);
            }

            int line_number = 0;
            // Disposes the reader when the loop ends or when an error escapes it.
            using (inputFile)
            while (!inputFile.EndOfStream)
            {
                string line = inputFile.ReadLine();
                line_number++;
                // This runs first, so '@' and '%' after a '#' are ignored; there is no escape, so
                // a template cannot emit a literal '#'.
                cutComments(ref line);
                string arrayName = "";
                int begin=-1, end=-1;
                bool isArray;
                try
                {
                    isArray = checkArrayDeclaration(ref line, ref arrayName, ref begin, ref end);
                }
                catch(Exception e)
                {
                    // The appended location reads, for example, "... Line: 5 File: " followed by
                    // the template path.
                    throw new UTException(e.Message+" Line: "+line_number+" File: "+fileName);
                }
                if (isArray)
                {
                    List<UTObject> arr;
                    try
                    {
                        arr = utObject.GetArray(arrayName);
                    }
                    catch (UTException e)
                    {
                        throw new UTException(e.Message + " Line: " + line_number + " File: " + fileName);
                    }
                    try
                    {
                        // Bounds are clipped to the array: '@keyPos[1..]@' over three elements
                        // emits the line for indices 1 and 2, and an end past Count stops at the
                        // last element.
                        for (int i = begin; i <= end && i < arr.Count; ++i)
                        {
                            // Refresh is called here only on array elements, not on utObject,
                            // right before their values are read.
                            arr[i].Refresh();
                            interpretLine(outputFile, line, arr[i], i);
                        }
                    }
                    catch (UTException e)
                    {
                        throw new UTException(e.Message + " Line: " + line_number + " File: " + fileName);
                    }
                }
                else
                {
                    try
                    {
                        // Index -1 turns off the %index% special case, so outside array lines
                        // 'index' is looked up like any other variable.
                        interpretLine(outputFile, line, utObject, -1);
                    }
                    catch (UTException e)
                    {
                        throw new UTException(e.Message + " Line: " + line_number + " File: " + fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Cuts rest of the line which is a comment. Comments start with '#' character.
        /// </summary>
        /// <param name="line">line in which comment should be cut</param>
        private void cutComments(ref string line)
        {
            // Only the first '#' counts; the line is cut just before it.
            for (int i = 0; i < line.Length; ++i)
            {
                if (line[i] == '#')
                {
                    line = line.Substring(0, i);
                    break;
                }
            }
        }

        /// <summary>
        /// Checks for declaration of array, cuts it off the line if it's there.
        /// </summary>
        /// <param name="line">line to check (and modify in case of array declaration)</param>
        /// <param name="arrayName">name of array</param>
        /// <param name="begin">lower bound</param>
        /// <param name="end">upper bound</param>
        /// <returns>true if there's an array declaration on this line else false</returns>
        private bool checkArrayDeclaration(ref string line, ref string arrayName, ref int begin, ref int end)
        {
            // No '@' means an ordinary line, and a single '@' is an error. The first two are
            // recorded and a third is an error.
            int idxArraySymbol1 = -1, idxArraySymbol2 = -1;
            for (int i = 0; i < line.Length; ++i)
            {
                if (line[i] == '@')
                {
                    if (idxArraySymbol1 == -1)
                    {
                        idxArraySymbol1 = i;
                    }
                    else if (idxArraySymbol2 == -1)
                    {
                        idxArraySymbol2 = i;
                    }
                    else
                    {
                        throw new UTException("Too many '@' characters on the line.");
                    }
                }
            }
            if (idxArraySymbol1 == -1)
            {
                return false;
            }
            if (idxArraySymbol2 == -1)
            {
                throw new UTException("Missing second '@' character on the line.");
            }
            int idxLeftBracket = -1, idxRightBracket = -1;
            // Brackets are searched only between the two '@', so '[' or ']' elsewhere on the line
            // are plain text.
            for (int i = idxArraySymbol1 + 1; i < idxArraySymbol2; ++i)
            {
                if (line[i] == '[')
                {
                    if (idxLeftBracket == -1)
                    {
                        idxLeftBracket = i;
                    }
                    else
                    {
                        throw new UTException("Too many '[' characters in array declaration.");
                    }
                }
                else if (line[i] == ']')
                {
                    if (idxRightBracket == -1)
                    {
                        idxRightBracket = i;
                    }
                    else
                    {
                        throw new UTException("Too many ']' characters in array declaration.");
                    }
                }
            }
            // ']' must sit directly before the second '@' and must not come before '['. A missing
            // ']' has index -1 and fails here with 'Bad format', so the next check is reached only
            // for a missing '['.
            if (idxRightBracket < idxLeftBracket || idxRightBracket + 1 != idxArraySymbol2)
            {
                throw new UTException("Bad format of array declaration.");
            }
            if (idxLeftBracket == -1 || idxRightBracket == -1)
            {
                throw new UTException("Missing '[' or ']' character in array declaration.");
            }
            // The name is the text between the first '@' and '['; in 'A@arr[2..5]@B' it is 'arr'.
            arrayName = line.Substring(idxArraySymbol1 + 1, idxLeftBracket - idxArraySymbol1 - 1);
            int i1 = idxLeftBracket + 1;
            begin = 0;
            // Finds the first '.' inside the bounds, e.g. the one right after '2' in '[2..5]'.
            while (i1 < idxRightBracket && line[i1] != '.')
            {
                i1++;
            }
            // Requires two dots before ']'. This throws a plain Exception, which the caller wraps
            // with the location.
            if (i1 + 2 > idxRightBracket || line[i1] != '.' || line[i1+1] != '.')
            {
                throw new Exception("Expecting '..' in bounds declaration.");
            }
            // An empty begin, as in '[..5]', keeps 0.
            if (i1 != idxLeftBracket + 1)
            {
                try
                {
                    begin = Int32.Parse(line.Substring(idxLeftBracket + 1, i1 - idxLeftBracket - 1));
                }
                catch (Exception)
                {
                    throw new UTException("Wrong format of 'begin' bound in array declaration.");
                }
            }
            // An empty end, as in '[2..]', becomes Int32.MaxValue, which the caller's loop treats
            // as running through the last element.
            end = Int32.MaxValue;
            i1 += 2;
            if (i1 != idxRightBracket)
            {
                try
                {
                    end = Int32.Parse(line.Substring(i1, idxRightBracket - i1));
                }
                catch (Exception)
                {
                    throw new UTException("Wrong format of 'end' bound in array declaration.");
                }
            }

            // The declaration, including both '@', is removed and the rest is kept as the line's
            // template: 'A@arr[2..5]@B' becomes 'AB'.
            line=line.Substring(0, idxArraySymbol1)+line.Substring(idxArraySymbol2+1);
            return true;
        }

        /// <summary>
        /// Interprets given line and writes it to output file, replacing all variable names with theirs values.
        /// </summary>
        /// <param name="outputFile">output file</param>
        /// <param name="line">line to interpret</param>
        /// <param name="utObject">UTObject which is ownder of variables</param>
        /// <param name="index">index to handle array templates</param>
        private void interpretLine(StreamWriter outputFile, string line, UTObject utObject, int index)
        {
            StringBuilder newLine = new StringBuilder();
            for (int i = 0; i < line.Length; ++i)
            {
                if (line[i] == '%')
                {
                    StringBuilder varName = new StringBuilder();
                    i++;
                    // Collects the name up to the closing '%'; i is left on that '%' and the for
                    // loop steps past it.
                    while (i < line.Length && line[i] != '%')
                    {
                        varName.Append(line[i++]);
                    }
                    // A '%' with no partner throws. '%%' throws as an empty name, so a literal '%'
                    // cannot be written.
                    if (i == line.Length)
                    {
                        throw new UTException("Unexpected end of line when reading variable name.");
                    }
                    if (varName.Length == 0)
                    {
                        throw new UTException("Empty variable name");
                    }
                    // %index% is special only on array lines; for element 2 it becomes '2'.
                    if (index != -1 && varName.ToString() == "index")
                    {
                        newLine.Append(index);
                    }
                    else
                    {
                        newLine.Append(utObject.GetValue(varName.ToString()));
                    }
                }
                else
                {
                    newLine.Append(line[i]);
                }
            }
            // Blank lines and comment-only lines therefore produce no output, and neither does a
            // line made only of placeholders that expand to empty text.
            if (newLine.Length > 0)
            {
                outputFile.WriteLine(newLine.ToString());
            }
        }
    }
}
