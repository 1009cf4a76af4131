/*
 * Runs the built program from its build directory with a list of arguments and checks only the
 * printed text. The help test checks for the usage lines, and the theory checks the message each
 * malformed command line prints.
 */
using Xunit;

namespace UT2004MapsGenerator.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void HelpPrintsUsage()
        {
            string output = ProgramRunner.Run("-h");

            Assert.Contains("UT2004MapsGenerator.exe -map <map_type> [optional_parameters]", output);
            Assert.Contains("-dir <dest_dir>", output);
            Assert.Contains("-n <num>", output);
            Assert.Contains("-file <file_name>", output);
        }

        [Theory]
        [InlineData("Error on input line. Wrong number of input parameters.", "-map")]
        [InlineData("Error on input line. Wrong number of input parameters.", "-map", "maze", "-n")]
        [InlineData("Error on input line. Unrecoginzed command: -x", "-map", "maze", "-x")]
        [InlineData("Error on input line. Unrecognized map type: desert", "-map", "desert")]
        [InlineData("Error - uspecified map type.", "-n", "2")]
        public void InputErrorsPrintTheirMessage(string message, params string[] args)
        {
            // Only the start of the output is compared, so anything printed after the message does
            // not affect the test.
            Assert.StartsWith(message, ProgramRunner.Run(args));
        }
    }
}
