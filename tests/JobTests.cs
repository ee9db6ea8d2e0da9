/*
 * Runs ConsoleApp1 under mono from the folder that holds the connection string library and checks
 * what it prints. The run must exit with code zero. Four encoded lines must follow the "Encoded
 * text:" header, none of them showing "Data Source". Four read-only connection strings, one for
 * each of four databases, must follow the "Decoded text" header.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using PWConnectionStringManager;
using Xunit;

namespace Tests
{
    public class JobTests
    {
        [Fact]
        public void ProgramPrintsTheSessionsFourConnectionStringsEncodedAndDecoded()
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "ConsoleApp1.exe");
            start.WorkingDirectory = Path.GetDirectoryName(typeof(PWConnectionStringMgr).Assembly.Location);
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            Process program = Process.Start(start);
            // With input closed at once, any console read sees end of input instead of blocking
            // the test.
            program.StandardInput.Close();
            string[] lines = program.StandardOutput.ReadToEnd().Split('\n').Select(l => l.Trim()).Where(l => l != "").ToArray();
            // All output is read before WaitForExit so the child cannot stall on a full output
            // pipe.
            program.WaitForExit();

            int encoded = System.Array.IndexOf(lines, "Encoded text:");
            int decoded = System.Array.IndexOf(lines, "Decoded text");
            Assert.Equal(0, program.ExitCode);
            // A gap of five means the header, exactly four encoded lines, then the "Decoded text"
            // header.
            Assert.Equal(encoded + 5, decoded);
            Assert.All(lines.Skip(encoded + 1).Take(4), l => Assert.DoesNotContain("Data Source", l));
            Assert.Equal(new[] { "MyDatabase", "Users", "Common", "Invoices" }.Select(database =>
                "Data Source=localhost;Initial Catalog=" + database + ";Integrated Security=False;User ID=login;Password=password;ApplicationIntent=ReadOnly"),
                lines.Skip(decoded + 1).Take(4));
        }
    }
}
