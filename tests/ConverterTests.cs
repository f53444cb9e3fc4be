/*
 * Calls the job-file converter's static entry points with the console redirected, and checks the
 * text it writes. Run swaps Console.Out for a StringWriter and Console.In for an empty reader,
 * runs the call, puts both back and returns what was written. The first test checks which
 * arguments ask for help and which start a conversion. The second checks that a job file that
 * can't be parsed is reported and that no LabelFiles folder appears beside it.
 */
using System.IO;
using AlreRex;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The job-file converter's options and its refusal of a job that can't be read. It waits on the
/// console after each message, so the tests give it an empty input.
/// </summary>
public class ConverterTests
{
    private static string Run(Action convert)
    {
        // Reads from Console.In now hit the end of an empty StringReader at once.
        var output = new StringWriter();
        TextWriter oldOut = Console.Out;
        TextReader oldIn = Console.In;
        Console.SetOut(output);
        Console.SetIn(new StringReader(string.Empty));
        try
        {
            convert();
        }
        finally
        {
            // Restoring in finally means an assertion failing inside convert can't leave the
            // console redirected for the tests that run after it.
            Console.SetOut(oldOut);
            Console.SetIn(oldIn);
        }
        return output.ToString();
    }

    [Fact]
    public void Options_HelpAndConversionOfAnExistingJobOnly()
    {
        string job = Path.Combine(Composition.DataHome, "options.job");
        File.WriteAllText(job, "<JobFile/>");

        Assert.True(JobFileConversion.HelpRequired("-HELP"));
        Assert.False(JobFileConversion.HelpRequired("-a"));
        Assert.Contains("-a \"JobFilePath\"", Run(() => JobFileConversion.GetArgument(new[] { "-h" })));

        Assert.True(JobFileConversion.FileConversionRequired(new[] { "-A", job }));
        Assert.True(JobFileConversion.FileConversionRequired(new[] { "-f", job }));
        // Both refused calls run inside one Run, so both refusal messages land in the same
        // captured text.
        string refused = Run(() =>
        {
            Assert.False(JobFileConversion.FileConversionRequired(new[] { "-f", job + ".missing" }));
            Assert.False(JobFileConversion.FileConversionRequired(new[] { "-x", job }));
        });
        // Text holding the message n times splits into n + 1 pieces, so two refusals give 3
        // pieces, and the count is 2.
        Assert.Equal(2, refused.Split("Please enter valid command or job file path").Length - 1);
    }

    [Fact]
    public void BrokenJob_IsReportedAndWritesNoLabelFiles()
    {
        string folder = Directory.CreateDirectory(Path.Combine(Composition.DataHome, "broken")).FullName;
        string job = Path.Combine(folder, "broken.job");
        // The XML is cut off inside an open element, so it cannot be parsed.
        File.WriteAllText(job, "<JobFile><Name>");

        string output = Run(() => JobFileConversion.OpenAndReadJobFile("-a", job));

        Assert.Contains("Please select valid jobfile", output);
        Assert.False(Directory.Exists(Path.Combine(folder, "LabelFiles")));
    }
}
