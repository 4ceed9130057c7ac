/*
 * Tests CardReader against a card file. PutCard writes the card's key=value lines to a new temp
 * file and points the process-wide DORDAVIK_CARD variable at it. CardReader.Instance then reads
 * the basic card data, the ID-card JSON and the EC token from that file, so the last PutCard
 * before a read decides what is read.
 */
using System;
using System.IO;
using DordaVik.CardReaders;
using DordaVik.Common;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    public class CardReaderTests
    {
        /// <summary>Writes the card file that the card-reader stand-ins read ("what is on the card").</summary>
        public static void PutCard(string content)
        {
            // A new GUID in every name gives each card its own file, so an earlier card is never
            // overwritten. Nothing here deletes the files afterwards.
            string file = Path.Combine(Path.GetTempPath(), "dordavik-card-" + Guid.NewGuid().ToString("N") + ".txt");
            // With null no file is written, so the variable points at a path that does not exist;
            // that is how the missing-card case is set up.
            if (content != null) File.WriteAllText(file, content);
            Environment.SetEnvironmentVariable("DORDAVIK_CARD", file);
        }

        /// <summary>
        /// The pairs are separated by newlines. The asserts below expect ReadCardBas to return
        /// '|'-separated fields with certno at 2, cardno at 3 and name at 5.
        /// </summary>
        public const string Card = "area=440300\ncertno=440301199001011234\ncardno=A01234567\nsn=440300D156000005A01234567\nname=张三\nidtype=01\nectoken=EC0001\ninsuorg=440300\n";

        [Fact]
        public void ReadsSocialSecurityCardAndIdCard()
        {
            PutCard(Card);
            CardReader.Instance.Initialize("http://127.0.0.1/card", "user");
            Assert.Equal(0, CardReader.Instance.Init());
            Assert.Equal(0, CardReader.Instance.ReadCardBas(out string bas));
            Assert.Equal("440301199001011234", tools.getDestPosStrBySpliterCardInfo(bas, 2, "|"));
            Assert.Equal("A01234567", tools.getDestPosStrBySpliterCardInfo(bas, 3, "|"));
            Assert.Equal("张三", tools.getDestPosStrBySpliterCardInfo(bas, 5, "|"));
            Assert.Equal(0, CardReader.Instance.ReadSFZ(out string sfz));
            Assert.Equal("440301199001011234", JObject.Parse(sfz)["IDCardNo"].ToString());
        }

        [Fact]
        public void MissingCardGivesItsMessage()
        {
            PutCard(null);
            Assert.NotEqual(0, CardReader.Instance.ReadCardBas(out string bas));
            Assert.Contains("卡", bas);
        }

        [Fact]
        public void ECQueryFillsThePatient()
        {
            PutCard(Card);
            Assert.Equal(0, CardReader.Instance.ECQuery(out string rtn));
            // parseECTokenOutput writes into Global.pat instead of returning anything, so the
            // asserts read the shared patient.
            CardReader.parseECTokenOutput(rtn);
            Assert.Equal("EC0001", Global.pat.mdtrtcertNO);
            Assert.Equal("440301199001011234", Global.pat.certNO);
        }
    }
}
