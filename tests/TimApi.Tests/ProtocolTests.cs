/*
 * Round-trips Galtedex messages through the library's XmlWriter and XmlReader without any
 * terminal. Writing goes from a request object through toXmlNode and writeXml to a string, and
 * reading goes from a string through readXml to a node handed to a Response_ constructor. One test
 * checks the written attributes with LINQ to XML, one parses a fixed response, and one writes a
 * response and reads it back.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using SOLVEFEN.TimApi.Protocol;
using SOLVEFEN.TimApi.Protocol.Galtedex;
using Xunit;

namespace TimApi.Tests
{
    // The Galtedex messages as the terminal sees them: written with the library's XmlWriter, read with its XmlReader.
    public class ProtocolTests
    {

        [Fact]
        public void RequestIsWrittenWithTheAttributesAndElementsTheTerminalReads()
        {
            var request = new Request_Purchase();
            request.SequenceNumber = 7;
            // Value is in minor units: 1250 with Exponent 2 stands for 12.50 CHF.
            request.Amount = new SOLVEFEN.TimApi.Protocol.Galtedex.Amount { Value = 1250, Currency = "CHF", Exponent = 2 };

            // Only the text after the XML declaration is handed to XElement.Parse.
            string xml = new XmlWriter(true, true).writeXml(request.toXmlNode());
            XElement root = XElement.Parse(xml.Substring(xml.IndexOf("?>") + 2));

            // Names are compared by LocalName, so the check holds whatever namespace prefix the
            // writer uses.
            Assert.Equal("Request", root.Name.LocalName);
            Assert.Equal("FinTransaction", (string)root.Attribute("FunctionGroup"));
            Assert.Equal("Purchase", (string)root.Attribute("Function"));
            Assert.Equal("7", (string)root.Attribute("SequenceNumber"));
            // Amount is a child element with the value as text and the currency and exponent as
            // attributes.
            XElement amount = root.Elements().Single(e => e.Name.LocalName == "Amount");
            Assert.Equal("1250", amount.Value);
            Assert.Equal("CHF", (string)amount.Attribute("Currency"));
            Assert.Equal("2", (string)amount.Attribute("Exponent"));
        }

        [Fact]
        public void ResponseIsReadIntoTheResponseClass()
        {
            // The message uses a namespace prefix on every element and carries nested print data
            // with two receipt items.
            string xml = "<?xml version=\"1.0\" encoding=\"US-ASCII\"?>"
                + "<galtedex:Response xmlns:galtedex=\"urn:g\" FunctionGroup=\"FinTransaction\" Function=\"Purchase\" SequenceNumber=\"7\" ResultCode=\"0\" TimeStamp=\"20261210T143005\">"
                + "<galtedex:TransactionInformation TransRef=\"42\" TransSeq=\"3\" AuthCode=\"A1B2\"/>"
                + "<galtedex:Amount Currency=\"CHF\" Exponent=\"2\">1250</galtedex:Amount>"
                + "<galtedex:AmountSaldo Currency=\"CHF\">8750</galtedex:AmountSaldo>"
                + "<galtedex:PrintData><galtedex:ReceiptItems ReceiptType=\"Purchase\">"
                + "<galtedex:ReceiptItem ReceiptItemType=\"BrandName\" Recipient=\"Both\">VISA</galtedex:ReceiptItem>"
                + "<galtedex:ReceiptItem ReceiptItemType=\"AmountTrx\" Recipient=\"Both\">12.50</galtedex:ReceiptItem>"
                + "</galtedex:ReceiptItems></galtedex:PrintData>"
                + "</galtedex:Response>";

            // the backend reads every message with one reader: a malformed one must not stop the next
            var reader = new XmlReader();
            // The truncated message throws XmlException, and the same reader then parses the full
            // message, so the failure leaves it usable.
            Assert.Throws<System.Xml.XmlException>(() => reader.readXml("<galtedex:Response FunctionGroup=\"FinTransaction\""));
            var response = new Response_Purchase(reader.readXml(xml));

            Assert.Equal(7, response.SequenceNumber);
            Assert.Equal(0, response.ResultCode);
            // The compact TimeStamp attribute, date then T then hours, minutes and seconds, is
            // parsed into a DateTime.
            Assert.Equal(new DateTime(2026, 12, 10, 14, 30, 5), response.TimeStamp);
            // TransRef and TransSeq arrive as attribute strings and are read as integers.
            Assert.Equal(42, response.TransactionInformation.TransRef);
            Assert.Equal(3, response.TransactionInformation.TransSeq);
            Assert.Equal(1250, response.Amount.Value);
            Assert.Equal("CHF", response.Amount.Currency);
            // AmountSaldo has no Exponent attribute and its value is still read.
            Assert.Equal(8750, response.AmountSaldo.Value);
            var items = response.PrintData.ReceiptItems.Single().ReceiptItem;
            // Receipt items keep their document order.
            Assert.Equal(new[] { "BrandName", "AmountTrx" }, items.Select(i => i.ReceiptItemType));
            Assert.Equal("VISA", items[0].Value);
        }

        [Fact]
        public void TimeStampWrittenByTheLibraryIsReadBackTheSame()
        {
            var response = new Response_Purchase();
            response.TimeStamp = new DateTime(2026, 1, 2, 3, 4, 5);

            // The read-back must match to the second, so whatever format the writer uses for
            // TimeStamp has to keep the seconds.
            string xml = new XmlWriter().writeXml(response.toXmlNode());
            var read = new Response_Purchase(new XmlReader().readXml(xml));

            Assert.Equal(response.TimeStamp, read.TimeStamp);
        }
    }
}
