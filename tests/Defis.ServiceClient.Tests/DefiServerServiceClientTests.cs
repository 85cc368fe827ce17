namespace Defis.ServiceClient.Tests
{
    using System;
    using System.Xml.Linq;
    using Defis.ServiceClient.DefisServiceReference;
    using Xunit;

    /// <summary>
    /// IClassFixture makes xUnit build one StubFixture before the class's tests run, so the server
    /// is already listening when the client opens.
    /// </summary>
    public class DefiServerServiceClientTests : IClassFixture<StubFixture>
    {
        // L'enveloppe que FMain construit pour IntegrateEncapsulatedStream.
        private const string encapsulatedContent = @"<?xml version=""1.0"" encoding=""Windows-1252"" standalone=""yes""?><defistream><streamtype>@streamtype@</streamtype><user>ATIH</user><content><![CDATA[@streamcontent@]]></content></defistream>";

        [Fact]
        public void TestButtonCallsGetReceiptsThroughTheConfiguredEndpoint()
        {
            DefiServerServiceClient client = new DefiServerServiceClient("BasicHttpBinding_IDefiServerService");
            client.Open();

            // Both placeholders are replaced. The content is two non-blank lines joined by CRLF,
            // so a server that counts non-blank lines separated by '\n' reports 2 records.
            XElement rss = XElement.Parse(client.IntegrateEncapsulatedStream(encapsulatedContent
                .Replace(@"@streamtype@", @"rss")
                .Replace(@"@streamcontent@", "1126M021 1171019907919720171500000036\r\n1126M021 1171019907919720171500000036")));
            Assert.Equal("rss", (string)rss.Element("streamtype"));
            Assert.Equal("ATIH", (string)rss.Element("user"));
            Assert.Equal(2, (int)rss.Element("records"));
            Assert.True((bool)rss.Element("accepted"));

            // IntegrateStream answers flat key=value pairs joined by ';', not XML. No user field
            // appears because this call carries none. The upper-case type is echoed exactly as
            // sent.
            string vidhosp = client.IntegrateStream(@"VIDHOSP", "1600426220048060110130520051H1500000000000000037V0100A10001");
            Assert.Equal("streamtype=VIDHOSP;records=1;accepted=true", vidhosp);

            // ReadNews takes ddMMyyyy dates. Using today for both bounds picks up the receipts
            // just accepted, which the server stamps with the current day.
            string today = DateTime.Today.ToString("ddMMyyyy");
            XElement news = XElement.Parse(client.ReadNews(today, today));
            client.Close();

            // The news may hold other receipts of the same day, so each type is looked for rather
            // than counted.
            Assert.Contains(news.Elements("receipt"), receipt => (string)receipt.Element("streamtype") == "rss");
            Assert.Contains(news.Elements("receipt"), receipt => (string)receipt.Element("streamtype") == "VIDHOSP");
        }
    }
}
