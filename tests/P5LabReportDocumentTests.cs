/*
 * Checks that the lab report download sends the PDF whose name joins the invoice number and the
 * telephone in the folder that Web.config names. It also checks that nothing is sent for an
 * unknown pair, or for an invoice number that points outside that folder. Each test writes its
 * report files first, so the bytes sent back can be compared with the bytes written.
 */
using System.Net;
using System.Xml.Linq;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// The lab report document (Controllers/LabReport/LabReportController): the PDF
/// &lt;labreport_path&gt;&lt;inv_no&gt;_&lt;telephone&gt;.pdf (lab_report_telephone is YES in src/Web.config)
/// of a report that sp_Online_LabReportSelect knows (rows P5.json).
/// </summary>
public class P5LabReportDocumentTests
{
    /// <summary>
    /// Reads the value of the add element keyed labreport_path, four folders up from the test
    /// output. First throws if no element has that key.
    /// </summary>
    private static readonly string Folder = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "../../../../src/Web.config"))
        .Descendants("add").First(a => (string)a.Attribute("key") == "labreport_path").Attribute("value").Value;

    private static byte[] WriteReport(string path)
    {
        // The content starts with the PDF marker and includes the file name, so each report's
        // bytes are distinct and the marker can be searched for in a response.
        var bytes = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 report of " + Path.GetFileName(path));
        // The folder is created first so the file can be written even when the folder does not
        // exist yet.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, bytes);
        return bytes;
    }

    [Fact]
    public async Task ReportOfTheInvoiceAndTelephoneIsSentAsLabReportPdf()
    {
        var bytes = WriteReport(Folder + "P5-R1_9800000005.pdf");
        var log = SqlLog.Start();
        var response = Api.Get("LabReport/GetBookFor?inv_no=P5-R1&telephone=9800000005");
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // The download is named LabReport.pdf rather than after the stored file.
        Assert.Equal("LabReport.pdf", response.Content.Headers.ContentDisposition.FileName);
        Assert.Equal(bytes, await response.Content.ReadAsByteArrayAsync());
        var call = Assert.Single(log.Rpc("sp_Online_LabReportSelect"));
        Assert.Equal(("P5-R1", "9800000005"), ((string)call["inv_no"], (string)call["telephone"]));
    }

    [Theory]
    [InlineData("P5-R1", "9800000006")]
    [InlineData("../P5-R1", "9800000005")]
    public async Task NoFileIsSentForAnUnknownReportOrOneOutsideTheFolder(string inv_no, string telephone)
    {
        WriteReport(Folder + "P5-R1_9800000006.pdf");
        // A file named for the right pair is written one folder up. The ../ invoice would resolve
        // to it, and the test requires that it is not sent.
        WriteReport(Folder + "../P5-R1_9800000005.pdf");
        // EscapeDataString encodes the slash, so ../P5-R1 reaches the server as one query value.
        var response = Api.Get($"LabReport/GetBookFor?inv_no={Uri.EscapeDataString(inv_no)}&telephone={telephone}");
        Assert.NotEqual(HttpStatusCode.OK, response.StatusCode);
        Assert.DoesNotContain("%PDF", await response.Content.ReadAsStringAsync());
    }
}
