// Stand-in for the DEFIS web service: it checks each stream as the client sends it (envelope,
// stream type, content), counts its records and answers a receipt; it keeps the accepted
// receipts in memory for ReadNews. It integrates nothing in any PMSI base.
namespace Defis.ServiceClient.DefiServer
{
    using System.Globalization;
    using System.Xml;
    using System.Xml.Linq;
    using Defis.ServiceClient.DefisServiceReference;

    public class DefiServerService : IDefiServerService
    {
        // Les seize types de flux envoyés par FMain.
        private static readonly HashSet<string> knownTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "rss", "vidhosp", "fichcompmed", "fichcompmedatu", "fichcompmedthrombo", "fichcomppip",
            "fichcomporp", "fichcompdmi", "fichcomppie", "fichcompdip", "fichcomppo", "staterequest",
            "folderstaterequest", "validrequest", "deletionrequest", "managereject"
        };

        private readonly List<(DateTime Day, XElement Receipt)> accepted = new List<(DateTime, XElement)>();

        public string IntegrateEncapsulatedStream(string _xmlEncapsulatedStream)
        {
            XElement defistream;
            try
            {
                defistream = XElement.Parse(_xmlEncapsulatedStream);
            }
            catch (XmlException e)
            {
                return Receipt(null, null, 0, "envelope is not readable XML: " + e.Message).ToString();
            }
            return this.Integrate(
                (string)defistream.Element("streamtype"),
                (string)defistream.Element("user"),
                (string)defistream.Element("content")).ToString();
        }

        public string IntegrateStream(string _streamType, string _streamContent)
        {
            XElement receipt = this.Integrate(_streamType, null, _streamContent);
            return string.Join(";", receipt.Elements().Select(field => field.Name + "=" + field.Value));
        }

        public string ReadNews(string _beginDate, string _endDate)
        {
            XElement news = new XElement("news");
            if (!TryParseDay(_beginDate, out DateTime begin) || !TryParseDay(_endDate, out DateTime end))
            {
                news.Add(new XElement("reason", "dates must be given as ddMMyyyy: " + _beginDate + ", " + _endDate));
                return news.ToString();
            }
            lock (this.accepted)
            {
                news.Add(this.accepted.Where(item => item.Day >= begin && item.Day <= end).Select(item => item.Receipt));
            }
            return news.ToString();
        }

        private XElement Integrate(string streamType, string user, string content)
        {
            int records = (content ?? string.Empty).Split('\n').Count(line => line.Trim().Length > 0);
            string reason = null;
            if (!knownTypes.Contains(streamType ?? string.Empty))
            {
                reason = "unknown stream type: " + streamType;
            }
            else if (records == 0)
            {
                reason = "empty content";
            }
            XElement receipt = Receipt(streamType, user, records, reason);
            if (reason == null)
            {
                lock (this.accepted)
                {
                    this.accepted.Add((DateTime.Today, receipt));
                }
            }
            return receipt;
        }

        private static XElement Receipt(string streamType, string user, int records, string reason)
        {
            return new XElement("receipt",
                new XElement("streamtype", streamType),
                user == null ? null : new XElement("user", user),
                new XElement("records", records),
                new XElement("accepted", reason == null),
                reason == null ? null : new XElement("reason", reason));
        }

        private static bool TryParseDay(string date, out DateTime day)
        {
            return DateTime.TryParseExact(date, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out day);
        }
    }
}
