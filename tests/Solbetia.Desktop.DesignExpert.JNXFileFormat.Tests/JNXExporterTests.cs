/*
 * Captures console output while JNXExporter.AdvansedSearch runs, then checks that the logged
 * request carries the search fields as a query string, with CategoriesIds repeated once per value.
 * The HubUser parameter ties the test to the "Hub" collection fixture. The original Console.Out is
 * restored in finally, even if the search throws.
 */
using System;
using System.IO;
using Xunit;

namespace Solbetia.Desktop.DesignExpert.JNXFileFormat.Tests
{
    /// <summary>The Hub's advanced search as JNXExporter asks for it, seen in the request the Hub stand-in logs.</summary>
    [Collection("Hub")]
    public class JNXExporterTests
    {
        public JNXExporterTests(HubUser user)
        {
        }

        [Fact]
        public void TheAdvancedSearchSendsItsParametersInTheQuery()
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                JNXExporter.AdvansedSearch();
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("model.Name=WS-C6&model.Description=&model.Devices=True", output.ToString());
            Assert.Contains("&model.CategoriesIds=1024&model.CategoriesIds=174&model.CategoriesIds=213&model.Page=1", output.ToString());
        }
    }
}
